/*
 * Lets the player launch one fruit with a downward swipe, and reports a loss to GlobalScript5 if
 * the fruit leaves the screen before the game ends. Update follows the first touch: a touch on the
 * fruit arms it, and the release fires it along the swipe. Pausing stores the fruit's velocity and
 * turns gravity off, and resuming restores both. The twitchFruit coroutine pulses the fruit's
 * scale until the swipe is spent.
 */
using UnityEngine;
using System.Collections;

public class FruitScript5 : MonoBehaviour
{
    public Transform transform;
    public Rigidbody2D rigid;
   public Collider2D collider;
    public AudioSource swipeSound;
    public GlobalScript5 globalScript;
    Vector2 tempVelocity = Vector2.zero;
    Vector3 touchedPosition;
    WaitForSeconds waitFor05Seconds = new WaitForSeconds(0.5f);
    /// <summary>
    /// touched means the current touch started on the fruit; swiped means the single release has
    /// been used, whether or not it launched the fruit.
    /// </summary>
    bool touched, swiped;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(twitchFruit());
	}
	
	// Update is called once per frame
	void Update ()
    {        
        if(!GameManager.paused && !GameManager.end && !GameManager.tutorial && GameManager.instructionShown)
        {
                //when unpause
                if (tempVelocity.y != 0)
                {
                    rigid.velocity = tempVelocity;
                    //reset
                    tempVelocity = Vector2.zero;
                }
                // Also after a pause while the fruit still hung, when no velocity was saved.
                rigid.gravityScale = 1;
            
            if (Input.touchCount > 0 )
            {                

                // Moved is accepted as well as Began, so a drag that slides onto the fruit still
                // arms it.
                if (!touched && (Input.GetTouch(0).phase==TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved))
                {
                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    Vector2 pos = new Vector2(worldPos.x, worldPos.y);
                    if(collider==Physics2D.OverlapPoint(pos)){
                        touchedPosition = pos;
                        touched = true;
                    }

                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended && !swiped && touched)
                {
                    Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    // Only a release below the touch point launches the fruit. Example: touch at
                    // (0, 2) and release at (1, 0) give direction (1, -2), normalised to about
                    // (0.45, -0.89), so the impulse is about (67, -134).
                    if (touchPos.y < touchedPosition.y)
                    {
                        Vector3 forceDirection;
               
                        forceDirection = touchPos - touchedPosition;
                       
                        forceDirection.Normalize();
                        // AddForce has no effect on a kinematic body, so the body is made dynamic
                        // before it is pushed.
                        rigid.isKinematic = false;
                        rigid.AddForce(new Vector2(forceDirection.x, forceDirection.y) * 150, ForceMode2D.Impulse);
                        
                        if (KitchenSaga.SOUND_ON == 1)
                        {
                            swipeSound.Play();
                        }
                       
                    }
                    // An upward release still spends the swipe, so the fruit can be launched at
                    // most once.
                    swiped = true;
                    touched = false;
                }

            }

            

        }
        else
        {   
        // The velocity is saved only while the slot is empty, so later paused frames, which see
        // the zeroed body, do not overwrite it.
        if (GameManager.paused && tempVelocity.y == 0)
        {
            //only freeze fruit when paused
            tempVelocity = rigid.velocity;
            rigid.velocity = new Vector2(0, 0);
            rigid.gravityScale = 0;
        }         
        }

        
      
	}

    void OnBecameInvisible()
    {
        if (!GameManager.end)
        {
            gameObject.SetActive(false);
            globalScript.progressToResult(false);
        }
        
    }

    IEnumerator twitchFruit()
    {
        Vector3 normalScale = new Vector3(0.72f, 0.7f, 1);
        Vector3 largeScale = new Vector3(0.82f, 0.8f, 1);
        bool enlarge=false;
        // Alternates between the normal and the enlarged scale every 0.5 s; while paused it keeps
        // waiting without toggling, and it stops once swiped is set.
        while (!swiped)
        {
            if (!GameManager.paused)
            {
                if (!enlarge)
                {
                    transform.localScale = normalScale;                 
                }
                else
                {
                    transform.localScale = largeScale;               
                }
                enlarge = !enlarge;
            }
    
         yield return waitFor05Seconds;
        }

    }
}
