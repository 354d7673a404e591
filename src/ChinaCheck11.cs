/*
 * Reports a loss to GlobalScript11, with a glass-break sound, when a colliding object's name
 * contains any string in checkString; one match per contact is enough.
 */
using UnityEngine;

public class ChinaCheck11 : MonoBehaviour {
	
	public string[] checkString;
	public GlobalScript11 globalScript;
	public AudioSource glassBreakSound;
	
	void OnTriggerEnter2D (Collider2D other) {
		if (!GameManager.end && !GameManager.paused && GameManager.instructionShown){
			foreach (string s in checkString){
				if (other.name.Contains(s)){
					if (KitchenSaga.SOUND_ON == 1){
						glassBreakSound.Play();
					}
					globalScript.progressToResult(false);
					break;
				}
			}
		}
	}
}
