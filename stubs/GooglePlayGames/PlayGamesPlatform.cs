// Stand-in for the Google Play Games sign-in, achievements and leaderboards service: sign-in succeeds,
// reported progress and scores are kept and printed, and showing a UI prints what it shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public bool savedGames;

		public class Builder
		{
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { savedGames = savedGames }; }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public Dictionary<string, double> progress = new Dictionary<string, double>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		/// <summary>
		/// The configuration is ignored here, including EnableSavedGames, whereas the real plugin
		/// sets up its client from it.
		/// </summary>
		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config) { Instance = new PlayGamesPlatform(); }

		public static void Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("signed in to play games");
			callback(true);
		}

		public void ReportProgress(string id, double value, Action<bool> callback)
		{
			progress[id] = value;
			Debug.Log("achievement " + id + " progress " + value);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Debug.Log("leaderboard " + board + " score " + score);
			callback(true);
		}

		public void ShowAchievementsUI() { Debug.Log("shows achievements: " + progress.Count + " reported"); }

		public void ShowLeaderboardUI(string board)
		{
			long score;
			Debug.Log("shows leaderboard " + board + ": " + (scores.TryGetValue(board, out score) ? "" + score : "no score"));
		}
	}
}
