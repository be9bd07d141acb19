/*
 * Tracks tiered player achievements in a static registry keyed by each Type's int value, and
 * persists which tiers are completed and which are claimed. Init must fill the registry before any
 * lookup; Load calls Init before reading saved flags, so Load can be the first call. Gameplay
 * reports amounts through TryUnlocking, while RefreshTiers re-checks the cumulative kinds against
 * Stats; both repeat Achievement.TryToAdvance until it returns false. Save writes two
 * semicolon-separated flag strings through SecurePrefs in a fixed order, and Load reads them back
 * by position. Progress queries call CalcTier before comparing tiers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Linq;

	public static class Achievements
	{
		/// <summary>
		/// Completed-tier flags are stored under this key and claimed-tier flags under this key
		/// plus ".cl". Changing it leaves earlier saves unread, so Load falls back to its all-zero
		/// defaults.
		/// </summary>
		private const string prefsKey = "Achievs";

		/// <summary>
		/// Values are only used as registry keys through int casts. Saved data is ordered by
		/// position in Save and Load, not by these numbers, so renumbering keeps saves readable as
		/// long as the values stay distinct.
		/// </summary>
		public enum Type
		{
			Coins       = 0,
			Skulls		= 1,
			Distance	= 2,
			Kills		= 3,
			CoinsTotal	= 100,
			SkullsTotal = 101,
			KillsTotal	= 102,
			CoinsSpent  = 150,
			SkullsSpent = 151,
			/// <summary>
			/// These three are never registered by Init, so any registry lookup for them throws
			/// KeyNotFoundException.
			/// </summary>
			ConsecutiveDays	= 200,
			Losses			= 201,
			Wins			= 202,
		}

		/// <summary>
		/// Empty until Init runs; every accessor indexes it directly, so a call before Init, or
		/// with an unregistered type, throws KeyNotFoundException.
		/// </summary>
		private static Dictionary<int, Achievement> achievs = new Dictionary<int, Achievement>();

		/// <summary>
		/// Each entry pairs an ascending threshold array with a reward array of the same length,
		/// seven each here. The {0} in the description is a format slot.
		/// </summary>
		private static Achievement coinsSingleRunAchiev				= new Achievement("Collect coins",    "Collect\n{0}\ncoins\nin one run", new int[]{100, 500, 1500, 3000, 6000, 12000, 24000}, Type.Coins,
												new[] {
													new DWReward(RewardType.Skulls, 5),
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls,10),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100)});
		
		/// <summary>
		/// Cumulative variant: RefreshTiers and GetProgressAmount read Stats.OverallCoins for it
		/// instead of a per-run amount. It has six tiers, and its default saved segment holds six
		/// zeros.
		/// </summary>
		private static Achievement coinsTotalAchiev					= new Achievement("Collect Coins",    "Collect\n{0}\ncoins total", new int[]{5000, 20000, 100000, 500000, 1000000, 5000000}, Type.CoinsTotal,
												new[] {
													new DWReward(RewardType.Skulls, 5),
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls,10),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,50)});

		/// <summary>
		/// Driven by Stats.CoinsSpent in RefreshTiers; each threshold is roughly three times the
		/// one before.
		/// </summary>
		private static Achievement coinsSpentAchiev					= new Achievement("Spend Coins",	  "Spend\n{0}\ncoins\nin shop", new int[]{1000, 3000, 9000, 27000, 80000, 250000, 700000}, Type.CoinsSpent,
												new[] {
													new DWReward(RewardType.Skulls, 5),
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls,10),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100)});

		/// <summary>
		/// Per-run skull count; RefreshTiers skips this type, so it only advances through
		/// TryUnlocking.
		/// </summary>
		private static Achievement skullsSingleRunAchiev			= new Achievement("Collect Skulls",   "Collect\n{0}\nskulls\nin single run", new int[]{50, 100, 150, 200, 250, 300, 500}, Type.Skulls,
												new[] {
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls, 15),
													new DWReward(RewardType.Skulls,30),
													new DWReward(RewardType.Skulls,40),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,80),
													new DWReward(RewardType.Skulls,100)});
		
		/// <summary>
		/// Cumulative counterpart, checked against Stats.OverallSkulls.
		/// </summary>
		private static Achievement skullsTotalAchiev				= new Achievement("Collect Skulls",   "Collect\n{0}\nskulls\ntotal", new int[]{100, 500, 1000, 5000, 10000, 20000}, Type.SkullsTotal,
												new[] {
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls, 15),
													new DWReward(RewardType.Skulls,30),
													new DWReward(RewardType.Skulls,40),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100)});


		private static Achievement skullsSpentAchiev				= new Achievement("Spend Skulls",     "Spend\n{0}\nskulls", new int[]{100, 500, 1000, 5000, 10000, 20000}, Type.SkullsSpent,
												new[] {
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls, 15),
													new DWReward(RewardType.Skulls,30),
													new DWReward(RewardType.Skulls,40),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100)});
		
		/// <summary>
		/// Eight thresholds, the most of any entry, with eight matching rewards.
		/// </summary>
		private static Achievement distanceSingleRunAchiev			= new Achievement("Distance", "Run\n{0}m\nin one run", new int[]{100, 1000, 2500, 5000, 10000, 20000, 50000, 100000}, Type.Distance,
												new[] {
													new DWReward(RewardType.Skulls, 5),
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls,15),
													new DWReward(RewardType.Skulls,30),
													new DWReward(RewardType.Skulls,40),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100),
													new DWReward(RewardType.Skulls,150)});

		/// <summary>
		/// Per-run kill count; like the other single-run kinds, it is left alone by RefreshTiers.
		/// </summary>
		private static Achievement zombiesKilledAchiev				= new Achievement("Kill Zombie", "Kill\n{0}\nzombies\nin single run", new int[]{500, 1000, 1500, 2000, 2500, 3000, 5000}, Type.Kills,
												new[] {
													new DWReward(RewardType.Skulls, 5),
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls,10),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,20),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100)});

		/// <summary>
		/// Cumulative counterpart, checked against Stats.OverallZombiesKilled.
		/// </summary>
		private static Achievement zombiesKilledTotalAchiev			= new Achievement("Kill Zombie", "Kill\n{0}\nzombies\ntotal", new int[]{3500, 10000, 15000, 25000, 50000, 100000, 200000}, Type.KillsTotal,
												new[] {
													new DWReward(RewardType.Skulls, 10),
													new DWReward(RewardType.Skulls, 15),
													new DWReward(RewardType.Skulls,30),
													new DWReward(RewardType.Skulls,40),
													new DWReward(RewardType.Skulls,50),
													new DWReward(RewardType.Skulls,100),
													new DWReward(RewardType.Skulls,150)});

		public static string GetName(Type type, int tier)
		{
			return achievs[(int)type].GetName(tier);
		}
		
		public static string GetDescription(Type type, int tier)
		{
			return achievs[(int)type].GetDescription(tier);
		}
		
		/// <summary>
		/// The debug flag short-circuits the lookup, so while it is set every type and tier reports
		/// true, even unregistered ones.
		/// </summary>
		public static bool IsUnlocked(Type type, int tier)
		{
			return DebugOptions.allAchievsUnlocked || achievs[(int)type].IsUnlocked(tier);
		}
		
		/// <summary>
		/// Amounts above int.MaxValue are clamped, e.g. 3,000,000,000 becomes 2,147,483,647. The
		/// loop reruns TryToAdvance with the same amount for as long as it returns true, so one
		/// call can move through several tiers.
		/// </summary>
		public static void TryUnlocking(Type type, long amount = 1, bool shouldSaveAfter = true)
		{
			int intAmount = amount > int.MaxValue ? int.MaxValue : (int)amount;
			while (achievs[(int)type].TryToAdvance(intAmount))
			{
			}
			
			// Passing false lets a caller report several types and then call Save once.
			if (shouldSaveAfter)
			{
				Save();
			}
		}
		
		public static Achievement GetByType(Achievements.Type achievType)
		{
			return achievs[(int)achievType];
		}

		/// <summary>
		/// Assigning by key makes repeated calls harmless. Entries are replaced rather than added,
		/// and they still point to the same static instances, so any flags already set on them are
		/// kept.
		/// </summary>
		public static void Init()
		{
			achievs[(int)Type.Coins] 		= coinsSingleRunAchiev;
			achievs[(int)Type.CoinsTotal] 	= coinsTotalAchiev;
			achievs[(int)Type.CoinsSpent] 	= coinsSpentAchiev;
			achievs[(int)Type.Skulls] 		= skullsSingleRunAchiev;
			achievs[(int)Type.SkullsTotal] 	= skullsTotalAchiev;
			achievs[(int)Type.SkullsSpent] 	= skullsSpentAchiev;
			achievs[(int)Type.Distance]		= distanceSingleRunAchiev;
			achievs[(int)Type.Kills]		= zombiesKilledAchiev;
			achievs[(int)Type.KillsTotal]	= zombiesKilledTotalAchiev;
		}
		
		/// <summary>
		/// Segment order is Coins, CoinsTotal, CoinsSpent, Skulls, SkullsTotal, SkullsSpent,
		/// Distance, Kills, KillsTotal. Each segment is followed by ';', including the last. Load
		/// reads the segments by index in this same order, so the two lists must change together.
		/// </summary>
		public static void Save()
		{
			var sb = new StringBuilder();

            sb.AppendCollection(achievs[(int)Type.Coins].completedTiers)			.Append(';');
            sb.AppendCollection(achievs[(int)Type.CoinsTotal].completedTiers)	.Append(';');
            sb.AppendCollection(achievs[(int)Type.CoinsSpent].completedTiers)	.Append(';');
            sb.AppendCollection(achievs[(int)Type.Skulls].completedTiers)		.Append(';');
            sb.AppendCollection(achievs[(int)Type.SkullsTotal].completedTiers)	.Append(';');
            sb.AppendCollection(achievs[(int)Type.SkullsSpent].completedTiers)	.Append(';');
            sb.AppendCollection(achievs[(int)Type.Distance].completedTiers)		.Append(';');
            sb.AppendCollection(achievs[(int)Type.Kills].completedTiers)			.Append(';');
            sb.AppendCollection(achievs[(int)Type.KillsTotal].completedTiers)	.Append(';');
			
			SecurePrefs.SetString(prefsKey, sb.ToString());

			// The builder is reused for the claimed flags, which are saved under a separate key.
			sb.Clear();

			sb.AppendCollection(achievs[(int)Type.Coins].claimedTiers)		.Append(';');
			sb.AppendCollection(achievs[(int)Type.CoinsTotal].claimedTiers)	.Append(';');
			sb.AppendCollection(achievs[(int)Type.CoinsSpent].claimedTiers)	.Append(';');
			sb.AppendCollection(achievs[(int)Type.Skulls].claimedTiers)		.Append(';');
			sb.AppendCollection(achievs[(int)Type.SkullsTotal].claimedTiers)	.Append(';');
			sb.AppendCollection(achievs[(int)Type.SkullsSpent].claimedTiers)	.Append(';');
			sb.AppendCollection(achievs[(int)Type.Distance].claimedTiers)	.Append(';');
			sb.AppendCollection(achievs[(int)Type.Kills].claimedTiers)		.Append(';');
			sb.AppendCollection(achievs[(int)Type.KillsTotal].claimedTiers)	.Append(';');

			SecurePrefs.SetString(prefsKey + ".cl", sb.ToString());
		}
		
		public static void Load()
		{
			Init();
			// A missing key yields the all-zero default. The trailing ';' makes Split return an
			// extra empty element, which no loop reads.
			var prefsValue = SecurePrefs.GetString(prefsKey, "0000000;000000;0000000;0000000;000000;000000;000000;0000000;0000000");
			string[] vals = prefsValue.Split(';');
			
			char[] tmp;
	
			tmp = vals[0].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				// Any character other than '0' sets the flag. The loop length follows the saved
				// text, not the flag array.
				achievs[(int)Type.Coins].completedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[1].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.CoinsTotal].completedTiers[i] = tmp[i] == '0' ? false : true;
			}	
			
			tmp = vals[2].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.CoinsSpent].completedTiers[i] = tmp[i] == '0' ? false : true;
			}				
			
			tmp = vals[3].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Skulls].completedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[4].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.SkullsTotal].completedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[5].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.SkullsSpent].completedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[6].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Distance].completedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[7].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Kills].completedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[8].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.KillsTotal].completedTiers[i] = tmp[i] == '0' ? false : true;
			}

			// Claimed flags use the same segment layout as the completed flags above.
			prefsValue = SecurePrefs.GetString(prefsKey + ".cl", "0000000;000000;0000000;0000000;000000;000000;000000;0000000;0000000");
			vals = prefsValue.Split(';');

			tmp = vals[0].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Coins].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[1].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.CoinsTotal].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}	
			
			tmp = vals[2].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.CoinsSpent].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}				
			
			tmp = vals[3].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Skulls].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[4].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.SkullsTotal].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[5].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.SkullsSpent].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[6].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Distance].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[7].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.Kills].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}
			
			tmp = vals[8].ToCharArray();
			for (int i = 0; i < tmp.Length; ++i)
			{
				achievs[(int)Type.KillsTotal].claimedTiers[i] = tmp[i] == '0' ? false : true;
			}

			// CalcTier runs on every entry only after both flag sets are loaded.
			foreach (Achievement a in achievs.Values)
			{
				a.CalcTier();
			}
			
		}

		/// <summary>
		/// Re-checks the cumulative achievements against Stats totals, clamped to int.MaxValue as
		/// in TryUnlocking. It does not call Save. Single-run kinds are skipped. Any registered
		/// type without a case throws NotImplementedException, so each new entry in Init also needs
		/// a case here.
		/// </summary>
		public static void RefreshTiers()
		{
			foreach (Achievement a in achievs.Values)
			{
				switch (a.achievType)
				{
					case Type.CoinsTotal:
						while (a.TryToAdvance(Stats.OverallCoins > int.MaxValue ? int.MaxValue : (int)Stats.OverallCoins))
						{}
						break;
					case Type.SkullsTotal:
						while (a.TryToAdvance(Stats.OverallSkulls > int.MaxValue ? int.MaxValue : (int)Stats.OverallSkulls))
						{}
						break;
					case Type.KillsTotal:
						while (a.TryToAdvance(Stats.OverallZombiesKilled > int.MaxValue ? int.MaxValue : (int)Stats.OverallZombiesKilled))
						{}
						break;
					case Type.SkullsSpent:
						while (a.TryToAdvance(Stats.SkullsSpent > int.MaxValue ? int.MaxValue : (int)Stats.SkullsSpent))
						{}
						break;
					case Type.CoinsSpent:
						while (a.TryToAdvance(Stats.CoinsSpent > int.MaxValue ? int.MaxValue : (int)Stats.CoinsSpent))
						{}
						break;
					case Type.Coins:
					case Type.Skulls:
					case Type.Distance:
					case Type.Kills:
						break;
					default: throw new NotImplementedException("Achievement type " + a.achievType + " is not implemented yet!");
				}
			}
		}
		
		/// <summary>
		/// Nothing is saved here, so the stored flags remain until Save runs.
		/// </summary>
		public static void Reset()
		{
			foreach (var a in achievs)
			{
				a.Value.Reset();
			}
		}
		
		/// <summary>
		/// CalcTier runs first so the comparison uses an up-to-date tier. Tiers above the current
		/// one report 0. Cumulative types report the full threshold once unlocked; otherwise they
		/// report the Stats total minus CalcVal of the previous tier, which for tier 0 is
		/// CalcVal(-1).
		/// </summary>
		public static long GetProgressAmount(Type achievType, int tier)
		{			
			achievs[(int)achievType].CalcTier();
			if (tier > achievs[(int)achievType].tier)
			{
				return 0;
			}
			
			Achievement current = achievs[(int)achievType];
			
			switch (achievType)
			{
				case Type.Coins:
				case Type.Skulls:
				case Type.Distance:
				case Type.Kills:
					// Single-run kinds keep no partial progress, so they report either the full
					// threshold or 0.
					return current.IsUnlocked(tier) ? current.tiers[tier] : 0;
				case Type.CoinsTotal:
					return current.IsUnlocked(tier) ? current.tiers[tier] : Stats.OverallCoins - current.CalcVal(tier - 1);
				case Type.SkullsTotal:
					return current.IsUnlocked(tier) ? current.tiers[tier] : Stats.OverallSkulls - current.CalcVal(tier - 1);
				case Type.KillsTotal:
					return current.IsUnlocked(tier) ? current.tiers[tier] : Stats.OverallZombiesKilled - current.CalcVal(tier - 1);
				case Type.CoinsSpent:
					return current.IsUnlocked(tier) ? current.tiers[tier] : Stats.CoinsSpent - current.CalcVal(tier - 1);
				case Type.SkullsSpent:
					return current.IsUnlocked(tier) ? current.tiers[tier] : Stats.SkullsSpent - current.CalcVal(tier - 1);
				case Type.ConsecutiveDays:
					return 0L;
				case Type.Losses:
					return 0L;
				case Type.Wins:
					return 0L;
				default:
					throw new Exception("Unsupported achievement type: " + achievType);
			}
		}
		
		/// <summary>
		/// Example: an amount of 250 against a 500 threshold gives 0.5. An unlocked tier returns
		/// its own threshold and so gives 1. Clamp01 keeps overshooting or negative amounts inside
		/// 0..1. The tier must be a valid index into tiers.
		/// </summary>
		public static float GetProgressPercent(Type achievType, int tier)
		{
			return Mathf.Clamp01(GetProgressAmount(achievType, tier) / (float)achievs[(int)achievType].tiers[tier]);
		}
		
		/// <summary>
		/// Counts indices below each achievement's current tier that are completed but not claimed.
		/// For example, tier 3 with completed T,T,T and claimed T,F,F gives 2; flags at or above
		/// the tier are ignored.
		/// </summary>
		public static int GetUnclaimedCount()
		{
			int result = 0;
			
			foreach (var achiev in achievs.Values)
			{
				for (int i = 0; i < achiev.tier; ++i)
				{
					if (achiev.completedTiers[i] && !achiev.claimedTiers[i])
					{
						++result;	
					}
				}
			}
			
			return result;
		}
	}
