/*
 * Records whether a collider tagged Sponge overlaps the pan's trigger. SpongeScript7 scrubs and
 * makes bubbles only while inPan is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanScript7 : MonoBehaviour
{
    public bool inPan;

    void Start()
    {
        inPan = false;
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Sponge"))
        {
            inPan = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Sponge"))
        {
            inPan = false;
        }
    }
}
