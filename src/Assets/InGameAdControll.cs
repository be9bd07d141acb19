/*
 * Test controls for the in-game ad count. One button calls AdManagerExample.CameBackFromGame and
 * refreshes the count label, and Update writes each frame whether the in-game interstitial is
 * ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameAdControll : MonoBehaviour 
{
	public Text inGameCount;
	public Text adLoaded;
	public GameObject inGameCanvas;
	public static InGameAdControll instance;



	void Awake()
	{
		instance = this;
		UpdateValue();
	}

	void UpdateValue()
	{
		inGameCount.text = AdManagerExample.gameCount.ToString();
	}

	void OnGUI () 
	{
		if ( GUI.Button( new Rect( Screen.width/2 - 100, 0, 200, 100), "+1 InGameCount") ) 
		{
			AdManagerExample.CameBackFromGame();
			UpdateValue();
		}

		if ( GUI.Button( new Rect( Screen.width/2 - 100, 100, 200, 100), "Is Video NI Ready ?") ) 
		{

		}


	}

	void Update()
	{
		adLoaded.text = MoPubUniversal.IsInterstitialReady(AdManagerExample.interstitialInGameAdUnitId).ToString();
	}


}
