/*
 * Turns off the point effector once a collider tagged Fruit enters this trigger.
 */
using UnityEngine;

public class SuckScriipt5 : MonoBehaviour
{

    public PointEffector2D suckZone;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Fruit"))
        {
            suckZone.enabled = false;
        }
    }
}
