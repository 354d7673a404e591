using UnityEngine;
using UnityEngine.UI;
using System;

public class GlobalScript12 : MonoBehaviour {
	//can be edited. If player moves the device too fast, its incorrect
	private float ACC_SENSITIVITY = 1.35f;

	//for the powder sprite. starts to lerp from zeroScale when below this value
	private float MIN_TRANSITION = 0.1f;
	
	//min and max randoms
	private float MIN_DROP = 1;
	private float MAX_DROP = 2;

	//couple of degrees per second
	private float SPEED_ROTATION = 2.5f;

	//strainer can only rotate this degrees
	private float MAX_ROTATION = 15;

	//total powder value. this equals the 100 percent
	private float powderValue;
	
	//current powder value
	private float currPowderValue;

	//the difference of drop in rotation
	private float dropRot;

	//two drop objects
	public GameObject powderDropLeft;
	public GameObject powderDropRight;

	//transforms for strainer
	public Transform strainerTransform;
	public Transform powderMainTransform;
	public Transform powderStrainerTransform;
	public Transform powderDropLeftTransform;
	public Transform powderDropRightTransform;

	//sprite renderers
	public SpriteRenderer strainerSprite;
	public SpriteRenderer powderMainSprite;

	//sprite renderer for wrong
	public SpriteRenderer wrongImage;

	//upgrades for strainer
	public Sprite[] upgrades;

	//our sounds
	public AudioSource sound;
	public AudioSource wrongSound;

	//canvas scaler
	public CanvasScaler canvasScaler;

	//Camera that makes the screen fade when the game pauses (and objects behind the background will not display)
	public Camera screenFaderCamera;

	//group that contains the preview sprite. The preview is shown when the alpha value of this group is bigger then 0
	public CanvasGroup screenFaderCanvasGroup;

	//link to result script
	public ResultScript resultScript;

	//Script for the top bar
	public TopBarScript topBarScript;

	private int upgradeLevel;
	
	//drop states 0 is none, -1 is right, 1 is left
	private int dropState = 0;

