using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar of every game: shows the instruction, then counts the round's time down and shows the
/// time, score and lives. The "?" button shows the pause panel.
/// </summary>
public class TopBarScript : MonoBehaviour
{
	public Text instructionText;
	public Text timeText;
	public Text scoreText;
	public Text livesText;
	public Text pauseText;
	public GameObject pausePanel;

	private float instructionTime;

	void Start()
	{
		instructionText.text = LocalizationClass.GetTextValue("Game" + GameManager.currentGameId + ".Title");
		instructionText.enabled = true;
		instructionTime = 1f;
		pausePanel.SetActive(false);
		refreshText();
	}

	void Update()
	{
		if (GameManager.paused || GameManager.end || GameManager.tutorial)
		{
			refreshText();
			return;
		}

		if (!GameManager.instructionShown)
		{
			instructionTime -= Time.deltaTime;
			if (instructionTime <= 0)
			{
				instructionText.enabled = false;
				GameManager.instructionShown = true;
			}
		}
		else
		{
			GameManager.currentTime = Mathf.Max(GameManager.currentTime - Time.deltaTime, 0);
		}
		refreshText();
	}

	void refreshText()
	{
		timeText.text = GameManager.currentTime.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
		scoreText.text = "" + GameManager.playerScore;
		livesText.text = "" + GameManager.lives;
	}

	public void questionBtnPressed()
	{
		pausePanel.SetActive(GameManager.paused);
		if (GameManager.paused)
		{
			pauseText.text = LocalizationClass.GetTextValue("Game" + GameManager.currentGameId + ".Tutorial.Text1");
		}
	}
}
