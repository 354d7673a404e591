/*
 * Drives the blender round. Awake shapes the blender's edge and box colliders and picks its
 * sprites by upgrade level. Update then slides the blender along y -4 between x -2.1 and 2.1,
 * swaps its front sprite every 48 frames, and reports a loss when time runs out. progressToResult,
 * called here and by BlendDetectorScript5, FruitScript5 and TableScript5, is where every outcome
 * reaches ResultScript. All motion stops while paused, during the tutorial or after the game ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class GlobalScript5 : MonoBehaviour {
	
	public GameObject suckZone,suckSafeZone;
	public Transform blenderTransform;
    public Rigidbody2D fruitRigid;
    public EdgeCollider2D edgeCollider;
    public BoxCollider2D boxCollider;
    public Animator blenderFrontAnimator;
    public SpriteRenderer blenderBackSpriteRenderer, blenderFrontSpriteRenderer,wrongImage;
    public Sprite[] blenderBackSprite, blenderFront1Sprite, blenderFront2Sprite;
    public CanvasScaler canvasScaler;
    public CanvasGroup screenFaderCanvasGroup;
    public Camera screenFaderCamera;
    public ResultScript resultScript;
    public TopBarScript topBarScript;
    public AudioSource wrongSound;
	Vector3 leftPosition,rightPosition,currentPosition;
	/// <summary>
	/// lerpValue is the elapsed time along a crossing, from 0 to lerpMax, and blenderDir is the
	/// sign of its change; goLerp false means the blender is holding at an end.
	/// </summary>
	float lerpValue,lerpProgress,lerpMax,blenderDir=-1;
	bool goLerp, blenderLeft;
    int upgradeLevel,framesUpdated;
    List<Vector2> vertices = new List<Vector2>();
    

    void Awake()
    {
        upgradeLevel=Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId-1])-48;
        // Level 0 uses a narrower U-shaped edge outline and a 0.61-wide box, and every other level
        // uses a wider outline and a 1-wide box.
        if (upgradeLevel == 0)
        {          
         
            vertices.Add(new Vector2(1.10625f, 2.066079f));
            vertices.Add(new Vector2(0.9533021f, 1.933246f));
            vertices.Add(new Vector2(0.8567855f, 0.4584936f));
            vertices.Add(new Vector2(0.824103f, 0.1561351f));
            vertices.Add(new Vector2(0.7159785f, -0.2937257f));
            vertices.Add(new Vector2(0.6156213f, -0.54827f));
            vertices.Add(new Vector2(0.4531365f, -0.7560737f));
            vertices.Add(new Vector2(0.2157052f, -0.7825072f));
            vertices.Add(new Vector2(-0.2313019f, -0.7733576f));
            vertices.Add(new Vector2(-0.4671225f, -0.7191341f));
            vertices.Add(new Vector2(-0.5886177f, -0.5170202f));
            vertices.Add(new Vector2(-0.6916469f, -0.2398026f));
            vertices.Add(new Vector2(-0.7821482f, 0.1790699f));
            vertices.Add(new Vector2(-0.9263897f, 1.944076f));
            vertices.Add(new Vector2(-1.096023f, 2.045335f));
            boxCollider.size = new Vector2(0.61f, 0.21f);

        }
        else
        {
            vertices.Add(new Vector2(1.364309f, 2.041105f));
                vertices.Add(new Vector2(1.277957f, 1.958219f));
                vertices.Add(new Vector2(1.176004f, 0.985636f));
                vertices.Add(new Vector2(1.039924f, 0.4751426f));
                vertices.Add(new Vector2(0.9739436f, 0.1644595f));
                vertices.Add(new Vector2(0.8741437f, -0.2854013f));
                vertices.Add(new Vector2(0.7654619f, -0.5399454f));
                vertices.Add(new Vector2(0.6529241f, -0.7311001f));
                vertices.Add(new Vector2(0.2157052f, -0.7825072f));
                vertices.Add(new Vector2(-0.2313019f, -0.7733576f));
                vertices.Add(new Vector2(-0.6669099f, -0.7274585f));
                vertices.Add(new Vector2(-0.7800807f, -0.5003712f));
                vertices.Add(new Vector2(-0.8747854f, -0.2398026f));
                vertices.Add(new Vector2(-0.9902603f, 0.1873945f));
                vertices.Add(new Vector2(-1.154589f, 0.789582f));
                vertices.Add(new Vector2(-1.267693f, 1.944077f));
                vertices.Add(new Vector2(-1.345758f, 2.020361f));
            boxCollider.size = new Vector2(1f, 0.21f);
        }

        if (upgradeLevel == 3)
        {
            suckZone.SetActive(true);
            suckSafeZone.SetActive(true);
        }
        


        edgeCollider.points= vertices.ToArray();

        // upgradeLevel indexes all three blender sprite arrays, so each array needs an entry for
        // every level in use.
        blenderBackSpriteRenderer.sprite = blenderBackSprite[upgradeLevel];
        blenderFrontSpriteRenderer.sprite = blenderFront1Sprite[upgradeLevel];


        leftPosition = new Vector3(-2.1f, -4f, 0);
        rightPosition = new Vector3(2.1f, -4f, 0);
        currentPosition = new Vector3(0f, -4f, 0);

        canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
        //change duration of lerping
        lerpMax = 0.0168f/((GameManager.difficulty + 1)*0.005f);

        // lerpMax is the number of seconds for one full crossing: difficulty 1 gives 0.0168 / 0.01
        // = 1.68 s, and difficulty 5 gives 0.0168 / 0.03 = 0.56 s. Starting at half of it places
        // the blender at x 0, and blenderDir -1 moves it left first.
        lerpValue = lerpMax/2;
        goLerp = true;
        blenderLeft = false;
        framesUpdated = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        
        if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
        {
            questionBtnPressed();

        }

        if (!GameManager.paused && !GameManager.end && !GameManager.tutorial)
        {
            if (goLerp)
            {
                // The position uses the value from before this frame's step, and Lerp clamps its
                // fraction, so an overshoot past either end never places the blender outside the
                // two points.
                currentPosition = Vector3.Lerp(leftPosition, rightPosition, lerpValue / lerpMax);
                lerpValue += blenderDir * Time.deltaTime;
            }
            //blender doors motion
            framesUpdated++;
            // This counts frames, not seconds, so the swap rate follows the frame rate; at 60 fps
            // the sprite swaps every 0.8 s.
            if (framesUpdated % 48 == 0)
            {
                blenderLeft = !blenderLeft;

                if (!blenderLeft)
                {
                    
                    blenderFrontSpriteRenderer.sprite = blenderFront1Sprite[upgradeLevel];
                }
                else
                {

                    blenderFrontSpriteRenderer.sprite = blenderFront2Sprite[upgradeLevel];
                }
            }

			// The ends are checked only while the blender moves, so it turns once per end.
			if (goLerp && lerpValue >= lerpMax)
            {
                // Clamping to the end and flipping blenderDir reverses the blender. Levels 0 and 1
                // turn at once, while higher levels pause in holdLerp with goLerp off.
                lerpValue = lerpMax;
                blenderDir *= -1;
                if (upgradeLevel <= 1)
                {
                    goLerp = true;
                }
                else
                {
                    goLerp = false;
                    StartCoroutine(holdLerp());
                }

            }
            else if (goLerp && lerpValue <= 0)
            {
                lerpValue = 0;
                blenderDir *= -1;
                 if (upgradeLevel <= 1)
                {
                    goLerp = true;
                }
                else
                {
                    goLerp = false;
                    StartCoroutine(holdLerp());
                }
            }

            blenderTransform.position = currentPosition;

            // Running out of time freezes the fruit as a kinematic body before the loss is
            // reported.
            if (GameManager.currentTime <= 0)
            {

                fruitRigid.velocity = Vector3.zero;
                fruitRigid.angularVelocity = 0;
                fruitRigid.isKinematic = true;
                progressToResult(false);
            }
        }
    }

    /// <summary>
    /// A win goes straight to ResultScript; a loss first shows wrongImage and plays the wrong sound
    /// if sound is on.
    /// </summary>
    public void progressToResult(bool win)
    {
        if (win)
        {
            resultScript.progressToResult(true);
        }
        else
        {
            wrongImage.enabled = true;
            if (KitchenSaga.SOUND_ON == 1)
            {
                wrongSound.Play();
            }
            resultScript.progressToResult(false);
        }
    }

    /// <summary>
    /// Movement resumes after 0.3 s of scaled time, and the direction has already been reversed
    /// before this starts.
    /// </summary>
    IEnumerator holdLerp()
    {
        yield return new WaitForSeconds(0.3f);
        goLerp = true;
    }

    /// <summary>
    /// Pause and fader are toggled together, but only during live play after the instructions; the
    /// top bar hears every press.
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
