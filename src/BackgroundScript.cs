/*
 * Slides two UI backgrounds 960 units left together, so the second takes the first's place.
 */
using System.Collections;
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
	public RectTransform background1Rect;
	public RectTransform background2Rect;
	
	public void moveToResultBackground() {
		StartCoroutine(moveToResultBackgroundRoutine());
	}
	
	/// <summary>
	/// lerpValue grows by 3 per second, so the slide takes about a third of a second. The last step
	/// may pass 1, which Vector2.Lerp clamps.
	/// </summary>
	private IEnumerator moveToResultBackgroundRoutine() {
		Vector2 startPos1 = new Vector2(0, 0);
		Vector2 targetPos1 = new Vector2(-960, 0);
		
		Vector2 startPos2 = new Vector2(960, 0);
		Vector2 targetPos2 = new Vector2(0, 0);
		
		float lerpValue = 0;
		float lerpSpeed = 3f;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			background1Rect.anchoredPosition = Vector2.Lerp(startPos1, targetPos1, lerpValue);
			background2Rect.anchoredPosition = Vector2.Lerp(startPos2, targetPos2, lerpValue);
			yield return 0;
		}
	}
}
