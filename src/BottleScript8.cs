/*
 * Runs a shake-counting round. The player grabs the bottle and moves the finger up and down, and
 * each completed down stroke adds one shake. Start picks a target count from the difficulty and
 * upgrade level, swaps in that upgrade's sprites and localizes the labels. Update follows one grab
 * at a time through touched, touchDown, bottleDown, targetPos and lastTouchPos. When the finger
 * lifts after at least one shake, Update pauses the game, counts the shown number up to the total
 * and starts showVerdict, which reports success or failure to resultScript.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BottleScript8 : MonoBehaviour
{
    /// <summary>
    /// True while a grab is active, from a touch landing on the bottle's collider until that touch
    /// ends or is canceled.
    /// </summary>
    private bool touched;
    /// <summary>
    /// True while the bottle is drawn at its raised height. It is set when an up stroke reaches its
    /// goal and cleared when the matching down stroke is counted or the grab ends.
    /// </summary>
    private bool bottleDown;
    /// <summary>
    /// True while the finger is on a down stroke. It flips each time the finger turns back from its
    /// last extreme point.
    /// </summary>
    private bool touchDown;
    /// <summary>
    /// Ensures the count-up starts showVerdict at most once per round.
    /// </summary>
    private bool verdictShown;
    private int targetCount;
    private int shakeCount;
    /// <summary>
    /// Integer part of increment from the previous count-up frame. A change in it plays the score
    /// sound once per step.
    /// </summary>
    private int currentScore;
    private int upgradeLevel;
    /// <summary>
    /// Amount added to increment on each count-up frame, set when the grab ends.
    /// </summary>
    private float addition;
    private float increment;
    /// <summary>
    /// Localized suffix appended to the shake count on every fourth shake at upgrade 3 and above.
    /// </summary>
    private string hintString;
    /// <summary>
    /// World point the finger must reach to finish the current stroke, 1 unit past the last turning
    /// point.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// Furthest point reached on the current stroke. A move back from it marks the turn.
    /// </summary>
    private Vector3 lastTouchPos;

    public GameObject target;
    public GameObject done;
    public GameObject insufficient;
    public GameObject sufficient;
    public GameObject overflow;
    public GameObject hint;
    public Transform bottleTransform;
    public SpriteRenderer bottleSprite;
    public SpriteRenderer insufficientSprite;
    public SpriteRenderer sufficientSprite;
    public SpriteRenderer overflowSprite;
    public SpriteRenderer wrongImage;
    public Text targetText;
    public Text targetValue;
    public Text doneValue;
    public Text doneText;
    public Text hintText;
    public Collider2D collider;
    public CanvasScaler canvasScaler;
    public AudioSource bottleSound;
    public AudioSource scoreSound;
    public AudioSource sufficientSound;
    public AudioSource insufficientSound;
    public AudioSource overflowSound;
    public AudioSource wrongSound;
    public Camera screenFaderCamera;
    public CanvasGroup screenFaderCanvasGroup;
    public ResultScript resultScript;
    public TopBarScript topBarScript;
    public HintTextScript8 hintTextScript;

    /// <summary>
    /// Sprite sets indexed by upgradeLevel, so each needs an entry for every level that occurs.
    /// </summary>
    public Sprite[] bottleUpgrades;
    public Sprite[] insufficients;
    public Sprite[] sufficients;
    public Sprite[] overflows;

    private void Start()
    {
        // The upgrade entry at index 7 is converted to int and reduced by 48. The result indexes
        // all four sprite arrays below.
        upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[7]) - 48;
        bottleSprite.sprite = bottleUpgrades[upgradeLevel];
        insufficientSprite.sprite = insufficients[upgradeLevel];
        sufficientSprite.sprite = sufficients[upgradeLevel];
        overflowSprite.sprite = overflows[upgradeLevel];

        // From upgrade 3 the hint counter is shown and the bottle rests at y 1.28, the same
        // resting height that release restores.
        if (upgradeLevel >= 3)
        {
            hint.SetActive(true);
            transform.position = new Vector3(transform.position.x, 1.28f, transform.position.z);
        }

        touched = false;
        bottleDown = false;
        touchDown = false;
        verdictShown = false;
        if (upgradeLevel == 0)
        {
            // Int Range excludes its upper bound, so this yields 4d-2 to 4d. At difficulty 2 the
            // target is 6, 7 or 8.
            targetCount = UnityEngine.Random.Range(4 * GameManager.difficulty - 2, 4 * GameManager.difficulty + 1);
        }
        else
        {
            // Range(0, 101) gives 0 to 100. The full 4d is kept for 11 of those 101 values, 4d-1
            // and 4d-2 for 20 each, and 4d-3 for the remaining 50.
            targetCount = 4 * GameManager.difficulty;
            int rangeVal = UnityEngine.Random.Range(0, 101);
            if (rangeVal <= 10)
            {
                targetCount = targetCount;
            }
            else if (rangeVal <= 30)
            {
                targetCount--;
            }
            else if (rangeVal <= 50)
            {
                targetCount -= 2;
            }
            else
            {
                targetCount -= 3;
            }
        }
        shakeCount = 0;
        currentScore = 0;
        // Below upgrade 2 the exact target is shown. From upgrade 2 a window of one either side is
        // shown, matching showVerdict's tolerance, so a target of 7 reads 6-8.
        if (upgradeLevel < 2)
        {
            targetValue.text = (targetCount).ToString();
        }
        else
        {
            targetValue.text = (targetCount - 1).ToString() + "-" + (targetCount + 1).ToString();
        }

        canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;

        // Font sizes are multiplied by the localization scale and truncated to int. For example, a
        // 40-point label at scale 0.9 becomes 36.
        float fontScale = LocalizationClass.GetTextScaleFloat();
        targetText.text = LocalizationClass.GetTextValue("Game8.Main.Target");
        targetText.fontSize = (int)(targetText.fontSize * fontScale);
        doneText.text = LocalizationClass.GetTextValue("Game8.Main.Done");
        doneText.fontSize = (int)(doneText.fontSize * fontScale);

        hintString = LocalizationClass.GetTextValue("Game8.Main.Hint");
        hintText.fontSize = (int)(hintText.fontSize * fontScale);
    }

    private void Update()
    {
        // Escape goes through the same pause toggle as the question button, but only after
        // instructions are shown and outside the tutorial and end state.
        if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
        {
            questionBtnPressed();
        }

        if (!GameManager.paused && !GameManager.end && !GameManager.tutorial)
        {
            // Only the first touch is read. A new grab is accepted only while no shake has been
            // counted, so a round is one grab with one or more shakes.
            if (GameManager.instructionShown && Input.touchCount > 0)
            {
                if (!touched && shakeCount == 0)
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                    if (collider == Physics2D.OverlapPoint(touchPos) && shakeCount == 0)
                    {
                        touched = true;
                        // The first goal sits 1 unit above where the finger landed, so a short tap
                        // does not lift the bottle.
                        targetPos = new Vector3(wp.x, wp.y + 1f, wp.z);
                        lastTouchPos = wp;
                    }
                }
                else if (touched)
                {
                    //Get phases
                    if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                    {
                        // Release puts the bottle back at rest and prepares the count-up that the
                        // !touched block below runs.
                        touched = false;
                        // The bottle is set down, ready for a new grab's up stroke.
                        bottleDown = false;
                        touchDown = false;
                        Vector3 localPos = transform.position;
                        if (upgradeLevel >= 3)
                        {
                            localPos.y = 1.28f;
                        }
                        else
                        {
                            localPos.y = 0.91f;
                        }
                        transform.position = localPos;

                        increment = 0f;
                        // shakeCount / (1 / deltaTime) equals shakeCount × deltaTime, so the
                        // count-up lasts about one second at the current frame time. For example,
                        // 6 shakes at 0.02 s per frame add 0.12 per frame and finish in about 50
                        // frames.
                        addition = shakeCount / (1f / Time.deltaTime);
                    }
                    else
                    {
                        Vector3 tempPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        Vector3 localPos = transform.position;
                        // Up stroke: the finger has reached or passed targetPos.
                        if (!touchDown && targetPos.y - tempPos.y <= 0f)
                        {
                            // The bottle is raised by 1 unit only on the first frame that reaches
                            // the goal.
                            if (!bottleDown)
                            {
                                if (upgradeLevel >= 3)
                                {
                                    localPos.y = 2.28f;
                                }
                                else
                                {
                                    localPos.y = 1.91f;
                                }
                                bottleDown = !bottleDown;
                            }

                            // When the finger drops below its highest point, the next goal is set
                            // 1 unit under that peak and the stroke turns downward. Otherwise the
                            // peak keeps following the finger. For example, a peak at 1.4 gives a
                            // down goal of 0.4.
                            if (lastTouchPos.y - tempPos.y > 0f)
                            {
                                targetPos = new Vector3(targetPos.x, lastTouchPos.y - 1f, targetPos.z);
                                touchDown = !touchDown;
                            }
                            else
                            {
                                lastTouchPos = tempPos;
                            }
                        }
                        else if (touchDown && tempPos.y - targetPos.y <= 0f)
                        {
                            // A shake is counted only while the bottle is raised, so each shake
                            // needs a completed up stroke before it.
                            if (bottleDown)
                            {
                                if (upgradeLevel >= 3)
                                {
                                    localPos.y = 1.28f;
                                }
                                else
                                {
                                    localPos.y = 0.91f;
                                }
                                bottleDown = !bottleDown;
                                if (KitchenSaga.SOUND_ON == 1)
                                {
                                    bottleSound.Play();
                                }

                                shakeCount++;

                                // At upgrade 3 and above, every fourth shake (4, 8, 12 and so on)
                                // shows the count with the hint suffix and replays the hint
                                // animation.
                                if (upgradeLevel >= 3 && shakeCount % 4 == 0)
                                {
                                    hintText.text = shakeCount + hintString;
                                    hintTextScript.setAnimatorTrue();
                                }
                            }

                            // Mirror of the up-stroke turn: once the finger rises above its lowest
                            // point, the next up goal is 1 unit over that low.
                            if (lastTouchPos.y - tempPos.y < 0f)
                            {
                                targetPos = new Vector3(targetPos.x, lastTouchPos.y + 1f, targetPos.z);
                                touchDown = !touchDown;
                            }
                            else
                            {
                                lastTouchPos = tempPos;
                            }
                        }
                        // Written back on every frame, but localPos differs from the current
                        // position only on frames where a goal was reached.
                        transform.position = localPos;
                    }
                }
            }

            // Running out of time fails the round. This check sits in the unpaused branch, so it
            // does not run during the count-up, which pauses the game.
            if (GameManager.currentTime <= 0)
            {
                wrongImage.enabled = true;
                if (KitchenSaga.SOUND_ON == 1)
                {
                    wrongSound.Play();
                }
                resultScript.progressToResult(false);
                target.SetActive(false);
                done.SetActive(false);
            }
        }

        // Runs regardless of the pause flag, because the count-up sets paused itself. It starts
        // only after a grab with at least one shake has ended.
        if (!touched)
        {
            if (shakeCount > 0 && !verdictShown && !GameManager.end)
            {
                GameManager.paused = true;
                if (upgradeLevel >= 3)
                {
                    hint.SetActive(false);
                }
                done.SetActive(true);
                // increment grows by addition each frame until its integer part reaches
                // shakeCount. On the following frame the equality branch starts showVerdict.
                if ((int)increment < shakeCount)
                {
                    increment += addition;
                    if ((int)increment != currentScore && KitchenSaga.SOUND_ON == 1)
                    {
                        scoreSound.Play();
                    }
                    currentScore = (int)increment;
                }
                else if ((int)increment == shakeCount)
                {
                    StartCoroutine(showVerdict());
                    verdictShown = true;
                }
                // The shown count is the truncated increment, so it steps up through whole numbers
                // to shakeCount.
                doneValue.text = "" + (int)increment;
            }
        }
    }

    /// <summary>
    /// Waits half a second, then judges shakeCount against the target window. Above the window is
    /// an overflow and below it is insufficient; each is shown for another half second before the
    /// wrong mark and a failed result. A count inside the window succeeds at once.
    /// </summary>
    private IEnumerator showVerdict()
    {
        // The window is the exact target below upgrade 2 and target ±1 from upgrade 2, so a target
        // of 7 then accepts 6 to 8 shakes.
        int minTargetCount = targetCount;
        int maxTargetCount = targetCount;
        if (upgradeLevel >= 2)
        {
            minTargetCount--;
            maxTargetCount++;
        }

        yield return new WaitForSeconds(0.5f);
        if (shakeCount > maxTargetCount)
        {
            overflow.SetActive(true);
            if (KitchenSaga.SOUND_ON == 1)
            {
                overflowSound.Play();
            }
            yield return new WaitForSeconds(0.5f);
            wrongImage.enabled = true;
            if (KitchenSaga.SOUND_ON == 1)
            {
                wrongSound.Play();
            }
            resultScript.progressToResult(false);
        }
        else if (shakeCount < minTargetCount)
        {
            insufficient.SetActive(true);
            if (KitchenSaga.SOUND_ON == 1)
            {
                insufficientSound.Play();
            }
            yield return new WaitForSeconds(0.5f);
            wrongImage.enabled = true;
            if (KitchenSaga.SOUND_ON == 1)
            {
                wrongSound.Play();
            }
            resultScript.progressToResult(false);
        }
        else
        {
            sufficient.SetActive(true);
            if (KitchenSaga.SOUND_ON == 1)
            {
                sufficientSound.Play();
            }
            resultScript.progressToResult(true);
        }
        // Unpausing lets Update resume, and hiding the target and done panels closes the round's
        // display.
        GameManager.paused = false;
        target.SetActive(false);
        done.SetActive(false);
    }

    /// <summary>
    /// Toggles pause and the dimming overlay camera only while play is active. The top bar is
    /// notified on every call, even when the toggle is skipped.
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
