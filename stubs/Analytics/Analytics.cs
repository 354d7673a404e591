// Stand-in for Unity Analytics: nothing is sent anywhere; each event is kept and printed with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static List<string> events = new List<string>();

		static AnalyticsResult keep(string text)
		{
			events.Add(text);
			Debug.Log("analytics: " + text);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data)
		{
			return keep(name + " {" + string.Join(", ", data.Select(p => p.Key + " = " + p.Value)) + "}");
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
		{
			return keep("transaction " + productId + " " + amount + " " + currency);
		}
	}
}
