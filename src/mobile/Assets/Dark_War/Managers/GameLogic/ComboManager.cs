/*
 * Chains kills that come within two seconds of each other and turns the chain into a point
 * multiplier.
 */
using UnityEngine;

public static class ComboManager {
	private const float COMBO_TIME = 2f;
	private const int KILLS_PER_STEP = 5;
	private const int MAX_MULTIPLIER = 5;

	private static int chain;
	private static float lastKillTime;

	public static float currentPointMultiplier {
		// The multiplier is 1 plus one per 5 chained kills, capped at 5: a chain of 12 gives 3.
		get { return Mathf.Min(1 + chain / KILLS_PER_STEP, MAX_MULTIPLIER); }
	}

	public static void AddZombie() {
		chain = chain > 0 && Time.time - lastKillTime <= COMBO_TIME ? chain + 1 : 1;
		lastKillTime = Time.time;
	}

	public static void Reset() {
		chain = 0;
	}
}
