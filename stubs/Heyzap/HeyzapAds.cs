// Stand-in for the Heyzap ad service: no ads are fetched from anywhere. Fetch makes an ad available; Show
// plays the listener's states in order and uses the ad up.
using System;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { }
	}

	/// <summary>One kind of ad: whether one is fetched, and who hears what it does.</summary>
	internal class AdSlot
	{
		internal Action<string, string> listener;
		internal bool available;

		internal void show(string kind, bool rewarded)
		{
			if (!available) return;
			available = false;
			Debug.Log("ad shows: " + kind);
			listener("show", "");
			if (rewarded) listener("incentivized_result_complete", "");
			listener("hide", "");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static AdSlot slot = new AdSlot();
		public static void SetDisplayListener(AdDisplayListener listener) { slot.listener = (state, tag) => listener(state, tag); }
		public static void Fetch() { slot.available = true; }
		public static bool IsAvailable() { return slot.available; }
		public static void Show() { slot.show("interstitial", false); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		static AdSlot slot = new AdSlot();
		public static void SetDisplayListener(AdDisplayListener listener) { slot.listener = (state, tag) => listener(state, tag); }
		public static void Fetch() { slot.available = true; }
		public static bool IsAvailable() { return slot.available; }
		public static void Show() { slot.show("rewarded video", true); }
	}
}
