/*
 * Wraps MoPubUniversal to load and show interstitial and rewarded video ads from one persistent
 * object. CreateInstance builds that object with an InstantVideo component. Awake subscribes to ad
 * events, requests the first ads, and re-requests the in-game interstitial when the network
 * returns. Interstitial show calls check AdsEnabled, connectivity, a game counter and
 * GameController.instance. Every path that shows no ad calls and clears onAdClose at once, while
 * the close events clear it afterward. Failed or closed ads are re-requested through delayed
 * Invoke calls by method name.
 */
using UnityEngine;
using System;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Stored as 1 or 0; a missing key reads as 1, so ads are on by default.
    /// </summary>
    private const string ADS_ENABLED_KEY = "ae59a548f72de626b5531999777a5b0b";

    public static AdManager instance;
	public static string interstitialEntryAdUnitId  = "YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID";
	public static string interstitialInGameAdUnitId = "YOUR_INGAME_INTERSTITIAL_AD_UNIT_ID";
	public static string videoAdUnitId              = "YOUR_VIDEO_AD_UNIT_ID";
	public static float entryInterstitialDelay      = 1.5f;
	public static float inGameInterstitialDelay     = 1.5f;
	/// <summary>
	/// One-shot callback: each handler that fires it also sets it to null, so a later close does
	/// not run it again.
	/// </summary>
	public static Action onAdClose;
	private static bool videoAdStarted;
	/// <summary>
	/// Starting at -1 means CheckCounter first passes when gameCount reaches 1, since 1 - (-1) = 2.
	/// </summary>
	public static int lastShownAtCount              = -1;
	public static int gameCount;
	/// <summary>
	/// Starts false, so the first connectivity report of an available network also triggers a
	/// re-request.
	/// </summary>
	private static bool previousNetworkState;

    public static void CreateInstance()
    {
        // Later calls are no-ops, so only one AdManager and one InstantVideo exist.
        if (instance != null) return;

        GameObject go = new GameObject();
        go.name = "AdManager";
        go.transform.parent = PersistentAnchor.Get();
        instance = go.AddComponent<AdManager>();
        go.AddComponent<InstantVideo>();
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        MoPubUniversal.Init();

        // AdsEnabled is read only once here. If ads are off at startup, the interstitial events
        // stay unsubscribed even if ads are enabled later. Video events are subscribed regardless.
        if (AdsEnabled)
        {
            MoPubUniversal.InterstitialReceiveFailedEvent += InterstitialReceiveFailed;
            MoPubUniversal.InterstitialReceivedEvent += InterstitialAdReceived;
            MoPubUniversal.InterstitialClosedEvent += InterstitialAdClosed;
        }

        MoPubUniversal.VideoInterstitialReceivedEvent += VideoAdReceived;
        MoPubUniversal.VideoInterstitialReceiveFailedEvent += VideoAdReceiveFailed;
        MoPubUniversal.VideoInterstitialClosedEvent += VideoInterstitialAdClosed;
        MoPubUniversal.VideoAdFinishedEvent += VideoAdFinished;
        MoPubUniversal.ForceAdColonyRequestEvent += ForceAdColonyRequest;

        RequestEntryAd();
        RequestVideoAd();

        // The handler is registered before NetworkChecker.Init is called.
        NetworkChecker.RegisterConnectivityChangeHandler(networkAvailable =>
        {
            if (!previousNetworkState && networkAvailable)
            {
                RequestInterstitialAgain();
            }
            previousNetworkState = networkAvailable;
        });
        NetworkChecker.Init();
    }

	public static bool ShouldWaitForAd()
	{
        return AdsEnabled;
	}

    public static bool AdsEnabled
    {
        get
        {
            int enabled = PlayerPrefs.GetInt(ADS_ENABLED_KEY, 1);
            if (enabled == 1) return true;
            return false;
        }
        set
        {
            PlayerPrefs.SetInt(ADS_ENABLED_KEY, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Passes when at least two games separate the last in-game ad from now. Example: last shown at
    /// 3 fails at gameCount 4 and passes at 5.
    /// </summary>
    public static bool CheckCounter()
    {
        if (gameCount == lastShownAtCount)
        {
            return false;
        }

        if (gameCount - lastShownAtCount >= 2) return true;

        return false;
    }

	private void InterstitialReceiveFailed()
	{
		// Invoke uses the method name as a string, so renaming RequestInterstitialAgain breaks
		// these delayed calls without any compile error.
		Invoke("RequestInterstitialAgain", 30);
	}

	private void RequestInterstitialAgain()
	{
        // Skips the request when ads are off or the unit is already loaded, so overlapping retries
        // do not re-request a ready ad.
        if (AdsEnabled && !MoPubUniversal.IsInterstitialReady(interstitialInGameAdUnitId))
        {
            MoPubUniversal.RequestInterstitial(interstitialInGameAdUnitId);
        }
	}

	private void InterstitialAdReceived()
	{

	}

	private void InterstitialAdClosed()
	{
		// Reloads the in-game unit after 30 s and re-reads video readiness after 2 s, before
		// firing the callback.
		Invoke("RequestInterstitialAgain", 30);
		Invoke("RefreshVideoAd", 2);
		if (onAdClose != null)
		{
			onAdClose();
		}
		onAdClose = null;
	}

    private void VideoAdReceiveFailed()
    {
        // Video retries every 60 s, but only while ads are enabled.
        if (AdsEnabled) Invoke("RequestVideoAd", 60);
    }
	
	private void VideoAdReceived()
	{
		InstantVideo.instance.SetHasAd(true);
	}

	private void VideoInterstitialAdClosed()
	{
		// The next video is requested immediately, unlike the delayed interstitial reload.
		MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
		Invoke("RefreshVideoAd", 2);
		if (onAdClose != null)
		{
			onAdClose();
		}
		onAdClose = null;
	}
	private void RefreshVideoAd()
	{
		if (InstantVideo.instance != null)
		{
			InstantVideo.instance.SetHasAd(MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId));
		}
	}

	private void VideoAdFinished(string status)
	{
		var result = false;
		// Only the exact string "true" counts as finished; any other status, including null,
		// passes false.
		if ("true".Equals(status))
		{
			result = true;
		}
		InstantVideo.HandleShowResult(result);
	}

	/// <summary>
	/// Uses instance, so CreateInstance must have run first. The entry unit is preferred over the
	/// in-game one, and force skips only the counter check.
	/// </summary>
	public static void ShowDelayedAd(bool force = false)
	{
        if (!AdsEnabled)
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
            return;
        }
		if (!CheckCounter() && !force)
		{
			if (onAdClose != null)
			{ 
				onAdClose();
			}
			onAdClose = null;
			return;
		}
        if (MoPubUniversal.IsInterstitialReady(interstitialEntryAdUnitId))
		{
			instance.ShowInterstitialEntryAd();
		}
        else if (MoPubUniversal.IsInterstitialReady(interstitialInGameAdUnitId))
		{
			instance.ShowInterstitialInGameAd();
		}
		else
		{
			if (onAdClose != null)
			{
				onAdClose();
			}
			onAdClose = null;
		}
	}

	/// <summary>
	/// Still requires both the counter and a ready in-game unit. It passes force so that
	/// GameController.instance does not block the ad.
	/// </summary>
	public static void ForceShowAd()
	{
        if (!AdsEnabled)
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
            return;
        }
        if (MoPubUniversal.IsInterstitialReady(interstitialInGameAdUnitId) && CheckCounter())
		{
			instance.ShowInterstitialInGameAd(true);
		}
		else
		{
			if (onAdClose != null)
			{
				onAdClose();
			}
			onAdClose = null;
		}
	}

	private void ShowInterstitialEntryAd()
	{
        if (!AdsEnabled)
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
            return;
        }
		var hasInternet = Device.IsConnected();
		if (!hasInternet)
		{
            if (onAdClose != null)
            {
                onAdClose();
            }
            onAdClose = null;
			return;
		}

		// InstantVideo is hidden and promos are disabled before the GameController check, so they
		// stay off even when no ad is shown.
		if (InstantVideo.instance != null)
		{
			InstantVideo.instance.Hide(true);
		}
		InstantVideo.CanShowPromo(false);
		if (GameController.instance != null)
		{
            if (onAdClose != null)
            {
                onAdClose();
            }
            onAdClose = null;
			return;
		}
        // The entry ad never updates lastShownAtCount, so it does not delay the next in-game ad.
        MoPubUniversal.ShowInterstitial(interstitialEntryAdUnitId);
	}

	private void ShowInterstitialInGameAd(bool force = false)
	{
        if (!AdsEnabled)
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
            return;
        }
		var hasInternet = Device.IsConnected();
		if (!hasInternet)
		{
            if (onAdClose != null)
            {
                onAdClose();
            }
            onAdClose = null;
			return;
		}

		if (InstantVideo.instance != null)
		{
			InstantVideo.instance.Hide(true);
		}
		InstantVideo.CanShowPromo(false);
		if (GameController.instance != null && !force)
        {
            if (onAdClose != null)
            {
                onAdClose();
            }
            onAdClose = null;
			return;
		}
		// The counter is recorded only when an in-game ad is actually shown.
		lastShownAtCount = gameCount;
        MoPubUniversal.ShowInterstitial(interstitialInGameAdUnitId);
	}

	public static bool IsEntryInterstitialReady()
	{
		return MoPubUniversal.IsInterstitialReady(interstitialEntryAdUnitId);
	}

	private void RequestEntryAd()
	{
		MoPubUniversal.RequestInterstitial(interstitialEntryAdUnitId);
        MoPubUniversal.RequestInterstitial(interstitialInGameAdUnitId);
	}

	public void RequestVideoAd()
	{
		LoadVideoAd();
	}
	
	public static bool isVideoReady()
	{
		return MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId);
	}
	
	public static void ShowVideo(Action<bool> awardForVideo)
	{
		var hasInternet = Device.IsConnected();
		if (hasInternet && MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId))
		{
			// The handler is declared as null first so the lambda can refer to itself. It
			// unsubscribes before forwarding, so each call delivers at most one result.
			Action<bool> handler = null;
			handler = (result) => 
			{
				InstantVideo.awardForVideo -= handler;
				if (awardForVideo != null)
				{
					awardForVideo(result);
				}
			};
			InstantVideo.awardForVideo += handler;
			MoPubUniversal.ShowVideoInterstitial(videoAdUnitId);
		}
		else if (awardForVideo != null)
		{
			// With no connection or no loaded video, the caller gets false at once.
			awardForVideo(false);
		}
	}

	private void LoadVideoAd()
	{
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
	}

	private void ForceAdColonyRequest()
	{
		LoadVideoAd();
	}
}
