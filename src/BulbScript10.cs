/*
 * Grows a sprite from a random 0.3–0.6 scale to 1.4 over 1–1.5 seconds, then deactivates it; every
 * re-enable picks a new spot, size and duration.
 */
using UnityEngine;

public class BulbScript10 : MonoBehaviour {
	private const float BULB_SCALE = 1.4f;

	private Vector3 position;
	private Vector3 firstScale;
	
	private float currTime;
	private float animTime;
	
	public AudioSource popSound;
	
	void OnEnable () {
		float angle = Random.Range(0f,360f);
		
		// Spots lie on an ellipse around (0, -4.5), reaching 2 across and 0.5 up or down.
		position.x = 2 * Mathf.Cos(angle);
		position.y = -4.5f + 0.5f * Mathf.Sin(angle);
		transform.position = position;
		
		currTime = 0;
		animTime = Random.Range(1f,1.5f);
		float randScale = Random.Range(0.3f,0.6f);
		firstScale = new Vector3(randScale,randScale,1);
		
		if (KitchenSaga.SOUND_ON == 1){
			popSound.Play();
		}
	}
	
	void Update () {
		if (!GameManager.paused && !GameManager.end && GameManager.instructionShown){
			// currTime starts from 0 on each OnEnable, so every showing grows over its whole animTime.
			if (currTime < animTime){
				// At 0.6 of animTime, for example, the scale is 60% of the way to 1.4.
				transform.localScale = Vector3.Lerp(firstScale, Vector3.one*BULB_SCALE, currTime/animTime);
				currTime += Time.deltaTime;
			} else {
				gameObject.SetActive(false);
			}
		}
	}
}
