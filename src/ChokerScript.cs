/*
 * Sets the object's vertical scale through a start, step and end sequence: it starts only while
 * the Animator's "critical" bool is set and no sequence is running, and ending clears that bool.
 */
using UnityEngine;

public class ChokerScript : MonoBehaviour {

	private bool startAnim;
	
	public Animator anim;
	
	public AudioSource criticalSound;
	
	private void StartSetScale(float value){
		if (!startAnim && anim.GetBool("critical")){
			startAnim = true;
			criticalSound.Play();
			transform.localScale = new Vector3(1,value,1);
		}
	}
	
	private void SetScale(float value){
		if (startAnim){
			transform.localScale = new Vector3(1,value,1);
		}
	}
	
	private void EndSetScale(float value){
		if (startAnim){
			transform.localScale = new Vector3(1,value,1);
			startAnim = false;
			anim.SetBool("critical",false);
		}
	}
}
