/*
 * Runs the main menu scene. On start it restores sound, language, scores, store prices and the
 * rate prompt from saved preferences, then responds to button handlers wired in the scene. Most
 * panels are shown by enabling their camera and running a coroutine that lerps a RectTransform's
 * position or scale each frame. The matching hide coroutine turns that camera off at the end.
 * Opening settings, language, shop, stages, upgrades, restore or the upgrade popup clears canExit,
 * and closing them sets it again, so Escape does not quit while one of them is open. One-shot
 * flags raised by ad and purchase code are picked up in Update or when the shop closes, and they
 * animate the hat counter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GooglePlayGames;

public class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// Each panel has its own camera. Enabling a camera is what makes its panel render, and the
	/// coroutines below switch it on before an animation and off after it.
	/// </summary>
	public Camera mainCamera;
	public Camera screenFaderCamera;
	public Camera languageBoxCamera;
	public Camera shopBoxCamera;
	public Camera stageCamera;
	public Camera upgradeCamera;
	public Camera upgradePopUpCamera;
	public Camera restorePurchaseCamera;
	public Camera rateCamera;
	
	public AudioSource music;
	public AudioSource soundEffect;
	/// <summary>
	/// Indexed by buttonPressed's clip argument, which defaults to 0. Entry 3 is the clip scoreGrow
	/// plays when the hat counter grows.
	/// </summary>
	public AudioClip[] soundEffectClip;
	
	public RectTransform mainMenuRect;
	public RectTransform stagesBtnRect;
	public RectTransform stagesTextRect;
	public RectTransform settingsRect;
	public RectTransform chefHatRect;
	public RectTransform watchVideoRect;
	public RectTransform watchVideoTextRect;
	public RectTransform watchVideoButtonRect;
	public RectTransform languageBoxRect;
	public RectTransform shopBoxRect;
	public RectTransform stageRect;
	public RectTransform upgradeRect;
	public RectTransform fruitRestoreRect;
	public RectTransform meatRestoreRect;
	public RectTransform vegetableRestoreRect;
	
	public Animation bestScoreAnim;
	public Animation chefHatAnim;
	public Animation watchVideoAnim;
	
	public Image soundImage;
	public Image languageImage;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Sprite[] languageFlag;
	
	/// <summary>
	/// While its raycaster is enabled, the fader blocks clicks on whatever lies behind a popup. The
	/// alpha sets how dark the overlay is.
	/// </summary>
	public CanvasGroup screenFaderCanvasGroup;
	public GraphicRaycaster screenFaderGraphicRaycaster;
	public GraphicRaycaster rateGraphicRaycaster;
	
	public Text scoreText;
	public Text highScoreValueText;
	public Text chefHatValueText;
	public Text playText;
	public Text stagesText;
	public Text upgradesText;
	public Text creditsText;
	public Text shopText;
	public Text restoreDataText;
	public Text restoreLoadingText;
	public Text watchVideoText;
	public Text upgradeTitleText;
	public Text upgradeDescText;
	public Text upgradeGameTitleText;
	public Text rateTitleText;
	public Text rateDescText;
	public Text rateYesText;
	public Text rateNoText;
	public Text rateLaterText;
	public Text[] shopPriceText;
	public Text[] upgradePriceText;
	
	/// <summary>
	/// Handed to IAPManager in Awake so purchase code holds a reference to this menu.
	/// </summary>
	public MainMenuScript mainMenuScript;
	public StageScript stageScript;
	public UpgradeScript upgradeScript;
	public PopupScript popupScript;
	
	/// <summary>
	/// While this is true, restorePurchasesAnimate keeps cycling without counting down.
	/// restorePurchasePressed resets it to false when the restore popup opens.
	/// </summary>
	public bool restoreLoading = false;
	/// <summary>
	/// Keeps twitchStageButton looping. Once stagePressed clears it, the coroutine ends and puts
	/// the button back to rest.
	/// </summary>
	bool newStage = false;
	bool canExit = false;
	/// <summary>
	/// Set only after the bar has finished sliding in and cleared only after it has slid out, so a
	/// bar that is mid-animation counts as hidden.
	/// </summary>
	bool watchVideoBarShown = false;
	int upgradeTitleFontSize, upgradeDescFontSize, upgradeGameTitleFontSize;
	int rateTitleFontSize, rateDescFontSize, rateYesFontSize, rateNoFontSize, rateLaterFontSize;
	
	void Awake() {
		// The inspector's sizes of the popup and rate box texts, which the text scale multiplies on
		// each popup and language change, so the sizes do not compound.
		upgradeTitleFontSize = upgradeTitleText.fontSize;
		upgradeDescFontSize = upgradeDescText.fontSize;
		upgradeGameTitleFontSize = upgradeGameTitleText.fontSize;
		rateTitleFontSize = rateTitleText.fontSize;
		rateDescFontSize = rateDescText.fontSize;
		rateYesFontSize = rateYesText.fontSize;
		rateNoFontSize = rateNoText.fontSize;
		rateLaterFontSize = rateLaterText.fontSize;

		// A missing preference defaults to 1, so a first launch starts with sound on. SOUND_ON
		// also gates every sound effect in buttonPressed and scoreGrow.
		KitchenSaga.SOUND_ON = PlayerPrefs.GetInt("PLAY_MUSIC", 1);
		if (KitchenSaga.SOUND_ON == 1) {
			music.Play();
			soundImage.sprite = soundOnSprite;
		} else {
			soundImage.sprite = soundOffSprite;
		}

		// The watch-video bar slides in only if a rewarded video is ready when the menu opens.
		bool rewardedVideoAvailable = AdsManager.instance.HZAvailableRewardedVideo();
		if (rewardedVideoAvailable) {
			StartCoroutine(showWatchVideoBar());
		}
		
		// NewStage defaults to 1, so the stages button pulses until the player opens the stages
		// panel once.
		if (PlayerPrefs.GetInt("NewStage", 1) == 1) {
			newStage = true;
			StartCoroutine(twitchStageButton());
		}
		
		canExit = true;
		// Concatenating with an empty string turns the number into its text.
		highScoreValueText.text = "" + DataHandler.playerData.Highscore;
		chefHatValueText.text = "" + DataHandler.playerData.Chefhat;
		refreshLanguage();
		refreshLanguageFlag();
		
		// Registers this menu with the purchase manager and asks it for prices. refreshPrices then
		// copies whatever prices it already holds and leaves the scene's labels alone for any that
		// are still empty.
		IAPManager.instance.mainMenuScript = mainMenuScript;
		IAPManager.instance.GetProductPrices();
		refreshPrices();
		
		if (GameManager.goingHome) {
			// Clearing goingHome here makes the rate check run once per return from a game, not on
			// every menu load.
			GameManager.goingHome = false;
			int rateCounter = PlayerPrefs.GetInt("RateCounter", 0);
			int rateCondition = PlayerPrefs.GetInt("RateCondition", 0);
			// A counter of -1, written by the Yes and No buttons, turns the prompt off for good.
			// RateCondition is 1 only after the stages or upgrades panel has been opened.
			if (rateCounter >= 0 && rateCondition == 1) {
				// Each return home counts one; the counter wraps at 5, and the prompt shows when it
				// wraps to 0. For example, 4 becomes 5, then 0, and prompts, while 2 becomes 3 and
				// does not prompt.
				rateCounter++;
				if (rateCounter >= 5) {
					rateCounter = 0;
				}
				PlayerPrefs.SetInt("RateCounter", rateCounter);
				if (rateCounter == 0) {
					dimScreen();
					rateCamera.enabled = true;
					rateGraphicRaycaster.enabled = true;
				}
			}
		}
		
		AchievementsChecker.checkAchievementsProgressive();

		// Reset for this menu visit. backPressed reads it to decide whether to bring the
		// watch-video bar back.
		AdsManager.watchedVideo = false;
	}
	
	void Update() {
		// The flag is cleared before the animations start, so they run once rather than again on
		// the next frame.
		if (AdsManager.playMoneyAnim) {
			AdsManager.playMoneyAnim = false;
			StartCoroutine(scoreGrow());
			StartCoroutine(hideWatchVideoBar());
		}

		// An interstitial is requested first if one is ready. exitGame then holds off quitting
		// until AdsManager no longer reports it showing.
		if (Input.GetKeyDown(KeyCode.Escape) && canExit) {
			if (AdsManager.instance.HZAvailableInterstitial()) {
				AdsManager.instance.HZShowInterstitial();
			}
			StartCoroutine(exitGame());
		}
	}
	
	public void playPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Play Button" } });
		StartCoroutine(playGame());
	}
	
	/// <summary>
	/// Opening stages ends the button's pulse for good by saving NewStage as 0. It also makes the
	/// rate prompt eligible, as upgradePressed does.
	/// </summary>
	public void stagePressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Stage Button" } });
		StartCoroutine(showStageBox());
		PlayerPrefs.SetInt("NewStage", 0);
		PlayerPrefs.SetInt("RateCondition", 1);
		newStage = false;
		canExit = false;
	}
	
	public void upgradePressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Upgrade Button" } });
		StartCoroutine(showUpgradeBox());
		PlayerPrefs.SetInt("RateCondition", 1);
		canExit = false;
	}
	
	public void achievementPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Achievement Button" } });
		// Without a signed-in user, a press only starts authentication, and its result is ignored.
		// A later press opens the UI once sign-in has succeeded.
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI();
		} else {
			socialAuthenticate();
		}
	}

	public void leaderboardPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Leaderboard Button" } });
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
		} else {
			socialAuthenticate();
		}
	}
	
	public void shopPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Shop Button" } });
		StartCoroutine(showShopBox());
		canExit = false;
	}
	
	public void settingsPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Settings Button" } });
		// The settings view slides in sideways. If the watch-video bar is fully shown, it slides
		// out at the same time.
		StartCoroutine(moveToSettings());
		if (watchVideoBarShown) {
			StartCoroutine(hideWatchVideoBar());
		}
		canExit = false;
	}
	
	public void watchVideoPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Watch Video Button (Home)" } });
		// Does nothing if no rewarded video is ready at the moment of the press.
		if (AdsManager.instance.HZAvailableRewardedVideo()) {
			AdsManager.instance.HZShowRewardedVideo();
		}
	}
	
	/// <summary>
	/// Toggles the shared SOUND_ON flag and saves it under PLAY_MUSIC, the key Awake reads. Music
	/// starts or stops at once, and sound effects follow the flag the next time they play.
	/// </summary>
	public void soundPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Sound Button" } });
		if (KitchenSaga.SOUND_ON == 0) {
			KitchenSaga.SOUND_ON = 1;
			music.Play();
			soundImage.sprite = soundOnSprite;
		} else {
			KitchenSaga.SOUND_ON = 0;
			music.Stop();
			soundImage.sprite = soundOffSprite;
		}
		PlayerPrefs.SetInt("PLAY_MUSIC", KitchenSaga.SOUND_ON);
	}
	
	public void languagePressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Language Button" } });
		StartCoroutine(showLanguageBox());
		canExit = false;
	}
	
	/// <summary>
	/// Opens the restore popup over a 0.9 alpha fader without calling dimScreen, so the fader
	/// camera's depth is left as it was. Clearing restoreLoading lets the wait animation count down
	/// unless it is set to true while the animation runs.
	/// </summary>
	public void restorePurchasePressed() {
		buttonPressed();
		screenFaderCamera.enabled = true;
		screenFaderGraphicRaycaster.enabled = true;
		screenFaderCanvasGroup.alpha = 0.9f;
		restorePurchaseCamera.enabled = true;
		restoreLoading = false;
		startAnimateRestorePurchases();
		canExit = false;
	}
	
	/// <summary>
	/// Each call starts another independent wait-animation coroutine.
	/// </summary>
	public void startAnimateRestorePurchases() {
		StartCoroutine(restorePurchasesAnimate());
	}
	
	string MyEscapeURL(string url) {
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

	/// <summary>
	/// Opens the mail client with a fixed subject and an empty body. Both go through MyEscapeURL so
	/// that spaces survive in the link.
	/// </summary>
	public void mailPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Mail Button" } });
		var email = "info@examplestudio.example";
		var subject = MyEscapeURL("[Kitchen Mania] Feedback for you");
		var body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	public void facebookPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Facebook Button" } });
		// Uses the app's own URL scheme when isPackageInstalled finds its package, and the web
		// page otherwise.
		if (isPackageInstalled ("com.facebook.katana")) {
			Application.OpenURL ("fb://page/000000000000000");
		} else {
			Application.OpenURL ("https://facebook.com/examplestudio");
		}
	}
	
	public void twitterPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Twitter Button" } });
		// Makes the same app-or-browser choice as facebookPressed, keyed on a different package
		// name.
		if (isPackageInstalled ("com.twitter.android")) {
			Application.OpenURL ("twitter://user?user_id=0000000000");
		} else {
			Application.OpenURL ("https://twitter.com/ExampleStudio");
		}
	}

	public void backPressed() {
		StartCoroutine(moveToMenu());
		// Returns from settings. The watch-video bar comes back only if a rewarded video is ready
		// and AdsManager.watchedVideo is still false, that flag having been reset in Awake.
		bool rewardedVideoAvailable = AdsManager.instance.HZAvailableRewardedVideo();
		if (rewardedVideoAvailable && !AdsManager.watchedVideo) {
			StartCoroutine(showWatchVideoBar());
		}
		canExit = true;
	}
	
	public void languageClosePressed() {
		StartCoroutine(hideLanguageBox());
		canExit = true;
	}
	
	/// <summary>
	/// The clip is assigned even when sound is off, and it plays only when SOUND_ON is 1.
	/// </summary>
	public void buttonPressed(int clip = 0) {
		soundEffect.clip = soundEffectClip[clip];
		if (KitchenSaga.SOUND_ON == 1) {
			soundEffect.Play();
		}
	}
	
	/// <summary>
	/// Public and not called within this class. It starts the best-score and chef hat animations.
	/// </summary>
	public void onLogoFinishedAnimating() {
		bestScoreAnim.Play();
		chefHatAnim.Play();
	}
	
	/// <summary>
	/// Indexes 1 to 12 map to language codes in the same order refreshLanguageFlag maps them back
	/// to sprites. Any other index keeps the "en" default.
	/// </summary>
	public void languageFlagClick(int index) {
		string language = "en";
		switch (index) {
		case 1: language = "en"; break;
		case 2: language = "zh-CHS"; break;
		case 3: language = "nl"; break;
		case 4: language = "de"; break;
		case 5: language = "ko"; break;
		case 6: language = "fr"; break;
		case 7: language = "ja"; break;
		case 8: language = "sv"; break;
		case 9: language = "ru"; break;
		case 10: language = "pt"; break;
		case 11: language = "es"; break;
		case 12: language = "it"; break;
		}

		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Language "+language+" Button" } });
		
		// Saved before refreshLanguage runs, because that method reads the language back from
		// PlayerPrefs rather than taking a parameter.
		PlayerPrefs.SetString("Language", language);
		PlayerPrefs.Save();
		refreshLanguage();
		refreshLanguageFlag();
		// Game data and the stage and upgrade panels hold localized text too, so they are rebuilt
		// here for the new language.
		GameData.initGameData();
		stageScript.refreshText(0f);
		upgradeScript.refreshText(0f);
		
		StartCoroutine(hideLanguageBox());
		canExit = true;
	}
	
	public void shopClosePressed() {
		StartCoroutine(hideShopBox());
		// The label updates at once. The grow animation for bought hats waits until hideShopBox
		// has finished and calls refreshChefHat.
		chefHatValueText.text = "" + DataHandler.playerData.Chefhat;
		canExit = true;
	}
	
	public void shopItemPressed(string sku) {
		// Hands the product id to IAPManager. When the shop closes, refreshChefHat animates the
		// counter if IAPManager's buyChefHat flag is set.
		IAPManager.instance.BuyProductID(sku);
	}
	
	public void stageClosePressed() {
		StartCoroutine(hideStageBox());
		// Reloads the hat count from player data as the stage panel closes.
		chefHatValueText.text = "" + DataHandler.playerData.Chefhat;
		canExit = true;
	}
	
	public void upgradeClosePressed() {
		StartCoroutine(hideUpgradeBox());
		canExit = true;
	}
	
	public void upgradeItemPurchase(string sku) {
		// Hands the product id to IAPManager, the same way shopItemPressed does.
		IAPManager.instance.BuyProductID(sku);
	}
	
	public void showUpgradePopUp(int gameId) {
		// GameUpgrade is a string holding one digit character per game. The character at gameId
		// becomes '3', that game's XP is reset to 0, and the data is saved before any UI changes.
		// For example, "1013" with gameId 2 becomes "1033".
		string gameUpgrade = DataHandler.playerData.GameUpgrade;
		System.Text.StringBuilder gameUpgradeStringBuilder = new System.Text.StringBuilder(gameUpgrade);
		gameUpgradeStringBuilder[gameId] = '3';
		DataHandler.playerData.GameUpgrade = gameUpgradeStringBuilder.ToString();
		DataHandler.playerData.Xp[gameId] = 0;
		DataHandler.save();
		
		float textScale = LocalizationClass.GetTextScaleFloat();
		
		upgradeTitleText.text = LocalizationClass.GetTextValue("Upgrade.Popup.Title");
		upgradeTitleText.fontSize = (int)(upgradeTitleFontSize * textScale);
		upgradeDescText.text = LocalizationClass.GetTextValue("Upgrade.Popup.Desc");
		upgradeDescText.fontSize = (int)(upgradeDescFontSize * textScale);
		// Title keys are numbered from 1, so gameId 0 reads "Game1.Title".
		upgradeGameTitleText.text = LocalizationClass.GetTextValue("Game" + (gameId + 1) + ".Title");
		upgradeGameTitleText.fontSize = (int)(upgradeGameTitleFontSize * textScale);
		// Swaps that game's buy button for its owned label in the upgrade panel, then has the
		// panel recompute the level it shows.
		upgradeScript.buyBtn[gameId].SetActive(false);
		upgradeScript.ownedLabel[gameId].SetActive(true);
		upgradeScript.refreshCurrentLevel();
		
		dimScreen();
		upgradePopUpCamera.enabled = true;
		// Subtracting 48, the character code of '0', turns the digit into its number, so '3'
		// passes 3. The game number is also passed 1-based.
		popupScript.initialize(gameId + 1, DataHandler.playerData.GameUpgrade[gameId] - 48);
		canExit = false;
	}
	
	/// <summary>
	/// The fader goes off at once, while the popup hides itself through popupScript's animation.
	/// </summary>
	public void hideUpgradePopUp() {
		buttonPressed();
		undimScreen();
		popupScript.startHideAnim();
		canExit = true;
	}
	
	public void rateYesPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Rate Yes Button" } });
		buttonPressed();
		// Writing -1 makes Awake's rateCounter >= 0 check fail from now on, so the prompt never
		// returns. The store page opens after the box has closed.
		PlayerPrefs.SetInt("RateCounter", -1);
		undimScreen();
		rateCamera.enabled = false;
		rateGraphicRaycaster.enabled = false;
		Application.OpenURL("http://market.android.com/details?id=com.example.kitchensaga");
	}
	
	public void rateNoPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Rate No Button" } });
		buttonPressed();
		// Writing -1 turns the prompt off permanently, as Yes does.
		PlayerPrefs.SetInt("RateCounter", -1);
		undimScreen();
		rateCamera.enabled = false;
		rateGraphicRaycaster.enabled = false;
	}
	
	/// <summary>
	/// The counter stays at 0, so the prompt comes back after five more returns home.
	/// </summary>
	public void rateLaterPressed() {
		AnalyticsManager.instance.reportEvent("Button Pressed", new System.Collections.Generic.Dictionary<string, object>() { { "Which Button?", "Rate Later Button" } });
		buttonPressed();
		undimScreen();
		rateCamera.enabled = false;
		rateGraphicRaycaster.enabled = false;
	}

	void refreshLanguage() {
		LocalizationClass.changeLanguage(PlayerPrefs.GetString("Language"));
		
		// Base sizes for the main menu texts are fixed here, while the rate box uses the sizes
		// captured in Awake. Each size is multiplied by the language's text scale and truncated to
		// an int, so 72 at a scale of 0.8 gives 57.
		int scoreFontSize = 44;
		int playFontSize = 72;
		int stageFontSize = 58;
		int upgradeFontSize = 50;
		int creditFontSize = 56;
		int restoreFontSize = 52;
		int watchVideoFontSize = 52;
		int shopFontSize = 54;
		int restoreLoadFontSize = 75;
		
		float textScale = LocalizationClass.GetTextScaleFloat();
		
		scoreText.text = LocalizationClass.GetTextValue("MainMenu.ScoreDesc");
		scoreText.fontSize = (int)(scoreFontSize * textScale);
		playText.text = LocalizationClass.GetTextValue("MainMenu.PlayDesc");
		playText.fontSize = (int)(playFontSize * textScale);
		stagesText.text = LocalizationClass.GetTextValue("MainMenu.StagesDesc");
		stagesText.fontSize = (int)(stageFontSize * textScale);
		upgradesText.text = LocalizationClass.GetTextValue("MainMenu.UpgradesDesc");
		upgradesText.fontSize = (int)(upgradeFontSize * textScale);
		creditsText.text = LocalizationClass.GetTextValue("MainMenu.Credits.Title");
		creditsText.fontSize = (int)(creditFontSize * textScale);
		restoreDataText.text = LocalizationClass.GetTextValue("MainMenu.Settings.RestoreData");
		restoreDataText.fontSize = (int)(restoreFontSize * textScale);
		watchVideoText.text = LocalizationClass.GetTextValue("WatchVideoBar.Ready");
		watchVideoText.fontSize = (int)(watchVideoFontSize * textScale);
		shopText.text = LocalizationClass.GetTextValue("MainMenu.Shop.Title");
		shopText.fontSize = (int)(shopFontSize * textScale);
		restoreLoadingText.text = LocalizationClass.GetTextValue("MainMenu.RestoreLoading");
		restoreLoadingText.fontSize = (int)(restoreLoadFontSize * textScale);
		
		rateTitleText.text = LocalizationClass.GetTextValue("RateBox.Title");
		rateTitleText.fontSize = (int)(rateTitleFontSize * textScale);
		rateDescText.text = LocalizationClass.GetTextValue("RateBox.Description");
		rateDescText.fontSize = (int)(rateDescFontSize * textScale);
		rateYesText.text = LocalizationClass.GetTextValue("RateBox.Button.Yes");
		rateYesText.fontSize = (int)(rateYesFontSize * textScale);
		rateNoText.text = LocalizationClass.GetTextValue("RateBox.Button.No");
		rateNoText.fontSize = (int)(rateNoFontSize * textScale);
		rateLaterText.text = LocalizationClass.GetTextValue("RateBox.Button.Later");
		rateLaterText.fontSize = (int)(rateLaterFontSize * textScale);
	}
	
	/// <summary>
	/// Reverses languageFlagClick's mapping. An unknown or unsaved code falls back to index 1. The
	/// array is read at index minus one, so languageFlag needs at least twelve sprites in this
	/// order.
	/// </summary>
	void refreshLanguageFlag() {
		string language = PlayerPrefs.GetString("Language");
		int languageFlagIndex = 1;
		switch (language) {
		case "en": languageFlagIndex = 1; break;
		case "zh-CHS": languageFlagIndex = 2; break;
		case "nl": languageFlagIndex = 3; break;
		case "de": languageFlagIndex = 4; break;
		case "ko": languageFlagIndex = 5; break;
		case "fr": languageFlagIndex = 6; break;
		case "ja": languageFlagIndex = 7; break;
		case "sv": languageFlagIndex = 8; break;
		case "ru": languageFlagIndex = 9; break;
		case "pt": languageFlagIndex = 10; break;
		case "es": languageFlagIndex = 11; break;
		case "it": languageFlagIndex = 12; break;
		}
		languageImage.sprite = languageFlag[languageFlagIndex - 1];
	}
	
	/// <summary>
	/// Label i takes price i from IAPManager's arrays. An empty price leaves the label's current
	/// text in place.
	/// </summary>
	void refreshPrices() {
		for (int i = 0; i < shopPriceText.Length; i++) {
			string price = IAPManager.instance.chefHatPrice[i];
			if (!price.Equals(string.Empty)) {
				shopPriceText[i].text = price;
			}
		}
		for (int i = 0; i < upgradePriceText.Length; i++) {
			string price = IAPManager.instance.upgradePrice[i];
			if (!price.Equals(string.Empty)) {
				upgradePriceText[i].text = price;
			}
		}
	}
	
	/// <summary>
	/// Consumes IAPManager's one-shot buyChefHat flag. Clearing it before the animation stops a
	/// later close from replaying it.
	/// </summary>
	void refreshChefHat() {
		if (IAPManager.instance.buyChefHat) {
			IAPManager.instance.buyChefHat = false;
			StartCoroutine(scoreGrow());
		}
	}
	
	/// <summary>
	/// Depth 3 makes the fader render after cameras of lower depth, so it covers them. undimScreen
	/// drops it back to 0 but does not reset the alpha.
	/// </summary>
	void dimScreen() {
		screenFaderCamera.enabled = true;
		screenFaderCamera.depth = 3;
		screenFaderCanvasGroup.alpha = 0.9f;
		screenFaderGraphicRaycaster.enabled = true;
	}
	
	void undimScreen() {
		screenFaderCamera.enabled = false;
		screenFaderCamera.depth = 0;
		screenFaderGraphicRaycaster.enabled = false;
	}
	
	/// <summary>
	/// Starts from the current positions, so it continues from wherever an interrupted moveToMenu
	/// left things. At speed 5 the slide takes about 0.2 s at any frame rate, and Vector2.Lerp
	/// clamps t, so the final step lands exactly on the target.
	/// </summary>
	IEnumerator moveToSettings() {
		Vector2 menuStartPos = mainMenuRect.anchoredPosition;
		Vector2 menuEndPos = new Vector2(-960f, 0f);
		Vector2 settingsStartPos = settingsRect.anchoredPosition;
		Vector2 settingsEndPos = new Vector2(0f, 0f);
		
		float lerpValue = 0;
		float lerpSpeed = 5;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			mainMenuRect.anchoredPosition = Vector2.Lerp(menuStartPos, menuEndPos, lerpValue);
			settingsRect.anchoredPosition = Vector2.Lerp(settingsStartPos, settingsEndPos, lerpValue);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Mirrors moveToSettings: the menu returns to x 0 and settings moves out to x 960.
	/// </summary>
	IEnumerator moveToMenu() {
		Vector2 menuStartPos = mainMenuRect.anchoredPosition;
		Vector2 menuEndPos = new Vector2(0f, 0f);
		Vector2 settingsStartPos = settingsRect.anchoredPosition;
		Vector2 settingsEndPos = new Vector2(960f, 0f);
		
		float lerpValue = 0;
		float lerpSpeed = 5;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			mainMenuRect.anchoredPosition = Vector2.Lerp(menuStartPos, menuEndPos, lerpValue);
			settingsRect.anchoredPosition = Vector2.Lerp(settingsStartPos, settingsEndPos, lerpValue);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Slides the bar up 120 units, from y -720 to -600, in about 0.25 s, always starting from the
	/// fixed hidden position. Only then is it marked shown and its animation played.
	/// </summary>
	IEnumerator showWatchVideoBar() {
		Vector2 startPos = new Vector2(0f, -720f);
		Vector2 endPos = new Vector2(0f, -600f);
		
		float lerpValue = 0;
		float lerpSpeed = 4;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			watchVideoRect.anchoredPosition = Vector2.Lerp(startPos, endPos, lerpValue);
			yield return 0;
		}
		watchVideoBarShown = true;
		watchVideoAnim.Play();
	}
	
	/// <summary>
	/// After sliding back down, it collapses the bar's text and button to zero scale.
	/// </summary>
	IEnumerator hideWatchVideoBar() {
		Vector2 startPos = new Vector2(0f, -600f);
		Vector2 endPos = new Vector2(0f, -720f);
		
		float lerpValue = 0;
		float lerpSpeed = 4;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			watchVideoRect.anchoredPosition = Vector2.Lerp(startPos, endPos, lerpValue);
			yield return 0;
		}
		watchVideoBarShown = false;
		watchVideoTextRect.localScale = Vector2.zero;
		watchVideoButtonRect.localScale = Vector2.zero;
	}
	
	/// <summary>
	/// Pops the box from scale 0 to 1.1 in about 0.2 s, then settles it to 1 in about 0.1 s. The
	/// fader is turned on, but its depth is left unchanged.
	/// </summary>
	IEnumerator showLanguageBox() {
		screenFaderCamera.enabled = true;
		screenFaderGraphicRaycaster.enabled = true;
		screenFaderCanvasGroup.alpha = 0.9f;
		languageBoxCamera.enabled = true;
		
		Vector2 startSize = Vector2.zero;
		Vector2 targetSize = new Vector2(1.1f, 1.1f);
		
		float lerpValue = 0;
		float lerpSpeed = 5;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			languageBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
		
		lerpValue = 0;
		lerpSpeed = 10;
		
		startSize = new Vector2(1.1f, 1.1f);
		targetSize = Vector2.one;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			languageBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Reverses the pop: the box swells to 1.1 and then shrinks to 0. The box camera goes off only
	/// after that, so the box stays visible while it animates. The fader goes off at the start.
	/// </summary>
	IEnumerator hideLanguageBox() {
		screenFaderCamera.enabled = false;
		screenFaderGraphicRaycaster.enabled = false;
		
		Vector2 startSize = Vector2.one;
		Vector2 targetSize = new Vector2(1.1f, 1.1f);
		
		float lerpValue = 0;
		float lerpSpeed = 10;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			languageBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
		
		lerpValue = 0;
		lerpSpeed = 5;
		
		startSize = new Vector2(1.1f, 1.1f);
		targetSize = Vector2.zero;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			languageBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
		
		languageBoxCamera.enabled = false;
	}
	
	/// <summary>
	/// Uses the same two-step pop-in as showLanguageBox, applied to the shop box.
	/// </summary>
	IEnumerator showShopBox() {
		screenFaderCamera.enabled = true;
		screenFaderGraphicRaycaster.enabled = true;
		screenFaderCanvasGroup.alpha = 0.9f;
		shopBoxCamera.enabled = true;
		
		Vector2 startSize = Vector2.zero;
		Vector2 targetSize = new Vector2(1.1f, 1.1f);
		
		float lerpValue = 0;
		float lerpSpeed = 5;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			shopBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
		
		lerpValue = 0;
		lerpSpeed = 10;
		
		startSize = new Vector2(1.1f, 1.1f);
		targetSize = Vector2.one;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			shopBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Uses the same pop-out as hideLanguageBox. Any pending hat animation starts once the box has
	/// gone.
	/// </summary>
	IEnumerator hideShopBox() {
		screenFaderCamera.enabled = false;
		screenFaderGraphicRaycaster.enabled = false;
		
		Vector2 startSize = Vector2.one;
		Vector2 targetSize = new Vector2(1.1f, 1.1f);
		
		float lerpValue = 0;
		float lerpSpeed = 10;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			shopBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
		
		lerpValue = 0;
		lerpSpeed = 5;
		
		startSize = new Vector2(1.1f, 1.1f);
		targetSize = Vector2.zero;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			shopBoxRect.localScale = Vector2.Lerp(startSize, targetSize, lerpValue);
			yield return 0;
		}
		
		refreshChefHat();
		
		shopBoxCamera.enabled = false;
	}
	
	/// <summary>
	/// Resets the stage list's horizontal offset to 0 while keeping its y, so the panel opens at
	/// the start of the list. The panel rises 1280 units in about 0.14 s, and the main camera turns
	/// off only once it has arrived.
	/// </summary>
	IEnumerator showStageBox() {
		stageCamera.enabled = true;
		stageScript.parent.anchoredPosition = new Vector2(0, stageScript.parent.anchoredPosition.y);
		
		Vector2 startPos = new Vector2(0f, -1280f);
		Vector2 targetPos = Vector2.zero;
		
		float lerpValue = 0;
		float lerpSpeed = 7;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			stageRect.anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);
			yield return 0;
		}
		
		mainCamera.enabled = false;
	}
	
	/// <summary>
	/// The main camera comes back on before the panel starts to drop, so the menu shows behind it
	/// the whole way down. The stage camera goes off afterwards.
	/// </summary>
	IEnumerator hideStageBox() {
		mainCamera.enabled = true;
		
		Vector2 startPos = Vector2.zero;
		Vector2 targetPos = new Vector2(0f, -1280f);
		
		float lerpValue = 0;
		float lerpSpeed = 7;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			stageRect.anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);
			yield return 0;
		}
		
		stageCamera.enabled = false;
	}
	
	/// <summary>
	/// Uses the same slide as showStageBox for the upgrade panel, without resetting any list.
	/// </summary>
	IEnumerator showUpgradeBox() {
		upgradeCamera.enabled = true;
		
		Vector2 startPos = new Vector2(0f, -1280f);
		Vector2 targetPos = Vector2.zero;
		
		float lerpValue = 0;
		float lerpSpeed = 7;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			upgradeRect.anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);
			yield return 0;
		}
		
		mainCamera.enabled = false;
	}
	
	IEnumerator hideUpgradeBox() {
		mainCamera.enabled = true;
		
		Vector2 startPos = Vector2.zero;
		Vector2 targetPos = new Vector2(0f, -1280f);
		
		float lerpValue = 0;
		float lerpSpeed = 7;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			upgradeRect.anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);
			yield return 0;
		}
		
		upgradeCamera.enabled = false;
	}
	
	/// <summary>
	/// Fades the fader from clear to opaque in about 0.5 s while blocking clicks, then stops the
	/// music and starts a new game through GameManager.
	/// </summary>
	IEnumerator playGame() {
		screenFaderCamera.enabled = true;
		screenFaderGraphicRaycaster.enabled = true;
		
		float startAlpha = 0;
		float targetAlpha = 1;
		float lerpValue = 0;
		float lerpSpeed = 2;
		
		while (lerpValue < 1) {
			lerpValue += lerpSpeed * Time.deltaTime;
			screenFaderCanvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, lerpValue);
			yield return 0;
		}
		
		music.Stop();
		
		GameManager.playNewGame();
	}
	
	/// <summary>
	/// Pulses the stages button and its text while newStage stays true. lerpValue moves at 10 per
	/// second, about 0.1 s each way, and each fall below 0 counts one twitch. After two twitches it
	/// pauses for 2 s. Lerp clamps any overshoot, so the extremes hold exactly.
	/// </summary>
	IEnumerator twitchStageButton() {
		Vector2 startSize = new Vector2(303.2f, 93.2f);
		Vector2 twitchSize = new Vector2(323.2f, 113.2f);
		Vector2 startScale = Vector2.one;
		Vector2 twitchScale = new Vector2(1.1f, 1.1f);
		
		float lerpValue = 0;
		float lerpSpeed = 10;
		
		int twitchTimes = 2;
		
		while (newStage) {
			lerpValue += lerpSpeed * Time.deltaTime;
			if (lerpValue > 1) {
				lerpSpeed = -10f;
			} else if (lerpValue < 0) {
				lerpSpeed = 10f;
				twitchTimes--;
			}
			
			stagesBtnRect.sizeDelta = Vector2.Lerp(startSize, twitchSize, lerpValue);
			stagesTextRect.localScale = Vector2.Lerp(startScale, twitchScale, lerpValue);
			if (twitchTimes == 0) {
				twitchTimes = 2;
				yield return new WaitForSeconds(2f);
			} else {
				yield return 0;
			}
		}
		
		// Once newStage is cleared, the button returns to its rest size and scale from whatever
		// point of a pulse it had reached.
		stagesBtnRect.sizeDelta = startSize;
		stagesTextRect.localScale = startScale;
	}
	
	/// <summary>
	/// Plays clip 3 if sound is on and shows the current hat count. It then grows the hat icon to
	/// 1.3 and back once, taking about 1/3 s each way at speed 3. The loop ends when lerpValue
	/// drops below 0, where the clamped Lerp leaves the scale at 1.
	/// </summary>
	IEnumerator scoreGrow() {
		Vector2 startScale = Vector2.one;
		Vector2 growScale = new Vector2(1.3f, 1.3f);
		
		float lerpValue = 0;
		float lerpSpeed = 3;
		
		int growTimes = 1;

		soundEffect.clip = soundEffectClip[3];
		if (KitchenSaga.SOUND_ON == 1) {
			soundEffect.Play();
		}
		chefHatValueText.text = "" + DataHandler.playerData.Chefhat;
		
		while (growTimes > 0) {
			lerpValue += lerpSpeed * Time.deltaTime;
			if (lerpValue > 1) {
				lerpSpeed *= -1f;
			} else if (lerpValue < 0) {
				growTimes--;
			}
			chefHatRect.localScale = Vector2.Lerp(startScale, growScale, lerpValue);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Each cycle bounces the three icons in turn, 0.25 s apart, and lasts 1.5 s. A cycle counts
	/// down only while restoreLoading is false, so if it stays false the popup runs three cycles,
	/// about 4.5 s, before scene index 1 loads.
	/// </summary>
	IEnumerator restorePurchasesAnimate() {
		int loadingTime = 3;
		while (loadingTime > 0) {
			StartCoroutine(restorePurchaseItemAnimate(1));
			yield return new WaitForSeconds(0.25f);
			StartCoroutine(restorePurchaseItemAnimate(2));
			yield return new WaitForSeconds(0.25f);
			StartCoroutine(restorePurchaseItemAnimate(3));
			yield return new WaitForSeconds(1f);
			if (!restoreLoading) {
				loadingTime--;
			}
		}
		
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}
	
	/// <summary>
	/// Bounces one icon 56 units up, from y -53 to 3, and back down at speed 5, taking about 0.2 s
	/// each way. Types 1, 2 and 3 pick the icons at x -200, 0 and 200.
	/// </summary>
	IEnumerator restorePurchaseItemAnimate(int type) {
		RectTransform rectTransform = null;
		Vector2 startPos = Vector2.zero;
		Vector2 targetPos = Vector2.zero;
		
		float lerpValue = 0;
		float lerpSpeed = 5;
		
		switch (type) {
		case 1: startPos = new Vector2(-200f, -53f); targetPos = new Vector2(-200f, 3f); rectTransform = fruitRestoreRect; break;
		case 2: startPos = new Vector2(0f, -53f); targetPos = new Vector2(0f, 3f); rectTransform = meatRestoreRect; break;
		case 3: startPos = new Vector2(200f, -53f); targetPos = new Vector2(200f, 3f); rectTransform = vegetableRestoreRect; break;
		}
		
		while (true) {
			// The bounds are checked before each step, so the step that takes lerpValue below 0
			// still draws, clamped to the start position, and the next iteration exits.
			if (lerpValue > 1) {
				lerpSpeed = -5f;
			} else if (lerpValue < 0) {
				break;
			}
			
			lerpValue += lerpSpeed * Time.deltaTime;
			rectTransform.anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);
			yield return 0;
		}
	}
	
	/// <summary>
	/// Checks once per frame and quits the application as soon as AdsManager no longer reports an
	/// interstitial showing.
	/// </summary>
	IEnumerator exitGame() {
		while (AdsManager.isInterstitialShowing) {
			yield return new WaitForEndOfFrame();
		}
		Application.Quit();
		yield break;
	}
	
	/// <summary>
	/// Gets the PackageManager from the current Unity activity through Android Java calls and lists
	/// all installed packages. It compares each package name with the argument and returns true on
	/// the first match. It depends on running on Android.
	/// </summary>
	private bool isPackageInstalled(string packageString) {
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int packageCount = packages.Call<int>("size");
		
		for (int i = 0; i < packageCount; i++) {
			AndroidJavaObject appInfo = packages.Call<AndroidJavaObject>("get", i);
			string packageName = appInfo.Get<string>("packageName");
			if (packageName.CompareTo (packageString) == 0) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Starts sign-in with a callback that ignores the outcome. Once signed in, the achievement or
	/// leaderboard button has to be pressed again.
	/// </summary>
	void socialAuthenticate() {
		Social.localUser.Authenticate((bool success) => {});
	}
}
