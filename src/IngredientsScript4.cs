/*
 * Handles one falling food: a sideways flick knocks it off course, and its flicks and trigger
 * contacts update GlobalScript4's complete, fail and touchable fields. A wrong food that reaches
 * PanFront2 locks out all further flicks. Leaving PanFront1 deactivates the food and either fails
 * the round or counts it as resolved, depending on its tag. Leaving the screen deactivates it.
 */
using UnityEngine;

public class IngredientsScript4 : MonoBehaviour {
    public Collider2D collider;
	public Rigidbody2D rigid;
    public GlobalScript4 globalScript;
    /// <summary>
    /// An x of -1000 in startPos means no touch has started on this food, and it is reset after
    /// every release.
    /// </summary>
    private Vector2 startPos, endPos;
    private bool touched, flicked;
	
	// Use this for initialization
	void Start ()
    {
        startPos = new Vector2(-1000, -1000);
        endPos = new Vector2(-1000, -1000);
        touched = false;

    }
	
	// Update is called once per frame
	void Update ()
    {
        
        if (!GameManager.paused && !GameManager.tutorial&&Input.touchCount>0 && globalScript.touchable)
        {

            if (!touched && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved)
            {

                Vector3 touchedPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
              
                Vector2 touchPos = new Vector2(touchedPos.x, touchedPos.y);

                // The start is recorded only when OverlapPoint resolves the touch point to this
                // food's own collider.
                if (collider == Physics2D.OverlapPoint(touchPos))
                {
                    
                    startPos = touchPos;
                    touched = true;
                }
            }
  
     
            else if (Input.GetTouch (0).phase == TouchPhase.Ended && startPos.x != -1000)
            {

                if (globalScript.touchable && touched)
                {
                    Vector3 touchedPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    Vector2 touchPos = new Vector2(touchedPos.x, touchedPos.y);
                    endPos = touchPos;


                    // A flick needs at least 0.2 world units of horizontal travel; shorter
                    // releases only clear the touch.
                    if (Mathf.Abs(endPos.x - startPos.x) >= 0.2f)
                    {
                        Vector3 forceDir = endPos - startPos;

                        //normalize vector3 disregard direction (only left or right)
                        if (forceDir.x > 0)
                        {
                            forceDir.x = 1;
                        }
                        else if (forceDir.x < 0)
                        {
                            forceDir.x = -1;
                        }
                        //make sure y force direction is at least 0.1 but not higher than 0.4 up
                        if (forceDir.y < 0.1f)
                        {
                            forceDir.y = 0.1f;
                        }
                        else if (forceDir.y > 0.4f)
                        {
                            forceDir.y = 0.4f;
                        }


                        // Example: start (0, 5) and end (0.8, 4.7) give (0.8, -0.3), which becomes
                        // (1, 0.1), so the impulse is (30, 3).
                        rigid.AddForce(forceDir * 30, ForceMode2D.Impulse);
                        if (KitchenSaga.SOUND_ON == 1)
                        {
                            globalScript.swipeSound.Play();
                        }
                        // A flicked food counts as resolved once, whichever kind it is and however
                        // often it is flicked; flicking correct food also fails the round.
                        if (!flicked)
                        {
                            globalScript.complete--;
                        }
                        flicked = true;
                        if (gameObject.CompareTag("CorrectFood"))
                        {
                            globalScript.fail = true;
                        }
                        
                    }
                    touched = false;
                }

                startPos = new Vector2(-1000, -1000);
                endPos = new Vector2(-1000, -1000);



            }

        }

        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A wrong food reaching PanFront2 turns touchable off in GlobalScript4, so no food can be
        // flicked after that.
        if (other.gameObject.name == "PanFront2")
        {

            globalScript.showSplash();
            if (gameObject.CompareTag("WrongFood"))
            {
                globalScript.touchable = false;
            }
           

        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "PanFront1")
        {

            // Only the tags CorrectFood and WrongFood change the round's state here; a food with
            // any other tag is just hidden.
            gameObject.SetActive(false);
            if (gameObject.CompareTag("WrongFood"))
            {
                globalScript.fail = true;
            } else if(gameObject.CompareTag("CorrectFood")){
                globalScript.complete--;
            }
        }


    }

    void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }
    void OnBecameVisible()
    {
        gameObject.SetActive(true);
    }
}
