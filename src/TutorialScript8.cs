/*
 * Localizes the game 8 tutorial on Awake. Besides the title and three body lines, it fills two
 * paper labels from the Game8.Main keys, so they match the main game's wording. Every font size is
 * scaled by the shared factor first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript8 : MonoBehaviour {

    public Text titleText;
    public Text paperTarget;
    public Text paperDone;
    public Text text1;
    public Text text2;
    public Text text3;

    void Awake()
    {
        float scaleFloat = LocalizationClass.GetTextScaleFloat();
        titleText.fontSize = (int)(titleText.fontSize * scaleFloat);
        // The paper labels are scaled like the rest, so a size of 20 at scale 1.25 becomes 25.
        paperTarget.fontSize = (int)(paperTarget.fontSize * scaleFloat);
        paperDone.fontSize = (int)(paperDone.fontSize * scaleFloat);
        text1.fontSize = (int)(text1.fontSize * scaleFloat);
        text2.fontSize = (int)(text2.fontSize * scaleFloat);
        text3.fontSize = (int)(text3.fontSize * scaleFloat);

        titleText.text = LocalizationClass.GetTextValue("Game.Tutorial.Title");
        // These two keys come from the Game8.Main set, not the tutorial set.
        paperTarget.text = LocalizationClass.GetTextValue("Game8.Main.Target");
        paperDone.text = LocalizationClass.GetTextValue("Game8.Main.Done");
        text1.text = LocalizationClass.GetTextValue("Game8.Tutorial.Text1");
        text2.text = LocalizationClass.GetTextValue("Game8.Tutorial.Text2");
        text3.text = LocalizationClass.GetTextValue("Game8.Tutorial.Text3");
    }
}
