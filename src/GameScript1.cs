/*
 * Runs a tap-to-fill minigame: OnGUI queues mouse events, and Update drains the queue once per
 * frame to raise or lower an energy value toward energyTarget, then clears it. Energy also leaks
 * when taps stop or at random, and drives a bar that shrinks as energy rises. Reaching the target
 * wins, while the timer running out first loses, both through ResultScript; nothing is processed
 * while paused, ended, in tutorial or before the instructions are shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameScript1 : MonoBehaviour {

	/// <summary>
	/// Seconds without a queued event before idle drain starts each frame.
	/// </summary>
	private const float NO_TAP_TIME = 0.18f;
	
	public SpriteRenderer chokerSprite;
	public SpriteRenderer wrongImage;
	public Animator chokerAnimator;
	public Animator wineBubbleAnimator;
	
	//Audio
	public AudioSource bottlePopSound;
	public AudioSource criticalSound;
	public AudioSource wrongSound;
	
	public Transform barFront;
	public Sprite[] chokerVersions;
	
	public CanvasScaler canvasScaler;
	
	//Camera
	public Camera mainCamera;
	public Camera UICamera;
	public Camera screenFaderCamera;
	
	public CanvasGroup screenFaderCanvasGroup;
	public TopBarScript topBarScript;
	public ResultScript resultScript;
	/// <summary>
	/// Filled by OnGUI and emptied by each Update that runs the game logic, so each event is
	/// counted once.
	/// </summary>
	private List<Event> eventList = new List<Event>();
	
	public float energyTarget;
	private float minAdd;
	private float maxAdd;
	private float randMinAdd;
	private float randMaxAdd;
	private float minSub;
	private float maxSub;
	private float currEnergy;
	
	private float noTapTime;
	private int upgradeLevel;
	
	private int tapCount;
	
	private ChanceGenerator chanceGenerator;
	
	void OnGUI () {
     	Event e = Event.current;
 		if (e.isMouse){
 			if (GameManager.instructionShown){
 				eventList.Add(e);
 			}
	 	}
 	}

	// Use this for initialization
	void Start () {
		// Difficulty 2, for example, gives 105, about 11 to 13 base taps of 8–10 each before any
		// drain.
		energyTarget 	= 25f + 40*GameManager.difficulty;

		currEnergy 		= 0f;
		
		//Hard coded variables
		minAdd 		= 8f;
		maxAdd 		= 10f;
		randMinAdd 	= 0.4f;
		randMaxAdd 	= 0.8f;
		minSub 		= 1f;
		maxSub 		= 1.5f;
		noTapTime	= 0f;
		
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
		
		// Levels 1 to 3 pick a choker sprite; any other value keeps the scene's sprite.
		upgradeLevel = System.Convert.ToInt32(DataHandler.playerData.GameUpgrade[0]) - 48;
		if (upgradeLevel == 1){
			chokerSprite.sprite = chokerVersions[0];
		} else if (upgradeLevel == 2){
			chokerSprite.sprite = chokerVersions[1];
		} else if (upgradeLevel == 3){
			chokerSprite.sprite = chokerVersions[2];
		}
		
		chanceGenerator = new ChanceGenerator(3f,10f);
	}
	void Update () {
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape)){
			questionBtnPressed();
		}
		
		if (!GameManager.paused && !GameManager.end && !GameManager.tutorial && GameManager.instructionShown && currEnergy < energyTarget){
			if (GameManager.currentTime <= 0){
				wrongImage.enabled = true;
				
				if (KitchenSaga.SOUND_ON == 1){
					wrongSound.Play();
				}
				
				resultScript.progressToResult(false);
			}
			
			foreach(Event e in eventList){
				if (e.type == EventType.mouseDown){
					Vector2 mousePos = e.mousePosition;
					// GUI coordinates count y from the top, so taps in the top 12.8% of the screen
					// are ignored.
					if (mousePos.y >= Screen.height * 0.128f){
						tapCount++;
						
						chokerAnimator.SetTrigger("tilt");
						
						float rand = Random.Range(minAdd,maxAdd);
						
						if (upgradeLevel == 1){
							//Instrument Lv.1 : Rate power increase from a rapid hit by 5%
							rand *= 1.05f;
						} else if (upgradeLevel == 2){
							//Instrument Lv.2 : Rate power increase from a rapid hit by 15%
							rand *= 1.15f;
						} else if (upgradeLevel == 3){
							//Instrument Lv.3 : Rate power increase from a rapid hit by 15%.
							//					+ chance to give out critical rate power (3x) to progress
							rand *= 1.15f;
							
							// With the 1.15 boost, a critical tap adds about 27.6 to 34.5.
							if (chanceGenerator.checkChance()){
								chokerAnimator.SetTrigger("critical");
								rand *= 3;
							}
						}
						
						currEnergy += rand;
						
						noTapTime = 0;
					}
				} else {
					// Any other queued mouse event, such as a release or drag, drains energy.
					currEnergy -= Random.Range(minSub,maxSub);
				}
			}
			// Idle drain: after 0.18 s with no events, energy drops every frame until the next tap
			// resets noTapTime.
			if (eventList.Count <= 0){
				if (noTapTime >= NO_TAP_TIME){
					currEnergy -= Random.Range(minSub, maxSub);
				}
				
				noTapTime += Time.deltaTime;
			}
			eventList.Clear();
			// Random.Range with ints excludes 6, so this is a one-in-five chance per frame.
			if(Random.Range(1,6) == 1){
				currEnergy -= Random.Range(randMinAdd,randMaxAdd);
			}
			currEnergy = Mathf.Clamp(currEnergy,0,energyTarget);
			
			float targetSize = 1f - (currEnergy/energyTarget);
			Vector3 localScale = barFront.transform.localScale;
			float addScale = 0.04f;
			if (localScale.y > targetSize){
				addScale *= -1;
			}
			// The bar shrinks by 0.04 a frame, but the lower clamp makes it grow at once: at 0.8
			// with target 0.5 it goes to 0.76, while at 0.5 with target 0.7 it jumps to 0.7.
			localScale.y = Mathf.Clamp(localScale.y+addScale,targetSize,1f);
			if (currEnergy >= energyTarget){
				localScale.y = 0f;
			}
			barFront.transform.localScale = localScale;
			
			if (currEnergy >= energyTarget){
				chokerAnimator.SetBool("full",true);
				wineBubbleAnimator.SetTrigger("anim");
				
				//No more critical sound after wine reaches the top
				if (criticalSound.isPlaying){
					criticalSound.Stop();
				}
				
				if (KitchenSaga.SOUND_ON == 1){
					bottlePopSound.Play();
				}
				
				resultScript.progressToResult(true);
			}
		}
	}
	
	/// <summary>
	/// Pause toggles only during normal play, but the top bar is told of every press.
	/// </summary>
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
