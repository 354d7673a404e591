// The start and the menu, from scene 0, through the host's scene builder and commands.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers start-up and the main menu. This includes the loading scene, loading, merging and
/// recovering saves, sound, settings and language, and the stage, upgrade, shop and restore
/// screens. It also covers links and the logo's animation event. Most tests start a Session, wait
/// four seconds for scene 1, and then press handlers. They check DataHandler.playerData, the prefs
/// and save files in the session folder, and found components. Saves are laid out before start
/// through the Session's prepare callback with write.
/// </summary>
public class StartTests
{
	[Fact]
	public void StartUpShowsTipsSetsUpAndLoadsTheMenuAfterThreeSeconds()
	{
		using (Session s = new Session())
		{
			// By 0.1 s the loading texts show, 25 achievements are listed, a save file exists and
			// both ad kinds report available.
			s.Do("wait 0.1");
			LoadingScript loading = s.Find<LoadingScript>();
			Assert.Equal("Loading.", loading.loadingText.text);
			Assert.StartsWith("Tip:", loading.tipsText.text);
			Assert.Equal(25, AchievementsChecker.achievements.Count);
			Assert.True(File.Exists(Path.Combine(s.folder, "internal", "PlayerData.dat")));
			Assert.True(AdsManager.instance.HZAvailableInterstitial());
			Assert.True(AdsManager.instance.HZAvailableRewardedVideo());
			s.Do("wait 2.5");
			// At 2.6 s the scene is still 0, and by 4.1 s it is 1.
			Assert.Equal(0, Host.scene);
			s.Do("wait 1.5");
			Assert.Equal(1, Host.scene);
		}
	}

