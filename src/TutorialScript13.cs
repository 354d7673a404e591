/*
 * Scales six labels by the localization text scale when the object wakes, then fills each with its
 * localized string.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript13 : MonoBehaviour {

	public Text titleText;
	public Text expectationText;
	public Text realityText;
	public Text text1;
	public Text text2;
	public Text text3;

	void Awake () 
	{
		float tFontSize = LocalizationClass.GetTextScaleFloat ();
		titleText.fontSize = (int)(titleText.fontSize * tFontSize);
		expectationText.fontSize = (int)(expectationText.fontSize * tFontSize);
		realityText.fontSize = (int)(realityText.fontSize * tFontSize);
		text1.fontSize = (int)(text1.fontSize * tFontSize);
		text2.fontSize = (int)(text2.fontSize * tFontSize);
		text3.fontSize = (int)(text3.fontSize * tFontSize);

        titleText.text = LocalizationClass.GetTextValue ("Game.Tutorial.Title");
		// The expectation and reality labels use Main keys, while the three texts use Tutorial
		// keys.
		expectationText.text = LocalizationClass.GetTextValue ("Game13.Main.Expectation");
		realityText.text = LocalizationClass.GetTextValue ("Game13.Main.Reality");
		text1.text = LocalizationClass.GetTextValue ("Game13.Tutorial.Text1");
		text2.text = LocalizationClass.GetTextValue ("Game13.Tutorial.Text2");
		text3.text = LocalizationClass.GetTextValue ("Game13.Tutorial.Text3");
    }
}
