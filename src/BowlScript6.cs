/*
 * Any collider leaving this trigger adds a crumb and is deactivated.
 */
using UnityEngine;

public class BowlScript6 : MonoBehaviour {
    public GlobalScript6 globalScript6;

    void OnTriggerExit2D(Collider2D other)
    {
        globalScript6.increaseCrumbs();
        other.gameObject.SetActive(false);
    }
}
