/// <summary>
/// Kinds of mission goal, counted by time, kills or coins.
/// </summary>
public enum MissionType
{
	TimeMin,
	TimeBelow,
	Kills,
	KillsTotalChapter,
	CoinsTotalChapter,
	Coins
}
