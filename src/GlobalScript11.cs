/*
 * Builds a stack of 5 to 10 china pieces from prefabs and rocks it with tilt input until the timer
 * runs out. Start picks each prefab under caps on bowls and cups, spaces pieces by tag and parents
 * each one to the piece before it. FixedUpdate pushes every piece with an impulse that weakens
 * from the top down, falling back to a coroutine-flipped direction when tilt is weak. Surviving
 * the timer is a win; a loss arrives through progressToResult(false), as ChinaCheck11 calls it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GlobalScript11 : MonoBehaviour {
	private int MAX_BOWL = 2;
	private int MAX_CUP = 2;
	
	private int chinaCount;
	
	private int upgradeLevel;
	
	/// <summary>
	/// Flipped between 1 and -1 by changeRandDir; gives the sign of the fallback push.
	/// </summary>
	private float randDir = -1;
	private float ACC_SENSITIVITY = 0.6f;
	private float MIN_FORCE = 0.225f;
	private float FORCE_DIMINISH = 0.875f;
	
	private float randValue;
	/// <summary>
	/// Summed per piece in Start, then averaged, ending between 2.25 and 2.4.
	/// </summary>
	private float RAND_DIR_DIV;
	
	private GameObject[] chinas;
	private SpriteRenderer[] chinaSprite;
	private Rigidbody2D[] chinaRigidBody;
	private BoxCollider2D[] chinaCollider;
	
	public GameObject[] chinasPrefab;
	public GameObject[] cling;
	public SpriteRenderer wrongImage;
	
	//Audio
	public AudioSource cleanSound;
	public AudioSource wrongSound;
	
	//Camera
	public CanvasScaler canvasScaler;
	public Sprite[] chinaUpgrades;
	public PhysicsMaterial2D physicMaterialUpgrade;
	public Camera screenFaderCamera;
	
	public CanvasGroup screenFaderCanvasGroup;
	public ResultScript resultScript;
	public TopBarScript topBarScript;
	
	private IEnumerator changeRandDir(){
		while(!GameManager.end){
			randDir = randDir * -1;
			
			// Each wait is drawn between the last one and 2.1 times it, so intervals tend to
			// lengthen; the loop stops once the game ends.
			if (randValue == 0){
				randValue = Random.Range(0f,1f);
			} else {
				randValue = Random.Range(randValue,randValue*2.1f);
			}
			yield return new WaitForSeconds(randValue);
		}
	}
	
	private float calcDistance (string tag) {
		switch (tag){
			case "Plate" : return 0.5f;
			case "Cup" : return 1.25f;
			case "Bowl" : return 0.8f;
		}
		// Unknown tags add no spacing, so the next piece sits at the same height.
		return 0;
	}

	// Use this for initialization	
	void Start () {
		//Upgrade
		upgradeLevel = DataHandler.playerData.GameUpgrade[10] - 48;
		
		chinaCount = 5 + 1 * Mathf.Clamp(GameManager.difficulty, 0, 5);
		
		chinas = new GameObject[chinaCount];
		chinaSprite = new SpriteRenderer[chinaCount];
		chinaRigidBody = new Rigidbody2D[chinaCount];
		chinaCollider = new BoxCollider2D[chinaCount];
		
		Vector3 position;
		
		float positionY = -4.0f;
		int orderLayer = 0;
		
		int bowlCount = 0;
		int cupCount = 0;
		
		for (int i = 0;i < chinaCount;i ++){
			int randIndex;
			
			//china di pojok/tumpuk harus plate
			if (i == 0){
				// Int Random.Range excludes its upper bound: the bottom piece uses index 0–2,
				// middle pieces any but the last prefab, and the top piece the last one.
				randIndex = Random.Range(0,3);
			} else if (i == chinaCount-1){
				randIndex = chinasPrefab.Length - 1;
			} else {
				randIndex = Random.Range(0,chinasPrefab.Length-1);
			}
			
			//paksa plate di tengah
			if (i >= (chinaCount/2) && bowlCount == 0){
				// From the middle piece on, index 3 is forced while no bowl has been counted; the
				// cap checks below can still change it.
				randIndex = 3;
			}
			
			//kalo mangkok udah maksimum, gamungkin mangkok
			if (chinasPrefab[randIndex].CompareTag("Bowl") && bowlCount >= MAX_BOWL){
				randIndex = Random.Range(0,3);
			}
			
			//kalo cangkir udah maksimum, gamungkin cangkir
			if (chinasPrefab[randIndex].CompareTag("Cup") && cupCount >= MAX_CUP){
				randIndex = Random.Range(0,3);
				
			//kalo chinaleft kategorinya cup, gamungkin cangkir
			} else if (chinasPrefab[randIndex].CompareTag("Cup")){
				// Counts use tags, but this no-cups-in-a-row check reads the previous instance's
				// name.
				if (i > 0 && chinas[i-1].name.Contains("Cup")){
					randIndex = Random.Range(0,3);
				}
			}
			
			//mengatur random kecepatan bergoyang pada jarak plate, bowl, cup
			if (chinasPrefab[randIndex].CompareTag("Bowl")){
				RAND_DIR_DIV += 2.4f;
			} else if (chinasPrefab[randIndex].CompareTag("Cup")){
				RAND_DIR_DIV += 2.25f;
			} else {
				RAND_DIR_DIV += 2.25f;
			}
			
			position = new Vector3();
			
			position.x = 0;
			position.y = positionY;
			position.z = 0;
			
			chinas[i] = Instantiate(chinasPrefab[randIndex],position,Quaternion.identity)as GameObject;
			chinaSprite[i] = chinas[i].GetComponent<SpriteRenderer>();
			chinaRigidBody[i] = chinas[i].GetComponent<Rigidbody2D>();
			chinaCollider[i] = chinas[i].GetComponent<BoxCollider2D>();
			
			
			//Rate Upgrade
			if (upgradeLevel >= 1 && randIndex < 3 || upgradeLevel >= 2 && randIndex == 3 || upgradeLevel >= 3){
				// && binds before ||: level 1 upgrades indices 0–2, level 2 adds index 3, and
				// level 3 upgrades every piece.
				chinaSprite[i].sprite = chinaUpgrades[randIndex];
				chinaRigidBody[i].drag = 1.0f;
				chinaCollider[i].sharedMaterial = physicMaterialUpgrade;
			}
			
			chinaSprite[i] . sortingOrder = orderLayer++ ;
			
			if (chinas[i].CompareTag("Bowl")){
				bowlCount++;
			} else if (chinas[i].CompareTag("Cup")){
				cupCount++;
			}
			
			//set distance of china based on their type (mangkok 0.8, cangkir 1.25, piring 0.5)
			positionY += calcDistance(chinas[i].tag);
			
			if (i > 0){
				// Each piece becomes a child of the one created before it, forming one chain from
				// bottom to top.
				chinas[i].transform.parent = chinas[i-1].transform;
			}
		}
		
		RAND_DIR_DIV /= chinaCount;
		// Difficulty is clamped to 1–5, so sensitivity ranges from 0.66 to 0.9.
		ACC_SENSITIVITY += 0.06f * Mathf.Clamp(GameManager.difficulty, 1, 5);
		
		//Code untuk mengubah arah gerakan china di randomizer interval tertentu
		StartCoroutine(changeRandDir());
		
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
	}

	// Update is called once per frame
	void Update () {
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape)){
			questionBtnPressed();
		}
	}
	
	void FixedUpdate () {
		if (!GameManager.end && !GameManager.paused && !GameManager.tutorial){
			if (GameManager.currentTime <= 0f){
				// Running out the clock is the win: pieces are frozen as kinematic and the cling
				// effects shown before reporting.
				for (int i = 0; i < chinaCount; i++){
					chinaRigidBody[i].isKinematic = true;
				}
				for (int j = 0; j < cling.Length; j++){
					cling[j].SetActive(true);
				}
				
				if (KitchenSaga.SOUND_ON == 1){
					cleanSound.Play();
				}
				
				progressToResult(true);
				
				return;
			}
		
			if(GameManager.instructionShown){
				float accX = Input.acceleration.x * ACC_SENSITIVITY;
				
				//Random control (Guna memicu pergerakan tumpukan)
				if (Mathf.Abs(accX) < MIN_FORCE){
					// Sensitivity 0.78 over a divisor of 2.3, for example, gives about 0.34 in the
					// current randDir direction.
					accX = (ACC_SENSITIVITY/RAND_DIR_DIV) * randDir;
				}
				// The vertical part is minus the horizontal's size, so it never points upward
				// whichever way the push goes.
				float accY = accX > 0 ? -accX : accX;
				
				// Starts at the top piece; only accX shrinks, so with 0.4 the top gets 0.4, the
				// next 0.35, then about 0.31.
				for(int i = chinaCount-1;i >= 0;i --){
					chinaRigidBody[i].AddForce(new Vector2(accX,accY), ForceMode2D.Impulse);
					accX *= FORCE_DIMINISH;
				}
			}
		}
	}
	
	//=============================== Pause Button ===============================
	
	public void questionBtnPressed () {
		if (GameManager.instructionShown && !GameManager.end && !GameManager.tutorial){
			if (GameManager.paused){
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
	
	//=============================== Load Result ===============================
	
	public void progressToResult(bool win){
		if (win){
			resultScript.progressToResult(true);
		} else {
			wrongImage.enabled = true;
			if (KitchenSaga.SOUND_ON == 1){
				wrongSound.Play();
			}
			
			resultScript.progressToResult(false);
		}
	}
}
