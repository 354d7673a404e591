/*
 * Holds a player's saved progress in a form the .NET binary serialization runtime can save and
 * load: high score, chefhat count, an ads flag, per-game availability and upgrade strings, and
 * per-game win, lose and xp counters. The constructor builds a fresh profile sized to
 * GameData.totalGames. On load, OnDeserializing puts empty defaults in place first, and
 * OnDeserialized then brings each per-game field to the current game count, keeping stored values
 * where they fit.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.Serialization;

[Serializable]
public class PlayerData
{
	private int highscore;
	private int chefhat;

	private bool ads;

	/// <summary>
	/// Marked optional so that saves written before these fields existed still deserialize.
	/// </summary>
	[OptionalField(VersionAdded = 2)]
	private string gameAvailabililty;

	[OptionalField(VersionAdded = 3)]
	private string gameUpgrade;

	[OptionalField(VersionAdded = 3)]
	private int[] win;

	[OptionalField(VersionAdded = 3)]
	private int[] lose;

	[OptionalField(VersionAdded = 3)]
	private int[] xp;

	[OptionalField(VersionAdded = 4)]
	private int usePowerUps;

	public PlayerData()
	{
		this.highscore = 0;
		this.chefhat = 0;

		this.ads = true;
		this.usePowerUps = 0;

		// The first twelve games start unlocked as '1' and the rest as '0'. With totalGames 15
		// this gives "111111111111000". With fewer than 12 games the loop never runs and the
		// string stays 12 characters.
		gameAvailabililty = "111111111111";

		for (int i = 12; i < GameData.totalGames; i++)
		{
			gameAvailabililty += "0";
		}

		gameUpgrade = String.Empty;

		for (int i = 0; i < GameData.totalGames; i++)
		{
			gameUpgrade += "0";
		}

		win = new int[GameData.totalGames];
		lose = new int[GameData.totalGames];
		xp = new int[GameData.totalGames];

		for (int i = 0; i < GameData.totalGames; i++)
		{
			win [i] = 0;
			lose [i] = 0;
			xp [i] = 0;
		}
	}

	[OnDeserializing]
	private void OnDeserializingEvent (StreamingContext sc)
	{
		// These defaults run before stored values are read. An older save that lacks these fields
		// therefore leaves empty strings and zeroed arrays here rather than null, which the length
		// checks below rely on.
		gameAvailabililty = String.Empty;

		gameUpgrade = String.Empty;

		win = new int[GameData.totalGames];
		lose = new int[GameData.totalGames];
		xp = new int[GameData.totalGames];
		usePowerUps = 0;

		for (int i = 0; i < GameData.totalGames; i++)
		{
			win [i] = 0;
			lose [i] = 0;
			xp [i] = 0;
		}
	}

	[OnDeserialized]
	private void OnDeserializedEvent (StreamingContext sc)
	{
		// The first twelve characters are forced to '1'. Characters from index 12 up to totalGames
		// are kept, and any missing ones become '0'. A 14-character save with 16 games keeps
		// characters 12 and 13 and appends "00". The NewStage preference is then set.
		if (gameAvailabililty.Length != GameData.totalGames)
		{
			string previousAvailability = gameAvailabililty;
			gameAvailabililty = "111111111111";

			for (int i = 12; i < GameData.totalGames; i++)
			{
				if (previousAvailability.Length > i)
				{
					gameAvailabililty += previousAvailability.ElementAt (i);
				} else
				{
					gameAvailabililty += "0";
				}
			} 
			PlayerPrefs.SetInt ("NewStage", 1);
			PlayerPrefs.Save ();
		}

		if (gameUpgrade.Length != GameData.totalGames)
		{
			// This only pads. A string longer than totalGames is left as it is.
			for (int i = gameUpgrade.Length; i < GameData.totalGames; i++)
			{
				gameUpgrade += "0";
			}
		}

		if (win.Length != GameData.totalGames)
		{
			// Entries that overlap the new size are kept, new slots become 0, and entries beyond
			// totalGames are dropped. The same steps follow for lose and xp.
			int[] tmp = new int[win.Length];

			for (int i = 0; i < win.Length; i++)
			{
				tmp [i] = win [i];
			}

			win = new int[GameData.totalGames];

			for (int i = 0; i < GameData.totalGames; i++)
			{
				if (tmp.Length > i)
				{
					win [i] = tmp [i];
				} else
				{
					win [i] = 0;
				}
			}
		}

		if (lose.Length != GameData.totalGames)
		{
			int[] tmp = new int[lose.Length];

			for (int i = 0; i < lose.Length; i++)
			{
				tmp [i] = lose [i];
			}

			lose = new int[GameData.totalGames];

			for (int i = 0; i < GameData.totalGames; i++)
			{
				if (tmp.Length > i)
				{
					lose [i] = tmp [i];
				} else
				{
					lose [i] = 0;
				}
			}
		}

		if (xp.Length != GameData.totalGames)
		{
			int[] tmp = new int[xp.Length];

			for (int i = 0; i < xp.Length; i++)
			{
				tmp [i] = xp [i];
			}

			xp = new int[GameData.totalGames];

			for (int i = 0; i < GameData.totalGames; i++)
			{
				if (tmp.Length > i)
				{
					xp [i] = tmp [i];
				} else
				{
					xp [i] = 0;
				}
			}
		}
	}

	public int Highscore
	{
		get{ return this.highscore; }
		set{ this.highscore = value; }
	}

	public int Chefhat
	{
		get{ return this.chefhat; }
		set{ this.chefhat = value; }
	}
	
	public bool Ads
	{
		get{ return this.ads; }
		set{ this.ads = value; }
	}

	public string GameAvailability {
		get{ return gameAvailabililty; }
		set{ gameAvailabililty = value; }
	}

	public string GameUpgrade {
		get{ return this.gameUpgrade; }
		set{ this.gameUpgrade = value; }
	}

	/// <summary>
	/// The getter hands out the stored array itself, so a caller's edits change this profile
	/// directly.
	/// </summary>
	public int[] Win
	{
		get{ return this.win; }
		set{ this.win = value; }
	}

	public int[] Lose
	{
		get{ return this.lose; }
		set{ this.lose = value; }
	}

	public int[] Xp
	{
		get{ return this.xp; }
		set{ this.xp = value; }
	}

	public int UsePowerUps {
		get{ return this.usePowerUps; }
		set{ this.usePowerUps = value; }
	}
}
