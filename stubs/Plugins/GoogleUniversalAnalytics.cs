// Stands in for the Google Universal Analytics plugin: keeps the hits it is given.
using System.Collections.Generic;

public class GoogleUniversalAnalytics {
	public static readonly GoogleUniversalAnalytics Instance = new GoogleUniversalAnalytics();
	public readonly List<string> hits = new List<string>();

	public void sendAppScreenHit(string screenName) {
		hits.Add("screen " + screenName);
	}

	public void sendEventHit(string category, string action, string label, int value) {
		hits.Add(string.Join(" ", "event", category, action, label, value));
	}
}
