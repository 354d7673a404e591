using UnityEngine;

/// <summary>
/// Slides the scroll between closed and open heights over transitionTime.
/// </summary>
public class ScrollScript : MonoBehaviour {
	//final y value of the open and close animation of the scroll
	private const float OPEN_Y = 2.13f;
	private const float CLOSE_Y = 5.95f;

	//this bool determins if the open and close animation is playing
	public bool inTransition;

	//time of the animation
	public float transitionTime;
	private float curTime;
	
	//next direction either 1 or -1. Required for open and close animation
	private int scrollDirection;

	//object, which has to be shown when this animation is over
	public GameObject arrowObject;

	//function, which will set a new direction and inTransition bool to true
	public void initializeMove(int direction) {
		scrollDirection = direction;
		inTransition = true;
		curTime = 0;

		//disable arrow object (if given) while animation
		if (arrowObject != null && direction < 0) {
			arrowObject.SetActive(false);
		}
	}
	
	void Update () {
		if (inTransition) {
			//when we're in transition, lets show our animation
			curTime += Time.deltaTime;
			if (scrollDirection > 0) {
				//track close to open y and move it
				Vector3 v = transform.position;
				// Lerp clamps t at 1, so extra time after the end holds the final height.
				v.y = Mathf.Lerp(CLOSE_Y, OPEN_Y, curTime / transitionTime);
				transform.position = v;
			}
			else if (scrollDirection < 0) {
				//track open to close y
				Vector3 v = transform.position;
				v.y = Mathf.Lerp(OPEN_Y, CLOSE_Y, curTime / transitionTime);
				transform.position = v;
			}
			
			//check if animation is over
			if (curTime >= transitionTime) {
				//enable objects animation is directed by an object
				if (arrowObject != null && scrollDirection > 0) {
					arrowObject.SetActive(true);
				}

				inTransition = false;
				// Clearing the direction stops movement until initializeMove is called again.
				scrollDirection = 0;
			}
		}
	}
}
