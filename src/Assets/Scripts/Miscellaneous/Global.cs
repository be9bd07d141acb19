/*
 * Runs one-time startup: loads each saved subsystem, creates the ad manager and routes completed
 * purchases to DWPurchaseManager.
 */
using MIVEFEN.Other.Info;
using UnityEngine;

public static class Global
{
	private static bool initialized;

	public static void Init()
	{
		// Repeated calls return early, so the purchase handler is added only once.
		if (initialized) return;
		initialized = true;

		HardwareBackHandler.Init();
		TutorialManager.Init();
		DWEquipmentManager.Load();
		Stats.Load();
		PlayerInfo.Load();
		DWSettings.Load();
		DWEnergyManager.Load();
		DWPowerupManager.Load();
		DWBruceClothing.Load();
		Achievements.Load();
		Achievements.RefreshTiers();
		DWChapters.Load();
		DWChapter.LoadWon();
		AdManager.CreateInstance();
		Unibiller.onPurchaseCompleteEvent += item => DWPurchaseManager.HandleOnPurchaseCompleteEvent(item.Id);
	}

	public static void SafeClearPrefs()
	{
		// Clears all prefs while keeping the privacy policy state, cached before and written back
		// after.
		PrivacyPolicy.CachePrefsState();
		PlayerPrefs.DeleteAll();
		PrivacyPolicy.ResavePrefsState();
		PlayerPrefs.Save();
	}
}
