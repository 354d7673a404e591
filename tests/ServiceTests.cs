// The outside services as the menu uses them: rewarded video, interstitial, sign-in and the store.
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Checks the main menu's ad, sign-in and in-app purchase flows. Each test starts a fresh Session
/// and waits four seconds so the menu scene is up. It then presses menu handlers by name and checks
/// what the host printed, the shared DataHandler.playerData, and fields of components found through
/// Session.Find. Purchase results depend on StandInStore statics set before or during the session.
/// </summary>
public class ServiceTests
{
	[Fact]
	public void RewardedVideoGivesTwentyChefHatsSavedAndAnimated()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4");
			Assert.Contains("ad shows: rewarded video", s.Do("press MainMenuScript.watchVideoPressed"));
			Assert.Equal(20, DataHandler.playerData.Chefhat);
			Assert.Equal("20", s.Find<MainMenuScript>().chefHatValueText.text);
			Assert.Equal("soundEffectClip3", s.Find<MainMenuScript>().soundEffect.clip.name);
			// A second Session on the same folder resets the game's statics and restarts it, so
			// the 20 chef hats it sees can only come from the save file.
			using (new Session(null, s.folder))
			{
				s.Do("wait 4");
				Assert.Equal(20, DataHandler.playerData.Chefhat);
			}
		}
	}

	[Fact]
	public void AchievementsAndLeaderboardSignInFirstThenShow()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4");
			Social.Active = new PlayGamesPlatform();
			// The platform is set only after the menu is up, so the first press is expected to
			// sign in and only the second to show achievements.
			Assert.Contains("signed in", s.Do("press MainMenuScript.achievementPressed"));
			Assert.Contains("shows achievements", s.Do("press MainMenuScript.achievementPressed"));
			Assert.Contains("shows leaderboard LEADERBOARD_ID", s.Do("press MainMenuScript.leaderboardPressed"));
		}
	}

	[Fact]
	public void UnpaidPurchasesChangeNothing()
	{
		using (Session s = new Session())
		{
			s.Do("wait 4\npress MainMenuScript.shopPressed\nwait 1");
			// StandInStore.approvePurchases is left unset, so the chef hat purchase is reported
			// unpaid. The checks below then show that the balance, the upgrade digit, the buy flag
			// and the first price label are all unchanged.
			string printed = s.Do("press MainMenuScript.shopItemPressed chefhat_600\npress MainMenuScript.upgradeItemPurchase upgrade_game2\npress MainMenuScript.shopClosePressed\nwait 1");
			Assert.Contains("store: purchase of chefhat_600 not paid", printed);
			Assert.Equal(0, DataHandler.playerData.Chefhat);
			// GameUpgrade holds one digit character per game, so index 1 is game 2.
			Assert.Equal('0', DataHandler.playerData.GameUpgrade[1]);
			Assert.False(IAPManager.instance.buyChefHat);
			Assert.Equal("Buy", s.Find<MainMenuScript>().shopPriceText[0].text);
		}
	}

	[Fact]
	public void ApprovedPurchasesGiveChefHatsOrTheTopUpgradeWithItsPopup()
	{
		// In German, whose texts are scaled to 0.9.
		using (Session s = new Session(folder => { StandInStore.price = "0,99 €"; File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "Language\tde\n"); }))
		{
			// Set after start-up but before the shop opens, so every purchase below is approved.
			StandInStore.approvePurchases = true;
			s.Do("wait 4\npress MainMenuScript.shopPressed\nwait 1");
			MainMenuScript menu = s.Find<MainMenuScript>();
			PopupScript popup = s.Find<PopupScript>();
			int popupTitleSize = popup.popupTitle.fontSize;
			Assert.Equal("0,99 €", menu.shopPriceText[1].text);
			Assert.Contains("analytics: transaction chefhat_600", s.Do("press MainMenuScript.shopItemPressed chefhat_600"));
			Assert.Equal(600, DataHandler.playerData.Chefhat);
			s.Do("press MainMenuScript.shopClosePressed\nwait 1");
			Assert.False(IAPManager.instance.buyChefHat);
			Assert.Equal("600", menu.chefHatValueText.text);

			s.Do("press MainMenuScript.upgradePressed\nwait 1\npress MainMenuScript.upgradeItemPurchase upgrade_game2");
			// Buying upgrade_game2 moves game 2's digit straight to '3'. It also hides its buy
			// button, shows its owned label and lights the sixth level star.
			Assert.Equal('3', DataHandler.playerData.GameUpgrade[1]);
			Assert.True(s.Find<PopupScript>().popupShowing);
			Assert.Equal(LocalizationClass.GetTextValue("Game2.Title"), s.Find<PopupScript>().popupTitle.text);
			UpgradeScript upgrades = s.Find<UpgradeScript>();
			Assert.False(upgrades.buyBtn[1].activeSelf);
			Assert.True(upgrades.ownedLabel[1].activeSelf);
			Assert.True(upgrades.levelStar[5].activeSelf);

			// A second popup, after the first is hidden, keeps the texts' size.
			s.Do("press MainMenuScript.hideUpgradePopUp\npress PopupScript.popupHidden\npress MainMenuScript.upgradeItemPurchase upgrade_game3");
			Assert.Equal(LocalizationClass.GetTextValue("Game3.Title"), popup.popupTitle.text);
			// If the title was 40, the expected size is (int)(40 * 0.9f) = 36, one scaling from
			// the original size.
			Assert.Equal((int)(popupTitleSize * 0.9f), popup.popupTitle.fontSize);
		}
	}
}
