/*
 * Slides a drop down 0.75 units over 0.3 seconds each time it is activated, then hides it.
 * OnEnable resets the timer and both endpoints and starts the hiding coroutine, while Update moves
 * the drop only while the game runs.
 */
using System.Collections;
using UnityEngine;

public class powderScript12 : MonoBehaviour
{
	//couple of seconds to lerp
	private const float ANIM_TIME = 0.3f;
	private Vector3 startPosition;
	private Vector3 lastPosition;
	private float currTime = 0;
	
	void OnEnable() {
		//disable the drop when the animation is over
		StartCoroutine(disableObjectWithDelay(ANIM_TIME));
		currTime = 0;
		startPosition = gameObject.transform.position;
		lastPosition = gameObject.transform.position;
		lastPosition.y -= 0.75f;
	}
	
	void Update() {
		if (!GameManager.paused && !GameManager.end && GameManager.instructionShown) {
			// Lerp clamps the fraction to 1, so the drop stays at lastPosition once the timer
			// passes ANIM_TIME. The timer is advanced after moving, so the first frame draws the
			// start position.
			gameObject.transform.position = Vector3.Lerp(startPosition, lastPosition, currTime / ANIM_TIME);
			currTime += Time.deltaTime;
		}
	}

	IEnumerator disableObjectWithDelay(float delay) {
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}
}
