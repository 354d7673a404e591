using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Ends a round once: counts the win or the lost life, saves, shows the result and then plays the
/// next game, or ends the run and goes home when no life is left.
/// </summary>
public class ResultScript : MonoBehaviour
{
	public BackgroundScript backgroundScript;
	public ConvetiScript convetiScript;
	public Text resultScoreText;

	public void progressToResult(bool win)
	{
		// Several games call this every frame until the round has ended.
		if (GameManager.end)
		{
			return;
		}
		GameManager.end = true;

		PlayerData playerData = DataHandler.playerData;
		int index = GameManager.currentGameId - 1;
		if (win)
		{
			GameManager.playerScore++;
			playerData.Win[index]++;
			playerData.Xp[index]++;

			// Enough wins raise the game's upgrade level, up to 3.
			int level = playerData.GameUpgrade[index] - '0';
			if (level < 3 && playerData.Xp[index] >= GameData.upgradeXp[level])
			{
				StringBuilder gameUpgrade = new StringBuilder(playerData.GameUpgrade);
				gameUpgrade[index] = (char)('1' + level);
				playerData.GameUpgrade = gameUpgrade.ToString();
				playerData.Xp[index] = 0;
			}
			AchievementsChecker.checkAchievementsUnprogressive();
		}
		else
		{
			GameManager.lives--;
			GameManager.haveLost = true;
			playerData.Lose[index]++;
		}
		DataHandler.save();

		backgroundScript.moveToResultBackground();
		resultScoreText.text = "" + GameManager.playerScore;
		StartCoroutine(nextGame());
	}

	IEnumerator nextGame()
	{
		yield return new WaitForSeconds(1.5f);

		if (GameManager.lives > 0)
		{
			GameManager.playNewGame();
			yield break;
		}

		// Game over: keep a new best, pay the score out in chef hats and go home.
		PlayerData playerData = DataHandler.playerData;
		if (GameManager.playerScore > playerData.Highscore)
		{
			playerData.Highscore = GameManager.playerScore;
			convetiScript.blastConveti();
		}
		playerData.Chefhat += GameManager.playerScore;
		Social.ReportScore(GameManager.playerScore, "LEADERBOARD_ID", (bool success) => {});
		AudioManager.getGameMusic().Stop();
		DataHandler.save();

		GameManager.goingHome = true;
		SceneManager.LoadScene(1);
	}
}
