using UnityEngine;

/// <summary>
/// Fixed data of the sixteen games: titles, descriptions, round times, stage prices and the wins a
/// game needs for each upgrade level.
/// </summary>
public class GameData
{
	public static int totalGames = 16;

	public static string[] gameTitle;
	public static string[] gameDescription;
	public static float[] gameTime;

	// Xp (wins) needed to go from level 0 to 1, 1 to 2 and 2 to 3.
	public static int[] upgradeXp = { 3, 5, 8 };

	private static int[] stagePrice;

	public static void initGameData()
	{
		gameTitle = new string[totalGames];
		gameDescription = new string[totalGames];
		for (int i = 0; i < totalGames; i++)
		{
			gameTitle[i] = LocalizationClass.GetTextValue("Game" + (i + 1) + ".Title");
			gameDescription[i] = LocalizationClass.GetTextValue("Game" + (i + 1) + ".Description");
		}

		// Seconds a round lasts, game 1 first.
		gameTime = new float[] { 6, 6, 8, 8, 6, 8, 10, 10, 10, 10, 5, 12, 8, 8, 10, 10 };

		// Games 1 to 12 come owned; stage 13 is a free gift.
		stagePrice = new int[totalGames];
		stagePrice[13] = 200;
		stagePrice[14] = 400;
		stagePrice[15] = 600;
	}

	public static int getPrice(int id)
	{
		return stagePrice[id - 1];
	}
}
