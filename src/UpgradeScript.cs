using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's upgrade screen: one row a game with its level stars and a buy button, or an owned
/// label once the game is at level 3.
/// </summary>
public class UpgradeScript : MonoBehaviour
{
	public GameObject[] buyBtn;
	public GameObject[] ownedLabel;
	// Three stars a game: star 3 * i + k of game i shows when its level is above k.
	public GameObject[] levelStar;

	public Text titleText;
	public Text[] gameTitle;
	public Text[] ownedText;

	void Start()
	{
		refreshCurrentLevel();
		refreshText();
	}

	public void refreshCurrentLevel()
	{
		for (int i = 0; i < buyBtn.Length; i++)
		{
			int level = DataHandler.playerData.GameUpgrade[i] - '0';
			for (int k = 0; k < 3; k++)
			{
				levelStar[3 * i + k].SetActive(k < level);
			}
			buyBtn[i].SetActive(level < 3);
			ownedLabel[i].SetActive(level >= 3);
		}
	}

	/// <summary>
	/// Sizes come from fixed base values, so repeated calls do not compound. A scaleValue of 0 or
	/// less uses the current localization scale.
	/// </summary>
	public void refreshText(float scaleValue = 0)
	{
		int tTitleFontSize = 60;
		int tGameTitleFontSize = 40;
		int tOwnedFontSize = 40;

		float scale = scaleValue <= 0 ? LocalizationClass.GetTextScaleFloat() : scaleValue;

		titleText.text = LocalizationClass.GetTextValue("MainMenu.UpgradesDesc");
		titleText.fontSize = (int)(tTitleFontSize * scale);
		for (int i = 0; i < gameTitle.Length; i++)
		{
			gameTitle[i].text = LocalizationClass.GetTextValue("Game" + (i + 1) + ".Title");
			gameTitle[i].fontSize = (int)(tGameTitleFontSize * scale);
			ownedText[i].text = LocalizationClass.GetTextValue("Stages.Button.Owned");
			ownedText[i].fontSize = (int)(tOwnedFontSize * scale);
		}
	}
}
