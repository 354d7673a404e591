/*
 * Runs a grating round. Horizontal finger strokes move the cheese's alpha-texture offset, and the
 * round is won once its y offset reaches cheeseEndingY. A rightward stroke passing the anchor by
 * 0.1 is one grate: it slides texture x to cheeseSlideMax, adds one or more steps to y, plays a
 * sound and releases a grated piece from a pool of ten. A leftward return or a lifted finger
 * slides x back. PseudoRandom decides critical grates with a chance that rises after each miss,
 * and the upgrade level sets that chance and the critical multiplier.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GlobalScript6 : MonoBehaviour
{
    /// <summary>
    /// Starting y of the texture offset is 0.96 - 0.192 × difficulty: 0.768 at difficulty 1 and
    /// 0.576 at difficulty 2.
    /// </summary>
    private float cheeseStartingY;
    private float cheeseEndingY;
    /// <summary>
    /// Y added per normal grate. From 0.576, nine grates reach only about 0.922, so the 0.95 goal
    /// takes 10; from 0.768 it takes 5.
    /// </summary>
    private float cheeseSubtractY;
    /// <summary>
    /// Texture x at rest (0) and after a grate (-0.21). lerpValue picks between the two.
    /// </summary>
    private float cheeseSlideMin;
    private float cheeseSlideMax;
    /// <summary>
    /// The crumb pile y moves from -5.44 toward -4.44 in 0.025 steps, so 40 increaseCrumbs calls
    /// fill it.
    /// </summary>
    private float crumbsStartingY;
    private float crumbsEndingY;
    private float crumbsAdditionY;
    private float cheeseGratedStartingY;
    /// <summary>
    /// Bounds and step of the critical chance in percent; curRand holds the current chance.
    /// </summary>
    private float minRandVal;
    private float maxRandVal;
    private float randAdd;
    private float curRand;
    /// <summary>
    /// lerpProgress is 1, so lerpValue only switches between 0 (rest) and 1 (slid).
    /// </summary>
    private float lerpProgress;
    private float lerpValue;
    /// <summary>
    /// Multiplier applied to a critical grate's y gain.
    /// </summary>
    private int grateTimes;
    private int upgradeLevel;
    /// <summary>
    /// Next slot of the grated-piece pool, cycled modulo cheeseGratePool.
    /// </summary>
    private int cheeseGrateNo;
    private int cheeseGratePool;
    private bool touched;
    /// <summary>
    /// True from a grate until the finger moves back left past the anchor or lifts. It blocks a
    /// second grate within one rightward stroke.
    /// </summary>
    private bool grated;

    private Vector2 anchorPos;
    private Vector2 currentPos;
    private Vector2 lastPos;
    private Vector2 currentOffset;

    /// <summary>
    /// Parallel pools of grated pieces and their transforms. Both need at least cheeseGratePool
    /// (10) entries.
    /// </summary>
    public GameObject[] cheeseGrates;
    public Transform[] cheeseGratesTransform;
    public Transform crumbs;
    public CanvasScaler canvasScaler;
    public SpriteRenderer graterSprite;
    public SpriteRenderer cheeseSprite;
    public SpriteRenderer wrongImage;
    public Sprite[] grater;
    public AudioSource cheeseGratedSound;
    public AudioSource cheeseGratedCriticalSound;
    public AudioSource wrongSound;
    public Camera screenFaderCamera;
    public CanvasGroup screenFaderCanvasGroup;
    public TopBarScript topBarScript;
    public ResultScript resultScript;

    private void Start()
    {
        cheeseStartingY = 0.96f - GameManager.difficulty * 0.192f;
        cheeseEndingY = 0.95f;
        cheeseSubtractY = 0.0384f;
        cheeseSlideMin = 0;
        cheeseSlideMax = -0.21f;
        crumbsStartingY = -5.44f;
        crumbsEndingY = -4.44f;
        crumbsAdditionY = 0.025f;
        cheeseGratedStartingY = -2.11f;
        cheeseGrateNo = 0;
        cheeseGratePool = 10;

        // The cheese is drawn through the _AlphaTex offset, and the starting y sets how much is
        // left to grate.
        cheeseSprite.material.SetTextureOffset("_AlphaTex", new Vector2(cheeseSlideMin, cheeseStartingY));
        Vector3 crumbsPos = crumbs.position;
        crumbsPos.x = 0;
        crumbsPos.y = crumbsStartingY;
        crumbs.position = crumbsPos;
        lerpValue = 0;
        lerpProgress = 1;
        touched = false;
        grated = false;

        // The current game's upgrade entry, converted and reduced by 48, picks the grater sprite
        // and the critical settings.
        upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId - 1]) - 48;
        graterSprite.sprite = grater[upgradeLevel];
        // Level 0 never crits: its chance stays 0, and the grate code also requires upgradeLevel >
        // 0. Level 1 starts at 3.3% and climbs by 3.3 to a 10% cap, with double gain. Levels 2 and
        // 3 start at 5% and cap at 15%, with double and triple gain.
        if (upgradeLevel == 0)
        {
            minRandVal = 0;
            maxRandVal = 0;
            grateTimes = 1;
        }
        else if (upgradeLevel == 1)
        {
            minRandVal = 3.3f;
            maxRandVal = 10;
            grateTimes = 2;
        }
        else if (upgradeLevel == 2)
        {
            minRandVal = 5;
            maxRandVal = 15;
            grateTimes = 2;
        }
        else if (upgradeLevel == 3)
        {
            minRandVal = 5;
            maxRandVal = 15;
            grateTimes = 3;
        }
        // The chance starts at its minimum, and each miss adds the minimum again.
        randAdd = minRandVal;
        curRand = minRandVal;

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
            if (Input.touchCount > 0)
            {
                // The anchor is set where the finger lands; Moved and Stationary only set it
                // before the touch is registered.
                if (Input.GetTouch(0).phase == TouchPhase.Began || ((Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) && !touched))
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                    anchorPos = touchPos;
                    touched = true;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (touched)
                    {
                        Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        Vector2 touchPos = new Vector2(wp.x, wp.y);
                        // The previous point is kept so the move's direction can be told.
                        lastPos = new Vector2(currentPos.x, currentPos.y);
                        currentPos = new Vector2(touchPos.x, touchPos.y);

                        // After a grate, the anchor trails a rightward move, 0.1 left of the last
                        // point. Before one, it trails a leftward move, 0.1 right of it. This way a
                        // stroke counts once it turns and passes the anchor by 0.1, at any speed.
                        if (grated)
                        {
                            if (lastPos.x < currentPos.x)
                            {
                                anchorPos = new Vector2(lastPos.x - 0.1f, anchorPos.y);
                            }
                        }
                        else
                        {
                            if (lastPos.x > currentPos.x)
                            {
                                anchorPos = new Vector2(lastPos.x + 0.1f, anchorPos.y);
                            }
                        }
                        // A grate happens when the finger is at least 0.1 right of the anchor and
                        // no grate has happened yet in this stroke.
                        if ((currentPos.x - anchorPos.x) >= 0.1f && !grated)
                        {
                            // lerpValue is 0 here after any return, so this slides texture x to
                            // -0.21 and marks the stroke as grated.
                            if (lerpValue < 1)
                            {
                                lerpValue += lerpProgress;
                                grated = true;
                                float textureMove = Mathf.Lerp(cheeseSlideMin, cheeseSlideMax, lerpValue);
                                // The y offset is read back so the slide keeps the cheese's
                                // progress, then written again with the gain added.
                                float tempValueY = cheeseSprite.material.GetTextureOffset("_AlphaTex").y;
                                cheeseSprite.material.SetTextureOffset("_AlphaTex", new Vector2(textureMove, tempValueY));

                                float valueAdd = 0;
                                // PseudoRandom runs before the level test, so it is called on
                                // every grate. A critical adds cheeseSubtractY grateTimes times,
                                // which is 0.1152 at upgrade 3 against 0.0384 for a normal grate.
                                if (PseudoRandom() && upgradeLevel > 0)
                                {
                                    for (int i = 0; i < grateTimes; i++)
                                    {
                                        valueAdd += cheeseSubtractY;
                                    }
                                    if (KitchenSaga.SOUND_ON == 1)
                                    {
                                        cheeseGratedCriticalSound.Play();
                                    }
                                }
                                else
                                {
                                    valueAdd += cheeseSubtractY;
                                    if (KitchenSaga.SOUND_ON == 1)
                                    {
                                        cheeseGratedSound.Play();
                                    }
                                }
                                cheeseSprite.material.SetTextureOffset("_AlphaTex", new Vector2(textureMove, (tempValueY + valueAdd)));

                                // Pool slots are reused in turn, so the eleventh grate reactivates
                                // slot 0 at the starting height.
                                cheeseGrates[cheeseGrateNo].SetActive(true);
                                cheeseGratesTransform[cheeseGrateNo].position = new Vector3(0, cheeseGratedStartingY, 0);
                                cheeseGrateNo = (cheeseGrateNo + 1) % cheeseGratePool;
                            }
                        }
                        else if ((anchorPos.x - currentPos.x) >= 0.1f && grated)
                        {
                            grated = false;
                            if (lerpValue > 0)
                            {
                                lerpValue -= lerpProgress;
                                float textureMove = Mathf.Lerp(cheeseSlideMin, cheeseSlideMax, lerpValue);
                                float tempValueY = cheeseSprite.material.GetTextureOffset("_AlphaTex").y;
                                cheeseSprite.material.SetTextureOffset("_AlphaTex", new Vector2(textureMove, tempValueY));
                            }
                            else
                            {
                                lerpValue = 0;
                            }
                        }
                    }
                }
                // Lifting or canceling the touch resets both the anchor and the grate state.
                if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    touched = false;
                    grated = false;
                }
            }
            // With no finger down, texture x slides back to rest.
            if (!touched)
            {
                if (lerpValue > 0)
                {
                    lerpValue -= lerpProgress;
                    float textureMove = Mathf.Lerp(cheeseSlideMin, cheeseSlideMax, lerpValue);
                    float tempValueY = cheeseSprite.material.GetTextureOffset("_AlphaTex").y;
                    cheeseSprite.material.SetTextureOffset("_AlphaTex", new Vector2(textureMove, tempValueY));
                }
                else
                {
                    lerpValue = 0;
                }
            }

            // The win is checked before the timeout, so reaching the goal on the last frame still
            // succeeds.
            if (cheeseSprite.material.GetTextureOffset("_AlphaTex").y >= cheeseEndingY)
            {
                resultScript.progressToResult(true);
            }
            else if (GameManager.currentTime <= 0)
            {
                wrongImage.enabled = true;
                if (KitchenSaga.SOUND_ON == 1)
                {
                    wrongSound.Play();
                }
                resultScript.progressToResult(false);
            }
        }
    }

    /// <summary>
    /// Raises the crumb pile by one step per call while it is below -4.44. A step taken just below
    /// the limit can end past it.
    /// </summary>
    public void increaseCrumbs()
    {
        if (crumbs.position.y < crumbsEndingY)
        {
            Vector3 crumbsPos = crumbs.position;
            crumbsPos.y += crumbsAdditionY;
            crumbs.position = crumbsPos;
        }
    }

    /// <summary>
    /// Rolls an integer from 1 to 100 and crits when it is at most curRand, so a chance of 3.3 hits
    /// on 1 to 3. A hit resets the chance to the minimum. A miss raises it by randAdd up to
    /// maxRandVal, so at upgrade 2 it goes 5, 10, 15 and stays at 15 until a hit.
    /// </summary>
    private bool PseudoRandom()
    {
        float rangeVal = UnityEngine.Random.Range(1, 101);
        if (rangeVal <= curRand)
        {
            curRand = minRandVal;
            return true;
        }
        else
        {
            curRand += randAdd;
            if (curRand > maxRandVal)
            {
                curRand = maxRandVal;
            }
            return false;
        }
    }

    /// <summary>
    /// Toggles pause and the overlay camera only while play is active. The top bar is notified on
    /// every call.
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
