/*
 * Sets up and judges a scrubbing round. Awake scatters six dirt objects around (0, -0.3), four
 * near the middle and two at the rim, and enables the sponge that matches the upgrade level.
 * SpongeScript7 calls checkCollision while scrubbing, which fades every dirt the sponge is
 * touching. Update wins once all six dirt alphas are 0, flagging the sponge as clean, and fails
 * the round if time runs out first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GlobalScript7 : MonoBehaviour
{
    /// <summary>
    /// Fixed at six slots, filled in order by the four center calls and the two edge calls. Update
    /// and checkCollision read all six.
    /// </summary>
    private GameObject[] dirtObject;
    private DirtScript7[] dirtScript7;
    private SpongeScript7 spongeScript7;
    private int dirtIndex;
    private int upgradeLevel;
    private bool isClean;
    private bool soundPlayed;

    public GameObject[] dirt;
    public GameObject[] sponge;
    public GameObject[] clean;
    public SpriteRenderer wrongImage;
    public Camera screenFaderCamera;
    public CanvasGroup screenFaderCanvasGroup;
    public CanvasScaler canvasScaler;
    public AudioSource cleanSound;
    public AudioSource wrongSound;
    public ResultScript resultScript;
    public TopBarScript topBarScript;

    private void Awake()
    {
        dirtIndex = 0;
        dirtObject = new GameObject[6];
        dirtScript7 = new DirtScript7[6];
        isClean = false;
        // The center spots share one random base angle of 0 to 89 degrees and each takes one
        // quarter; the edge spots use a base of 0.
        float firstAngle = UnityEngine.Random.Range(0, 90);
        instantiateCenter(firstAngle, 0);
        instantiateCenter(firstAngle, 1);
        instantiateCenter(firstAngle, 2);
        instantiateCenter(firstAngle, 3);

        firstAngle = 0;
        instantiateEdge(firstAngle, 0);
        instantiateEdge(firstAngle, 1);

        // The converted upgrade entry selects which sponge is enabled. Its SpongeScript7 is kept
        // so the clean flag can be set later.
        upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId - 1]) - 48;
        sponge[upgradeLevel].SetActive(true);
        spongeScript7 = sponge[upgradeLevel].GetComponent<SpongeScript7>();

        soundPlayed = false;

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
            // Once the round is found clean the flag is never cleared, so the scan stops and the
            // success branch runs on every later unpaused frame.
            if (!isClean)
            {
                isClean = true;
                for (int i = 0; i < 6; i++)
                {
                    if (dirtScript7[i].alpha > 0)
                    {
                        isClean = false;
                        break;
                    }
                }
            }
            if (isClean)
            {
                for (int i = 0; i < clean.Length; i++)
                {
                    clean[i].SetActive(true);
                }
                spongeScript7.clean = true;
                // The clean sound plays once, even though this branch repeats.
                if (!soundPlayed)
                {
                    if (KitchenSaga.SOUND_ON == 1)
                    {
                        cleanSound.Play();
                    }
                    soundPlayed = true;
                }
                resultScript.progressToResult(true);
            }
            else if (GameManager.currentTime <= 0f)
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

    private void instantiateCenter(float firstAngle, int number)
    {
        // Quarter n gets an angle 30 to 60 degrees into it, offset by the base; base 40 with n = 3
        // gives 340 to 370, and only values above 360 are wrapped. Sin gives x and Cos gives y, so
        // 0 degrees points straight up from the center and angles run clockwise.
        float angle = UnityEngine.Random.Range(firstAngle + number * 90 + 30, firstAngle + number * 90 + 60);
        if (angle > 360)
        {
            angle %= 360;
        }
        angle *= Mathf.Deg2Rad;
        // Int Range excludes 3, so rand is 1 or 2 and picks dirt[0] or dirt[1]. The radius is 0.8
        // to 1.2 and the spin is 0 to 359 degrees.
        int rand = UnityEngine.Random.Range(1, 3);
        float rotationVal = UnityEngine.Random.Range(0, 360);
        float radius = UnityEngine.Random.Range(0.8f, 1.2f);
        float x = Mathf.Sin(angle) * radius;
        float y = -0.3f + Mathf.Cos(angle) * radius;
        dirtObject[dirtIndex] = Instantiate(dirt[rand - 1], new Vector3(x, y, 0f), Quaternion.Euler(0, 0, -rotationVal)) as GameObject;
        dirtScript7[dirtIndex] = dirtObject[dirtIndex].GetComponent<DirtScript7>();
        dirtIndex++;
    }

    private void instantiateEdge(float firstAngle, int number)
    {
        // Edge 0 lies 30 to 150 degrees (right side) and edge 1 lies 210 to 330 degrees (left
        // side), at radius 2.73 and rotated by its own angle. rand is 4 or 5, picking dirt[3] or
        // dirt[4].
        float angle = UnityEngine.Random.Range(firstAngle + number * 180 + 30, firstAngle + number * 180 + 150);
        if (angle > 360)
        {
            angle %= 360;
        }
        float rotationVal = angle;
        angle *= Mathf.Deg2Rad;
        int rand = UnityEngine.Random.Range(4, 6);
        float radius = 2.73f;
        float x = Mathf.Sin(angle) * radius;
        float y = -0.3f + Mathf.Cos(angle) * radius;
        dirtObject[dirtIndex] = Instantiate(dirt[rand - 1], new Vector3(x, y, 0f), Quaternion.Euler(0, 0, -rotationVal)) as GameObject;
        dirtScript7[dirtIndex] = dirtObject[dirtIndex].GetComponent<DirtScript7>();
        dirtIndex++;
    }

    /// <summary>
    /// Called by the sponge on each scrubbing move. Fades by one step every dirt whose trigger
    /// currently reports sponge contact.
    /// </summary>
    public void checkCollision()
    {
        for (int i = 0; i < 6; i++)
        {
            if (dirtScript7[i].touched)
            {
                dirtScript7[i].decreaseAlpha();
            }
        }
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
