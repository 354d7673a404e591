using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// State of the run and of the round being played: score, lives, difficulty and the current game.
/// </summary>
public class GameManager
{
	public static int currentGameId;
	public static float currentTime;
	public static int difficulty = 1;
	public static int playerScore;
	public static int lives;
	public static int selectedPowerUps;

	public static bool end;
	public static bool paused;
	public static bool tutorial;
	public static bool instructionShown;
	public static bool showNextTutorial;
	public static bool goingHome;
	public static bool haveLost;

	/// <summary>
	/// Starts a run when none is going, then loads a random owned game other than the last one.
	/// </summary>
	public static void playNewGame()
	{
		if (lives <= 0)
		{
			playerScore = 0;
			lives = 3;
			haveLost = false;
			difficulty = 1;
			AudioManager.setPitch(1f);
			if (KitchenSaga.SOUND_ON == 1)
			{
				AudioManager.getGameMusic().Play();
			}
		}

		// One more difficulty level every five points, up to 5; the music speeds up with it.
		int newDifficulty = Mathf.Min(1 + playerScore / 5, 5);
		if (newDifficulty > difficulty)
		{
			AudioManager.addPitch(0.05f * (newDifficulty - difficulty));
		}
		difficulty = newDifficulty;

		List<int> owned = new List<int>();
		for (int i = 0; i < GameData.totalGames; i++)
		{
			if (DataHandler.playerData.GameAvailability[i] == '1' && (i + 1) != currentGameId)
			{
				owned.Add(i + 1);
			}
		}
		if (owned.Count == 0)
		{
			owned.Add(currentGameId);
		}
		currentGameId = owned[Random.Range(0, owned.Count)];

		currentTime = GameData.gameTime[currentGameId - 1];
		end = false;
		paused = false;
		tutorial = false;
		instructionShown = false;
		Time.timeScale = 1;

		int index = currentGameId - 1;
		showNextTutorial = DataHandler.playerData.Win[index] + DataHandler.playerData.Lose[index] == 0;

		// Scene 0 is loading and 1 the menu, so game N is scene 1 + N.
		SceneManager.LoadScene(1 + currentGameId);
	}
}
