/*
 * Keeps one persistent MoPubUniversal ad controller, reachable through a static instance, that
 * decides when entry, in-game and video ads load and show. Awake requests the entry interstitial
 * and the video at once. The in-game interstitial is requested after a show order arrives or an
 * interstitial fails, and again after each close. Static flags make the entry step and the
 * show-order request happen once. Ads are shown through delayed Invoke calls on the instance, and
 * video results and readiness are passed to InstantVideo.
 */
using UnityEngine;


public class AdManagerExample : MonoBehaviour
{
    public static AdManagerExample instance;

    private static bool videoAdStarted = false;
    public static int gameCount = 0;
    /// <summary>
    /// entryProccessed marks the entry step as handled, so the follow-up request it triggers
    /// happens once. showOrderReceived blocks further show-order requests.
    /// </summary>
    private static bool entryProccessed = false;
    private static bool showOrderReceived = false;

    /// <summary>
    /// THESE ARE THE AD UNIT IDS
    /// These will not work in your project. You need to create your own on Mopub
    /// and then paste those identifiers here.
    /// </summary>
    private string bannerPhoneAdUnitId = "YOUR_BANNER_PHONE_AD_UNIT_ID";
    private string bannerTabletAdUnitId = "YOUR_BANNER_TABLET_AD_UNIT_ID";
    public static string interstitialEntryAdUnitId = "YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID";
    public static string interstitialInGameAdUnitId = "YOUR_INGAME_INTERSTITIAL_AD_UNIT_ID";
    public static string videoAdUnitId = "YOUR_VIDEO_AD_UNIT_ID";
    public static string bannerAdUnitId = string.Empty;
    public static string ingameShowOrderId = "YOUR_INGAME_SHOW_ORDER_ID";
    public static float entryInterstitialDelay = 1.5f;
    public static float inGameInterstitialDelay = 1.5f;

    void Awake()
    {
        // Survives scene loads, so the static helpers can keep invoking on instance.
        DontDestroyOnLoad(gameObject);
        instance = this;
        MoPubUniversal.Init();

        //subscribe to events
        if (AdsEnabled)
        {
            // Banner and interstitial handlers are attached only when ads are enabled at startup;
            // the video handlers below are always attached.
            MoPubUniversal.BannerReceiveFailedEvent += this.BannerReceiveFailed;
            MoPubUniversal.InterstitialReceiveFailedEvent += this.InterstitialReceiveFailed;
            MoPubUniversal.InterstitialReceivedEvent += this.InterstitialAdReceived;
            MoPubUniversal.InterstitialClosedEvent += this.InterstitialAdClosed;
        }

        MoPubUniversal.VideoInterstitialReceivedEvent += this.VideoAdReceived;
        MoPubUniversal.VideoInterstitialReceiveFailedEvent += this.VideoAdReceiveFailed;
        MoPubUniversal.VideoInterstitialClosedEvent += this.VideoInterstitialAdClosed;
        MoPubUniversal.VideoAdFinishedEvent += this.VideoAdFinished;

        MoPubUniversal.ForceAdColonyRequestEvent += ForceAdColonyRequest;
        MoPubUniversal.ShowOrderReceivedEvent += this.ShowOrderReceived;

        if (MoPubUniversal.IsTablet())
        {
            bannerAdUnitId = bannerTabletAdUnitId;
        }
        else
        {
            bannerAdUnitId = bannerPhoneAdUnitId;
        }


        //start loading ads that are not dependant on showorders
        RequestEntryAd();
        // Only the entry interstitial and the video are requested here; the in-game interstitial
        // waits.
        RequestVideoAd();
        
    }

    private void ShowOrderReceived(string param)
    {
        showOrderReceived = true;
        // Only the first call requests the in-game interstitial, and only if the entry step is
        // still open; later show orders just keep the flag set.
        if (!entryProccessed)
        {
            entryProccessed = true;
            RequestInterstitialAgain();
        }
        
    }

    public static bool ShouldWaitForAd()
    {
        return Device.IsConnected() && AdsEnabled;
    }

