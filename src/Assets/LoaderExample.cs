/*
 * Loads the menu scene in the background. When online with ads enabled, it then waits up to five
 * seconds for the entry interstitial, and either shows it or asks for a show order. Afterwards it
 * refreshes InstantVideo, re-enables promos, destroys itself and activates the in-game canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoaderExample : MonoBehaviour {

    public Text waitLabel;

    private float adLoadTimeout = 5;

	// Use this for initialization
	void Awake () 
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad(gameObject);
	}

    void Start()
    {

        Application.backgroundLoadingPriority = ThreadPriority.Low;
        StartCoroutine("Load");
    }
	
    IEnumerator Load()
    {
        AsyncOperation asyncOp = Application.LoadLevelAsync("MenuSceneExample");
        // This object survives the load through DontDestroyOnLoad, so its coroutine keeps running
        // after the menu scene is in.
        while (!asyncOp.isDone)
            yield return null;
		
		yield return StartCoroutine("WaitForInterstitialCache");
    }

	IEnumerator WaitForInterstitialCache()
	{
        float timeout = adLoadTimeout;

        if (AdManagerExample.ShouldWaitForAd())
        {
            while (!AdManagerExample.IsEntryInterstitialReady() && timeout > 0)
            {
                // Shows whole seconds left, for example 4.6 displays as 5.
                waitLabel.text = Mathf.RoundToInt(timeout).ToString();
                timeout -= Time.deltaTime;
                yield return null;
            }

            if (AdManagerExample.IsEntryInterstitialReady())
            {
                AdManagerExample.ShowDelayedAd();
            }
            else
            {
                AdManagerExample.RequestInGameShowOrder();
            }
        }

        if(InstantVideo.instance != null)
        {
            InstantVideo.instance.Refresh();
        }
        
        Autodestroy();
        
	}

    void Autodestroy()
    {
        InstantVideo.CanShowPromo(true);
        Destroy(gameObject);
        InGameAdControll.instance.inGameCanvas.SetActive(true);
    }


}
