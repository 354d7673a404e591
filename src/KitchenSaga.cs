using UnityEngine;

/// <summary>
/// Game-wide settings read by every scene: the sound switch and the canvas scale.
/// </summary>
public class KitchenSaga
{
	// 1 plays music and sounds, 0 keeps them silent. The menu stores it as "PLAY_MUSIC".
	public static int SOUND_ON = 1;

	// The canvas scale for this screen against the 720 x 1280 design the menu is laid out for.
	public static float SCALE_FACTOR
	{
		get { return Mathf.Min(Screen.width / 720f, Screen.height / 1280f); }
	}
}
