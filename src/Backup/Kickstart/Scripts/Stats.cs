/*
 * Lifetime totals kept in static properties: coins, skulls, kills, coins and skulls spent, and the
 * record distance. After every change they are written as one six-field semicolon record through
 * SecurePrefs.
 */
using System;

public static class Stats
{
	private const string PREFS_KEY = "stats";

	public static long OverallCoins { get; private set; }
	public static long OverallSkulls { get; private set; }
	public static long OverallZombiesKilled { get; private set; }
	public static long CoinsSpent { get; private set; }
	public static long SkullsSpent { get; private set; }
	public static int RecordDistance { get; private set; }

	public static void AddRunResults(RunData run, int time, int swipeDistance, int jumps, int slides, int turns, int zombiesKilled)
	{
		OverallCoins += run.coins;
		OverallSkulls += run.skulls;
		OverallZombiesKilled += zombiesKilled;
		// Only runs with no chapter selected can set the record distance.
		if (DWChapters.selectedChapter == null) RecordDistance = Math.Max(RecordDistance, run.distance);
		Save();
	}

	public static void AddSpent(int coins, int skulls)
	{
		CoinsSpent += coins;
		SkullsSpent += skulls;
		Save();
	}

	public static void Load()
	{
		// A missing record loads as all zeros. Fields must come in the order Save writes them.
		string[] v = SecurePrefs.GetString(PREFS_KEY, "0;0;0;0;0;0").Split(';');
		OverallCoins = long.Parse(v[0]);
		OverallSkulls = long.Parse(v[1]);
		OverallZombiesKilled = long.Parse(v[2]);
		CoinsSpent = long.Parse(v[3]);
		SkullsSpent = long.Parse(v[4]);
		RecordDistance = int.Parse(v[5]);
	}

	private static void Save()
	{
		SecurePrefs.SetString(PREFS_KEY, string.Join(";", OverallCoins, OverallSkulls, OverallZombiesKilled, CoinsSpent, SkullsSpent, RecordDistance));
	}
}
