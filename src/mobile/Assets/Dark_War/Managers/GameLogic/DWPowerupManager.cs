/*
 * Keeps per-run powerup values and the timed powerup upgrades. The upgrades are held in an
 * UpgradeTimers keyed by PowerupType's int value and stored as one string in SecurePrefs. Load
 * reads them back; skipping a wait saves when Finish reports success, and due upgrades are saved
 * when the caller asks.
 */
using System;

public static class DWPowerupManager
{
	private const string PREFS_KEY = "powerupUpgrades";

	private static readonly UpgradeTimers upgrades = new UpgradeTimers();

	public static float fireRateMultiplier { get; private set; } = 1f;
	public static bool shieldActive { get; private set; }

	public static void Reset()
	{
		// Restores only the per-run values and leaves upgrades untouched.
		fireRateMultiplier = 1f;
		shieldActive = false;
	}

	public static void GameStarted()
	{
		CheckPendingPowerupUpgrades(true);
	}

	public static void CheckPendingPowerupUpgrades(bool save)
	{
		// Saves only when at least one upgrade came due and save is true.
		if (upgrades.FinishDue().Count > 0 && save) Save();
	}

	public static bool isUpdatePending(PowerupType type)
	{
		return upgrades.IsPending((int)type);
	}

	public static TimeSpan GetUpdateRemainingTime(PowerupType type)
	{
		return upgrades.Remaining((int)type);
	}

	public static void SkipUpgradeWaitingTime(PowerupType type)
	{
		if (upgrades.Finish((int)type)) Save();
	}

	public static void Load()
	{
		upgrades.Parse(SecurePrefs.GetString(PREFS_KEY, string.Empty));
	}

	private static void Save()
	{
		SecurePrefs.SetString(PREFS_KEY, upgrades.ToString());
	}
}
