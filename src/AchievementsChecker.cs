/*
 * Holds a fixed table of achievements and unlocks each on Unity's Social API when a game or player
 * value reaches that entry's limit. initAchievementsChecker must run first to fill the shared
 * static list. Both check methods pick a condition by list position, so entry order ties each
 * achievement to its rule. Every unlock goes through updateAchievements, and nothing here records
 * which unlocks were already sent, so a condition that still holds is reported again on each
 * check.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsChecker : MonoBehaviour
{
	/// <summary>
	/// Null until initAchievementsChecker runs, so every other method here depends on that call.
	/// </summary>
	public static List<AchievementsData> achievements;
	
	/// <summary>
	/// Position mapping: 0-4 are score thresholds, 5-9 are score without losing, 10-12 are saved
	/// power-up use, 13-15 are the exact power-ups selected, 16-19 are Chefhat, 20-21 are unlocked
	/// games beyond twelve, and 22-24 are games at upgrade level 1, 2 or 3. Inserting or reordering
	/// entries shifts these in both check methods.
	/// </summary>
	public static void initAchievementsChecker() {
		achievements = new List<AchievementsData>();
		
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQAg", "Just Started", false, 5));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQBA", "Getting the Hang of It", false, 15));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQBg", "Getting Better", false, 25));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQCA", "On A Roll", false, 35));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQCg", "Masterchef", false, 45));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQAw", "Cooking Spree", false, 5));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQBQ", "Mega Cooking", false, 15));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQBw", "Unstoppable", false, 25));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQCQ", "Monster Cooking", false, 35));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQCw", "Godlike Chef", false, 45));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQDA", "A Little Help", true, 3));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQDQ", "Help Is Not For the Weak", true, 10));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQDg", "Give Me More Power", true, 30));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQGA", "Just One Isn't Enough", false, 2));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQGQ", "More Than Enough", false, 3));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQGg", "Overkill", false, 4));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQDw", "Wealthy", false, 500));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQEA", "Millionaire", false, 1000));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQEQ", "Billionaire", false, 3000));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQEg", "Zillionaire", false, 6000));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQEw", "Collector I", true, 2));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQFA", "Collector II", true, 4));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQFQ", "Silver Kitchen Set", false, 1));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQFg", "Golden Kitchen Set", false, 1));
		achievements.Add(new AchievementsData("CgkIorPV45oJEAIQFw", "Legendary Kitchen Set", false, 1));
	}
	
	/// <summary>
	/// Reads one character per game from GameAvailability and GameUpgrade for GameData.totalGames
	/// games, so both strings must be at least that long.
	/// </summary>
	public static void checkAchievementsProgressive() {
		int availableNumber = 0;
		int oneStarNumber = 0;
		int twoStarNumber = 0;
		int threeStarNumber = 0;
		
		for (int i = 0; i < GameData.totalGames; i++) {
			if (DataHandler.playerData.GameAvailability[i] == '1') {
				availableNumber++;
			}
			// Only the exact digits 1, 2 and 3 are counted, each in its own tally, so a game at
			// level 3 adds nothing to the level 1 or 2 counts.
			if (DataHandler.playerData.GameUpgrade[i] == '1') {
				oneStarNumber++;
			} else if (DataHandler.playerData.GameUpgrade[i] == '2') {
				twoStarNumber++;
			} else if (DataHandler.playerData.GameUpgrade[i] == '3') {
				threeStarNumber++;
			}
		}
		
		// The first twelve games are excluded. For example, 15 unlocked games give 3, which meets
		// the limit of 2 at index 20 but not the limit of 4 at index 21.
		availableNumber -= 12;
		
		// Indexes absent from this switch (5-9 and 13-15) are handled by
		// checkAchievementsUnprogressive.
		for (int i = 0; i < achievements.Count; i++) {
			switch (i) {
			case 0:
				// Indexes 0-4 compare against 5, 15, 25, 35 and 45, so a score of 30 unlocks the
				// first three.
				if (GameManager.playerScore >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 1:
				if (GameManager.playerScore >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 2:
				if (GameManager.playerScore >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 3:
				if (GameManager.playerScore >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 4:
				if (GameManager.playerScore >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 10: 
				if (DataHandler.playerData.UsePowerUps >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 11:
				if (DataHandler.playerData.UsePowerUps >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 12:
				if (DataHandler.playerData.UsePowerUps >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 16:
				// The saved Chefhat value is compared against 500, 1000, 3000 and 6000.
				if (DataHandler.playerData.Chefhat >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 17:
				if (DataHandler.playerData.Chefhat >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 18:
				if (DataHandler.playerData.Chefhat >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 19:
				if (DataHandler.playerData.Chefhat >= achievements[i].limit) { 
					updateAchievements(i, 100f);
				}
				break;
			case 20:
				if (availableNumber >= achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
			case 21:
				if (availableNumber >= achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
			case 22:
				if (oneStarNumber >= achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
			case 23:
				if (twoStarNumber >= achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
			case 24:
				if (threeStarNumber >= achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Tests conditions on the game just played, so it must run while GameManager still holds that
	/// game's score, loss flag and power-up selection.
	/// </summary>
	public static void checkAchievementsUnprogressive() {
		for (int i = 0; i < achievements.Count; i++) {
			switch (i) {
			case 5:
				// This is the same score ladder as indexes 0-4, but it counts only when haveLost
				// is false.
				if (GameManager.playerScore >= achievements[i].limit && !GameManager.haveLost) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 6:
				if (GameManager.playerScore >= achievements[i].limit && !GameManager.haveLost) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 7:
				if (GameManager.playerScore >= achievements[i].limit && !GameManager.haveLost) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 8:
				if (GameManager.playerScore >= achievements[i].limit && !GameManager.haveLost) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 9:
				if (GameManager.playerScore >= achievements[i].limit && !GameManager.haveLost) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 13:
				// This is an exact match, so selecting 3 power-ups unlocks index 14 only and not
				// index 13, whose limit is 2.
				if (GameManager.selectedPowerUps == achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 14:
				if (GameManager.selectedPowerUps == achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
				
			case 15:
				if (GameManager.selectedPowerUps == achievements[i].limit) {
					updateAchievements(i, 100f);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Logs the title through AnalyticsManager.instance, which must already exist, then reports
	/// full progress under the entry's code. The callback discards its success value.
	/// </summary>
	public static void updateAchievements(int achievementId, float progress) {
		AnalyticsManager.instance.reportEvent("Achievement Unlocked",
		                                      new Dictionary<string, object>() {
			{"Which achievement?", achievements[achievementId].title},
		});
		
		Social.ReportProgress(achievements[achievementId].code, progress, (bool success) => {
		});
	}
}

/// <summary>
/// Record for one achievement: the code sent to Social.ReportProgress, the title sent to analytics,
/// and the limit the check methods compare against.
/// </summary>
public class AchievementsData {
	public string code;
	public string title;
	public bool incremental; // true = incremental
	public int limit;
	
	public AchievementsData(string code, string title, bool incremental, int limit) {
		this.code = code;
		this.title = title;
		this.incremental = incremental;
		this.limit = limit;
	}
}
