using UnityEngine;

public static partial class Scenes
{
	// The ad plugin's own examples: a loader waiting for the entry interstitial, going on to a menu scene.
	static void LoaderExample()
	{
		UICamera();
		GameObject go = Root("LoaderExample");
		go.layer = UI_LAYER;
		go.AddComponent<LoaderExample>().waitLabel = UIText(go, "WaitLabel", 0, 0);
		ActivateRoots();
	}

	static void MenuSceneExample()
	{
		UICamera();
		GameObject ads = Root("AdManagerExample");
		ads.AddComponent<InstantVideo>();
		ads.AddComponent<AdManagerExample>();
		GameObject go = UIRoot("InGameAdControll");
		var c = go.AddComponent<InGameAdControll>();
		c.inGameCanvas = Obj(go, "InGameCanvas", 0, 0, 0, false);
		c.inGameCanvas.AddComponent<Canvas>();
		c.inGameCount = UIText(c.inGameCanvas, "InGameCount", 0, 100);
		c.adLoaded = UIText(c.inGameCanvas, "AdLoaded", 0, 0);
		ActivateRoots();
	}

	// The plugin's debug scene: OnGUI buttons to request and show ads, and the figures it keeps.
	static void AdManagerDebugScene()
	{
		UICamera();
		GameObject go = UIRoot("AdManagerDebug");
		go.AddComponent<InstantVideo>();
		var d = go.AddComponent<AdManagerDebug>();
		d.videoAdNetwork = Text(go, "VideoAdNetwork", 0, 200);
		d.videoAdReward = Text(go, "VideoAdReward", 0, 150);
		d.timeSinceLastTouch = Text(go, "TimeSinceLastTouch", 0, 100);
		d.adShwodelay = Text(go, "AdShowDelay", 0, 50);
		d.timeToShow = Text(go, "TimeToShow", 0, 0);
		ActivateRoots();
	}
}
