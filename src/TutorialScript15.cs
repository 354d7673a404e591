using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localizes the tutorial texts on wake and can pin a touch icon and its glow over a wheel handle.
/// setFollowWheel places them at once and turns on following, after which Update moves them to the
/// handle on every frame. setUnfollowWheel stops the following, and resetAnchor moves both back to
/// the centre.
/// </summary>
public class TutorialScript15 : MonoBehaviour {

	public Text titleText;
	public Text text1;
	public Text text2;

	public RectTransform touch;
	public RectTransform touchGlow;
	public RectTransform handle;

	private int frameInterval, frameCount;

	private bool followWheel;

	void Awake ()
	{
		float tFontSize = LocalizationClass.GetTextScaleFloat ();
		titleText.fontSize = (int)(titleText.fontSize * tFontSize);
		text1.fontSize = (int)(text1.fontSize * tFontSize);
		text2.fontSize = (int)(text2.fontSize * tFontSize);

        titleText.text = LocalizationClass.GetTextValue ("Game.Tutorial.Title");
		text1.text = LocalizationClass.GetTextValue ("Game15.Tutorial.Text1");
		text2.text = LocalizationClass.GetTextValue ("Game15.Tutorial.Text2");

		followWheel = false;

		frameInterval = 3;
		frameCount = 0;
	}

	void Update()
	{
		if(followWheel)
		{
			Vector2 tWheelPoint = handle.transform.position;
			// The handle's world position becomes a viewport point from 0 to 1, and using it as
			// both anchors places the icons over the handle whatever the screen size.
			Vector2 tViewportWheelPoint = Camera.main.WorldToViewportPoint (tWheelPoint);
			touch.anchorMin = tViewportWheelPoint;
			touch.anchorMax = tViewportWheelPoint;
			touchGlow.anchorMin = tViewportWheelPoint;
			touchGlow.anchorMax = tViewportWheelPoint;
		}
	}

	public void setFollowWheel()
	{
		followWheel = true;
		// Placing the icons here keeps them from waiting a frame for Update.
		Vector2 tWheelPoint = handle.transform.position;
		Vector2 tViewportWheelPoint = Camera.main.WorldToViewportPoint (tWheelPoint);
		touch.anchorMin = tViewportWheelPoint;
		touch.anchorMax = tViewportWheelPoint;
		touchGlow.anchorMin = tViewportWheelPoint;
		touchGlow.anchorMax = tViewportWheelPoint;
	}

	public void setUnfollowWheel()
	{
		followWheel = false;
	}

	public void resetAnchor()
	{
		// This leaves followWheel as it is, so if following is still on, the next Update moves the
		// icons back onto the handle.
		touch.anchorMin = new Vector2 (0.5f, 0.5f);
		touch.anchorMax = new Vector2 (0.5f, 0.5f);
		touchGlow.anchorMin = new Vector2 (0.5f, 0.5f);
		touchGlow.anchorMax = new Vector2 (0.5f, 0.5f);
	}
}
