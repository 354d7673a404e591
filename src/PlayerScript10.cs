/*
 * Drives the ball down the board: once instructions are shown it starts the rolling sound and
 * stripe animation, pushes the ball down whenever it stops, and shifts it sideways by tilt.
 * Hitting a spice loses unless a level-3 shield absorbs it, leaving the board collider loses, and
 * reaching the pan fries the ball and wins after 0.1 seconds, all reported to GlobalScript10.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript10 : MonoBehaviour {
	
	private bool alreadyInPan;
	private bool alreadyFail;
	private bool roll;
	private bool fry;
	
	private float speed;
	private float ACC_FACTOR;
	
	//Ball Stripe Variables
	private float ballStripeOffsetX;
	private float ballStripeOffsetY;
	private float ballStripeAdditionY;
	private float ballStripeOffsetMin;
	private float ballStripeOffsetMax;
	
	//Upgrade Variables
	private int shieldCount;
	
	private int upgradeLevel;
	
	public SpriteRenderer panFrontSprite;
	public SpriteRenderer ballSprite;
	public SpriteRenderer ballStripeSprite;
	public Sprite friedSprite;
	
	//Audio
	public AudioSource rollSound;
	public AudioSource friedSound;
	
	public Rigidbody2D rigidBody;
	public GameObject shieldObj;
	public GlobalScript10 globalScript;
	
	/// <summary>
	/// Scrolls the stripe texture once per frame to fake rolling, wrapping within a 3.4 range; it
	/// holds while paused and stops once fried or when the game ends.
	/// </summary>
	private IEnumerator rollBall(){
		while (true){
			if (fry){
				ballStripeSprite.enabled = false;
				ballSprite.sprite = friedSprite;
				
				break;
			} else if (roll && !GameManager.paused && !GameManager.end){
				ballStripeSprite.material.SetTextureOffset("_AlphaTex", new Vector2(ballStripeOffsetX, ballStripeOffsetY));
				ballStripeOffsetY += ballStripeAdditionY;
				if (ballStripeOffsetY > ballStripeOffsetMax){
					ballStripeOffsetY = ballStripeOffsetMin;
				}
			} else if (GameManager.end){
				break;
			}
			
			yield return 0;
		}
	}
	
	private IEnumerator setFried (){
		yield return new WaitForSeconds(0.1f);
		
		// Setting fry makes rollBall swap in the fried sprite and exit.
		fry = true;
		rollSound.Stop();
		if (KitchenSaga.SOUND_ON == 1){
			friedSound.Play();
		}
		
		globalScript.progressToResult(true);
	}
	
	// Use this for initialization
	void Start () {
		// Difficulty 3 gives 1.8 + 2 × 0.595 = 2.99; higher difficulty also lowers ACC_FACTOR, so
		// the same tilt moves the ball further.
		speed = 1.8f + (Mathf.Clamp(GameManager.difficulty,1,5)-1) * 0.595f;
		ACC_FACTOR = 11f - 1.2f*GameManager.difficulty;
		
		ballStripeOffsetX = -9.38f;
		ballStripeOffsetMin = -17.4f;
		ballStripeAdditionY = 0.104f;
		ballStripeOffsetMax = ballStripeOffsetMin + 3.4f;
		ballStripeOffsetY = ballStripeOffsetMin;
		
		//Upgrades
		upgradeLevel = DataHandler.playerData.GameUpgrade[9] - 48;
		if (upgradeLevel >= 3){
			shieldObj.SetActive(true);
			shieldCount = 1;
		}
	}
	
	//============ Ball Graphic Update
	void FixedUpdate () {
		if (!GameManager.paused && !GameManager.end && !GameManager.tutorial){
			if(GameManager.instructionShown){
				//Sound
				if (KitchenSaga.SOUND_ON == 1 && !rollSound.isPlaying){
					rollSound.Play();
				}
				
				//Player Ball control
				if (!roll){
					roll = true;
					
					StartCoroutine(rollBall());
				}
				
				// The push is given again after a pause, which stops the ball.
				if (rigidBody.velocity.y == 0 && !alreadyFail && !alreadyInPan){
					// Dividing by the step time means this one-step force changes the velocity by
					// speed over the body's mass.
					rigidBody.AddForce(new Vector2(0,-speed / Time.deltaTime));
				}
				
				if (!alreadyFail && !alreadyInPan){
					float accX = Input.acceleration.x / ACC_FACTOR;
					transform.Translate(new Vector3(accX,0));
				}
			}
		} else {
			if (alreadyInPan){
				Vector3 position = transform.position;
				// In the pan, a ball outside x ±2 or below y -4.3 is pinned with x clamped to ±2.1
				// and made kinematic.
				if (position.x <= -2f || position.x >= 2f || position.y <= -4.3f){
					position.x = Mathf.Clamp(position.x,-2.1f,2.1f);
					
					transform.position = position;
					
					rigidBody.isKinematic = true;
				}
			}
			
			if (rollSound.isPlaying){
				rollSound.Pause();
			}
			
			// Velocity is zeroed every step while paused, ended or in tutorial, so the ball holds
			// still.
			rigidBody.velocity = new Vector3(0,0,0);
		}
	}
	void OnTriggerEnter2D (Collider2D other) {
		if (!alreadyInPan && !GameManager.end){
			if (other.name.Contains("Spice")){
				// The shield absorbs one spice hit and removes that spice.
				if (shieldCount > 0){
					other.gameObject.SetActive(false);
					shieldCount--;
					
					if (shieldCount <= 0){
						shieldObj.SetActive(false);
					}
				} else {
					rigidBody.velocity = Vector3.zero;
					alreadyFail = true;
					roll = false;
					
					rollSound.Stop();

					globalScript.progressToResult(false);
				}
			} else if (other.name == "Pan"){
				// From here alreadyInPan blocks every later spice or board check.
				alreadyInPan = true;
				
				shieldObj.SetActive(false);
				
				panFrontSprite.sortingLayerName = "Layer4";
				
				// Drag grows with difficulty squared, for example 20 at difficulty 2, slowing the
				// ball inside the pan.
				rigidBody . drag = 5 * GameManager . difficulty * GameManager . difficulty ;
				
				StartCoroutine(setFried());
			}
		}
	}
	
	void OnTriggerExit2D (Collider2D other) {
		// Leaving the board before reaching the pan counts as a fall and a loss.
		if (!alreadyInPan && other.name == "Board" && !GameManager.end){
			rigidBody.velocity = Vector3.zero;
			alreadyFail = true;
			roll = false;
			
			rollSound.Stop();
			
			globalScript.progressToResult(false);
		}
	}
}
