// Slips that gave wrong results in play, each through its script as the game runs it.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Replays slips in single minigames as they run. Each test enters a game through Session.StartGame
/// or the menu, steps time in frames of about 1/60 s with "wait 0.0166", and samples object state
/// after each step. Inputs go in as host commands: touch, tilt and press. The last two tests share
/// loseARunAndGoHome, which plays game 2 to a loss and reports whether the rate prompt showed, so
/// the prompt's counting carries across runs in one session.
/// </summary>
public class SlipTests
{
	[Fact]
	public void DrinkTimerShowsTheRealTimeWithThreeDecimals()
	{
		using (Session s = new Session())
		{
			s.StartGame(14);
			TextMesh timer = GameObject.Find("Drink timer").GetComponent<TextMesh>();
			List<string> shown = new List<string>();
			// 90 frames of 0.0166 s cover about 1.5 s. The loop stops early once GameManager.end
			// is set.
			for (int i = 0; i < 90 && !GameManager.end; i++)
			{
				s.Do("wait 0.0166");
				shown.Add(timer.text);
			}
			Assert.Contains("0.050", shown);
			// Every sample must be one digit, a point and three digits; for instance 0.0498 s
			// reads "0.050".
			Assert.All(shown, t => Assert.Matches(new Regex(@"^\d\.\d{3}$"), t));
		}
	}

	[Fact]
	public void PooledBulbGrowsAgainEachTimeItShows()
	{
		using (Session s = new Session())
		{
			// Seed 1 leaves the ball's straight path to the pan clear of the spices, so the round runs long.
			s.Do("wait 4");
			// Game 10 (index 9) is the only one open and is marked won once, as StartGame does for
			// a non-first play.
			DataHandler.playerData.GameAvailability = "0000000001000000";
			DataHandler.playerData.Win[9] = 1;
			s.Do("seed 1\npress MainMenuScript.playPressed\nwait 0.6");
			GameObject bulb = s.Find<GlobalScript10>().bulbs[0];
			int showings = 0;
			bool wasActive = bulb.activeSelf;
			// Stops at the first frame the pooled bulb goes from inactive to active, giving up
			// after 300 frames.
			for (int i = 0; i < 300 && showings < 1; i++)
			{
				s.Do("wait 0.0166");
				if (bulb.activeSelf && !wasActive) showings++;
				wasActive = bulb.activeSelf;
			}
			Assert.Equal(1, showings);
			s.Do("wait 0.0166");
			float firstScale = bulb.transform.localScale.x;
			// One frame after showing, the bulb must be small again (0.3 to 0.65). Half a second
			// later it must still show, larger but under 1.39.
			Assert.InRange(firstScale, 0.3f, 0.65f);
			s.Do("wait 0.5");
			Assert.True(bulb.activeSelf);
			Assert.InRange(bulb.transform.localScale.x, firstScale, 1.39f);
		}
	}

	[Fact]
	public void BallRollsOnAfterAPauseAndTheRoundIsWon()
	{
		using (Session s = new Session())
		{
			s.StartGame(10);
			// Pauses and resumes the round 0.3 s in, half a second apart, before Play.Win; the
			// score must then be 1.
			s.Do("wait 0.3\npress GlobalScript10.questionBtnPressed\nwait 0.5\npress GlobalScript10.questionBtnPressed");
			Play.Win(s);
			Assert.Equal(1, GameManager.playerScore);
		}
	}

	[Fact]
	public void EveryPowderDropFallsFromItsPlacedPoint()
	{
		using (Session s = new Session())
		{
			s.StartGame(12);
			GameObject drop = s.Find<GlobalScript12>().powderDropLeft;
			List<List<float>> falls = new List<List<float>>();
			for (int i = 0; i < 120 && falls.Count < 3; i++)
			{
				// The tilt is 1 for six frames, then -1 for six, over and over.
				s.Do("tilt " + (i % 12 < 6 ? "1" : "-1"));
				bool was = drop.activeSelf;
				s.Do("wait 0.0166");
				// A drop that became active during this frame starts a new fall. Its y is then
				// added every frame while it stays active.
				if (drop.activeSelf && !was) falls.Add(new List<float>());
				if (drop.activeSelf) falls.Last().Add(drop.transform.position.y);
			}
			Assert.Equal(3, falls.Count);
			// The loop stops as soon as a third fall starts, so only the first two falls are
			// complete and checked.
			foreach (List<float> fall in falls.Take(2))
			{
				Assert.InRange(fall.First(), -0.85f, -0.75f);
				Assert.InRange(fall.Last(), -1.5f, -1.3f);
			}
		}
	}

