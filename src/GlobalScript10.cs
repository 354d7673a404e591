/*
 * Sets up a rolling-ball level: three spice obstacles get random positions and tilts, the upgrade
 * level picks the board sprite and shrinks the player and spices, and a coroutine keeps switching
 * on pooled bulbs. progressToResult stops that coroutine and hands a win or loss to ResultScript,
 * showing the wrong image and sound on a loss.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GlobalScript10 : MonoBehaviour {
	
	public bool gameFinish;
	
	public SpriteRenderer boardSprite;
	public SpriteRenderer wrongImage;
	public SpriteRenderer[] spiceRenderer;
	
	public GameObject[] bulbs;
	
	public Transform[] spice;
	public Transform playerTransform;
	
	public Sprite[] bgUpgrades;
	
	//Audio
	public AudioSource wrongSound;
	
	//Camera
	public CanvasScaler canvasScaler;
	public Camera screenFaderCamera;
	
	public CanvasGroup screenFaderCanvasGroup;
	public ResultScript resultScript;
	public TopBarScript topBarScript;
	
	private int currentBulb;
	private int upgradeLevel;
	
	/// <summary>
	/// Kept so StopCoroutine can end the exact enumerator started in Start.
	/// </summary>
	private IEnumerator showBulbRoutine;
	
	private IEnumerator showBulb(){
		while (true){
			// Waits a frame at a time while paused or in tutorial, so no bulbs appear.
			if (GameManager.paused || GameManager.tutorial){
				yield return new WaitForEndOfFrame();
			} else {
				// Bulbs are reused round-robin; one that is still active stays as is, since
				// SetActive(true) on an active object does not rerun OnEnable.
				bulbs[currentBulb].SetActive(true);
				currentBulb = (currentBulb+1)%bulbs.Length;
				yield return new WaitForSeconds(Random.Range(0.5f,1f));
			}
		}
	}

	// Use this for initialization
	void Start () {
		Vector3 gPosition = spice[0].position;
		gPosition.x = Random.Range(-1.6f, 1.6f);
		gPosition.y += Random.Range(-0.1f, 0f);
		spice[0].position = gPosition;
		spice[0].Rotate(0,0,Random.Range(-45f,45f));
		spiceRenderer[0].enabled = true;
		
		gPosition = spice[1].position;
		// The second spice goes to the opposite side of x = 0 from the first.
		if (spice[0].position.x <= 0){
			gPosition.x = Random.Range(0f,1.8f);
		} else {
			gPosition.x = Random.Range(-1.8f,0f);
		}
		gPosition.y += Random.Range(-0.1f, 0.1f);
		spice[1].position = gPosition;
		spice[1].Rotate(0,0,Random.Range(-45f,45f));
		spiceRenderer[1].enabled = true;
		
		gPosition = spice[2].position;
		gPosition.x = Random.Range(-2f, 2f);
		gPosition.y += Random.Range(0f, 0.1f);
		spice[2].position = gPosition;
		spice[2].Rotate(0,0,Random.Range(-45f,45f));
		spiceRenderer[2].enabled = true;
		
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
		
		//================ Upgrade
		upgradeLevel = DataHandler.playerData.GameUpgrade[9] - 48;
		// bgUpgrades is indexed by level, so it needs an entry for level 0 too.
		boardSprite.sprite = bgUpgrades[upgradeLevel];
		//Player 0.9
		if(upgradeLevel >= 1){ playerTransform.localScale = new Vector3(0.9f,0.9f,1); }
		//Level 2, 3 : Spice 0.9x0.9
		if(upgradeLevel >= 2){
			spice[0].localScale = new Vector3(0.9f,0.9f,1);
			spice[1].localScale = new Vector3(0.9f,0.9f,1);
			spice[2].localScale = new Vector3(0.9f,0.9f,1);
		}
		
		//Timer Updates
		showBulbRoutine = showBulb();
		StartCoroutine(showBulbRoutine);
	}
	
	void Update () {
		// Escape acts as the pause button.
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape)){
			questionBtnPressed();
		}
	}
	
	public void progressToResult (bool win) {
		// Stopped first so no further bulb is switched on after the result.
		StopCoroutine(showBulbRoutine);
		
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
}
