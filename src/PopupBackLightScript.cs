/*
 * Spins this object around its local z axis at dRotation degrees per second.
 */
using UnityEngine;

public class PopupBackLightScript : MonoBehaviour {

    public float dRotation;
    
	void Update () {
        transform.Rotate(0, 0, dRotation * Time.deltaTime);
	}
}
