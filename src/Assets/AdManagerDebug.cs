/*
 * Drives a test screen for MoPubUniversal ads. Awake initializes the plugin, attaches the banner,
 * interstitial and video handlers, and picks phone or tablet ids. OnGUI draws two columns of
 * buttons that request, show and check ads. A show delay set with the Delay buttons is shared with
 * Update, which counts it down once Show is pressed and writes it, with the time since the last
 * input, to TextMesh labels through SetTimeLabel. Closed interstitials and videos are requested
 * again, and a failed banner is retried after 30 seconds.
 */
using UnityEngine;

public class AdManagerDebug : MonoBehaviour
{

    /// <summary>
    /// THESE ARE THE AD UNIT IDS
    /// These will not work in your project. You need to create your own on Mopub
    /// and then paste those identifiers here.
    /// </summary>

    private string _bannerPhoneAdUnitId = "YOUR_BANNER_PHONE_AD_UNIT_ID";
    private string _bannerTabletAdUnitId = "YOUR_BANNER_TABLET_AD_UNIT_ID";
    private string _interstitialPhoneAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private string _interstitialTabletAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private string _bannerAdUnitId = string.Empty;
    private string _interstitialAdUnitId = string.Empty;

    /// <summary>
    /// Static and public, and the same on phones and tablets, unlike the banner and interstitial
    /// ids chosen in Awake.
    /// </summary>
    public static string _videoAdUnitId = "YOUR_DEBUG_VIDEO_AD_UNIT_ID";


    /// <summary>
    /// SetDelay changes inGameInterstitialDelay and never lets it go below 0; pressing Show copies
    /// it into interstitialDelay.
    /// </summary>
    public static float inGameInterstitialDelay = 0f;
    public static float entryInterstitialDelay = 1.3f;
    public static float interstitialDelay = 0f;

    private bool isInterstitialAdReady = false;

    private bool isVideoInterstitialAdReady = false;

    public TextMesh videoAdNetwork;
    public TextMesh videoAdReward;
    public TextMesh timeSinceLastTouch;
    public TextMesh adShwodelay;
    public TextMesh timeToShow;
    /// <summary>
    /// Seconds since the last key or touch; Update resets it.
    /// </summary>
    private float timePassed;

    private int minutes = 0;
    private int seconds = 0;
    private string minutesStr;
    private string secondsStr;
    private string allLevelTimeStr;
    /// <summary>
    /// Seconds left before the delayed interstitial. Update lowers it only while showClicked is
    /// true, so the countdown starts when Show is pressed. Request and SetDelay reset it to the
    /// chosen delay and stop it.
    /// </summary>
    private float timeToShowAd = 0f;
    private bool showClicked = false;

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        MoPubUniversal.Init();

        MoPubUniversal.BannerReceiveFailedEvent += this.BannerReceiveFailed;
        MoPubUniversal.InterstitialReceiveFailedEvent += this.InterstitialReceiveFailed;
        MoPubUniversal.InterstitialReceivedEvent += this.InterstitialAdReceived;
        MoPubUniversal.InterstitialClosedEvent += this.InterstitialAdClosed;

        MoPubUniversal.VideoInterstitialReceivedEvent += this.VideoAdReceived;
        MoPubUniversal.VideoInterstitialClosedEvent += this.VideoInterstitialAdClosed;
        MoPubUniversal.VideoAdFinishedEvent += this.VideoAdFinished;


