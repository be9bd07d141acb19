/*
 * Tracks one tiered achievement: which tiers are completed, shared and claimed, and which tier is
 * current. Constructing it or calling Reset sizes the three flag arrays to match tiers, and
 * SetCompletion then recomputes the current tier. TryToAdvance compares a progress value with the
 * current tier's threshold, announces the unlock through the static UnlockedEvent and moves on one
 * tier. ClaimReward and Share set their flag, then save achievements, player info and PlayerPrefs.
 */
using UnityEngine;
using EventExtensions;

[System.Serializable]
public class Achievement{
	public int[] tiers;
	public int tier;
	public Achievements.Type achievType;
	public bool[] completedTiers;
	public bool[] sharedTiers;
	public bool[] claimedTiers;
	public DWReward[] reward;
	public int[] totalTierVal;

	public string name, description;

	public Achievement(string name, string description, int[] tiers, Achievements.Type achievType, DWReward[] reward){
		this.name = name;
		this.description = description;

		this.tiers = tiers;
		this.achievType = achievType;
		this.reward = reward;

		Reset();
	}

	public static event EventDelegate<Achievements.Type, int, string> UnlockedEvent;
	
	void CalcVals(){
		totalTierVal = new int[tiers.Length];
		int amount = 0;
		for(int i=0; i<totalTierVal.Length; i++){
			totalTierVal[i] = amount + tiers[i];
		}
	}
	
	/// <summary>
	/// The current tier is the index of the first incomplete tier, or tiers.Length when every tier
	/// is complete; for completed {true,false,true} it is 1.
	/// </summary>
	public void CalcTier(){
		CalcVals();
		tier = tiers.Length;
		for(int i=0; i<tiers.Length; i++){
			if(!completedTiers[i]){
				tier = i;
				break;
			}
		}
	}

	

	/// <summary>
	/// Tier numbers here are 1-based for display, which is why TryToAdvance passes tier+1.
	/// </summary>
	public virtual string GetName(int tier = 1){
		return name + " " + Helper.IntToRoman(tier);
	}



	public virtual string GetCurrentTierName(){
		return name + " " + Helper.IntToRoman(tier);
	}

	public string GetDescription(int tier){
		return string.Format(description, tiers[tier]);
	}

	public int CalcVal(int tier){
		if(tier < 0) return 0;
		if(totalTierVal == null) CalcTier();

		// A tier index past the end is clamped to the last tier's value.
		return totalTierVal[tier>= totalTierVal.Length? totalTierVal.Length-1 : tier ];
	}

	/// <summary>
	/// Advances at most one tier per call, and the event carries the 0-based index together with a
	/// 1-based display name.
	/// </summary>
	public bool TryToAdvance(int val){
		if(tier >= tiers.Length) return false;
		if (val >= CalcVal(tier))
		{
			Achievement.UnlockedEvent.Fire(achievType, tier, GetName(tier+1));
			completedTiers[tier] = true;
			tier++;
			return true;
		}
		return false;
	}

	public void SetCompletion(bool[] completion){
		completedTiers = completion;
		CalcTier();
	}

	/// <summary>
	/// Clears all flags, so the current tier becomes 0 for any non-empty tiers array.
	/// </summary>
	public void Reset(){
		claimedTiers = new bool[tiers.Length];
		sharedTiers = new bool[tiers.Length];
		SetCompletion(new bool[tiers.Length]);
	}

	public bool IsUnlocked(int tier){
		return completedTiers[tier];
	}

	public bool IsFinished(){
		return IsUnlocked(tiers.Length-1);
	}

	public bool IsShared(int tier){
		return sharedTiers[tier];
	}

	public bool IsClaimed(int tier){
		return claimedTiers[tier];
	}

	public void ClaimReward(int tier){
		PlayerInfo.Award(reward[tier]);
		claimedTiers[tier] = true;
		
		Achievements.Save();
		PlayerInfo.Save();

		PlayerPrefs.Save();
	}

	public void Share(int tier){
		FacebookBridge.ShareAchievement(achievType, tier);
		sharedTiers[tier] = true;

		Achievements.Save();
		PlayerInfo.Save();
		
		PlayerPrefs.Save();
	}

	public override string ToString ()
	{
		return string.Format ("[Achievement:\n\ttiers={0}\n\ttier={1}\n\tcompletedTiers={2}\n\tsharedTiers={3}\n\tclaimedTiers={4}\n\tname={5}\n\tdescription={6}\n\tachievType={7}\n\treward={8}\n]", tiers.ToPrintableString(), tier, completedTiers.ToPrintableString(), sharedTiers.ToPrintableString(), claimedTiers.ToPrintableString(), name, description, achievType, reward.ToPrintableString());
	}
}
