using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Burger mini game: show the wanted stack, let the player tap parts in order, then compare the two
/// stacks by name.
/// </summary>
public class GlobalScript13 : MonoBehaviour {
	//eneum for the state of the game
	private enum GameState {
		QUESTION_SHOW = 0,
		INITIALIZE,
		PLAY,
		COMPARE
	};
	
	//reality scroll start y value
	private float DISPLAY_START_Y = -1.8f;
	
	//scale factor of display material
	private float DISPLAY_SCALE_FACTOR = 1.0f;
	
	//reality scroll start y value
	private float SCROLL_START_Y = -1.4f;
	
	//scale factor of the top
	private float SCROLL_SCALE_FACTOR = 0.6f;
	
	//min x value of the arrow
	private float ARROW_MIN_X = -1.2f;
	
	//max x value of the arrow
	private float ARROW_MAX_X = -1;
	
	//arrow velocity value. if curArrowSpeed < 0 than the arrow has to move to the right
	private float curArrowVelocity = 0.5f;
	
	//the two layers for the materials
	private string DISPLAY_LAYER_NAME = "Layer2";
	private string SCROLL_LAYER_NAME = "Layer1";
	
	//materialDict
	private Dictionary<String, int> materialDict = new Dictionary<String, int>();
	
	//gameState
	private GameState gameState;
	
	//time for showing the display materials
	public float buttonShowTime;
	private float curButtonShowTime;
	
	//time for comparing the two burgers
	public float compareAnimTime;
	
	//current y values for display and scroll at the next new burger material
	private float curDisplayY;
	private float curRealityY;

	//time of showing the question
	private float questionShowTime;
	
	//compare time
	private float curCompareTime;
	
	//having a single touch
	private bool hasNotBeenTouched = true;
	
	//current material value count
	private int materialCount;
	
	//current chosen material count
	private int materialChoosen;

	//upgrade level
	private int upgradeLevel;
	
	//generated expectation
	private GameObject[] expectationObjs;
	
	//objects, which will be showed in scroll and expectation
	private GameObject[] realityObjs;
	private GameObject[] displayObjs;

	//shared vars
	public SpriteRenderer[] rectObjSprite;
	public SpriteRenderer[] materialButtonSprite;
	public Collider2D[] rectObjCollider;
	public AudioSource[] rectObjSound;
	public GameObject[] materials;
	public GameObject[] materialButtons;
	public GameObject arrowObj;
	public GameObject rectFrame;
	public Transform realityScrollTransform;
	public Transform expectationScrollTransform;
	public ScrollScript realityScrollScript;
	public ScrollScript expectationScrollScript;
	public TextScript realityTextScript;
	public TextScript expectationTextScript;

	//sprites
	public Sprite[] rectUpgrades;
	public Sprite rectCover;

	//a sprite that is triggered when player lost the game
	public SpriteRenderer wrongImage;

	//sounds
	public AudioSource wrongSound;

	//for multiple canvas phones
	public CanvasScaler canvasScaler;

	//camera and group for pausing the game
	public Camera screenFaderCamera;
	public CanvasGroup screenFaderCanvasGroup;

	//scripts
	public TopBarScript topBarScript;
	public ResultScript resultScript;
	
