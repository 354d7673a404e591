using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scales the title and both text fonts by the localization text scale when the object wakes, then
/// sets game 16's localized tutorial strings.
/// </summary>
public class TutorialScript16 : MonoBehaviour {

	public Text titleText;
	public Text text1;
	public Text text2;

	void Awake ()
	{
		float tFontSize = LocalizationClass.GetTextScaleFloat ();
		titleText.fontSize = (int)(titleText.fontSize * tFontSize);
		text1.fontSize = (int)(text1.fontSize * tFontSize);
		text2.fontSize = (int)(text2.fontSize * tFontSize);

        titleText.text = LocalizationClass.GetTextValue ("Game.Tutorial.Title");
		text1.text = LocalizationClass.GetTextValue ("Game16.Tutorial.Text1");
		text2.text = LocalizationClass.GetTextValue ("Game16.Tutorial.Text2");
	}
}
