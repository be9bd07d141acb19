/// <summary>
/// Immutable settings for one wave: a minimum and maximum delay, a zombie count, and the set and
/// tier to draw them from.
/// </summary>
public sealed class WaveParams
{
	public readonly float minDelay;
	public readonly float maxDelay;
	public readonly int zombieCount;
	public readonly int zombieSetID;
	public readonly int zombieTier;

	public WaveParams(float minDelay, float maxDelay, int zombieCount, int zombieSetID, int zombieTier)
	{
		this.minDelay = minDelay;
		this.maxDelay = maxDelay;
		this.zombieCount = zombieCount;
		this.zombieSetID = zombieSetID;
		this.zombieTier = zombieTier;
	}
}
