/*
 * Runs a drink-sorting round in which each beverage appears half full and must be swiped right
 * (index 3 to 5) or left (0 to 2) before a countdown ends. Update steps a state machine: 1
 * prepares a beverage, 2 waits for showBeverage to grow it, 3 reads the swipe and ticks the timer,
 * 4 holds briefly, and 5 judges. Three correct sorts win, while one wrong swipe or a timeout
 * loses. The upgrade level picks the dispenser sprite, timer text layout, instant reveal at level
 * 0, delayed timer start at 2 and 3, and a touch pause at 3.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GlobalScript14 : MonoBehaviour
{

	public Transform timeTextTransform;

	public Transform beverageTransform;

	public Transform hotBtnTransform;

	public Transform coldBtnTransform;

	public TextScript timeTextScript;

	public Collider2D collider;

	public SpriteRenderer beverageSprite;

	public SpriteRenderer dispenserSprite;

	public SpriteRenderer wrongImage;

	public Sprite[] halfBeverage;

	public Sprite[] fullBeverage;

	public Sprite[] dispenser;

	public AudioSource audio;

	public AudioSource wrongSound;

	public CanvasScaler canvasScaler;

	public Camera screenFaderCamera;

	public CanvasGroup screenFaderCanvasGroup;

	public ResultScript resultScript;

	public TopBarScript topBarScript;

	private Vector2 startPos;

	private Vector2 endPos;

	private int gameState;

	private int totalBeverages;

	private int currentBeverage;

	private int beverageIndex;

	private int upgradeLevel;

	private float swipeCountdown;

	private float disappearDelayTime;

	private bool touched;

	private bool wrong;

	private bool swiped;

	private bool startTimer;

	private bool enumeratorStarted;

	private bool pauseTimer;

	private bool timerPaused;

	private void Start()
	{
		timeTextScript.setSortingLayer("Layer2");
		gameState = 1;
		currentBeverage = 1;
		totalBeverages = 3;
		touched = false;
		// The dispenser lookup and the branches below expect a level from 0 to 3; levels 0 and 1
		// share one timer layout.
		upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId - 1]) - 48;
		dispenserSprite.sprite = dispenser[upgradeLevel];
		if (upgradeLevel == 0)
		{
			timeTextTransform.localPosition = new Vector3(0f, 1.97f, 0f);
			timeTextScript.SetFontColor(Color.black);
		}
		else if (upgradeLevel == 1)
		{
			timeTextTransform.localPosition = new Vector3(0f, 1.97f, 0f);
			timeTextScript.SetFontColor(Color.black);
		}
		else if (upgradeLevel == 2)
		{
			timeTextTransform.localPosition = new Vector3(0f, 4.29f, 0f);
			timeTextScript.SetFontColor(Color.black);
		}
		else if (upgradeLevel == 3)
		{
			timeTextTransform.localPosition = new Vector3(0f, 4.66f, 0f);
			timeTextScript.SetFontColor(Color.white);
		}
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
	}

	private void Update()
	{
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
		{
			questionBtnPressed();
		}
		if (!GameManager.paused && !GameManager.end && !GameManager.tutorial && GameManager.instructionShown)
		{
			if (gameState == 1)
			{
				// Range excludes 6, so the index is 0 to 5; indices 0 to 2 belong on the left and
				// 3 to 5 on the right.
				beverageIndex = UnityEngine.Random.Range(0, 6);
				beverageTransform.position = new Vector3(0f, -2.84f, 0f);
				beverageSprite.sprite = halfBeverage[beverageIndex];
				beverageSprite.enabled = true;
				// State 2 has no branch in Update; showBeverage moves it on to 3.
				gameState = 2;
				if (upgradeLevel == 0)
				{
					// With instant set, the coroutine sets state 3 before its first yield, so
					// input is read from the next frame.
					StartCoroutine(showBeverage(true));
				}
				else
				{
					StartCoroutine(showBeverage(false));
				}
				hotBtnTransform.localPosition = new Vector3(-0.91f, 4.8f, 0f);
				coldBtnTransform.localPosition = new Vector3(0.85f, 4.8f, 0f);
				// Difficulty 1 gives 1.2 s and difficulty 3 gives 1.0 s; each step removes 0.1 s.
				swipeCountdown = 1.2f - (GameManager.difficulty - 1) * 0.1f;
				disappearDelayTime = 0.2f;
				// Clearing these flags for each beverage lets the start delay run again and
				// re-arms the level 3 pause.
				enumeratorStarted = false;
				startTimer = false;
				timerPaused = false;
				pauseTimer = false;
				updateTimeText();
			}
			else if (gameState == 3)
			{
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
						Vector2 touchPos = new Vector2(worldPos.x, worldPos.y);
						// A swipe only counts if the touch begins on this collider.
						if (collider == Physics2D.OverlapPoint(touchPos))
						{
							touched = true;
							startPos = touchPos;
							// At level 3 the first touch on each beverage freezes the countdown
							// for 0.5 s, and timerPaused limits this to once.
							if (upgradeLevel == 3 && !timerPaused)
							{
								pauseTimer = true;
								timerPaused = true;
								StartCoroutine(timerPauseDelay());
							}
						}
					}
					else if (Input.GetTouch(0).phase == TouchPhase.Moved && touched)
					{
						Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
						endPos = new Vector2(worldPos.x, worldPos.y);
						// A sideways drag of 0.2 world units or more ends input for this beverage.
						// A wrong direction still moves the drink to that side and is judged in
						// state 5.
						if (Mathf.Abs(endPos.x - startPos.x) >= 0.2f)
						{
							gameState = 4;
							// swiped keeps the timeout branch below, which still runs this frame,
							// from also marking the swipe wrong.
							swiped = true;
							pauseTimer = false;
							if (endPos.x > startPos.x)
							{
								touched = false;
								if (beverageIndex > 2)
								{
									beverageSprite.sprite = fullBeverage[beverageIndex];
									beverageTransform.position = new Vector3(0.92f, -2.84f, 0f);
									coldBtnTransform.localPosition = new Vector3(0.85f, 4.7f, 0f);
									if (KitchenSaga.SOUND_ON == 1)
									{
										audio.Play();
									}
								}
								else
								{
									beverageTransform.position = new Vector3(0.92f, -2.84f, 0f);
									wrong = true;
								}
							}
							else if (endPos.x < startPos.x)
							{
								touched = false;
								if (beverageIndex <= 2)
								{
									beverageSprite.sprite = fullBeverage[beverageIndex];
									beverageTransform.position = new Vector3(-0.84f, -2.84f, 0f);
									hotBtnTransform.localPosition = new Vector3(-0.91f, 4.7f, 0f);
									if (KitchenSaga.SOUND_ON == 1)
									{
										audio.Play();
									}
								}
								else
								{
									beverageTransform.position = new Vector3(-0.84f, -2.84f, 0f);
									wrong = true;
								}
							}
						}
					}
					if ((Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) && touched)
					{
						touched = false;
					}
				}
				// Levels 2 and 3 start the countdown 0.3 s after input opens; enumeratorStarted
				// allows one coroutine per beverage.
				if (upgradeLevel == 2 || upgradeLevel == 3)
				{
					if (!enumeratorStarted)
					{
						StartCoroutine(timerStartDelay());
						enumeratorStarted = true;
					}
				}
				else
				{
					startTimer = true;
				}
				if (startTimer && !pauseTimer)
				{
					// Reaching zero without a swipe counts as wrong.
					if (swipeCountdown > 0f)
					{
						swipeCountdown -= Time.deltaTime;
					}
					else
					{
						swipeCountdown = 0f;
						if (!swiped)
						{
							wrong = true;
						}
						gameState = 4;
					}
				}
				updateTimeText();
			}
			else if (gameState == 4)
			{
				// swiped is cleared here so that the next beverage's timeout can mark it wrong.
				swiped = false;
				// The result is held for 0.2 s before judging.
				disappearDelayTime -= Time.deltaTime;
				if (disappearDelayTime <= 0f)
				{
					gameState = 5;
				}
			}
			else if (gameState == 5)
			{
				// wrong is never cleared, so one mistake ends the round; otherwise the third
				// correct drink wins.
				if (wrong)
				{
					wrongImage.enabled = true;
					if (KitchenSaga.SOUND_ON == 1)
					{
						wrongSound.Play();
					}
					resultScript.progressToResult(false);
				}
				else if (currentBeverage >= totalBeverages)
				{
					resultScript.progressToResult(true);
				}
				else
				{
					beverageSprite.enabled = false;
					currentBeverage++;
					gameState = 1;
				}
			}
		}
	}

	private void updateTimeText()
	{
		int seconds = (int)swipeCountdown;
		// The fraction becomes milliseconds padded to three digits, so 1.05 s is shown as "1.050".
		int milliseconds = (int)(Mathf.Repeat(swipeCountdown, 1f) * 1000f);
		timeTextScript.setText(seconds + "." + milliseconds.ToString("000"));
	}

	public void questionBtnPressed()
	{
		// Pausing only toggles once instructions are shown and outside tutorial or end, but the
		// top bar is notified either way.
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

	private IEnumerator showBeverage(bool instant)
	{
		float lerpValue = 0f;
		float lerpSpeed = 5f;
		if (instant)
		{
			lerpValue = 1f;
		}
		// At speed 5 the grow takes about 0.2 s; Lerp clamps, so overshooting past 1 still ends at
		// full scale.
		while (lerpValue < 1f)
		{
			lerpValue += lerpSpeed * Time.deltaTime;
			beverageTransform.localScale = Vector2.Lerp(Vector2.zero, Vector2.one, lerpValue);
			yield return 0;
		}
		beverageTransform.localScale = Vector2.Lerp(Vector2.zero, Vector2.one, lerpValue);
		gameState = 3;
	}

	private IEnumerator timerStartDelay()
	{
		yield return new WaitForSeconds(0.3f);
		startTimer = true;
	}

	private IEnumerator timerPauseDelay()
	{
		yield return new WaitForSeconds(0.5f);
		pauseTimer = false;
	}
}
