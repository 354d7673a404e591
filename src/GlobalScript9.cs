/*
 * Runs the rack-sorting round. It builds a grid of slot markers with foodRow rows and three
 * columns, fills the columns with vegetables, fruit and meat, and then swaps random pairs across
 * columns for the player to sort back. rackData maps each slot to the food id resting there, and
 * food is indexed by food id. FoodScript9 sets pending moves, which swapFood commits before
 * checkFood tests every slot. Update creates the food on the first unpaused frame, steps the swap
 * animations and reports a loss when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalScript9 : MonoBehaviour {

    private bool instantiated;

    public float rackDistance;
    public float startY;
    public float foodDistance;
    public bool foodTouch;

    public bool correct;

    public int[] rackData;
    public GameObject[] fruit;
    public GameObject[] vegetable;
    public GameObject[] meat;
    public GameObject colliderPoint;
    public CanvasScaler canvasScaler;

    int foodRow;

    int upgradeLevel;

    public FoodClass9[] food;
    public AudioSource dragdrop;

    public AudioSource wrongSound;

    public SpriteRenderer boxSprite;
    public SpriteRenderer wrongImage;
    public Sprite[] boxUpgrades;
    public Camera screenFaderCamera;
    public CanvasGroup screenFaderCanvasGroup;
    public ResultScript resultScript;
    public TopBarScript topBarScript;

	private int objIndex;
    private GameObject[] colliderObject;

    // Use this for initialization
    void Start () {
		// Converting the character to its code and subtracting '0' turns a digit such as '2' into
		// 2.
		upgradeLevel = System.Convert.ToInt32(DataHandler.playerData.GameUpgrade[8]) - '0';
		boxSprite.sprite = boxUpgrades[upgradeLevel];

        rackDistance = 2.16f;
        foodRow = GameManager.difficulty;
        // At upgrade level 3 or above, when there is more than one row, the round uses one row
        // fewer half of the time.
        if (upgradeLevel >= 3 && Random.Range(1, 101) <= 50 && GameManager.difficulty > 1) {
            foodRow--;
        }
        instantiated = false;
        startY = -4.05f;
        foodDistance = 1.5f;
        objIndex = 0;
        correct = false;
		food = new FoodClass9[foodRow * 3];
        rackData = new int[foodRow * 3];
        for (int i = 0; i < foodRow * 3; i++) {
            rackData[i] = 0;
        }

        colliderObject = new GameObject[foodRow * 3];
        for (int i = 0; i < foodRow; i++) {
            for (int j = 0; j < 3; j++) {
                // Markers are named 1 to foodRow*3 in row order; for example, row 1, column 2 is
                // slot 6, at x = rackDistance.
                colliderObject[i * 3 + j] = Instantiate(colliderPoint,new Vector3((j - 1) * rackDistance,startY + (i * foodDistance),0.0f), Quaternion.identity) as GameObject;
                colliderObject[i * 3 + j].name = "" + (i * 3 + j + 1);
            }
        }

        canvasScaler.scaleFactor = KitchenSaga.SCALE_FACTOR;
    }

    /// <summary>
    /// Spawns one food item per slot in order, so food id k, its object name and its starting slot
    /// are all k, and rackData starts as 1, 2, 3 and so on.
    /// </summary>
    private void instantiateFood() {
        int startIndex = 0;
        int endIndex = 3;
        // Random.Range excludes its upper bound, so level 2 and above uses only prefab 0, level 1
        // uses prefabs 0-1, and lower levels use 0-2.
        if (upgradeLevel >= 2) {
            endIndex = 1;
        } else if(upgradeLevel >= 1) {
            endIndex = 2;
        }
        for (int i = 0; i < foodRow; i++) {
            for(int j = 0; j < 3; j++) {
				food[objIndex] = new FoodClass9();
                food[objIndex].Id = objIndex + 1;
                food[objIndex].StartPosition = new Vector3((j - 1) * rackDistance, startY + (i * foodDistance), -1.0f);
                food[objIndex].EndPosition = food[objIndex].StartPosition;
                food[objIndex].LerpValue = 1.0f;
                if (j == 0) {
                    food[objIndex].Obj = Instantiate(vegetable[Random.Range(startIndex, endIndex)], food[objIndex].StartPosition, Quaternion.identity) as GameObject;
                } else if(j == 1) {
                    food[objIndex].Obj = Instantiate(fruit[Random.Range(startIndex, endIndex)], food[objIndex].StartPosition, Quaternion.identity) as GameObject;
                } else if (j == 2) {
                    food[objIndex].Obj = Instantiate(meat[Random.Range(startIndex, endIndex)], food[objIndex].StartPosition, Quaternion.identity) as GameObject;
                }
                food[objIndex].Obj.name = "" + (objIndex + 1);
                FoodScript9 script = food[objIndex].Obj.GetComponent<FoodScript9>();
                script.colliderPointId = objIndex + 1;

                rackData[objIndex] = objIndex + 1;

                objIndex++;
            }
        }
    }

    /// <summary>
    /// Swaps swapTimes pairs of items from different columns and never reuses an item. rackData,
    /// colliderPointId, the positions and the transforms are swapped together so they stay
    /// consistent.
    /// </summary>
    public void initializeSwapFood(int swapTimes) {
        int[] swapped = new int[2 * swapTimes];
        for (int i = 0; i < swapped.Length; i++) {
            swapped[i] = -1;
        }
        int u = 0;
        for (int i = 0; i < swapTimes; i++) {
            int oneId = -1;
            int twoId = -1;
            // Both ids start at -1 so the loop runs. It repeats until the ids fall in different
            // columns, which also makes them distinct, and neither id has been used before.
            while (oneId % 3 == twoId % 3) {
                oneId = Random.Range(0, foodRow * 3);
                twoId = Random.Range(0, foodRow * 3);
                bool isSwapped = false;
                for (int j = 0; j < swapped.Length; j++) {
                    //if include in swapped array, cannot be swapped
                    if (oneId == swapped[j] || twoId == swapped[j]) {
                        isSwapped = true;
                        break;
                    }
                }
                if (isSwapped) {
                    oneId = -1;
                    twoId = -1;
                    continue;
                }
            }
            swapped[u] = oneId;
            u++;
            swapped[u] = twoId;
            u++;

            int tempData = rackData[oneId];
            rackData[oneId] = rackData[twoId];
            rackData[twoId] = tempData;
            
            FoodScript9 oneScript = food[oneId].Obj.GetComponent<FoodScript9>();
            FoodScript9 twoScript = food[twoId].Obj.GetComponent<FoodScript9>();
            tempData = oneScript.colliderPointId;
            oneScript.colliderPointId = twoScript.colliderPointId;
            twoScript.colliderPointId = tempData;

            Vector3 temp = food[oneId].StartPosition;
            food[oneId].StartPosition = food[twoId].StartPosition;
            food[twoId].StartPosition = temp;

            food[oneId].EndPosition = food[oneId].StartPosition;
            food[twoId].EndPosition = food[twoId].StartPosition;

            food[oneId].Obj.transform.position = food[oneId].StartPosition;
            food[twoId].Obj.transform.position = food[twoId].StartPosition;
        }
    }

    /// <summary>
    /// For each pending move, slot moveTo now holds food i+1, and the item's target becomes its
    /// resting StartPosition; after that, the round is won if checkFood passes.
    /// </summary>
    public void swapFood() {
        for(int i = 0; i < foodRow * 3; i++){
            FoodScript9 script = food[i].Obj.GetComponent<FoodScript9>();
            if(script.moveTo != 0){
                rackData[script.moveTo - 1] = i + 1;
                food[i].StartPosition = food[i].EndPosition;
                food[i].LerpValue = 1.0f;
                food[i].Obj.transform.position = Vector3.Lerp (food[i].StartPosition, food[i].EndPosition, food[i].LerpValue);
                script.colliderPointId = script.moveTo;
                script.moveTo = 0;
            }
        }

        correct = checkFood();
        if (correct) {
            resultScript.progressToResult(true);
        }
    }

    /// <summary>
    /// Food id k belongs to column (k-1)%3, so slot i holds the right kind when rackData[i] % 3
    /// equals (i+1) % 3. For example, food 4 in slot 1 passes and food 2 in slot 1 fails.
    /// </summary>
    public bool checkFood() {
        bool isCorrect = true;
        for(int i = 0; i < foodRow * 3; i++){
            if(rackData[i] % 3 != (i + 1) % 3){
                isCorrect = false;
            }
            if(!isCorrect) {
                break;
            }
        }

        return isCorrect;
    }

    // Update is called once per frame
    void Update () {
        // Escape toggles pause only during active play, after the instructions are shown.
        if (!GameManager.end && !GameManager.tutorial && GameManager.instructionShown) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                questionBtnPressed();
            }
        }

        if (GameManager.paused|| GameManager.end || GameManager.tutorial) {
            return;
        }

        // Food is created once. The number of swaps is (foodRow-1)/2+1, which gives one pair for
        // one or two rows and two pairs for three rows.
        if (!instantiated) {
            instantiateFood();
            initializeSwapFood((foodRow - 1) / 2 + 1);
            instantiated = true;
        }

        if (GameManager.instructionShown) {
            for (int i = 0; i < foodRow * 3; i++) {
                if (food[i].StartLerping) {
                    // A forward move steps 0.2 per frame toward EndPosition and stops at 1. A
                    // backward move steps down to 0, then resets EndPosition to StartPosition.
                    if (food[i].LerpValue < 1.0f && food[i].Forward) {
                        food[i].LerpValue += 0.2f;
                        if (food[i].LerpValue > 1.0f) {
                            food[i].LerpValue = 1.0f;
                        }
                        if (food[i].LerpValue == 1.0f) {
                            food[i].StartLerping = false;
                        }
                    }
                    else if (food[i].LerpValue > 0.0f && !food[i].Forward) {
                        food[i].LerpValue -= 0.2f;
                        if (food[i].LerpValue < 0.0f) {
                            food[i].LerpValue = 0.0f;
                        }
                        if (food[i].LerpValue == 0.0f) {
                            food[i].EndPosition = food[i].StartPosition;
                            food[i].StartLerping = false;
                        }
                    }
                    food[i].Obj.transform.position = Vector3.Lerp(food[i].StartPosition, food[i].EndPosition, food[i].LerpValue);
                }
            }
        }

        // When time runs out, every item snaps back to its resting slot, the wrong marker is shown
        // and the round is reported as lost.
        if (GameManager.currentTime <= 0.0f) {
            for (int i = 0; i < foodRow * 3; i++) {
                food[i].Obj.transform.position = food[i].StartPosition;
            }

            wrongImage.enabled = true;
            if(KitchenSaga.SOUND_ON == 1){
                wrongSound.Play();
            }
            resultScript.progressToResult(false);
        }
	}

    /// <summary>
    /// Pause toggles only during active play, but the top bar handler is called in every case.
    /// </summary>
    public void questionBtnPressed() {
        if (GameManager.instructionShown && !GameManager.end && !GameManager.tutorial) {
            if (GameManager.paused) {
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
