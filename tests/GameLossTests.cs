// Each game's losing rules: a player who plays wrong, or too slowly, loses the round and a life.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameLossTests
{
	static void lost(int id)
	{
		Assert.True(GameManager.end);
		Assert.Equal(0, GameManager.playerScore);
		Assert.Equal(2, GameManager.lives);
		Assert.Equal(1, DataHandler.playerData.Lose[id - 1]);
		Assert.Contains(Host.allObjects, o => o.name == "wrongImage" && o.GetComponent<SpriteRenderer>().enabled);
	}

	[Theory]
	[InlineData(1)] [InlineData(3)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(12)] [InlineData(13)] [InlineData(15)]
	public void RoundLeftAloneIsLostWhenTimeRunsOut(int id)
	{
		using (Session s = new Session())
		{
			s.StartGame(id);
			// The burger game stops the clock while it shows the wanted burger.
			s.Do("wait " + (GameData.gameTime[id - 1] - 0.2f + (id == 13 ? 2.6f : 0)));
			Assert.False(GameManager.end);
			s.Do("wait 0.5");
			lost(id);
		}
	}

	[Fact]
	public void WaterStoppedBelowTheBandLoses()
	{
		using (Session s = new Session())
		{
			s.StartGame(2);
			s.Do("touch 360 640");
			lost(2);
		}
	}

	[Fact]
	public void WrongSpicesLoseButTheTopUpgradeForgivesOne()
	{
		for (int level = 0; level <= 3; level += 3)
			using (Session s = new Session())
			{
				s.StartGame(3, level);
				s.Do("wait 0.5");
				string wanted = Host.allObjects.First(o => o.name.StartsWith("Wanted") && o.GetComponent<SpriteRenderer>().enabled).name;
				string other = new[] { "chilli", "pepper", "garlic" }.First(n => !wanted.EndsWith(n));
				s.Do(Session.Touch(s.Screen(GameObject.Find("Button " + other))) + "\nwait 0.5");
				if (level == 0)
				{
					lost(3);
					continue;
				}
				Assert.False(GameManager.end);
				Assert.Equal("2 / 2", s.Find<GlobalScript3>().navigatorText.text);
				Play.Win(s);
				Assert.Equal(1, GameManager.playerScore);
			}
	}

	[Fact]
	public void FlickingTheRightFoodLoses()
	{
		using (Session s = new Session())
		{
			s.StartGame(4);
			GameObject right = Play.FallingFood(s, "CorrectFood");
			Vector2 at = s.Screen(right);
			s.Do(Session.Touch(at, at + new Vector2(150, 0)));
			lost(4);
		}
	}

	[Fact]
	public void WrongFoodInThePanLoses()
	{
		using (Session s = new Session())
		{
			s.StartGame(4);
			for (int i = 0; i < 200 && !GameManager.end; i++) s.Do("wait 0.05");
			lost(4);
		}
	}

	[Fact]
	public void FruitThatMissesTheBlenderLoses()
	{
		using (Session s = new Session())
		{
			s.StartGame(5);
			// A straight drop while the blender is at the far right meets the table.
			while (GameObject.Find("Blender").transform.position.x < 1.8f) s.Do("wait 0.0166");
			s.Do("touch 360 940 360 840\nwait 1");
			lost(5);
		}
	}

	[Fact]
	public void ShakingOneTooManyLosesUnlessTheUpgradeAllowsIt()
	{
		for (int level = 1; level <= 2; level++)
			using (Session s = new Session())
			{
				s.StartGame(8, level);
				string target = s.Find<BottleScript8>().targetValue.text;
				int count = level == 1 ? int.Parse(target) + 1 : int.Parse(target.Split('-')[1]);
				Play.Shake(s, count);
				s.Do("wait 3");
				if (level == 1) lost(8);
				else Assert.Equal(1, GameManager.playerScore);
			}
	}

	[Fact]
	public void BallRolledOffTheBoardLoses()
	{
		using (Session s = new Session())
		{
			s.StartGame(10);
			s.Do("tilt 1\nwait 1");
			lost(10);
		}
	}

	[Fact]
	public void StackTiltedOneWayFalls()
	{
		using (Session s = new Session())
		{
			s.StartGame(11);
			s.Do("tilt 1\nwait 2.5");
			lost(11);
		}
	}

	[Fact]
	public void BurgerBuiltInAnotherOrderLoses()
	{
		using (Session s = new Session())
		{
			s.StartGame(13);
			s.Do("wait 3");
			foreach (string part in Enumerable.Reverse(Play.Wanted())) s.Do(Session.Touch(s.Screen(Play.Button(part))));
			s.Do("wait 1.5");
			lost(13);
		}
	}

	[Fact]
	public void DrinkOnTheWrongSideOrLeftTooLongLoses()
	{
		for (int swipe = 0; swipe < 2; swipe++)
			using (Session s = new Session())
			{
				s.StartGame(14);
				s.Do("wait 0.3");
				SpriteRenderer drink = s.Find<GlobalScript14>().beverageSprite;
				Vector2 at = s.Screen(drink.gameObject);
				s.Do(swipe == 1 ? Session.Touch(at, at + new Vector2(drink.sprite.name.StartsWith("Hot") ? 50 : -50, 0)) + "\nwait 0.5" : "wait 1.5");
				lost(14);
			}
	}

	[Fact]
	public void ScoopMissedReachesTheDropArea()
	{
		using (Session s = new Session())
		{
			s.StartGame(16);
			float x = Host.allObjects.First(o => o.GetComponent<GelatoScript>() != null).transform.position.x;
			s.Do("tilt " + (x > 0 ? "-0.6" : "0.6") + "\nwait 3");
			lost(16);
		}
	}
}
