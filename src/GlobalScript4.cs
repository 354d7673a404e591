/*
 * Runs a round in which three foods fall one after another, and decides win or loss from fields
 * that IngredientsScript4 writes. Start picks the pan sprites by upgrade level and draws a random
 * food order. Update then releases each next food once the previous one has fallen far enough,
 * freezes and restores every food's motion around a pause, replays the splash requested through
 * showSplash, and hands the outcome to ResultScript. The public fields complete, fail, splashShow
 * and touchable carry the state: ingredients decrement complete or set fail, and Update acts on
 * them in a later frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


public class GlobalScript4 : MonoBehaviour
{

    public GameObject[] food;
    public GameObject splash;
    public Transform[] foodTransform;
    public Rigidbody2D[] foodRigid;
    public BoxCollider2D slowMoZoneCollider;
    public SpriteRenderer panBackSprite, panFront1Sprite, panFront2Sprite,wrongImage;
    public Sprite[] panFront, panBack;
    public AudioSource splashSound, swipeSound, wrongSound;
    public Camera screenFaderCamera;
    public CanvasGroup screenFaderCanvasGroup;
    public ResultScript resultScript;
    public TopBarScript topBarScript;
    public CanvasScaler canvasScaler;
    /// <summary>
    /// Foods still to be resolved. It starts at the ingredient count, and reaching zero or below
    /// wins unless fail is also set, because fail is checked first.
    /// </summary>
    public int complete;
    public bool splashShow, fail;
    /// <summary>
    /// Cleared by IngredientsScript4 when a wrong food enters the pan front, which stops every food
    /// from reacting to further flicks.
    /// </summary>
    public bool touchable;
    private int currentFoodType,totalIngredients, shownIngredients,upgradeLevel;
    /// <summary>
    /// Indices into food, foodTransform and foodRigid, in the order the foods are released.
    /// </summary>
    private int[] foodOrder;
    /// <summary>
    /// travel is how far the most recently released food has fallen below topBorder.
    /// </summary>
    private float topBorder, travel;
	/// <summary>
	/// Velocity saved per release slot rather than per food index while paused; a zero y component
	/// means nothing is saved.
	/// </summary>
	private Vector2[] tempVelocity;  
  

  

	// Use this for initialization
	void Start () {
        topBorder = 8f;
        travel = 2f;
        totalIngredients = 3;
        complete = totalIngredients;
        shownIngredients = 0;
        splashShow = false;
        fail = false;
        touchable = true;
        tempVelocity = new Vector2[totalIngredients];
        for (int i = 0; i < totalIngredients; i++)
        {
            tempVelocity[i] = new Vector2(0, 0);
        }
        // upgradeLevel indexes panBack and panFront, so the stored upgrade value must map into
        // their bounds; only level 3 enables the slow-motion zone collider.
        upgradeLevel = Convert.ToInt32(DataHandler.playerData.GameUpgrade[GameManager.currentGameId - 1]) - 48;
        panBackSprite.sprite =panBack[upgradeLevel];
        panFront1Sprite.sprite = panFront[upgradeLevel];
        panFront2Sprite.sprite = panFront[upgradeLevel];
        if (upgradeLevel == 3)
        {
            slowMoZoneCollider.enabled = true;
        }

        // foodOrder must exist before generateFoodOrder fills it and before Update indexes it.
        foodOrder = new int[totalIngredients];
        generateFoodOrder();
        canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;



    }
	
	// Update is called once per frame
	void Update () {
        
        // Escape acts as the question button only during live play after the instructions.
        if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown && Input.GetKeyDown(KeyCode.Escape))
        {
            questionBtnPressed();

        }

        if (!GameManager.paused)
        {

            if (!GameManager.end && !GameManager.tutorial)
            {
                 //when unpause
                              
                    for (int i = 0; i < totalIngredients; i++)
                    {
                        // A saved velocity is restored once and then cleared, so later frames do
                        // not reapply it, while gravity is set back to 1 on every unpaused frame.
                        if (tempVelocity[i].y != 0)
                        {
                            foodRigid[foodOrder[i]].velocity = tempVelocity[i];                            
                            //reset
                            tempVelocity[i] = Vector2.zero;
                      
                        }
                        foodRigid[foodOrder[i]].gravityScale = 1;
                    }
                  

                if (GameManager.instructionShown && shownIngredients < totalIngredients)
                {
                    // travel starts at 2, so the first food is released on the first frame after
                    // the instructions. The next one follows when the current food's y drops to
                    // topBorder minus 2. Example: with topBorder 8, a food at y 5.9 gives travel
                    // 2.1, so the next food is shown.
                    if (travel >= 2f)
                    {
                        showIngredients();
                        travel = 0;
                    }
                    travel = topBorder - foodTransform[currentFoodType].position.y;
                }

                if (splashShow)
                {

                    // Switching an already active splash off and on makes it run its enable
                    // behaviour again, so a second landing replays it.
                    if (splash.activeSelf)
                    {
                        splash.SetActive(false);
                        splash.SetActive(true);
                    }
                    else
                    {
                        splash.SetActive(true);
                    }

                    splashShow = false;
                }

                // Time scale goes back to 1 on either outcome, because the slow-motion zone can
                // lower it while a food is inside.
                if (fail)
                {
                    Time.timeScale = 1;
                    for (int i = 0; i < totalIngredients; i++)
                    {
                        foodRigid[foodOrder[i]].gravityScale = 0;
                        foodRigid[foodOrder[i]].velocity = Vector2.zero;
                    }
                    
                    wrongImage.enabled = true;
                    if (KitchenSaga.SOUND_ON == 1)
                    {
                        wrongSound.Play();
                    }
                    resultScript.progressToResult(false);
                }
                else if (complete <= 0)
                {
                    Time.timeScale = 1;
                    Time.timeScale = 1;
                    resultScript.progressToResult(true);
                }


            }
        } else
        {
            
                //only freeze throwables when paused on instruction or game
                for (int i = 0; i < totalIngredients; i++)
                {
                    foodRigid[foodOrder[i]].gravityScale = 0;
                    // Only a moving food's first paused frame is captured, because once the saved
                    // y is nonzero it is kept while the body itself is zeroed every frame.
                    if (tempVelocity[i].y == 0)
                    {
                        tempVelocity[i] = foodRigid[foodOrder[i]].velocity;
                    }                   
                    foodRigid[foodOrder[i]].velocity = Vector2.zero;                
            }

        }



    }
        

    /// <summary>
    /// Draws totalIngredients distinct indices from 0 to 4 (Random.Range with int bounds excludes
    /// 5). It redraws the whole set until at least one entry, but not every entry, is 0 or 2.
    /// Example: 1, 3, 4 has none and is redrawn, while 2, 4, 0 has two and is kept.
    /// </summary>
    void generateFoodOrder()
    {
        int correct = 0;
        List<int> tempList=new List<int>();
        while (correct < 1 || correct == totalIngredients)
        {
            correct = 0;
            tempList.Clear();
            while (tempList.Count < totalIngredients)
            {
                int ran;
                // Rejection sampling keeps entries distinct, so totalIngredients must be at most 5
                // or this never ends.
                do 
                {
                    ran=UnityEngine.Random.Range(0, 5);
                } while(tempList.Contains(ran));                
                tempList.Add(ran);
            }
            
            for (int i = 0; i < totalIngredients; i++)
            {
                if (tempList[i] == 0 || tempList[i] == 2)
                {
                    correct++;
                }
            }
        }

        for (int i=0; i<totalIngredients; i++)
        {
            foodOrder[i] = tempList[i];
        }
    }

    /// <summary>
    /// Activates the next food in foodOrder and sets its drag from difficulty: 1 to 5 give 2.5,
    /// 2.1, 1.8, 1.4 and 1, and any other value keeps the existing drag. Upgrade level 2 or more
    /// adds 20 percent, so difficulty 1 becomes 3.0. Level 0 shrinks the food by 10 percent in x
    /// and y. Each index appears once in foodOrder, so the shrink is applied once per food, and the
    /// negative torque starts it spinning clockwise.
    /// </summary>
    void showIngredients()
    {
        currentFoodType = foodOrder[shownIngredients];
        food[currentFoodType].SetActive(true);
        if (upgradeLevel == 0)
        {
            Vector3 tempScale = foodTransform[currentFoodType].localScale;
            tempScale.x -= (0.1f * tempScale.x);
            tempScale.y -= (0.1f * tempScale.y);
            foodTransform[currentFoodType].localScale = tempScale;
            
        }
        if (GameManager.difficulty == 1)
        {
            foodRigid[currentFoodType].drag = 2.5f;
        }
        else if (GameManager.difficulty == 2)
        {
            foodRigid[currentFoodType].drag = 2.1f;
        }
        else if (GameManager.difficulty == 3)
        {
            foodRigid[currentFoodType].drag = 1.8f;
        }
        else if (GameManager.difficulty == 4)
        {
            foodRigid[currentFoodType].drag = 1.4f;
        }
        else if (GameManager.difficulty == 5)
        {
            foodRigid[currentFoodType].drag = 1f;
        }
            
        if (upgradeLevel >= 2)
        {
            foodRigid[currentFoodType].drag += foodRigid[currentFoodType].drag * 0.2f;
        }
        foodRigid[currentFoodType].AddTorque(-100);
        shownIngredients++;
    }

    /// <summary>
    /// Only sets a flag for Update to activate the splash on its next unpaused frame, while the
    /// sound plays at once.
    /// </summary>
    public void showSplash()
    {
       
        splashShow = true;
        if (KitchenSaga.SOUND_ON == 1)
        {
            splashSound.Play();
        } 
     }


    /// <summary>
    /// Toggles the pause and the dimming fader only during live play after the instructions;
    /// topBarScript is told of the press in every case.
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
