/*
 * Shows and hides a tutorial panel by stretching its x scale from 0 to 1 and back, each at 2 per
 * second, so each takes about half a second. GameManager.tutorial is set while the panel is open.
 * Awake shows the panel only when GameManager.showNextTutorial is set, then clears that flag so
 * later loads skip it.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour {

	public Animator animator;
	public Camera camera;
	public Transform tutorialTransform;
	public AudioSource buttonPressed;

	void Awake()
	{
		if(GameManager.showNextTutorial)
			showTutorial();

		GameManager.showNextTutorial = false;
	}

	public void showTutorial()
	{
		StartCoroutine(showTutorialRoutine());
	}

	public void hideTutorial()
	{
		if (KitchenSaga.SOUND_ON == 1) 
		{
			buttonPressed.Play ();
		}
		StartCoroutine(hideTutorialRoutine());
	}

	IEnumerator showTutorialRoutine()
	{
		GameManager.tutorial = true;
		yield return new WaitForSeconds(0.5f);
		camera.enabled = true;

		Vector2 startScale = new Vector2(0, 1);
		Vector2 targetScale = Vector2.one;

		float lerpValue = 0.0f;
		float lerpSpeed = 2f;

		while(lerpValue < 1.0f)
		{
			lerpValue += lerpSpeed * Time.deltaTime;
			tutorialTransform.localScale = Vector2.Lerp(startScale, targetScale, lerpValue);
			
			yield return 0;
		}

		// The animator starts only once the panel is fully open.
		animator.enabled = true;
	}

	IEnumerator hideTutorialRoutine()
	{
		Vector2 startScale = Vector2.one;
		Vector2 targetScale = new Vector2(0, 1);

		float lerpValue = 0.0f;
		float lerpSpeed = 2f;

		while(lerpValue < 1.0f)
		{
			lerpValue += lerpSpeed * Time.deltaTime;
			tutorialTransform.localScale = Vector2.Lerp(startScale, targetScale, lerpValue);
			
			yield return 0;
		}

		// The flag, animator and camera are switched off only after the shrink has finished.
		GameManager.tutorial = false;
		animator.enabled = false;
		camera.enabled = false;
	}
}
