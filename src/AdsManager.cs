/*
 * Keeps one persistent object that starts the Heyzap SDK and wraps fetching and showing
 * interstitial and rewarded video ads. The listeners registered in initAd pause and resume global
 * audio around ads. When a rewarded video completes, they grant 20 Chefhat and save. Interstitial
 * fetch and show are skipped when the player's Ads flag is false, but rewarded videos ignore that
 * flag.
 */
using Heyzap;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static bool playMoneyAnim;
	public static bool watchedVideo;
	public static bool isInterstitialShowing = false;
	
	public static AdsManager instance = null;
	
	/// <summary>
	/// The first instance survives scene loads and starts the SDK once. A later duplicate destroys
	/// only this component, not its GameObject.
	/// </summary>
	public void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(this);
			instance = this;
			initAd();
		} else if (instance != this) {
			Destroy(this);
		}
	}
	
	public void initAd() {
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		
		// Show Interstitial Ad Listener
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals("show")) {
				isInterstitialShowing = true;
			}
			if (adState.Equals("hide")) {
				AudioListener.pause = false;
				isInterstitialShowing = false;
			}
			if (adState.Equals("click")) {
			}
			if (adState.Equals("failed")) {
				AudioListener.pause = false;
			}
			if (adState.Equals("available")) {
			}
			if (adState.Equals("fetch_failed")) {
			}
			if (adState.Equals("audio_starting")) {
				AudioListener.pause = true;
			}
			if (adState.Equals("audio_finished")) {
				AudioListener.pause = false;
			}
		};
		HZInterstitialAd.SetDisplayListener(listener);
		
		// Show Rewarded Video Ad Listener
		HZIncentivizedAd.AdDisplayListener listener2 = delegate(string adState, string adTag) {
			if (adState.Equals("show")) {
				AudioListener.pause = true;
			}
			if (adState.Equals("hide")) {
				AudioListener.pause = false;
			}
			if (adState.Equals("click")) {
			}
			if (adState.Equals("failed")) {
			}
			if (adState.Equals("available")) {
			}
			if (adState.Equals("fetch_failed")) {
			}
			if (adState.Equals("incentivized_result_complete")) {
				// The reward is saved at once, and playMoneyAnim is left set for other code to
				// poll.
				DataHandler.playerData.Chefhat += 20;
				DataHandler.save();
				playMoneyAnim = true;
				AudioListener.pause = false;
			}
			if (adState.Equals("incentivized_result_incomplete")) {
				AudioListener.pause = false;
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener2);
	}
	
	public void HZFetchInterstitial() {
		if (!DataHandler.playerData.Ads) {
			return;
		}
		HZInterstitialAd.Fetch();
	}
	
	public bool HZAvailableInterstitial() {
		return HZInterstitialAd.IsAvailable();
	}
	
	public void HZShowInterstitial() {
		if (!DataHandler.playerData.Ads) {
			return;
		}
		HZInterstitialAd.Show();
	}
	
	public void HZFetchRewardedVideo() {
		HZIncentivizedAd.Fetch();
	}
	
	public bool HZAvailableRewardedVideo() {
		return HZIncentivizedAd.IsAvailable();
	}
	
	public void HZShowRewardedVideo() {
		// This is set before Show, so it is true even when no ad is displayed.
		watchedVideo = true;
		HZIncentivizedAd.Show();
	}
}
