/*
 * Each enable plays the animation after a random delay under one second.
 */
using UnityEngine;
using System.Collections;

public class ClingScript11 : MonoBehaviour {
	public Animation animation;
	
	void OnEnable () {
		StartCoroutine(startCling());
	}
	
	private IEnumerator startCling () {
		yield return new WaitForSeconds(Random.Range(0f,0.99f));
		animation.Play();
	}
}