	void Start() {
		//set strainer start values
		powderValue = currPowderValue = 10 + 9 * GameManager.difficulty;

		//set canvas scaler
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;

		//set strainer sprite by upgrade
		upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[11]) - 48;
		// The upgrade digit indexes the sprite array directly, so upgrades needs one sprite per
		// level from zero up.
		strainerSprite.sprite = upgrades[upgradeLevel];
		// From level 3 the remaining powder starts at 75 percent, e.g. difficulty 1 gives 19 total
		// and 14.25 left, so the scaling below starts smaller too.
		if (upgradeLevel >= 3) {
			powderStrainerTransform.localScale *= 0.75f;
			currPowderValue *= 0.75f;
		}
	}

	void Update() {
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape)) {
			questionBtnPressed();
		}

		// Paused, ended and tutorial frames skip the timer check and all tilt handling.
		if (GameManager.paused || GameManager.end || GameManager.tutorial) {
			return;
		}

		//last check if game is end
		if (GameManager.currentTime <= 0 && currPowderValue > 0) {
			wrongImage.enabled = true;
			if (KitchenSaga.SOUND_ON == 1) {
				wrongSound.Play();
			}
			resultScript.progressToResult(false);
		}
		
		// Before the instructions are shown the timer may still end the game, but tilting does
		// nothing.
		if (GameManager.instructionShown == false) {
			return;
		}
		
		//check acceleration events
		foreach (AccelerationEvent acc in Input.accelerationEvents) {
			//avoid work flow by back button being pressed
			if (GameManager.end) {
				break;
			}

			//current x value and z rotation of the strainer
			float xValue = acc.acceleration.x;
			float curZRotation = strainerTransform.rotation.eulerAngles.z;
			
			//the wanted rotation
			float wantedRotation = Mathf.Clamp(-xValue * MAX_ROTATION * ACC_SENSITIVITY, -MAX_ROTATION, MAX_ROTATION);

			//if the current rotation is too big (maybe 359 as current, because of float value)
			//than scale it down (359 => -1), so the straigher can have a -5/-15 clamp when its ~ 0
			if (curZRotation >= 270) {
				curZRotation -= 360;
			}

			
			//lets check if strainer rotation is below the transition (start lerp for sprite)
			bool transition = Mathf.Abs(curZRotation - wantedRotation) >= MIN_TRANSITION * MAX_ROTATION;

			//check direction
			float direction = (curZRotation > wantedRotation) ? -1 : 1;

			//calculate the movement value
			float speed = direction * SPEED_ROTATION;
			// nextZRotation assumes a full step even when the clamp below shortens it or no turn
			// happens; the drop checks use this unclamped value.
			float nextZRotation = curZRotation + speed;
			if (transition) {
				if (nextZRotation > MAX_ROTATION) {
					// Shortens the last step so the strainer stops at exactly +15 instead of
					// overshooting.
					speed = Mathf.Clamp(MAX_ROTATION - curZRotation, 0, float.MaxValue);
				}
				else if (nextZRotation < -MAX_ROTATION) {
					speed = Mathf.Clamp(-MAX_ROTATION - curZRotation, float.MinValue, 0);
				}
				strainerTransform.Rotate(0, 0, speed);
			}

			//check drop occurance
			float dropAmount = 0;
			// A drop needs a swing to the other side: from rest any 2.5 degree lean counts, after
			// that the strainer must move 2.5 degrees back past the angle of the last drop.
			if (dropState == 0) {
				// The inner dropState == 0 test makes the second check below fail once this one
				// fires, so one event gives at most one drop.
				if (dropState == 0 && nextZRotation >= SPEED_ROTATION && direction == -1) {
					dropState = 1;
					// Random.Range with floats includes both ends, so each drop removes 1 to 2
					// units before upgrades.
					dropAmount = UnityEngine.Random.Range(MIN_DROP, MAX_DROP);
					
					powderDropLeftTransform.position = new Vector3(-2, -0.75f, 0);
					powderDropLeft.SetActive(true);
					dropRot = nextZRotation;
					if (KitchenSaga.SOUND_ON == 1) {
						sound.Play();
					}
				}

				if (dropState == 0 && nextZRotation <= -SPEED_ROTATION && direction == 1) {
					dropState = -1;
					dropAmount = UnityEngine.Random.Range(MIN_DROP, MAX_DROP);

					powderDropRightTransform.position = new Vector3(2.2f, -0.75f, 0);
					powderDropRight.SetActive(true);
					dropRot = nextZRotation;
					if (KitchenSaga.SOUND_ON == 1) {
						sound.Play();
					}
				}
			}
			else if (dropState == -1) {
				// After a right drop only a turn back towards the left by at least 2.5 degrees
				// from dropRot counts, so holding still never drops twice.
				if (direction == -1 && (nextZRotation - dropRot) >= SPEED_ROTATION) {
					dropState = 1;
					dropAmount = UnityEngine.Random.Range(MIN_DROP, MAX_DROP);

					powderDropLeftTransform.position = new Vector3(-2, -0.75f, 0);
					powderDropLeft.SetActive(true);
					dropRot = nextZRotation;
					if (KitchenSaga.SOUND_ON == 1) {
						sound.Play();
					}
				}
			}
			else if (dropState == 1) {
				if (direction == 1 && (dropRot - nextZRotation) >= SPEED_ROTATION) {
					dropState = -1;
					dropAmount = UnityEngine.Random.Range(MIN_DROP, MAX_DROP);

					powderDropRightTransform.position = new Vector3(2.2f, -0.75f, 0);
					powderDropRight.SetActive(true);
					dropRot = nextZRotation;
					if (KitchenSaga.SOUND_ON == 1) {
						sound.Play();
					}
				}
			}

			//lets add upgrade value
			if (upgradeLevel == 1) {
				dropAmount *= 1.05f;
			}
			else if (upgradeLevel >= 2) {
				dropAmount *= 1.15f;
			}

			//and calculate current powder value
			currPowderValue = Mathf.Clamp(currPowderValue - dropAmount, 0, float.MaxValue);
			// Values within 0.075 of empty count as done, so float leftovers cannot block a win.
			if (currPowderValue <= 0.075f) {
				currPowderValue = 0;
				resultScript.progressToResult(true);
			}
			
			//powder scaling
			float powderPercentage = currPowderValue / powderValue;

			// The pile under the strainer grows as powder leaves it, but never below 30 percent
			// size.
			float mainFactor = Mathf.Clamp(1 - powderPercentage, 0.3f, 1);
			powderMainTransform.localScale = new Vector3(mainFactor, mainFactor, 1);

			//transparency
			float alphaValue = Mathf.Clamp(mainFactor, 0.5f, 1);
			powderMainSprite.color = new Color(1, 1, 1, alphaValue);

			//position (because of strainer)
			Vector3 pos = powderStrainerTransform.localPosition;
			float absZRotation = Mathf.Abs(Mathf.Clamp(nextZRotation, -MAX_ROTATION, MAX_ROTATION));
			// The powder in the strainer slides toward the low side; the offset is up to 0.1 at 15
			// degrees and grows as the powder shrinks, dividing by at most 1/0.3, e.g. 15 degrees
			// at 30 percent left gives about 0.33.
			pos.x = 0.1f * absZRotation / MAX_ROTATION / Mathf.Clamp(powderPercentage, 0.3f, 1) * Mathf.Clamp(curZRotation, -1, 1);
			powderStrainerTransform.localPosition = pos;

			//scaling
			float outerFactor = Mathf.Clamp(powderPercentage, 0, 0.95f);
			powderStrainerTransform.localScale = new Vector3(outerFactor, outerFactor, 1);
		}
	}

	/// <summary>
	/// Toggles pause with the fade camera; the top bar is told even when the toggle is blocked.
	/// </summary>
	public void questionBtnPressed() {
		if (GameManager.instructionShown && !GameManager.end && !GameManager.tutorial) {
			if (GameManager.paused) {
				GameManager.paused = false;
				screenFaderCamera.enabled = false;
			} else {
				GameManager.paused = true;
				screenFaderCamera.enabled = true;
				screenFaderCanvasGroup.alpha = 0.9f;
			}
		}
		topBarScript.questionBtnPressed();
	}
}