    public static bool AdsEnabled
    {
        get
        {
            // A stored value of 1 disables ads. Any other value, including 0 when the key is
            // missing, leaves them enabled.
            int AdsDisabled = PlayerPrefs.GetInt("MoPubAdsEnabled");

            if (AdsDisabled == 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    public static void CameBackFromGame()
    {
        // Every third call tries to show an ad and restarts the count: calls 1 and 2 only count,
        // and call 3 checks and resets to 0. The in-game unit must be ready, but ShowDelayedAd
        // still prefers the entry ad if that one is ready too.
        gameCount += 1;

        if (gameCount == 3)
        {
            
            if (MoPubUniversal.IsInterstitialReady(interstitialInGameAdUnitId))
            {
                ShowDelayedAd();
            }

            gameCount = 0;
        }
    }

    void BannerReceiveFailed()
    {
        Invoke("RequestBannerAgain", 30);
    }

    void RequestBannerAgain()
    {
        MoPubUniversal.CreateStandardBanner(bannerAdUnitId, MoPubAdPos.BottomRight);
    }


    void InterstitialReceiveFailed()
    {
        // Retries 30 seconds after any interstitial failure. The first failure before the entry
        // step also marks the entry step as handled and asks for a show order.
        Invoke("RequestInterstitialAgain", 30);

        if (!entryProccessed)
        {
            entryProccessed = true;
            RequestInGameShowOrder();
        }
    }

    void RequestInterstitialAgain()
    {
        // Skips the request while an in-game ad is already loaded.
        if (!MoPubUniversal.IsInterstitialReady(interstitialInGameAdUnitId))
        {
            MoPubUniversal.RequestInterstitial(interstitialInGameAdUnitId);
        }
    }

    void InterstitialAdReceived()
    {

    }

    void InterstitialAdClosed()
    {

        //reload interstitial is queue is empty
        RequestInterstitialAgain();

        // Two seconds after the close, InstantVideo gets the current video readiness and promos
        // are allowed again, undoing the block set before showing.
        Invoke("RefreshVideoAd", 2f);
    }


    void VideoAdReceiveFailed()
    {
        Invoke("RequestVideoAd", 10f);
    }

    void VideoAdReceived()
    {
        if(InstantVideo.instance != null)
        {
            InstantVideo.instance.SetHasAd(true);
            InstantVideo.instance.SetCanShow(true);
        }
    }

    void VideoInterstitialAdClosed()
    {
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
        Invoke("RefreshVideoAd", 2f);
    }

    void RefreshVideoAd()
    {

        if(InstantVideo.instance != null)
        {
            InstantVideo.instance.SetHasAd(MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId));
        }
        
        InstantVideo.CanShowPromo(true);
    }

    void VideoAdFinished(string status)
    {
        bool result = false;
        // Only the exact string "true" counts as a finished view; any other status is passed on as
        // false.
        if (status.Equals("true"))
        {
            result = true;
        }

        InstantVideo.HandleShowResult(result);
    }

    public static void ShowDelayedAd()
    {
        // The entry ad takes priority over the in-game ad, and nothing is scheduled when neither
        // is ready. This relies on instance having been set in Awake.
        if(MoPubUniversal.IsInterstitialReady(interstitialEntryAdUnitId))
        {
            instance.Invoke("ShowInterstitialEntryAd", entryInterstitialDelay);
        }
        else if(MoPubUniversal.IsInterstitialReady(interstitialInGameAdUnitId))
        {
            instance.Invoke("ShowInterstitialInGameAd", inGameInterstitialDelay);
        }
    }

    void ShowInterstitialEntryAd()
    {
        if(InstantVideo.instance != null)
        {
            InstantVideo.instance.Hide(true);
        }
        InstantVideo.CanShowPromo(false);

        MoPubUniversal.ShowInterstitial(interstitialEntryAdUnitId);
        // Marks the entry step as done, so a later failure or show order does not repeat it.
        entryProccessed = true;

        RequestInGameShowOrder();
    }

    void ShowInterstitialInGameAd()
    {
        if(InstantVideo.instance != null)
        {
            InstantVideo.instance.Hide(true);
        }
        InstantVideo.CanShowPromo(false);

        MoPubUniversal.ShowInterstitial(interstitialInGameAdUnitId);
    }

    public static bool IsEntryInterstitialReady()
    {
        return MoPubUniversal.IsInterstitialReady(interstitialEntryAdUnitId);
    }

    public static void RequestInGameShowOrder()
    {
        // Does nothing once a show order has arrived.
        if (!showOrderReceived)
        {
            MoPubUniversal.RequestIngameShowOrder(ingameShowOrderId);
        }
    }

    void RequestEntryAd()
    {
        MoPubUniversal.RequestInterstitial(interstitialEntryAdUnitId);
    }

    public void RequestVideoAd()
    {
        LoadVideoAd();
    }

    void LoadVideoAd()
    {

        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
    }

    void ForceAdColonyRequest()
    {
        LoadVideoAd();
    }


}
