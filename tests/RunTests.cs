// The run: rounds one after another, score, lives, difficulty, upgrade levels, the end of the run,
// the tutorial on a first play and pausing.
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
	[Fact]
	public void RunPlaysRoundAfterRoundWinsScoreAndLossesCostLives()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4");
			DataHandler.playerData.GameAvailability = "1100000000000000";
			DataHandler.playerData.Win[0] = DataHandler.playerData.Win[1] = 1;
			s.Do("press MainMenuScript.playPressed\nwait 1.6");
			int first = GameManager.currentGameId;
			Assert.Equal(1 + first, Host.scene);
			Assert.Equal(3, GameManager.lives);
			Play.Win(s);
			Assert.Equal(1, GameManager.playerScore);
			s.Do("wait 2.6");
			int second = GameManager.currentGameId;
			Assert.NotEqual(first, second);
			Assert.Equal(1 + second, Host.scene);
			s.Do("wait 8");
			Assert.Equal(1, GameManager.playerScore);
			Assert.Equal(2, GameManager.lives);
			Assert.True(GameManager.haveLost);
		}
	}

	[Fact]
	public void WinsRaiseTheDifficultyTheMusicAndTheGamesLevel()
	{
		using (Session s = new Session())
		{
			s.StartGame(1);
			for (int round = 0; round < 5; round++)
			{
				Assert.Equal(1, GameManager.difficulty);
				Play.Win(s);
				s.Do("wait 2.6");
			}
			Assert.Equal(2, GameManager.difficulty);
			Assert.Equal(65f, s.Find<GameScript1>().energyTarget - 40);
			Assert.True(AudioManager.getGameMusic().pitch > 1);
			// Three wins reach level 1, and its Xp starts again.
			Assert.Equal('1', DataHandler.playerData.GameUpgrade[0]);
			Assert.Equal(2, DataHandler.playerData.Xp[0]);
		}
	}

	[Fact]
	public void RunEndsAfterTheLastLifeWithEverythingSavedAndTheMenuLoaded()
	{
		using (Session s = new Session())
		{
			s.StartGame(1);
			Play.Win(s);
			for (int life = 3; life > 0; life--) s.Do("wait 2.5\nwait 6.5");
			s.Do("wait 2");
			Assert.Equal(1, Host.scene);
			Assert.Equal("1", s.Find<MainMenuScript>().highScoreValueText.text);
			Assert.Equal("1", s.Find<MainMenuScript>().chefHatValueText.text);
			Assert.Equal(1L, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);
			Assert.False(AudioManager.getGameMusic().isPlaying);

			using (new Session(null, s.folder))
			{
				s.Do("wait 4");
				PlayerData saved = DataHandler.playerData;
				Assert.Equal(1, saved.Highscore);
				Assert.Equal(1, saved.Chefhat);
				Assert.Equal(2, saved.Win[0]);
				Assert.Equal(3, saved.Lose[0]);
			}
		}
	}

	[Fact]
	public void FirstPlayShowsTheTutorialAndTheGameWaitsUntilItCloses()
	{
		using (Session s = new Session())
		{
			s.StartGame(6, 0, true);
			s.Do("wait 3\ntouch 200 600 400 600 200 600 400 600");
			Assert.True(GameManager.tutorial);
			Assert.Equal(8f, GameManager.currentTime);
			Assert.Equal(0.768f, s.Find<GlobalScript6>().cheeseSprite.material.GetTextureOffset("_AlphaTex").y, 3);
			s.Do("press TutorialScript.hideTutorial\nwait 1.7");
			Assert.False(GameManager.tutorial);
			Assert.InRange(GameManager.currentTime, 7.5f, 7.95f);
		}
	}

	[Fact]
	public void QuestionButtonOrEscapePausesTheClockAndTheGame()
	{
		using (Session s = new Session())
		{
			s.StartGame(16);
			foreach (string pause in new[] { "press GlobalScript16.questionBtnPressed", "key Escape" })
			{
				s.Do(pause);
				float time = GameManager.currentTime;
				Vector3 scoop = Host.allObjects.First(o => o.GetComponent<GelatoScript>() != null).transform.position;
				Assert.True(GameManager.paused);
				Assert.True(s.Find<TopBarScript>().pausePanel.activeSelf);
				Assert.Equal(LocalizationClass.GetTextValue("Game16.Tutorial.Text1"), s.Find<TopBarScript>().pauseText.text);
				s.Do("wait 1");
				Assert.Equal(time, GameManager.currentTime);
				Assert.Equal(scoop, Host.allObjects.First(o => o.GetComponent<GelatoScript>() != null).transform.position);
				s.Do(pause + "\nwait 0.5");
				Assert.False(GameManager.paused);
				Assert.False(s.Find<TopBarScript>().pausePanel.activeSelf);
				Assert.True(GameManager.currentTime < time);
			}
		}
	}
}
