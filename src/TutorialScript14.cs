/*
 * Localizes the tutorial texts on wake and drives a countdown label that callers step down and
 * reset.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript14 : MonoBehaviour {

	public Text titleText;
	public Text text1;
	public Text text2;
	public Text text3;

	public Text timer;

	void Awake ()
	{
		float tFontSize = LocalizationClass.GetTextScaleFloat ();
		titleText.fontSize = (int)(titleText.fontSize * tFontSize);
		text1.fontSize = (int)(text1.fontSize * tFontSize);
		text2.fontSize = (int)(text2.fontSize * tFontSize);
		text3.fontSize = (int)(text3.fontSize * tFontSize);

        titleText.text = LocalizationClass.GetTextValue ("Game.Tutorial.Title");
		text1.text = LocalizationClass.GetTextValue ("Game14.Tutorial.Text1");
		text2.text = LocalizationClass.GetTextValue ("Game14.Tutorial.Text2");
		text3.text = LocalizationClass.GetTextValue ("Game14.Tutorial.Text3");
	}

	public void updateTimer()
	{
		// Parsing with the invariant culture matches the format written below, whatever the device
		// locale.
		float timerValue = float.Parse (timer.GetComponent<Text>().text, CultureInfo.InvariantCulture);

		// Each call drops the value by 0.02 to 0.03, so 1.200 becomes about 1.175 and is written
		// with three decimals.
		timerValue -= Random.Range (0.02f, 0.03f);

		timer.text = string.Format (CultureInfo.InvariantCulture, "{0:n3}", timerValue);
	}

	public void resetTimer()
	{
		// Restores the starting value that updateTimer counts down from.
		timer.text = "1.200";
	}
}
