/*
 * An achievement whose GetName ignores the tier and returns the base name field.
 */
using UnityEngine;

public class SingleTierAchievement : Achievement 
{
	public SingleTierAchievement(string name, string description, int[] tiers, Achievements.Type type, DWReward[] reward) : base(name, description, tiers, type, reward)
	{
	}

	public override string GetName (int tier = 0)
	{
		return name;
	}
}
