using UnityEngine;

/// <summary>
/// Stack height of one burger part, used to place the next part above it.
/// </summary>
public class BurgerMaterial : MonoBehaviour {
	private const float DESTROY_TIME = 0.25f;

	//scale factor of current object
	public float scaleFactor;

	//height of current object
	public float height;

	//parameterize the multiplier as float. Default (if no parameter given) is 1
	public float getDistance(float multiplier = 1) {
		// For example a height of 0.5 at scale 0.6 moves the next part up 0.3 units.
		return height * scaleFactor * multiplier;
	}
}
