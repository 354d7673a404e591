/*
 * Runs a loading screen. On wake it caps the frame rate, activates Google Play Games with saved
 * games, starts sign-in, and stores "en" as the language if none is saved. On start it fills a
 * list of localized tips, scales both fonts, and sets up achievements, saved data, game data and
 * ads. Each frame it cycles one to three dots every 0.9 seconds and loads scene 1 once after 3
 * seconds of game time. It shows a new random tip every sixth cycle.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour {

	public Text loadingText;
	public Text tipsText;
	private List<string> tipsString;
	private Text text;

	private int randomTips;
	private float time;
	private int loadingRep;
	private string loadingTxt;
	private bool isLoadingScene;

    void Awake()
    {
        Application.targetFrameRate = 60;

        // Select the Google Play Games platform as our social platform implementation
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
      .EnableSavedGames()
      .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) => {
            // handle success or failure
        });

        // check languge
        if (!PlayerPrefs.HasKey("Language"))
        {
            // Awake runs before Start, so the key always exists when Start reads it for
            // changeLanguage.
            PlayerPrefs.SetString("Language", "en");
            PlayerPrefs.Save();
        }
    }

	// Use this for initialization
	void Start()
	{
        time = 0f;
        loadingRep = 0;
        isLoadingScene = false;
		text = loadingText;
		LocalizationClass.changeLanguage(PlayerPrefs.GetString("Language"));

		// add random tips
		tipsString = new List<string>();
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No1"));
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No2"));
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No3"));
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No4"));
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No5"));
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No6"));
		tipsString.Add(LocalizationClass.GetTextValue("Loading.Tips.No7"));

		// get loading text
		loadingTxt = LocalizationClass.GetTextValue("Loading.LoadingText");

		float textScale = LocalizationClass.GetTextScaleFloat();
		// Scaling happens once from the Inspector size, e.g. 30 × 1.2 = 36, truncated toward zero.
		loadingText.fontSize = (int)(loadingText.GetComponent<Text> ().fontSize * textScale);
		tipsText.fontSize = (int)(tipsText.GetComponent<Text> ().fontSize * textScale);
		// The integer Range excludes its max, so indices run 0 to 6.
		randomTips = Random.Range(0, tipsString.Count);
		tipsText.text = tipsString[randomTips];

		AchievementsChecker.initAchievementsChecker();

		DataHandler.load();
		GameData.initGameData();

		AdsManager.instance.initAd ();
		AdsManager.instance.HZFetchInterstitial ();
		AdsManager.instance.HZFetchRewardedVideo ();

		AdsManager.watchedVideo = false;
	}

	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;

		if(time <= 0.3f)
		{
			text.text = loadingTxt + ".";
		}
		else if(time <= 0.6f)
		{
			text.text = loadingTxt + "..";
		}
		else if(time <= 0.9f)
		{
			text.text = loadingTxt + "...";
		}

		// Time.time counts from game start, and the flag keeps LoadSceneAsync to one call while
		// Update keeps running during the async load.
		if (time > 0.9f && Time.time > 3f && !isLoadingScene) 
		{
			isLoadingScene = true;
			SceneManager.LoadSceneAsync (1);
		}

		if(time > 0.9f)
		{
			// Resetting to zero drops any overshoot past 0.9, so cycles run slightly long.
			time = 0;
			loadingRep++;
		}

		// Six cycles is about 5.4 seconds, and the new tip can repeat the old one.
		if(loadingRep == 6)
		{
			loadingRep = 0;
			randomTips = Random.Range(0, tipsString.Count);
			tipsText.text = tipsString[randomTips];
		}
	}
}
