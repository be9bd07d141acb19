// Stands in for the MoPub ads plugin: a requested ad is ready a frame later, a shown ad finishes and closes a frame later.
// It records the interstitials shown (their ad unit ids).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MoPubUniversal {
#pragma warning disable 67
	public static event Action BannerReceiveFailedEvent, InterstitialReceiveFailedEvent, VideoInterstitialReceiveFailedEvent, ForceAdColonyRequestEvent;
#pragma warning restore 67
	public static event Action InterstitialReceivedEvent, InterstitialClosedEvent, VideoInterstitialReceivedEvent, VideoInterstitialClosedEvent;
	public static event Action<string> VideoAdFinishedEvent, ShowOrderReceivedEvent;

	static readonly HashSet<string> interstitials = new HashSet<string>(), videos = new HashSet<string>();
	public static readonly List<string> shown = new List<string>();
	public static string Banner { get; private set; }

	public static void Init() {
	}

	public static void RequestInterstitial(string adUnitId) {
		PluginCallbacks.Post(() => {
			interstitials.Add(adUnitId);
			InterstitialReceivedEvent?.Invoke();
		});
	}

	public static bool IsInterstitialReady(string adUnitId) {
		return interstitials.Contains(adUnitId);
	}

	public static void ShowInterstitial(string adUnitId) {
		if (!interstitials.Remove(adUnitId)) return;
		shown.Add(adUnitId);
		PluginCallbacks.Post(() => InterstitialClosedEvent?.Invoke());
	}

	public static void RequestVideoInterstitial(string adUnitId) {
		PluginCallbacks.Post(() => {
			videos.Add(adUnitId);
			VideoInterstitialReceivedEvent?.Invoke();
		});
	}

	public static bool IsVideoInterstitialReady(string adUnitId) {
		return videos.Contains(adUnitId);
	}

	public static void ShowVideoInterstitial(string adUnitId) {
		if (!videos.Remove(adUnitId)) return;
		PluginCallbacks.Post(() => {
			VideoAdFinishedEvent?.Invoke("true");
			VideoInterstitialClosedEvent?.Invoke();
		});
	}

	public static void RequestIngameShowOrder(string showOrderId) {
		PluginCallbacks.Post(() => ShowOrderReceivedEvent?.Invoke(showOrderId));
	}

	public static void CreateStandardBanner(string adUnitId, MoPubAdPos position) {
		Banner = adUnitId;
	}

	public static void DestroyBanner() {
		Banner = null;
	}

	public static float GetScreenInchSize() {
		return Screen.dpi > 0 ? (float)Math.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi : 0;
	}

	public static bool CanFitTabletBanner() {
		return Screen.width >= 728;
	}

	public static bool IsTablet() {
		return GetScreenInchSize() > 6 && CanFitTabletBanner();
	}

	public static string GetVideoAdNetowrk() {
		return videos.Count > 0 ? "MoPub" : string.Empty;
	}

	public static string GetVideoAdsRewardAmount() {
		return videos.Count > 0 ? "1" : "0";
	}
}
