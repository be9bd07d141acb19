// Stands in for the leaderboards service (Game Center / Google Play): records the posted results.
using System.Collections.Generic;

public static class LeaderboardsBridge {
	public static readonly List<int> posted = new List<int>();

	public static void PostResults(int zombiesKilled) {
		posted.Add(zombiesKilled);
	}
}
