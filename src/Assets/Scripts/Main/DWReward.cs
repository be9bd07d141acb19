/// <summary>
/// Serializable reward made of a type and an amount; for clothing rewards, clothingSetID reads the
/// amount as the set id.
/// </summary>
[System.Serializable]
public class DWReward
{
	public RewardType rewardType;
	public int amount;

	public DWReward(RewardType rewardType, int amount)
	{
		this.rewardType = rewardType;
		this.amount = amount;
	}

	public int clothingSetID
	{
		get { return amount; }
	}

	public override string ToString()
	{
		return rewardType + " x" + amount;
	}
}
