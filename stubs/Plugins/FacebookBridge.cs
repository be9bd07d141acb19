// Stands in for the Facebook sharing service: records what is shared.
using System;
using System.Collections.Generic;

public static class FacebookBridge {
	public static readonly List<string> shared = new List<string>();

	public static void Share(bool won, int zombies) {
		shared.Add(string.Join(" ", "run", won, zombies));
	}

	public static void ShareAchievement(Enum type, int tier) {
		shared.Add(string.Join(" ", "achievement", type, tier));
	}
}
