// Stand-in for the Heyzap ad service: no ads are fetched from anywhere. Fetch makes an ad available; Show
// plays the listener's states in order and uses the ad up.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { }
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static AdDisplayListener listener;
		static bool available;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available) return;
			available = false;
			Debug.Log("ad shows: interstitial");
			listener("show", "");
			listener("hide", "");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static AdDisplayListener listener;
		static bool available;
		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available) return;
			available = false;
			Debug.Log("ad shows: rewarded video");
			listener("show", "");
			listener("incentivized_result_complete", "");
			listener("hide", "");
		}
	}
}