	void Start() {
		//set burger rects by upgrade
		upgradeLevel = DataHandler.playerData.GameUpgrade[12] - 48;
		for (int i = 0; i < rectObjSprite.Length; i++) {
			rectObjSprite[i].sprite = rectUpgrades[upgradeLevel];
		}
		
		if (upgradeLevel >= 3) {
			rectFrame.SetActive(true);
		}

		// Any upgrade hides the buttons at index 3 and 7 because those parts are placed
		// automatically.
		if (upgradeLevel > 0) {
			rectObjCollider[3].enabled = false;
			materialButtonSprite[3].enabled = false;

			rectObjCollider[7].enabled = false;
			materialButtonSprite[7].enabled = false;
		}

		//check difficulty and set new material value count
		materialCount = 2 + GameManager.difficulty;
		// Seconds the wanted burger is shown before play; level 2 and up adds one second.
		questionShowTime = 2;
		if (upgradeLevel >= 2) {
			questionShowTime++;
		}

		//create new array for expectation materials and displayed materials
		expectationObjs = new GameObject[materialCount];
		realityObjs = new GameObject[materialCount];
		displayObjs = new GameObject[materialCount];

		//lets generate a new expectation now
		generateExpectation();
		
		//set texts
		float textScale = LocalizationClass.GetTextScaleFloat();
		realityTextScript.setSortingLayer(SCROLL_LAYER_NAME);
		realityTextScript.setSortingOrder(999);
		realityTextScript.setText(LocalizationClass.GetTextValue("Game13.Main.Reality"));
		realityTextScript.setFontSizeByScale(textScale);

		expectationTextScript.setSortingLayer(SCROLL_LAYER_NAME);
		expectationTextScript.setSortingOrder(999);
		expectationTextScript.setText(LocalizationClass.GetTextValue("Game13.Main.Expectation"));
		expectationTextScript.setFontSizeByScale(textScale);
		
		
		//continue with material dictionary
		materialDict.Add("Rect00", 5);
		materialDict.Add("Rect01", 7);
		materialDict.Add("Rect02", 4);
		materialDict.Add("Rect03", 1);
		
		
		materialDict.Add("Rect10", 2);
		materialDict.Add("Rect11", 3);
		materialDict.Add("Rect12", 6);
		materialDict.Add("Rect13", 0);


		//set canvas scaler
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
	}

	/// <summary>
	/// Builds the wanted burger in the scroll from bottom to top with fixed first and last parts.
	/// </summary>
	void generateExpectation() {
		// Middle parts are materials 2 to 7, so each appears at most once per burger.
		int[] preFilled = new int[6];
		for (int i = 0; i < preFilled.Length; i++) {
			preFilled[i] = 2 + i;
		}
		
		for (int i = 0; i < preFilled.Length; i++) {
			// Random swaps shuffle the middle parts; the first entries are used in order.
			int index = UnityEngine.Random.Range(0, preFilled.Length);
			int tmp = preFilled[index];
			preFilled[index] = preFilled[i];
			preFilled[i] = tmp;
		}
		
		//the material counter
		int materialCounter = 0;

		//set curScrollY value
		float curScrollY = SCROLL_START_Y;
		
		//sorting layer
		int curSortingLayer = 1;

		//list for object index
		List<string> objList = new List<string>();

		//iterate and set expectation scrollview
		for (int i = 0; i < materialCount; i++) {
			int realIndex = -1;
			
			if (i == 0) {
				//always set first burger part, before cake
				realIndex = 0;
			}
			else if (i == materialCount - 1) {
				//always set last burger part, the cake
				realIndex = 1;
			}
			else {
				realIndex = preFilled[materialCounter];
				materialCounter++;
			}

			//add object name
			objList.Add(materials[realIndex].name);
			
			//instantiate new game object
			expectationObjs[i] = Instantiate(materials[realIndex], Vector3.zero, Quaternion.identity) as GameObject;
			
			//set transform values
			expectationObjs[i].transform.parent = expectationScrollTransform;
			expectationObjs[i].transform.localPosition = new Vector3(0, curScrollY, 0);
			expectationObjs[i].transform.localScale = new Vector3(SCROLL_SCALE_FACTOR, SCROLL_SCALE_FACTOR, 1);

			//set scale factor for material
			expectationObjs[i].GetComponent<BurgerMaterial>().scaleFactor = SCROLL_SCALE_FACTOR;

			//set sorting layer values
			expectationObjs[i].GetComponent<SpriteRenderer>().sortingLayerName = SCROLL_LAYER_NAME;
			// Each later part gets a higher sorting order so it draws over the one below it.
			expectationObjs[i].GetComponent<SpriteRenderer>().sortingOrder = curSortingLayer++;
			
			//set new y value
			curScrollY += expectationObjs[i].GetComponent<BurgerMaterial>().getDistance();
		}

		// From level 3, buttons for parts not in the burger are covered and disabled, as are the
		// auto-placed 3 and 7.
		if (upgradeLevel >= 3) {
			for (int i = 0; i < materialButtons.Length; i++) {
				if (!objList.Contains(materialButtons[i].name) || i == 3 || i == 7) {
					GameObject parent = materialButtons[i].transform.parent.gameObject;
					parent.GetComponent<Collider2D>().enabled = false;
					parent.GetComponent<SpriteRenderer>().sprite = rectCover;
					materialButtonSprite[i].enabled = false;
				}
			}
		}
	}
	
