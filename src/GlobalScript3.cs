/*
 * Runs a spice-matching minigame as a state machine on the public gameState, which FoodScript3
 * coroutines also advance. FOOD_IN serves a random food, whose start animation sets SPICE_SHOW.
 * randomTargetSpice then shows up to spiceCount target spices in balloons. Touches mark spices as
 * pressed, and six frames after the first touch the pressed set is compared with the target set. A
 * match, or a mismatch absorbed by lifeGuard, leads to FOOD_OUT, whose end animation returns to
 * FOOD_IN. The round succeeds when foodShow reaches zero. It fails on an unforgiven mismatch, or
 * when time runs out while waiting for input.
 */
using UnityEngine.UI;
using System.Collections; 
using UnityEngine;

public class GlobalScript3 : MonoBehaviour 
{
	public Transform[] spiceTransform;
	public Transform[] spiceTargetTransform;
	public SpriteRenderer[] baloonSprite;
	public SpriteRenderer[] spiceSprite;
	public SpriteRenderer[] spiceButtonSprite;
	public SpriteRenderer wrongImage;
	public Text navigatorText;

	public Sprite[] chilliUpgrades;
	public Sprite[] garlicUpgrades;
	public Sprite[] pepperUpgrades;

	public AudioSource swooshSound;
	public AudioSource shakeSound;
	public AudioSource wrongSound;

	public FoodScript3[] foodScript;
	public CanvasScaler canvasScaler;

	public Camera mainCamera;
	public Camera UICamera;
	public Camera screenFaderCamera;
	public CanvasGroup screenFaderCanvasGroup;
	public ResultScript resultScript;
	public TopBarScript topBarScript;

	public GameState gameState;
	public int foodIndex = 1;
	public int foodShow;
	public int totalFoodShow;

	private int frameCount;
	private int FRAME_THRESHOLD = 6;
	private Vector3 START_FOOD_POS = new Vector3(-8.0f, -.3f, 0);
	private Vector3 END_FOOD_POS = new Vector3(8.0f, -.3f, 0);
	private int foodCount;
	private int spiceCount;
	private int upgradeLevel;
	private int doubleGuard;
	private int lifeGuard;

	private bool firstTouched;
	private bool anyWrong;
	private bool[] pressedSpice;
	private bool[] targetSpice;
	private Vector3[] baloonSpicePos;
	private FoodScript3 activeFoodScript;

	// Use this for initialization
	void Start () 
	{
		gameState = GameState.FOOD_IN;

		// Difficulty up to 2 serves 2 foods, up to 4 serves 3, and above that serves 4.
		if(GameManager.difficulty <= 1)
		{
			foodShow = 2;
		}
		else if(GameManager.difficulty <= 2)
		{
			foodShow = 2;
		}
		else if(GameManager.difficulty <= 3)
		{
			foodShow = 3;
		}
		else if(GameManager.difficulty <= 4)
		{
			foodShow = 3;
		}
		else
		{
			foodShow = 4;
		}
		totalFoodShow = foodShow;

		spiceCount = spiceTransform.Length;
		baloonSpicePos = new Vector3[spiceCount];
		// The three balloon slots need at least three spices.
		baloonSpicePos[0] = new Vector3(0f, 3.5f, 0f);
		baloonSpicePos[1] = new Vector3(-2.4f, 3.4f, 0f);
		baloonSpicePos[2] = new Vector3(2.4f, 3.4f, 0f);

		foodCount = foodScript.Length;
		pressedSpice = new bool[spiceCount];
		targetSpice = new bool[spiceCount];

		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;

		// The upgrade sprites are indexed by the level itself, so each array needs entries up to
		// the highest level.
		upgradeLevel = System.Convert.ToInt32(DataHandler.playerData.GameUpgrade[2]) - '0';
		if(upgradeLevel > 0)
		{
			spiceSprite[0].sprite = chilliUpgrades[upgradeLevel];
			spiceSprite[1].sprite = pepperUpgrades[upgradeLevel];
			spiceSprite[2].sprite = garlicUpgrades[upgradeLevel];

			spiceButtonSprite[0].sprite = chilliUpgrades[upgradeLevel];
			spiceButtonSprite[1].sprite = pepperUpgrades[upgradeLevel];
			spiceButtonSprite[2].sprite = garlicUpgrades[upgradeLevel];
		}

		// Level 2 grants one doubleGuard and level 3 one lifeGuard. Each is a single-use counter.
		if(upgradeLevel >= 2)
		{
			doubleGuard = 1;
		}

		if(upgradeLevel >= 3)
		{
			lifeGuard = 1;
		}
	}

