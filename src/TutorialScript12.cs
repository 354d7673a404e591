/*
 * Scales the title and the single text by the localization text scale and sets their localized
 * strings on wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript12 : MonoBehaviour {

	public Text titleText;
	public Text text1;

	void Awake () 
	{
		float tFontSize = LocalizationClass.GetTextScaleFloat ();
		titleText.fontSize = (int)(titleText.fontSize * tFontSize);
		text1.fontSize = (int)(text1.fontSize * tFontSize);

        titleText.text = LocalizationClass.GetTextValue ("Game.Tutorial.Title");
		text1.text = LocalizationClass.GetTextValue ("Game12.Tutorial.Text1");
    }
}
