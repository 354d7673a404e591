/*
 * Runs a water-pouring timing minigame. Start places two red markers at a random height and sizes
 * the glass from the difficulty through setMultiplier. After a random idle delay, Update raises
 * the water level each frame until a tap or the top of the glass. A tap in OnGUI stops the pour
 * and judges whether the water lies between the markers, reporting success or failure to
 * ResultScript. When the water reaches the top without a tap, Update stops the pour and reports a
 * failure only if the water lies outside a narrower window. alreadyTap ends the pouring in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalScript2 : MonoBehaviour
{
	public Transform glassBgTransform;
	public Transform red1Transform;
	public Transform red2Transform;
	public Transform waterTransform;
	public Transform splashTransform;
	public SpriteRenderer glassBgSprite;
	public SpriteRenderer red1Sprite;
	public SpriteRenderer red2Sprite;
	public SpriteRenderer waterSprite;
	public SpriteRenderer waterPipeSprite;
	public SpriteRenderer splashSprite;
	public SpriteRenderer faucetSprite;
	public SpriteRenderer wrongImage;
	public SpriteRenderer[] glassFgSprite;
	public Animator splashAnimator;
	public Animator faucetAnimator;
	public AudioSource pouringWater;
	public AudioSource wrongSound;
	public CanvasScaler canvasScaler;

	public Sprite glassBgUpgrade;
	public Sprite glassFgUpgrade;
	public Sprite waterGlassUpgrade;
	public Sprite waterFaucetUpgrade;
	public Sprite[] faucetUpgrades;

	public Camera mainCamera;
	public Camera UICamera;
	public Camera screenFaderCamera;
	public CanvasGroup screenFaderCanvasGroup;
	public TopBarScript topBarScript;
	public ResultScript resultScript;

	private float multiplier;
	private float WATER_VELOCITY = 3.0f;
	private float WATER_DIST = 0.2f;
	private float idleTime;
	private float constIdleTime;
	private float multVelocity;
	private bool multiplierSet = false;
	private bool alreadyTap = false;
	private int upgradeLevel;

	void Awake ()
	{
	}

	public void setMultiplier(float value)
	{
		// The glass width is clamped to between 0.5 and 1. Water speed scales by 1/m², so a width
		// of 0.5 pours four times faster.
		multiplier = Mathf.Clamp(value, 0.5f, 1f);
		multVelocity = 1/multiplier * 1/multiplier;

		// Only x is scaled, so a harder round gives a narrower glass of the same height.
		Vector3 scale = new Vector3(multiplier, 1f, 1f);

		glassBgTransform.localScale = scale;
		glassBgSprite.enabled = true;
		glassFgSprite[0].enabled = true;
		glassFgSprite[1].enabled = true;

		waterTransform.localScale = scale;
		waterSprite.enabled = true;

		red1Transform.localScale = scale;
		red1Sprite.enabled = true;

		red2Transform.localScale = scale;
		red2Sprite.enabled = true;

		constIdleTime = Random.Range(0.5f, 1.5f);

		multiplierSet = true;
	}

	// Use this for initialization
	void Start () 
	{
		// Level 1 and above swap the faucet to faucetUpgrades[level-1] and change the glass art.
		// Level 3 also swaps the water art and the splash animation.
		upgradeLevel = DataHandler.playerData.GameUpgrade[1]-'0';

		// change water flow faucet graphics
		if(upgradeLevel > 0)
		{
			faucetSprite.sprite = faucetUpgrades[upgradeLevel-1];
			glassBgSprite.sprite = glassBgUpgrade;
			glassFgSprite[0].sprite = glassFgUpgrade;
			if(upgradeLevel >= 3)
			{
				waterSprite.sprite = waterGlassUpgrade;
				waterPipeSprite.sprite = waterFaucetUpgrade;
				splashAnimator.SetBool("upgrade", true);
			}
		}

		// The extra gap is 0, 0.15 or 0.3 for levels 0, 1, and 2 or above.
		float tempOffset = Mathf.Clamp(upgradeLevel,0,2) * 0.15f;

		Vector3 currPos = red1Transform.position;
		// The upper marker sits between y -1.1 and 0. The lower marker sits 0.625 plus the upgrade
		// offset below it.
		currPos.y = Random.Range(-1.1f, 0f);
		red1Transform.position = currPos;
		//offset 0.625f for a green gap
		currPos.y -= 0.625f + tempOffset;
		red2Transform.position = currPos;

		// initialize multiplier
		setMultiplier(1.075f - 0.075f * GameManager.difficulty);

		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
	}

	void Update() 
	{
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
		{
			questionBtnPressed();
		}

		if(!GameManager.paused && !GameManager.end && !GameManager.tutorial)
		{
			if(GameManager.instructionShown)
			{

				// waits for random idle time
				if (multiplierSet)
				{
					// only happens once
					if(alreadyTap)
					{
						// Once the pour has stopped, the water no longer moves.
						return;
					}

					// idle for a while
					if (idleTime < constIdleTime)
					{
						idleTime += Time.deltaTime;
						return;
					}

					// begin pouring water
					faucetAnimator.SetBool("flow", true);
					splashSprite.enabled = true;
					if(!pouringWater.isPlaying && KitchenSaga.SOUND_ON == 1)
						pouringWater.Play();

					Vector3 waterPos = waterTransform.position;
					Vector3 splashPos = splashTransform.position;

					// slow down time at 0.7 gap
					if(upgradeLevel >= 3)
					{
						// At level 3, time runs at half speed while the water is near the band.
						// The slow zone runs from 0.06 below the upper marker down to 0.34 below
						// the lower one.
						float redTop = (red1Transform.position.y - WATER_DIST) + 0.7f * WATER_DIST;
						float redBottom = (red2Transform.position.y - WATER_DIST) - 0.7f * WATER_DIST;
						if(waterTransform.position.y >= redBottom && waterTransform.position.y <= redTop)
							Time.timeScale = 0.5f;
						else
							Time.timeScale = 1;
					}

					waterPos.y += WATER_VELOCITY * multVelocity * Time.deltaTime;
					// The water stops at y 0, which marks the top of the glass.
					waterPos.y = Mathf.Clamp(waterPos.y, float.MinValue, 0);

					// Reaching the top counts as an automatic stop. It is judged against a tighter
					// window, from 0.14 below the upper marker to 0.26 below the lower one.
					if(!alreadyTap && waterPos.y >= 0)
					{
						// stop pouring water
						faucetAnimator.SetBool("flow", false);
						splashSprite.enabled = false;

						alreadyTap = true;

						// on tap check overlap position
						float wayTop = (red1Transform.position.y - WATER_DIST) + 0.3f * WATER_DIST;
						float wayBottom = (red2Transform.position.y - WATER_DIST) - 0.3f * WATER_DIST;

						// set time scale back to 1
						Time.timeScale = 1;

						if(waterTransform.position.y < wayBottom || 
							waterTransform.position.y > wayTop)
						{
							wrongImage.enabled = true;
							if(KitchenSaga.SOUND_ON == 1)
								wrongSound.Play();
							resultScript.progressToResult(false);
						}
						else
						{
							if(pouringWater.isPlaying)
								pouringWater.Stop();
						}

						return;
					}

					splashSprite.enabled = true;
					// The splash is kept one unit above the water level.
					splashPos.y = waterPos.y + 1f;
					splashTransform.position = splashPos;
					waterTransform.position = waterPos;
				}
			}
		}
		else
		{
			// While paused, ended or in the tutorial, the flow, the splash and the sound are
			// paused.
			faucetAnimator.SetBool("flow", false);
			splashSprite.enabled = false;
			if(pouringWater.isPlaying)
				pouringWater.Pause();
		}
	}

	void OnGUI()
	{
		Event e = Event.current;

		if (!GameManager.paused && !GameManager.end && !GameManager.tutorial && GameManager.instructionShown)
		{

			if ((e.type == EventType.mouseDown || e.type == EventType.mouseDown))
			{
				Vector2 mousePos = e.mousePosition;

				// GUI coordinates start at the top of the screen, so taps in the top 12.8% of the
				// height are ignored.
				if(mousePos.y >= Screen.height * 0.128f)
				{
					
					// stop pouring water
					faucetAnimator.SetBool("flow", false);
					splashSprite.enabled = false;

					alreadyTap = true;

					// on tap check overlap position
					float wayTop = (red1Transform.position.y - WATER_DIST) + 0.7f * WATER_DIST;
					float wayBottom = (red2Transform.position.y - WATER_DIST) - 0.7f * WATER_DIST;

					// set time scale back to 1
					Time.timeScale = 1;

					if(waterTransform.position.y < wayBottom || 
						waterTransform.position.y > wayTop)
					{
						wrongImage.enabled = true;
						if(KitchenSaga.SOUND_ON == 1)
							wrongSound.Play();
						resultScript.progressToResult(false);
					}
					else
					{
						// play transition fade
						if(pouringWater.isPlaying)
							pouringWater.Stop();
						resultScript.progressToResult(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Toggles the pause and the fader camera only during active play, but always forwards the
	/// press to the top bar.
	/// </summary>
	public void questionBtnPressed()
	{
		if (GameManager.instructionShown && !GameManager.end && !GameManager.tutorial)
		{
			if (GameManager.paused)
			{
				GameManager.paused = false;
				screenFaderCamera.enabled = false;
			}
			else
			{
				GameManager.paused = true;
				screenFaderCamera.enabled = true;
				screenFaderCanvasGroup.alpha = 0.9f;
			}
		}
		topBarScript.questionBtnPressed();
	}
}
