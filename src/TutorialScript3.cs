/*
 * Sets up the game 3 tutorial texts once on Awake. The title uses the shared tutorial key, and the
 * two body lines use Game3 keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript3 : MonoBehaviour {

    public Text titleText;
    public Text text1;
    public Text text2;

    void Awake()
    {
        float scaleFloat = LocalizationClass.GetTextScaleFloat();
        // Truncation rounds down, so a size of 30 scaled by 1.15 becomes 34.
        titleText.fontSize = (int)(titleText.fontSize * scaleFloat);
        text1.fontSize = (int)(text1.fontSize * scaleFloat);
        text2.fontSize = (int)(text2.fontSize * scaleFloat);

        titleText.text = LocalizationClass.GetTextValue("Game.Tutorial.Title");
        text1.text = LocalizationClass.GetTextValue("Game3.Tutorial.Text1");
        text2.text = LocalizationClass.GetTextValue("Game3.Tutorial.Text2");
    }
}