	void Update()
	{
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown 
			&& Input.GetKeyDown(KeyCode.Escape))
		{
			questionBtnPressed();
		}

		if(!GameManager.paused && !GameManager.end && !GameManager.tutorial)
		{
			// A timeout fails the round only during WAIT_FOR_INPUT.
			if(GameManager.currentTime <= 0 && foodShow > 0 
				&& gameState == GameState.WAIT_FOR_INPUT)
			{
				navigatorText.enabled = false;
				wrongImage.enabled = true;
				if(KitchenSaga.SOUND_ON == 1)
					wrongSound.Play();
				resultScript.progressToResult(false);
			}
			else
			{
				if(GameManager.instructionShown)
				{
					// The state blocks run in sequence within one Update, so a state set by one
					// block can be handled by the next in the same frame. For example,
					// SHOWING_RESULT can pass through SHOW_RESULT to FOOD_OUT.
					if(gameState == GameState.FOOD_IN)
					{
						// End game if food exhausted
						if(foodShow <= 0)
						{
							navigatorText.enabled = false;
							resultScript.progressToResult(true);
							return;
						}

						// Serve food
						serveFood(Random.Range(0, foodCount));
						gameState = GameState.FOOD_ANIM_IN;
						shakeSound.Stop();
						if(KitchenSaga.SOUND_ON == 1)
							swooshSound.Play();

						// Update navigator
						navigatorText.enabled = true;
						// The index is incremented after use, so the first food reads "1 / 3".
						navigatorText.text = (foodIndex++)+"" + " / " + totalFoodShow;
					}

					if(gameState == GameState.SPICE_SHOW)
					{
						randomTargetSpice();
						frameCount = 0;
						firstTouched = false;
						gameState = GameState.WAIT_FOR_INPUT;
					}

					if(gameState == GameState.WAIT_FOR_INPUT)
					{
						// The counter starts after the frame of the first touch. A touch on frame
						// f reaches 6 on frame f+6.
						if(firstTouched)
							frameCount++;

						if (Input.touchCount > 0)
						{
							foreach (Touch touch1 in Input.touches)
							{
								Vector2 pos = (Vector2) Camera.main.ScreenToWorldPoint(touch1.position);
								Collider2D hit = Physics2D.OverlapPoint(pos);
								if (hit != null)
								{
									// The collider's x picks the spice: negative gives 0, zero
									// gives 1 and positive gives 2. The pressed spice drops to y
									// -4 as feedback.
									int tempI = hit.transform.position.x > 0? 2 : hit.transform.position.x < 0 ? 0 : 1;
									pressedSpice[tempI] = true;
									var tempVector = spiceTransform[tempI].position;
									tempVector.y = -4f;
									spiceTransform[tempI].position = tempVector;
									firstTouched = true;
								}
							}
						}

						if(frameCount >= FRAME_THRESHOLD)
						{
							gameState = GameState.SHOWING_RESULT;
							if(KitchenSaga.SOUND_ON == 1)
								shakeSound.Play();
						}
					}

					if(gameState == GameState.SHOWING_RESULT)
					{
						// A missing spice and an extra spice both count as wrong.
						for(int i = 0; i < spiceCount; i++)
						{
							if(targetSpice[i] != pressedSpice[i])
							{
								anyWrong = true;
								break;
							}
						}

						if(anyWrong)
						{
							// lifeGuard forgives a single mismatch.
							if(lifeGuard > 0)
							{
								anyWrong = false;
								lifeGuard--;
							}
							else
							{
								navigatorText.enabled = false;
								wrongImage.enabled = true;
								if(KitchenSaga.SOUND_ON == 1)
									wrongSound.Play();
								resultScript.progressToResult(false);
							}
						}
							
						gameState = GameState.SHOW_RESULT;
					}

					// After an unforgiven mismatch, anyWrong stays true, so the state stays at
					// SHOW_RESULT and FOOD_OUT is never reached.
					if(gameState == GameState.SHOW_RESULT && !anyWrong)
					{
						StartCoroutine(resetSpiceAndResult());					
						gameState = GameState.FOOD_OUT;
					}

					if(gameState == GameState.FOOD_OUT)
					{
						foodShow--;

						baloonSprite[0].enabled = false;
						baloonSprite[1].enabled = false;
						baloonSprite[2].enabled = false;

						spiceSprite[0].enabled = false;
						spiceSprite[1].enabled = false;
						spiceSprite[2].enabled = false;

						activeFoodScript.playEndAnim();

						gameState = GameState.FOOD_ANIM_OUT;
					}
				}
			}
		}
	}

	IEnumerator resetSpiceAndResult()
	{
		// After 0.15 s, every spice returns to y -5.
		yield return new WaitForSeconds(0.15f);
		//reset spice to original position
		Vector3 currPos = spiceTransform[0].position;
		currPos.y = -5.0f;
		spiceTransform[0].position = currPos;
		currPos = spiceTransform[1].position;
		currPos.y = -5.0f;
		spiceTransform[1].position = currPos;
		currPos = spiceTransform[2].position;
		currPos.y = -5.0f;
		spiceTransform[2].position = currPos;
	}

	private void randomTargetSpice()
	{
		// Draws a count from 1 to spiceCount. On difficulty 1 or 3, a roll of 2 becomes 1 and any
		// other roll is drawn again.
		int randomNum = Random.Range(1, spiceCount+1);

		if(GameManager.difficulty == 1 || GameManager.difficulty == 3)
		{
			if(randomNum == 2)
				randomNum = 1;
			else if(randomNum != 2)
				randomNum = Random.Range(1, spiceCount+1);
		}

		// The first two-spice order becomes a three-spice one, only once.
		if(doubleGuard > 0 && randomNum == 2)
		{
			randomNum = 3;
			doubleGuard--;
		}
			
		int[] indexArr = new int[spiceCount];
		for(int i = 0; i < spiceCount; i++)
		{
			targetSpice[i] = false;
			pressedSpice[i] = false;
			indexArr[i] = i;
		}

		// The first randomNum entries of the shuffled indices become the target spices, filling
		// the balloon slots in order.
		for(int i = 0; i < spiceCount; i++)
		{
			int rnd = Random.Range(0, spiceCount);
			int tmp = indexArr[i];
			indexArr[i] = indexArr[rnd];
			indexArr[rnd] = tmp;
		}

		for(int i = 0; i < randomNum; i++)
		{
			baloonSprite[i].enabled = true;
			spiceTargetTransform[indexArr[i]].position = baloonSpicePos[i];
			spiceSprite[indexArr[i]].enabled = true;

			if(upgradeLevel > 0)
			{
				if(indexArr[i] == 0)
				{
					spiceSprite[indexArr[i]].sprite = chilliUpgrades[upgradeLevel];
				}
				else if(indexArr[i] == 1)
				{
					spiceSprite[indexArr[i]].sprite = pepperUpgrades[upgradeLevel];
				}
				else if(indexArr[i] == 2)
				{
					spiceSprite[indexArr[i]].sprite = garlicUpgrades[upgradeLevel];
				}
			}

			targetSpice[indexArr[i]] = true;
		}
	}

	private void serveFood(int index)
	{
		//re-initialized for upgrade guard
		for(int i = 0; i < spiceCount; i++)
		{
			pressedSpice[i] = false;
		}

		// The chosen food enters from x -8 and later leaves at x +8.
		activeFoodScript = foodScript[index];
		activeFoodScript.setStartPos(START_FOOD_POS);
		activeFoodScript.setEndPos(END_FOOD_POS);
		activeFoodScript.playStartAnim();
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
