/// <summary>
/// A global flag, allAchievsUnlocked, that starts false.
/// </summary>
public static class DebugOptions
{
	public static bool allAchievsUnlocked = false;
}
