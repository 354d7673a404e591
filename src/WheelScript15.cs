/*
 * Runs the ice-shaving round: while the handle is held, FixedUpdate turns the wheel toward the
 * touch, and each crossing between 18-degree sectors shaves once. A shave raises the ice sprite's
 * alpha texture offset, lowers the stick, slides the shine, grows the shaved pile and emits
 * snowflakes. The round is won when the offset reaches 0.98 and lost when GameManager.currentTime
 * runs out. Through PseudoRandom, the upgrade level sets a rising chance of a critical shave that
 * repeats grateTimes times.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WheelScript15 : MonoBehaviour
{

	private float baseAngle;

	private float prevAngle;

	private float nextAngle;

	private float stickAdditionY;

	private float iceCubeAdditionY;

	private float shinyIceAdditionX;

	private float minRandVal;

	private float maxRandVal;

	private float randAdd;

	private float curRand;

	private int grateTimes;

	private int upgradeLevel;

	private bool reduceIce;

	public bool rotateAble;

	public Transform shaverTransform;

	public Transform stickTransform;

	public Transform shavedIceTransform;

	public SpriteRenderer shaverSprite;

	public SpriteRenderer handleSprite;

	public SpriteRenderer stickSprite;

	public SpriteRenderer wheelSprite;

	public SpriteRenderer iceCubeSprite;

	public SpriteRenderer iceCubeShinySprite;

	public SpriteRenderer wrongImage;

	public Sprite[] shaver;

	public Sprite[] wheel;

	public Sprite[] handle;

	public Sprite[] stick;

	public Renderer snowFlakesRenderer;

	public ParticleSystem snowFlakesParticle;

	public CanvasScaler canvasScaler;

	public AudioSource shavedIceSound;

	public AudioSource shavedIceCriticalSound;

	public AudioSource wrongSound;

	public Camera screenFaderCamera;

	public CanvasGroup screenFaderCanvasGroup;

	public TopBarScript topBarScript;

	public ResultScript resultScript;

	private void Start()
	{
		rotateAble = false;
		reduceIce = false;
		// float.MinValue marks that no angle has been read yet, so the first reading is only
		// stored and does not shave.
		prevAngle = float.MinValue;
		snowFlakesRenderer.sortingLayerName = "Layer1";
		snowFlakesRenderer.sortingOrder = 4;
		snowFlakesParticle.enableEmission = false;
		// At difficulty 1 each shave adds 0.98/2/15 to the ice offset, so about 30 plain shaves
		// reach 0.98, and the stick drops 0.049 each time; difficulty 2 needs about 60.
		stickAdditionY = 1.47f / (GameManager.difficulty * 2) / 15f;
		iceCubeAdditionY = 0.98f / (GameManager.difficulty * 2) / 15f;
		shinyIceAdditionX = 0.27f;
		upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId - 1]) - 48;
		shaverSprite.sprite = shaver[upgradeLevel];
		handleSprite.sprite = handle[upgradeLevel];
		stickSprite.sprite = stick[upgradeLevel];
		wheelSprite.sprite = wheel[upgradeLevel];
		if (upgradeLevel == 3)
		{
			shaverTransform.localPosition = new Vector3(0.25f, 0.5f, 0f);
		}
		if (upgradeLevel == 0)
		{
			// Level 0 has no critical chance. The other levels raise it from minRandVal by
			// minRandVal after each miss, up to maxRandVal.
			minRandVal = 0f;
			maxRandVal = 0f;
			grateTimes = 1;
		}
		else if (upgradeLevel == 1)
		{
			minRandVal = 1.7f;
			maxRandVal = 5.1f;
			grateTimes = 2;
		}
		else if (upgradeLevel == 2)
		{
			minRandVal = 3.3f;
			maxRandVal = 9.9f;
			grateTimes = 2;
		}
		else if (upgradeLevel == 3)
		{
			minRandVal = 3.3f;
			maxRandVal = 9.9f;
			grateTimes = 3;
		}
		randAdd = minRandVal;
		curRand = minRandVal;
		canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
	}

	private void OnGUI()
	{
	}

	private void FixedUpdate()
	{
		if (!GameManager.paused && !GameManager.end && !GameManager.tutorial && GameManager.instructionShown && rotateAble)
		{
			Vector3 direction = Camera.main.WorldToScreenPoint(transform.position);
			direction = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f) - direction;
			float radians = Mathf.Atan2(direction.y, direction.x);
			// Subtracting 90 makes a touch straight above the wheel 0 degrees.
			nextAngle = radians * Mathf.Rad2Deg - 90f;
			float clockwiseAngle = nextAngle;
			// clockwiseAngle runs clockwise from the top in [0, 360): a touch to the right gives
			// -90 and becomes 90, below gives -180 and becomes 180, and left gives 90 and becomes
			// 270.
			if (clockwiseAngle < 0f)
			{
				clockwiseAngle *= -1f;
			}
			else if (clockwiseAngle > 0f)
			{
				clockwiseAngle = 360f - clockwiseAngle;
			}
			if (prevAngle == float.MinValue)
			{
				prevAngle = clockwiseAngle;
			}
			else
			{
				transform.rotation = Quaternion.AngleAxis(nextAngle, Vector3.forward);
				// The 20 sectors are 18 degrees each, so moving from 17 to 19 degrees crosses one
				// and shaves once, in either direction.
				if ((int)(prevAngle / 18f) != (int)(clockwiseAngle / 18f))
				{
					reduceIce = true;
				}
				prevAngle = clockwiseAngle;
				if (reduceIce)
				{
					Vector2 iceOffset = iceCubeSprite.material.GetTextureOffset("_AlphaTex");
					Vector2 shineOffset = iceCubeShinySprite.material.GetTextureOffset("_AlphaTex");
					// PseudoRandom runs before the level test, so its chance still advances; at
					// level 0 it stays zero.
					if (PseudoRandom() && upgradeLevel > 0)
					{
						for (int i = 0; i < grateTimes; i++)
						{
							iceOffset.y += iceCubeAdditionY;
							Vector3 position = stickTransform.position;
							position.y -= stickAdditionY;
							stickTransform.position = position;
						}
						if (KitchenSaga.SOUND_ON == 1)
						{
							shavedIceCriticalSound.Play();
						}
					}
					else
					{
						iceOffset.y += iceCubeAdditionY;
						Vector3 position = stickTransform.position;
						position.y -= stickAdditionY;
						stickTransform.position = position;
					}
					// The shine follows the ice vertically and slides left, wrapping back to 1
					// once it reaches -3.86.
					shineOffset.y = iceOffset.y;
					shineOffset.x -= shinyIceAdditionX;
					if (shineOffset.x <= -3.86f)
					{
						shineOffset.x = 1f;
					}
					iceCubeSprite.material.SetTextureOffset("_AlphaTex", iceOffset);
					iceCubeShinySprite.material.SetTextureOffset("_AlphaTex", shineOffset);
					// A burst of 100 flakes starts the effect when the system is idle, and
					// emission then stays on only for steps that shave.
					if (!snowFlakesParticle.isPlaying)
					{
						snowFlakesParticle.Emit(100);
					}
					snowFlakesParticle.enableEmission = true;
					Vector3 localScale = shavedIceTransform.localScale;
					// The shaved pile grows by 0.003 per shave and is capped at full height.
					localScale.y += 0.003f;
					if (localScale.y > 1f)
					{
						localScale.y = 1f;
					}
					shavedIceTransform.localScale = localScale;
					reduceIce = false;
					if (!shavedIceSound.isPlaying && KitchenSaga.SOUND_ON == 1)
					{
						shavedIceSound.Play();
					}
				}
				else
				{
					snowFlakesParticle.enableEmission = false;
				}
				// The win check runs on every rotating step, not just after a shave.
				if (iceCubeSprite.material.GetTextureOffset("_AlphaTex").y >= 0.98f)
				{
					snowFlakesParticle.enableEmission = false;
					resultScript.progressToResult(true);
				}
			}
		}
	}

	private void Update()
	{
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
		{
			questionBtnPressed();
		}
		if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && GameManager.currentTime <= 0f && !GameManager.end)
		{
			rotateAble = false;
			snowFlakesParticle.enableEmission = false;
			wrongImage.enabled = true;
			if (KitchenSaga.SOUND_ON == 1)
			{
				wrongSound.Play();
			}
			resultScript.progressToResult(false);
		}
	}

	private bool PseudoRandom()
	{
		// Range with ints excludes 101, so the roll is 1 to 100 and a chance of 1.7 succeeds only
		// on a 1. At level 1 the threshold goes 1.7, 3.4, 5.1 and stays there until a success
		// resets it.
		float roll = UnityEngine.Random.Range(1, 101);
		if (roll <= curRand)
		{
			curRand = minRandVal;
			return true;
		}
		curRand += randAdd;
		if (curRand > maxRandVal)
		{
			curRand = maxRandVal;
		}
		return false;
	}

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
