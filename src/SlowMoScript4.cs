using UnityEngine;

/// <summary>
/// Halves game speed while wrong food is in this zone so the player has time to flick it.
/// </summary>
public class SlowMoScript4 : MonoBehaviour {
   
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
    
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("WrongFood"))
        {
            Time.timeScale = 0.5f;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("WrongFood"))
        {
            Time.timeScale = 1;
        }
    }
}
