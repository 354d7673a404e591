using UnityEngine;

public class ItemScript : MonoBehaviour {
	public SpriteRenderer sprite;
	
	/// <summary>
	/// Hides the sprite once no camera sees it; the object itself stays active.
	/// </summary>
	void OnBecameInvisible () {
		sprite.enabled = false;
	}
}