	void Update() {
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && gameState == GameState.PLAY && Input.GetKeyDown(KeyCode.Escape)) {
			questionBtnPressed();
		}

		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown) {
			//lets go to our switch case, because we have too much stuff to do
			if (gameState == GameState.QUESTION_SHOW) {
				//wait some before we start with showing
				if (questionShowTime <= 0) {
					realityScrollScript.initializeMove(1);
					expectationScrollScript.initializeMove(-1);

					Vector3 v = arrowObj.transform.localPosition;
					v.y = SCROLL_START_Y;
					arrowObj.transform.localPosition = v;
					
					curRealityY = SCROLL_START_Y;
					curDisplayY = DISPLAY_START_Y;

					gameState = GameState.INITIALIZE;
				}
				
				// The game stays paused while the question shows, so the game timer does not run.
				GameManager.paused = true;
				questionShowTime -= Time.deltaTime;
			}
			else if (gameState == GameState.INITIALIZE) {
				//wait till button showTime is over
				curButtonShowTime += Time.deltaTime;
				for (int i = 0; i < materialButtons.Length; i++) {
					// Buttons grow from zero to 0.75 scale across buttonShowTime.
					materialButtons[i].transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * 0.75f, curButtonShowTime / buttonShowTime);
				}
				
				//lets check if the animation is over
				if (curButtonShowTime >= buttonShowTime) {
					// With an upgrade the bottom part is placed for the player, filling slot 0
					// before taps start.
					if (upgradeLevel >= 1) {
						rectObjCollider[7].enabled = false;
						materialButtons[7].SetActive(false);
						if (KitchenSaga.SOUND_ON == 1) {
							rectObjSound[7].Play();
						}
						
						//instantiate new object and display it
						realityObjs[materialChoosen] = Instantiate(materials[0], Vector3.zero, Quaternion.identity) as GameObject;
						realityObjs[materialChoosen].transform.parent = realityScrollTransform;
						realityObjs[materialChoosen].transform.localPosition = new Vector3(0, curRealityY, 0);
						realityObjs[materialChoosen].transform.localScale = new Vector3(SCROLL_SCALE_FACTOR, SCROLL_SCALE_FACTOR, 1);
						
						//set scale factor for material
						realityObjs[materialChoosen].GetComponent<BurgerMaterial>().scaleFactor = SCROLL_SCALE_FACTOR;
						
						//set sorting layer
						realityObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingLayerName = SCROLL_LAYER_NAME;
						realityObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingOrder = materialChoosen + 1;

						//set y value
						curRealityY += realityObjs[materialChoosen].GetComponent<BurgerMaterial>().getDistance(1);

						//set arrow position
						Vector3 vec = arrowObj.transform.localPosition;
						vec.y = curRealityY;
						arrowObj.transform.localPosition = vec;
						
						//instantiate new object and display it
						displayObjs[materialChoosen] = Instantiate(materials[0], Vector3.zero, Quaternion.identity) as GameObject;
						displayObjs[materialChoosen].transform.position = new Vector3(0, curDisplayY, 0);
						displayObjs[materialChoosen].transform.localScale = new Vector3(DISPLAY_SCALE_FACTOR, DISPLAY_SCALE_FACTOR, 1);

						//set scale factor for material
						displayObjs[materialChoosen].GetComponent<BurgerMaterial>().scaleFactor = DISPLAY_SCALE_FACTOR;
						
						//set sorting layer
						displayObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingLayerName = DISPLAY_LAYER_NAME;
						displayObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingOrder = materialChoosen + 1;

						//set y value
						curDisplayY += displayObjs[materialChoosen].GetComponent<BurgerMaterial>().getDistance(0.23f); 

						materialChoosen++;
					}
					gameState = GameState.PLAY;
					GameManager.paused = false;
				}
			}
			else if (gameState == GameState.PLAY && !GameManager.paused) {
				//check time, if game is over
				if (GameManager.currentTime <= 0) {
					wrongImage.enabled = true;
					if (KitchenSaga.SOUND_ON == 1) {
						wrongSound.Play();
					}
					resultScript.progressToResult(false);
				}
				
				//check touches
				if (Input.touchCount > 0) {	
					// Only one part per touch; the flag resets when no finger is down, so a held
					// finger cannot place several.
					if (hasNotBeenTouched) {
						Touch touch = Input.GetTouch(0);
						if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
							Vector3 v = Camera.main.ScreenToWorldPoint(touch.position);
							Collider2D col = Physics2D.OverlapPoint(v);
							// The count check stops taps after the stack is full from writing past
							// the arrays.
							if (col != null && col.gameObject.name.Contains("Rect") && materialChoosen < materialCount) {
								// Disabling the collider makes each button usable only once.
								col.gameObject.GetComponent<Collider2D>().enabled = false;
								col.transform.GetChild(0).gameObject.SetActive(false);
								if (KitchenSaga.SOUND_ON == 1) {
									col.gameObject.GetComponent<AudioSource>().Play();
								}
								
								//instantiate new object and display it
								realityObjs[materialChoosen] = Instantiate(materials[materialDict[col.gameObject.name]], Vector3.zero, Quaternion.identity) as GameObject;
								realityObjs[materialChoosen].transform.parent = realityScrollTransform;
								realityObjs[materialChoosen].transform.localPosition = new Vector3(0, curRealityY, 0);
								realityObjs[materialChoosen].transform.localScale = new Vector3(SCROLL_SCALE_FACTOR, SCROLL_SCALE_FACTOR, 1);
								
								//set scale factor for material
								realityObjs[materialChoosen].GetComponent<BurgerMaterial>().scaleFactor = SCROLL_SCALE_FACTOR;
								
								//set sorting layer
								realityObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingLayerName = SCROLL_LAYER_NAME;
								realityObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingOrder = materialChoosen + 1;

								//set y value
								curRealityY += realityObjs[materialChoosen].GetComponent<BurgerMaterial>().getDistance(1);

								//set arrow position
								Vector3 vec = arrowObj.transform.localPosition;
								vec.y = curRealityY;
								arrowObj.transform.localPosition = vec;
								
								//instantiate new object and display it
								displayObjs[materialChoosen] = Instantiate(materials[materialDict[col.gameObject.name]], Vector3.zero, Quaternion.identity) as GameObject;
								displayObjs[materialChoosen].transform.position = new Vector3(0, curDisplayY, 0);
								displayObjs[materialChoosen].transform.localScale = new Vector3(DISPLAY_SCALE_FACTOR, DISPLAY_SCALE_FACTOR, 1);

								//set scale factor for material
								displayObjs[materialChoosen].GetComponent<BurgerMaterial>().scaleFactor = DISPLAY_SCALE_FACTOR;
								
								//set sorting layer
								displayObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingLayerName = DISPLAY_LAYER_NAME;
								displayObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingOrder = materialChoosen + 1;

								//set y value
								curDisplayY += displayObjs[materialChoosen].GetComponent<BurgerMaterial>().getDistance(0.23f); 

								materialChoosen++;

								// With an upgrade the top part is added by itself when one slot is
								// left, so it is always last.
								if (upgradeLevel >= 1 && materialChoosen >= materialCount - 1) {
									rectObjCollider[3].enabled = false;
									materialButtons[3].SetActive(false);
									if (KitchenSaga.SOUND_ON == 1) {
										rectObjSound[3].Play();
									}
									//instantiate new object and display it
									realityObjs[materialChoosen] = Instantiate(materials[1], Vector3.zero, Quaternion.identity) as GameObject;
									realityObjs[materialChoosen].transform.parent = realityScrollTransform;
									realityObjs[materialChoosen].transform.localPosition = new Vector3(0, curRealityY, 0);
									realityObjs[materialChoosen].transform.localScale = new Vector3(SCROLL_SCALE_FACTOR, SCROLL_SCALE_FACTOR, 1);
									
									//set scale factor for material
									realityObjs[materialChoosen].GetComponent<BurgerMaterial>().scaleFactor = SCROLL_SCALE_FACTOR;
									
									//set sorting layer
									realityObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingLayerName = SCROLL_LAYER_NAME;
									realityObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingOrder = materialChoosen + 1;
									
									//set y value
									curRealityY += realityObjs[materialChoosen].GetComponent<BurgerMaterial>().getDistance(1);

									//set arrow position
									vec = arrowObj.transform.localPosition;
									vec.y = curRealityY;
									arrowObj.transform.localPosition = vec;
									
									//instantiate new object and display it
									displayObjs[materialChoosen] = Instantiate(materials[1], Vector3.zero, Quaternion.identity) as GameObject;
									displayObjs[materialChoosen].transform.position = new Vector3(0, curDisplayY, 0);
									displayObjs[materialChoosen].transform.localScale = new Vector3(DISPLAY_SCALE_FACTOR, DISPLAY_SCALE_FACTOR, 1);

									//set scale factor for material
									displayObjs[materialChoosen].GetComponent<BurgerMaterial>().scaleFactor = DISPLAY_SCALE_FACTOR;
									
									//set sorting layer
									displayObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingLayerName = DISPLAY_LAYER_NAME;
									displayObjs[materialChoosen].GetComponent<SpriteRenderer>().sortingOrder = materialChoosen + 1;
									
									//set y value
									curDisplayY += displayObjs[materialChoosen].GetComponent<BurgerMaterial>().getDistance(0.23f); 
									
									materialChoosen++;
								}

								hasNotBeenTouched = false;
							}
						}
					}
				}
				else {
					hasNotBeenTouched = true;
				}

				// A full stack ends play and pauses the timer while the stacks are compared.
				if (materialChoosen >= materialCount) {
					arrowObj.SetActive(false);
					expectationScrollScript.initializeMove(1);

					gameState = GameState.COMPARE;
					GameManager.paused = true;
				}
			}
			else if (gameState == GameState.COMPARE) {
				curCompareTime += Time.deltaTime;
				if (curCompareTime >= compareAnimTime) {
					bool isAccurate = true;
					for (int i = 0; i < materialCount; i++) {
						// Instantiated objects get "(Clone)" appended to the name on both sides,
						// so equal prefabs still compare equal.
						if (expectationObjs[i].name != realityObjs[i].name) {
							isAccurate = false;
							break;
						}
					}

					if (isAccurate) {
						resultScript.progressToResult(true);
						GameManager.paused = false;
					}
					else {
						wrongImage.enabled = true;
						if (KitchenSaga.SOUND_ON == 1) {
							wrongSound.Play();
						}
						resultScript.progressToResult(false);
						GameManager.paused = false;
					}
				}
			}
			
			//check arrow
			Vector3 arrowVec = arrowObj.transform.localPosition;
			// The arrow bounces between -1.2 and -1 at 0.5 units per second, reversing at either
			// edge.
			arrowVec.x = Mathf.Clamp(arrowVec.x + curArrowVelocity * Time.deltaTime, ARROW_MIN_X, ARROW_MAX_X);
			arrowObj.transform.localPosition = arrowVec;
			
			if (arrowVec.x >= ARROW_MAX_X || arrowVec.x <= ARROW_MIN_X) {
				curArrowVelocity *= -1;
			}
		}
	}

	public void questionBtnPressed() {
		// Pause only works during play, unlike the powder game, and the top bar is told only when
		// allowed.
		if (GameManager.instructionShown && !GameManager.end && !GameManager.tutorial && gameState == GameState.PLAY) {
			if (GameManager.paused) {
				GameManager.paused = false;
				screenFaderCamera.enabled = false;
			} else {
				GameManager.paused = true;
				screenFaderCamera.enabled = true;
				screenFaderCanvasGroup.alpha = 0.9f;
			}
			topBarScript.questionBtnPressed();
		}
	}
}
