/*
 * Persistent singleton that forwards custom events and purchases to Unity Analytics. Callers go
 * through the static instance set in Awake, so the object must exist before any report.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour {
	public static AnalyticsManager instance;
	
	public void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(this);
			instance = this;
		} else if (instance != this) {
			Destroy(this);
		}
	}
	
	public void reportEvent(string eventName, Dictionary<string, object> eventData) {
		Analytics.CustomEvent(eventName, eventData);
	}
	
	public void reportPurchase(string productId, decimal price, string currency) {
		Analytics.Transaction(productId, price, currency);
	}
}
