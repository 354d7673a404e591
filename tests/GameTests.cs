// Each game: a round played right is won, through the host's scene builder and input.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
	[InlineData(9)] [InlineData(10)] [InlineData(11)] [InlineData(12)] [InlineData(13)] [InlineData(14)] [InlineData(15)] [InlineData(16)]
	public void RoundPlayedRightIsWon(int id)
	{
		using (Session s = new Session())
		{
			s.StartGame(id);
			Play.Win(s);
			Assert.True(GameManager.end);
			Assert.Equal(1, GameManager.playerScore);
			Assert.Equal(3, GameManager.lives);
			Assert.Equal(2, DataHandler.playerData.Win[id - 1]);
		}
	}

	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
	[InlineData(9)] [InlineData(10)] [InlineData(11)] [InlineData(12)] [InlineData(13)] [InlineData(14)] [InlineData(15)] [InlineData(16)]
	public void RoundPlayedRightIsWonWithTheTopUpgrade(int id)
	{
		using (Session s = new Session())
		{
			s.StartGame(id, 3);
			Play.Win(s);
			Assert.True(GameManager.end);
			Assert.Equal(1, GameManager.playerScore);
			Assert.Equal(3, GameManager.lives);
			Assert.Equal(2, DataHandler.playerData.Win[id - 1]);
		}
	}
}
