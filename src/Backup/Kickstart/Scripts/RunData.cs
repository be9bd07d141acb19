/// <summary>
/// Result of one run: skulls, coins and distance, fixed at construction, plus an auto-post flag
/// that stays writable.
/// </summary>
public sealed class RunData
{
	public readonly int skulls;
	public readonly int coins;
	public readonly int distance;
	public bool hasAutoPost;

	public RunData(int skulls, int coins, int distance, int itemSet, bool recordBeaten, bool hasAutoPost, int swipeDistance, int jumps, int slides, int turns, int time)
	{
		this.skulls = skulls;
		this.coins = coins;
		this.distance = distance;
		this.hasAutoPost = hasAutoPost;
	}
}
