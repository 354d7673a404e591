/*
 * Runs a catch-the-falling-gelato minigame. Start spawns one gelato per difficulty level above the
 * screen, stacking them by index and stepping each x left or right from the previous one with
 * wrap-around. Once the instructions are shown, FixedUpdate starts the gelatos, keeps uncaught
 * ones inside the screen, and sets gameResult to 1 when every gelato reports inCone. A nonzero
 * gameResult stops all gelatos and passes the outcome to ResultScript. Update steers the cone
 * toward a target x derived from the accelerometer, and questionBtnPressed toggles the pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalScript16 : MonoBehaviour 
{
	
	private int gelatoCount;
	private int upgradeLevel;
	private float gelatoSpeed;
	private float gelatoDropGap;

	private float distThreshold = 0.1f;
	private float coneSpeed = 7.2f;
	private float minMaxX = 0.8f;

	private float gelatoMinGap = 1.1f;
	private float gelatoMinX = -2.2f;
	private float gelatoMaxX = 2.2f;
	private float gelatoMinY = 7.2f;
	private float gelatoMaxY = 7.2f;

	private GameObject[] gelatos;
	private GelatoScript[] gelatoScripts;

	public int flavorChoice;
	public int gameResult;
	private bool gelatoInitialized = false;

	public GameObject[] gelatoPrefabs;
	public Transform coneTransform;
	public SpriteRenderer coneSprite;
	public SpriteRenderer wrongImage;
	public BoxCollider2D coneCollider;
	public Sprite[] coneUpgrades;
	public CanvasScaler canvasScaler;
	public AudioSource wrongSound;

	public Camera screenFaderCamera;
	public CanvasGroup screenFaderCanvasGroup;
	public TopBarScript topBarScript;
	public ResultScript resultScript;

	// Use this for initialization
	void Start () 
	{
		gelatoCount = GameManager.difficulty;
		gelatoSpeed = 5 + GameManager.difficulty;
		gelatoDropGap = 9f / gelatoSpeed;
		upgradeLevel = System.Convert.ToInt32(DataHandler.playerData.GameUpgrade[15]) - '0';

		if(upgradeLevel > 0)
		{
			// Level 1 uses coneUpgrades[0], so the array needs one sprite per level above zero.
			coneSprite.sprite = coneUpgrades[upgradeLevel - 1];
		}
		// Level 1 narrows the spawn range from ±2.2 to ±1.9. Level 2 also widens the cone collider
		// and stretches each gelato 1.12 times in x.
		if(upgradeLevel >= 1)
		{
			gelatoMinX = -1.9f;
			gelatoMaxX = 1.9f;
		}
		if(upgradeLevel >= 2)
		{
			coneCollider.size = new Vector2(1.65f,0.5f);
		}

		gelatos = new GameObject[gelatoCount];
		gelatoScripts = new GelatoScript[gelatoCount];
		float currentX = 0;
	
		for(int i = 0; i < gelatoCount; i++)
		{
			float randomX = Random.Range(gelatoMinX, gelatoMaxX);

			if(i > 0)
			{
				float randomGap = 0;
				randomX = currentX;

				// A rightward step moves 1.1 plus up to half of gelatoMaxX. Past the right edge,
				// the overshoot wraps in from the left: 1.5 + 1.5 = 3.0 becomes -2.2 + 0.8 = -1.4.
				if(Random.Range(0, 2) == 0)
				{
					randomGap += gelatoMinGap;
					randomGap += Random.Range(0f, gelatoMaxX)/2;
					randomX += randomGap;
					while(randomX > gelatoMaxX)
					{
						randomX = gelatoMinX + (randomX - gelatoMaxX);
					}
				}
				else
				{
					// A leftward step mirrors this with a negative gap, and an overshoot past the
					// left edge wraps in from the right once.
					randomGap -= gelatoMinGap;
					randomGap += Random.Range(gelatoMinX, 0f)/2;
					randomX += randomGap;
					if(randomX < gelatoMinX)
					{
						randomX = gelatoMaxX + (randomX - gelatoMinX);
					}
				}
			}

			int randomIndex = Random.Range(0, flavorChoice);
			// gelatoMinY equals gelatoMaxY, so each base height is 7.2. Each index adds
			// gelatoSpeed above it, so at speed 6 the heights are 7.2, 13.2, 19.2.
			gelatos[i] = Instantiate(gelatoPrefabs[randomIndex],new Vector3(randomX, Random.Range(gelatoMinY, gelatoMaxY) + (i) * gelatoSpeed), Quaternion.identity) as GameObject;

			if(upgradeLevel >= 2)
			{
				Vector3 tempScale = gelatos[i].transform.localScale;
				tempScale.x *= 1.12f;
				gelatos[i].transform.localScale = tempScale;
			}

			gelatoScripts[i] = gelatos[i].GetComponent<GelatoScript>();
			// The next step is measured from this gelato's actual spawn x.
			currentX = gelatos[i].transform.position.x;
		}

		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
	}
	
	void FixedUpdate () 
	{
		if(!GameManager.paused && !GameManager.end && !GameManager.tutorial)
		{

			if(GameManager.instructionShown)
			{
				// initialize gelatos
				if(!gelatoInitialized)
				{
					for(int i=0; i < gelatoCount; i++)
					{
						gelatoScripts[i].initGelato(i, gelatoSpeed);
					}
					gelatoInitialized = true;
				}

				if(gameResult == 0)
				{
					bool flagEnoughGelato = true;
					// Any gelato that is not in the cone blocks the win. It is re-enabled and
					// clamped to x within ±3.75.
					for(int i=0; i < gelatoCount; i++)
					{
						if(!gelatoScripts[i].inCone)
						{
							flagEnoughGelato = false;
							gelatoScripts[i].enableGelato();

							// set gelato to be inside the screen
							var position = gelatos[i].transform.position;
							position.x = Mathf.Clamp(position.x, -3.75f, 3.75f);
							gelatos[i].transform.position = position;
						}
					}

					if(flagEnoughGelato)
					{
						gameResult = 1; // WIN
					}
				}
				else
				{	
					// else if game end
					for(int i=0; i < gelatoCount; i++)
					{
						// This branch runs on every fixed step while gameResult is nonzero and the
						// game is not flagged as ended.
						gelatoScripts[i].disableGelato();
					}

					if(gameResult == -1)
					{
						wrongImage.enabled = true;
						if(KitchenSaga.SOUND_ON == 1)
							wrongSound.Play();
						resultScript.progressToResult(false);
					}
					else if(gameResult == 1)
					{
						resultScript.progressToResult(true);
					}
				}
			}	
		}
		else if (GameManager.paused)
		{
			// While paused, each gelato is told to stop.
			for(int i=0; i < gelatoCount; i++)
			{
				gelatoScripts[i].stopGelato();
			}
		}
	}

	void Update()
	{
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
		{
			questionBtnPressed();
		}

		if(GameManager.instructionShown && !GameManager.end && !GameManager.paused)
		{
			// use accelerometer to move the cone
			float currX = coneTransform.position.x;
			// The cone moves at a fixed speed toward the target and stops once it is within 0.1 of
			// it.
			float targetX = normalizeAccelerometer(Input.acceleration.x);
			if(Mathf.Abs(targetX - currX) > distThreshold)
			{
				if(targetX > currX)
					coneTransform.Translate(coneSpeed * Time.deltaTime, 0f, 0f);
				else if(targetX < currX)
					coneTransform.Translate(-coneSpeed * Time.deltaTime, 0f, 0f);
			}
		}
	}

	public void reduceOtherGelatoSpeed()
	{
		// At level 3, each call multiplies the speed of every uncaught gelato by 0.92.
		if(upgradeLevel >= 3)
		{
			for(int i=0; i < gelatoCount; i++)
			{
				if(!gelatoScripts[i].inCone)
				{
					gelatoScripts[i].gelatoSpeed *= 0.92f;
				}
			}
		}
	}

	private float normalizeAccelerometer(float value)
	{
		// Tilt is scaled by 1/0.8 and clamped to ±0.8, then mapped onto the spawn range. A tilt of
		// 0.4 gives 0.5, then 0.5/0.8*2.2 = 1.375. Any tilt beyond ±0.64 reaches the edge.
		float normalized = Mathf.Clamp(value * 1 / minMaxX, -minMaxX, minMaxX);
		if(normalized < 0f)
			return -(normalized/minMaxX*gelatoMinX);
		else
			return normalized/minMaxX*gelatoMaxX;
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
