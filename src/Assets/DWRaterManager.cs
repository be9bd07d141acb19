/*
 * Counts runs by adding one to a stored counter on each call.
 */
using UnityEngine;

public static class DWRaterManager
{
	private const string RUNS_KEY = "rater.runs";

	public static void OnRun()
	{
		PlayerPrefs.SetInt(RUNS_KEY, PlayerPrefs.GetInt(RUNS_KEY, 0) + 1);
	}
}