	[Fact]
	public void WrongFoodFlickedTwiceCountsOnce()
	{
		using (Session s = new Session())
		{
			s.StartGame(4);
			GameObject wrong = Play.FallingFood(s, "WrongFood");
			Vector2 at = s.Screen(wrong);
			s.Do(Session.Touch(at, at + new Vector2(150, 0)));
			// Caught again where it flies in the next frame.
			at = s.Screen(wrong) + new Vector2(wrong.GetComponent<Rigidbody2D>().velocity.x * 100 / 60f, 0);
			s.Do(Session.Touch(at, at + new Vector2(300, 0)));
			// The second flick must push the food past 40 to the right, while complete stays 2.
			Assert.True(wrong.GetComponent<Rigidbody2D>().velocity.x > 40);
			Assert.Equal(2, s.Find<GlobalScript4>().complete);
		}
	}

	[Fact]
	public void FruitSwipedAfterAPauseFallsWithGravity()
	{
		using (Session s = new Session())
		{
			s.StartGame(5);
			s.Do("press GlobalScript5.questionBtnPressed\nwait 0.5\npress GlobalScript5.questionBtnPressed\nwait 0.1\ntouch 360 940 360 840");
			// The swipe runs down from (360, 940) to (360, 840), 0.1 s after the resume.
			Rigidbody2D fruit = s.Find<FruitScript5>().rigid;
			float speed = fruit.velocity.y;
			Assert.True(speed < 0);
			s.Do("wait 0.2");
			// After 0.2 s the downward speed must have grown by more than 1, so gravity acts on
			// the fruit again.
			Assert.True(fruit.velocity.y < speed - 1);
		}
	}

	[Fact]
	public void SteadyStrokesGrateOnceEach()
	{
		using (Session s = new Session())
		{
			s.StartGame(6);
			Material cheese = s.Find<GlobalScript6>().cheeseSprite.material;
			float before = cheese.GetTextureOffset("_AlphaTex").y;
			// Three strokes right and back at 0.15 units a frame, a quick but steady hand.
			List<string> strokes = new List<string>();
			for (int k = 0; k < 3; k++)
			{
				// Steps of 15 from 200 to 500 give 21 points each way, so the three strokes are
				// 126 points in one touch command.
				for (int x = 200; x <= 500; x += 15) strokes.Add(x + " 600");
				for (int x = 500; x >= 200; x -= 15) strokes.Add(x + " 600");
			}
			s.Do("touch " + string.Join(" ", strokes));
			// Each stroke must add exactly 0.0384, so three add 0.1152, compared to three
			// decimals.
			Assert.Equal(before + 3 * 0.0384f, cheese.GetTextureOffset("_AlphaTex").y, 3);
		}
	}

	/// <summary>Plays a run of game 2 to its end by stopping the water at once, far below the band; true when the menu then prompts to rate.</summary>
	static bool loseARunAndGoHome(Session s)
	{
		DataHandler.playerData.GameAvailability = "0100000000000000";
		DataHandler.playerData.Win[1] = 1;
		s.Do("press MainMenuScript.playPressed\nwait 0.6");
		// Touching (360, 640) 1.1 s into each of the three rounds ends the run, and the menu scene
		// (1) must be back.
		for (int round = 0; round < 3; round++) s.Do("wait 1.1\ntouch 360 640\nwait 1.6");
		Assert.Equal(1, Host.scene);
		return s.Find<MainMenuScript>().rateCamera.enabled;
	}

	[Fact]
	public void RatePromptComesOnEveryFifthReturnHome()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4\npress MainMenuScript.stagePressed\nwait 1\npress MainMenuScript.stageClosePressed\nwait 1");
			List<bool> prompted = new List<bool>();
			for (int run = 0; run < 6; run++)
			{
				prompted.Add(loseARunAndGoHome(s));
				if (prompted.Last()) s.Do("press MainMenuScript.rateLaterPressed");
			}
			// The rate-later press after the fifth return means the sixth return does not prompt
			// again.
			Assert.Equal(new[] { false, false, false, false, true, false }, prompted);
		}
	}

	[Fact]
	public void RateYesOpensTheStoreAndThePromptNeverComesBack()
	{
		// The prefs file starts with RateCondition 1 and RateCounter 4, so the first return
		// prompts. After the yes press, none of the five later returns may prompt.
		using (Session s = new Session(folder => System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "PlayerPrefs.txt"), "RateCondition\t1\nRateCounter\t4\n")))
		{
			s.Do("wait 4");
			for (int run = 0; run < 6; run++)
			{
				Assert.Equal(run == 0, loseARunAndGoHome(s));
				if (run == 0) Assert.Contains("open URL: http://market.android.com/details?id=", s.Do("press MainMenuScript.rateYesPressed"));
			}
		}
	}
}