	/// <summary>
	/// Serializes a PlayerData with BinaryFormatter, creating its folder first, to lay out an
	/// internal or external save before start.
	/// </summary>
	static void write(string file, PlayerData data)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		using (FileStream f = File.Create(file)) new BinaryFormatter().Serialize(f, data);
	}

	[Fact]
	public void ReturningPlayerKeepsTheirSaveAndTwoSavesAreMerged()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4");
			Assert.Equal(0, DataHandler.playerData.Chefhat);
			DataHandler.playerData.Chefhat = 30;
			DataHandler.save();
			// A second Session on the same folder must read back the 30 chef hats saved just
			// above.
			using (new Session(null, s.folder))
			{
				s.Do("wait 4");
				Assert.Equal(30, DataHandler.playerData.Chefhat);
			}
		}
		GameData.totalGames = 16;
		PlayerData inside = new PlayerData { Chefhat = 10, Highscore = 7, GameAvailability = "1111111111111000", GameUpgrade = "3000000000000000" };
		PlayerData outside = new PlayerData { Chefhat = 5, Highscore = 9, GameAvailability = "1111111111110001", GameUpgrade = "1200000000000000" };
		using (Session s = new Session(folder => { write(Path.Combine(folder, "internal", "PlayerData.dat"), inside); write(Path.Combine(folder, "external", "PlayerData.dat"), outside); }))
		{
			s.Do("wait 4");
			PlayerData merged = DataHandler.playerData;
			// The merge adds chef hats (10 + 5 = 15) and keeps the higher score, 9. It joins
			// availability digit by digit into "1111111111111001" and keeps the higher level per
			// game, 3 and 2.
			Assert.Equal(15, merged.Chefhat);
			Assert.Equal(9, merged.Highscore);
			Assert.Equal("1111111111111001", merged.GameAvailability);
			Assert.Equal("3200000000000000", merged.GameUpgrade);
		}
	}

	[Fact]
	public void DamagedSaveIsKeptAsideAndTheGameStartsAfresh()
	{
		// Bytes that cannot be read as a saved PlayerData.
		byte[] damaged = { 0, 1, 2, 3, 4, 5, 6, 7 };
		using (Session s = new Session(folder => { Directory.CreateDirectory(Path.Combine(folder, "internal")); File.WriteAllBytes(Path.Combine(folder, "internal", "PlayerData.dat"), damaged); }))
		{
			s.Do("wait 4");
			Assert.Equal(0, DataHandler.playerData.Chefhat);
			Assert.NotEqual(damaged, File.ReadAllBytes(Path.Combine(s.folder, "internal", "PlayerData.dat")));
			// The damaged file must be moved unchanged to .bak and replaced by a fresh save.
			Assert.Equal(damaged, File.ReadAllBytes(Path.Combine(s.folder, "internal", "PlayerData.dat.bak")));
		}
	}

	[Fact]
	public void SoundSettingsLanguageBoxAndQuitOnEscape()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4\npress MainMenuScript.soundPressed");
			MainMenuScript menu = s.Find<MainMenuScript>();
			Assert.False(menu.music.isPlaying);
			// The first press stops the music and writes PLAY_MUSIC 0 to the tab-separated prefs
			// file. The second press restarts the music and sets the pref to 1.
			Assert.Contains("PLAY_MUSIC\t0", File.ReadAllText(Path.Combine(s.folder, "PlayerPrefs.txt")));
			s.Do("press MainMenuScript.soundPressed");
			Assert.True(menu.music.isPlaying);
			Assert.Equal(1, PlayerPrefs.GetInt("PLAY_MUSIC"));

			s.Do("press MainMenuScript.settingsPressed\nwait 1\nkey Escape\nwait 0.5");
			// Escape with settings open leaves the main panel at -960 and does not quit.
			Assert.Equal(new Vector2(-960, 0), menu.mainMenuRect.anchoredPosition);
			Assert.False(Host.quit);
			s.Do("press MainMenuScript.backPressed\nwait 1\npress MainMenuScript.languagePressed\nwait 1");
			// Back returns the main panel to zero. The language box then opens and closes on its
			// own camera.
			Assert.Equal(Vector2.zero, menu.mainMenuRect.anchoredPosition);
			Assert.True(menu.languageBoxCamera.enabled);
			s.Do("press MainMenuScript.languageClosePressed\nwait 1");
			Assert.False(menu.languageBoxCamera.enabled);
			string printed = s.Do("key Escape\nwait 0.5");
			// Escape on the plain menu quits, showing an interstitial first and printing the quit
			// message last.
			Assert.True(Host.quit);
			Assert.Contains("ad shows: interstitial", printed);
			Assert.EndsWith("the game quits", printed.Trim());
		}
	}

	[Fact]
	public void StagesAreBoughtWithTwoPressesTheGiftWithOneAndShortChefHatsAreTold()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4");
			DataHandler.playerData.Chefhat = 300;
			s.Do("press MainMenuScript.stagePressed\nwait 1");
			StageScript stages = s.Find<StageScript>();
			s.Do("press StageScript.buyPressed 13");
			// Stage 13 opens on one press.
			Assert.Equal('1', DataHandler.playerData.GameAvailability[12]);
			s.Do("press StageScript.buyPressed 14");
			// The first press on stage 14 only asks for confirmation and leaves it locked.
			Assert.Equal('0', DataHandler.playerData.GameAvailability[13]);
			Assert.Equal(LocalizationClass.GetTextValue("Stages.Notification.Confirm"), stages.stageNotificationText[1].text);
			s.Do("press StageScript.buyPressed 14");
			Assert.Equal('1', DataHandler.playerData.GameAvailability[13]);
			// The second press opens stage 14. Both buys together leave 100 of the 300 chef hats.
			Assert.Equal(100, DataHandler.playerData.Chefhat);
			Assert.True(stages.stageOwned[1].activeSelf);
			s.Do("press StageScript.buyPressed 15");
			// With 100 chef hats, stage 15 only gets the not-enough note, stays locked and costs
			// nothing.
			Assert.Equal(LocalizationClass.GetTextValue("Stages.Notification.ChefHat"), stages.stageNotificationText[2].text);
			s.Do("press StageScript.buyPressed 15");
			Assert.Equal('0', DataHandler.playerData.GameAvailability[14]);
			Assert.Equal(100, DataHandler.playerData.Chefhat);
			s.Do("press MainMenuScript.stageClosePressed\nwait 1");
			Assert.False(s.Find<MainMenuScript>().stageCamera.enabled);
			// Closing the stage screen disables its camera, and the label shows the spent balance.
			Assert.Equal("100", s.Find<MainMenuScript>().chefHatValueText.text);
		}
	}

	[Fact]
	public void UpgradeAndShopScreensOpenAndClose()
	{
		using (Session s = new Session())
		{
			MainMenuScript menu = null;
			s.Do("wait 4\npress MainMenuScript.upgradePressed\nwait 1");
			menu = s.Find<MainMenuScript>();
			Assert.True(menu.upgradeCamera.enabled);
			Assert.False(menu.mainCamera.enabled);
			s.Do("press MainMenuScript.upgradeClosePressed\nwait 1\npress MainMenuScript.shopPressed\nwait 1");
			Assert.False(menu.upgradeCamera.enabled);
			Assert.True(menu.shopBoxCamera.enabled);
			// After a second the shop box must be at full scale.
			Assert.Equal(Vector2.one, (Vector2)menu.shopBoxRect.localScale);
			s.Do("press MainMenuScript.shopClosePressed\nwait 1");
			Assert.False(menu.shopBoxCamera.enabled);
		}
	}

	[Fact]
	public void RestoreAnimatesThenReloadsTheMenu()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4\npress MainMenuScript.restorePurchasePressed\nwait 1");
			Assert.True(s.Find<MainMenuScript>().restorePurchaseCamera.enabled);
			// The restore screen shows first, and within four more seconds scene 1 is reloaded.
			Assert.Contains("scene 1 loaded", s.Do("wait 4"));
		}
	}

	[Fact]
	public void LinksOpenTheAppOnlyWhenItIsInstalled()
	{
		using (Session s = new Session())
		{
			string printed = s.Do("wait 4\npress MainMenuScript.mailPressed\npress MainMenuScript.facebookPressed\npress MainMenuScript.twitterPressed");
			Assert.Contains("open URL: mailto:", printed);
			Assert.Contains("open URL: https://facebook.com/", printed);
			Assert.Contains("open URL: https://twitter.com/", printed);
			// Once this package counts as installed, that link opens through its app URL scheme,
			// while the other link keeps its web address.
			AndroidDevice.installedPackages.Add("com.facebook.katana");
			printed = s.Do("press MainMenuScript.facebookPressed\npress MainMenuScript.twitterPressed");
			Assert.Contains("open URL: fb://page/", printed);
			Assert.Contains("open URL: https://twitter.com/", printed);
		}
	}

	[Fact]
	public void LogoAnimationEventStartsTheScoreAnimations()
	{
		using (Session s = new Session())
		{
			// Calling the logo's animation-finished handler starts both score animations.
			s.Do("wait 4\npress LogoScript.logoFinishedAnimating");
			Assert.True(s.Find<MainMenuScript>().bestScoreAnim.isPlaying);
			Assert.True(s.Find<MainMenuScript>().chefHatAnim.isPlaying);
		}
	}
}