        // The ids are chosen once here, so every later banner and interstitial call uses the same
        // device class.
        if (IsTablet())
        {
            _bannerAdUnitId = _bannerTabletAdUnitId;
            _interstitialAdUnitId = _interstitialTabletAdUnitId;
        }
        else
        {
            _bannerAdUnitId = _bannerPhoneAdUnitId;
            _interstitialAdUnitId = _interstitialPhoneAdUnitId;
        }
        SetVideoAdNetwork();

    }

    /// <summary>
    /// The device counts as a tablet only when the screen is over 6 inches and a tablet-size banner
    /// fits. For example, a 7-inch screen too narrow for that banner still gets the phone ids.
    /// </summary>
    private bool IsTablet()
    {
        return ( MoPubUniversal.GetScreenInchSize() > 6 && MoPubUniversal.CanFitTabletBanner() );
    }

    /// <summary>
    /// Detaches all seven handlers added in Awake, so the static events stop calling into this
    /// object after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        MoPubUniversal.BannerReceiveFailedEvent -= this.BannerReceiveFailed;
        MoPubUniversal.InterstitialReceiveFailedEvent -= this.InterstitialReceiveFailed;
        MoPubUniversal.VideoInterstitialReceivedEvent -= this.VideoAdReceived;
        MoPubUniversal.InterstitialClosedEvent -= this.InterstitialAdClosed;
        MoPubUniversal.VideoInterstitialClosedEvent -= this.VideoInterstitialAdClosed;
        MoPubUniversal.InterstitialReceivedEvent -= this.InterstitialAdReceived;
        MoPubUniversal.VideoAdFinishedEvent -= this.VideoAdFinished;


    }


    void OnGUI()
    {
        float yPos = 5;
        float xPos = 5;
        // Buttons are 310x80 when either screen side is at least 960 pixels, and 150x40 otherwise.
        // Each button sits one height plus 10 pixels below the last, for example 90 pixels apart
        // on large screens.
        float btnW = ( (Screen.width >= 960 || Screen.height >= 960) ? 310 : 150 );
        float btnH = ((Screen.width >= 960 || Screen.height >= 960) ? 80 : 40);
        float space = btnH + 10;

        if (GUI.Button(new Rect(xPos, yPos, btnW, btnH), "Create Standard Banner (bottom right)"))
        {
            MoPubUniversal.CreateStandardBanner(_bannerAdUnitId, MoPubAdPos.BottomRight);
        }

        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Destroy Banner"))
        {
            MoPubUniversal.DestroyBanner();
        }

        GUI.color = Color.green;
        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Request Interstitial"))
        {
            MoPubUniversal.RequestInterstitial(_interstitialAdUnitId);
            // Refreshes the network and reward labels one second after the request.
            Invoke("SetVideoAdNetwork", 1f);
            showClicked = false;
            timeToShowAd = inGameInterstitialDelay;
        }
        // Readiness is polled on every OnGUI call. The result colors the next button green when an
        // ad is ready and red when it is not.
        isInterstitialAdReady = MoPubUniversal.IsInterstitialReady(_interstitialAdUnitId);
        if (isInterstitialAdReady)
        {
            GUI.color = Color.green;
        }
        else
        {
            GUI.color = Color.red;
        }
        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Is Interstitial ready ?"))
        {

        }

        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Show Interstitial"))
        {
            interstitialDelay = inGameInterstitialDelay;
            // The show is scheduled after the current in-game delay in seconds; SetDelay cancels a
            // show that is still pending.
            Invoke("ShowInterstitialAfterDelay", interstitialDelay);
            showClicked = true;
        }

        GUI.color = Color.white;

        // The second column is right-aligned with a 5-pixel margin and starts again at the top.
        xPos = Screen.width - btnW - 5;
        yPos = 5;


        if (GUI.Button(new Rect(xPos, yPos, btnW, btnH), "Get video ad amount"))
        {
            string _amount = MoPubUniversal.GetVideoAdsRewardAmount();
        }

        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Delay +5"))
        {
            SetDelay(5f);
        }
        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Delay -5"))
        {
            SetDelay(-5f);
        }

        GUI.color = Color.green;
        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Request video interstitial"))
        {
            MoPubUniversal.RequestVideoInterstitial(_videoAdUnitId);
        }
        isVideoInterstitialAdReady = MoPubUniversal.IsVideoInterstitialReady(_videoAdUnitId);
        if (isVideoInterstitialAdReady)
        {
            GUI.color = Color.green;
        }
        else
        {
            GUI.color = Color.red;
        }
        if (GUI.Button(new Rect(xPos, yPos += space, btnW, btnH), "Show video interstitial"))
        {
            MoPubUniversal.ShowVideoInterstitial(_videoAdUnitId);
        }

    }

    private void SetVideoAdNetwork()
    {
        // Reschedules itself every 0.01 seconds, so both labels keep tracking the plugin's current
        // values.
        videoAdNetwork.text = MoPubUniversal.GetVideoAdNetowrk();
        videoAdReward.text = MoPubUniversal.GetVideoAdsRewardAmount();
        Invoke("SetVideoAdNetwork", 0.01f);
    }

    void ShowInterstitialAfterDelay()
    {
        MoPubUniversal.ShowInterstitial(_interstitialAdUnitId);
    }

    void InterstitialReceiveFailed()
    {
    }

    void RequestInterstitialAgain()
    {
        MoPubUniversal.RequestInterstitial(_interstitialAdUnitId);
    }

    void BannerReceiveFailed()
    {
        Invoke("RequestBannerAgain", 30);
    }
    void RequestBannerAgain()
    {
        MoPubUniversal.CreateStandardBanner(_bannerAdUnitId, MoPubAdPos.BottomRight);
    }

    void VideoAdReceived()
    {
        // Checks readiness again before telling InstantVideo that it has an ad it can show.
        if (MoPubUniversal.IsVideoInterstitialReady(_videoAdUnitId))
        {
            InstantVideo.instance.SetHasAd(true);
            InstantVideo.instance.SetCanShow(true);
        }
            
    }

    void InterstitialAdReceived()
    {

    }

    void InterstitialAdClosed()
    {
        // Asks for the next interstitial as soon as one closes, so a new one can load.
        MoPubUniversal.RequestInterstitial(_interstitialAdUnitId);
    }

    void VideoInterstitialAdClosed()
    {
        MoPubUniversal.RequestVideoInterstitial(_videoAdUnitId);
    }

    void VideoAdFinished(string status)
    {

    }


    /// <summary>
    /// Formats seconds as mm:ss, padding each part to two digits. For example, 125.7 gives 2
    /// minutes and 5 seconds, "02:05". Minutes are not capped, so 6000 gives "100:00".
    /// </summary>
    private string SetTimeLabel(float time)
    {
        minutes = (int)(time / 60);
        seconds = (int)(time % 60);

        if (minutes < 10)
        {
            minutesStr = "0" + minutes.ToString();
        }
        else
        {
            minutesStr = minutes.ToString();
        }

        if (seconds < 10)
        {
            secondsStr = "0" + seconds.ToString();
        }
        else
        {
            secondsStr = seconds.ToString();
        }

        allLevelTimeStr = minutesStr + ":" + secondsStr;

        return allLevelTimeStr;
    }

    private void SetDelay( float val )
    {
        // The delay is clamped at zero, so 3 - 5 becomes 0 rather than -2. The step then stops the
        // countdown and cancels any scheduled show, so the new delay applies on the next Show
        // press.
        inGameInterstitialDelay += val;
        if (inGameInterstitialDelay < 0)
        {
            inGameInterstitialDelay = 0;
        }
        adShwodelay.text = SetTimeLabel(inGameInterstitialDelay);
        timeToShowAd = inGameInterstitialDelay;
        showClicked = false;
        CancelInvoke("ShowInterstitialAfterDelay");
    }

    void Update()
    {
        timePassed += Time.deltaTime;
        if (Input.anyKey)
        {
            timePassed = 0;

        }
        // The countdown may step just below zero once. The check below then stops updating the
        // label, which keeps its last non-negative value.
        if (showClicked && timeToShowAd >= 0)
        {
            timeToShowAd -= Time.deltaTime;
        }


        timeSinceLastTouch.text = SetTimeLabel(timePassed);
        if (timeToShowAd >= 0)
        {
            timeToShow.text = SetTimeLabel(timeToShowAd);
        }
    }
}
