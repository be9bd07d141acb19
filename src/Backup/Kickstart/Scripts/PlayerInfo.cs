/*
 * Holds the player's persistent progress in static state: coins, skulls, XP, kills, ammo and
 * support counts, weapon levels and pending weapon upgrade timers. It writes all of it through
 * SecurePrefs as one semicolon-separated record. Load must run first, since every dictionary
 * starts empty and reads as zero. Changes are pushed to DWUIUpdater, and spending feeds Stats and
 * Achievements. Only the ammo setters, TryToSpendSkulls and the weapon upgrade methods save on
 * their own; other changes wait for a Save call, such as the one LeaderboardRewards makes after
 * awarding.
 */
using System;
using System.Collections.Generic;

public static class PlayerInfo
{
	private const string PREFS_KEY = "player";
	private const int MAX_LEVEL = 100;
	private const int STARTING_BULLETS = 500;

	public static event Action LevelUpEvent;

	public static DWSupport support1;
	public static DWSupport support2;
	public static int zombiesKilled;

	private static int _coins;
	private static int _skulls;
	private static int xp;
	private static readonly Dictionary<BulletType, int> ammo = new Dictionary<BulletType, int>();
	private static readonly Dictionary<SupportType, int> supports = new Dictionary<SupportType, int>();
	private static readonly Dictionary<WeaponType, int> weaponLevels = new Dictionary<WeaponType, int>();
	private static readonly UpgradeTimers weaponUpgrades = new UpgradeTimers();

	/// <summary>
	/// These arrays fix the order of the ammo and support fields in the saved record, and Load
	/// reads them back in the same order, so reordering them misreads existing records.
	/// </summary>
	private static readonly BulletType[] savedBullets = { BulletType.Basic, BulletType.Explo, BulletType.Piercing };
	private static readonly SupportType[] savedSupports = { SupportType.Grenade, SupportType.Multicoins, SupportType.FastReload, SupportType.Defibrilator };

	public static int coins { get { return _coins; } }
	public static int skulls { get { return _skulls; } }

	public static int Level
	{
		get
		{
			// Counts up while xp reaches the next threshold, capped at 100. With xp 350, level 2
			// needs 100 and level 3 needs 300 but level 4 needs 600, so the result is 3.
			int level = 1;
			while (level < MAX_LEVEL && xp >= XPForLevel(level + 1)) level++;
			return level;
		}
	}

	public static float LevelProgress
	{
		get
		{
			int level = Level;
			if (level >= MAX_LEVEL) return 1f;
			// Fraction of the way through the current level: xp 350 at level 3 gives (350 - 300) /
			// (600 - 300) ≈ 0.17.
			return (xp - XPForLevel(level)) / (float)(XPForLevel(level + 1) - XPForLevel(level));
		}
	}

	private static int XPForLevel(int level)
	{
		// Total xp needed to reach a level: 0 for level 1, 100 for 2, 300 for 3, 600 for 4, each
		// step 100 larger than the last.
		return 50 * level * (level - 1);
	}

	public static int UsedItemSet
	{
		get { return DWBruceClothing.equippedSet != null ? DWBruceClothing.equippedSet.id : -1; }
	}

	public static int bulletsNormal { get { return GetAmmoAmount(BulletType.Basic); } set { SetAmmoAmount(BulletType.Basic, value); } }
	public static int bulletsExplo { get { return GetAmmoAmount(BulletType.Explo); } set { SetAmmoAmount(BulletType.Explo, value); } }
	public static int bulletsPiercing { get { return GetAmmoAmount(BulletType.Piercing); } set { SetAmmoAmount(BulletType.Piercing, value); } }

	/// <summary>
	/// Unlike the ammo setters, these neither save nor refresh the UI.
	/// </summary>
	public static int grenadeAmount { get { return GetSupportAmount(SupportType.Grenade); } set { supports[SupportType.Grenade] = value; } }
	public static int multicoinsAmount { get { return GetSupportAmount(SupportType.Multicoins); } set { supports[SupportType.Multicoins] = value; } }
	public static int fastReloadAmount { get { return GetSupportAmount(SupportType.FastReload); } set { supports[SupportType.FastReload] = value; } }
	public static int defibrilatorAmount { get { return GetSupportAmount(SupportType.Defibrilator); } set { supports[SupportType.Defibrilator] = value; } }

	public static int GetAmmoAmount(BulletType type)
	{
		int amount;
		ammo.TryGetValue(type, out amount);
		return amount;
	}

	public static void SetAmmoAmount(BulletType type, int amount)
	{
		// Every ammo change saves the whole record at once.
		ammo[type] = amount;
		Save();
		DWUIUpdater.UpdateBullets();
	}

	public static int GetSupportAmount(SupportType type)
	{
		int amount;
		supports.TryGetValue(type, out amount);
		return amount;
	}

	public static int GetWeaponLevel(WeaponType type)
	{
		int level;
		weaponLevels.TryGetValue(type, out level);
		return level;
	}

	public static bool isWeaponUpdatePending(WeaponType type)
	{
		return weaponUpgrades.IsPending((int)type);
	}

	public static TimeSpan GetWeaponUpdateRemainingTime(WeaponType type)
	{
		return weaponUpgrades.Remaining((int)type);
	}

	public static void SkipWeaponUpgradeWaitTime(WeaponType type)
	{
		// Finish returns false when nothing is pending, so the level only rises for a weapon that
		// is actually being upgraded.
		if (weaponUpgrades.Finish((int)type))
		{
			weaponLevels[type] = GetWeaponLevel(type) + 1;
			Save();
		}
	}

	public static void CheckPendingWeaponUpgrades(bool save)
	{
		// Removes every timer whose end has passed. Each one raises its weapon by one level, and a
		// weapon with no entry starts from 0.
		List<int> done = weaponUpgrades.FinishDue();
		foreach (int w in done)
		{
			weaponLevels[(WeaponType)w] = GetWeaponLevel((WeaponType)w) + 1;
		}
		if (save && done.Count > 0) Save();
	}

	public static void AddCoins(int amount)
	{
		_coins += amount;
		// Only a negative amount counts as spending: it goes to Stats as a positive number and is
		// checked against the coins-spent achievement. The player record is not saved here.
		if (amount < 0)
		{
			Stats.AddSpent(-amount, 0);
			Achievements.TryUnlocking(Achievements.Type.CoinsSpent, Stats.CoinsSpent);
		}
		DWUIUpdater.UpdateCoins();
	}

	public static void AddDiamonds(int amount)
	{
		_skulls += amount;
		DWUIUpdater.UpdateSkulls();
	}

	public static bool TryToSpendSkulls(int amount)
	{
		// Refuses without any change when the balance is short. Spending exactly the balance is
		// allowed and leaves zero.
		if (amount > _skulls) return false;
		_skulls -= amount;
		Stats.AddSpent(0, amount);
		Achievements.TryUnlocking(Achievements.Type.SkullsSpent, Stats.SkullsSpent);
		DWUIUpdater.UpdateSkulls();
		Save();
		return true;
	}

	public static void AddXP(int amount)
	{
		int level = Level;
		xp += amount;
		// Level is recomputed from xp, so a single event fires even when several levels are gained
		// at once.
		if (Level > level)
		{
			if (LevelUpEvent != null) LevelUpEvent();
			DWUIUpdater.UpdateLevel();
		}
		DWUIUpdater.UpdateLevelProgress();
	}

	public static void Award(DWReward reward)
	{
		switch (reward.rewardType)
		{
			case RewardType.Coins: AddCoins(reward.amount); break;
			case RewardType.Skulls: AddDiamonds(reward.amount); break;
			case RewardType.BulletsNormal: bulletsNormal += reward.amount; break;
			case RewardType.BulletsExplo: bulletsExplo += reward.amount; break;
			case RewardType.BulletsPiercing: bulletsPiercing += reward.amount; break;
			case RewardType.Grenade: grenadeAmount += reward.amount; break;
			case RewardType.FastReload: fastReloadAmount += reward.amount; break;
			case RewardType.Multicoins: multicoinsAmount += reward.amount; break;
			case RewardType.Defibrilator: defibrilatorAmount += reward.amount; break;
			case RewardType.Weapon:
				// For weapon rewards the amount holds the weapon id. An owned weapon keeps its
				// level, and a new one starts at 1.
				if (GetWeaponLevel((WeaponType)reward.amount) == 0) weaponLevels[(WeaponType)reward.amount] = 1;
				break;
			case RewardType.Clothing: DWBruceClothing.Obtain(reward.clothingSetID); break;
			case RewardType.NoAds: AdManager.AdsEnabled = false; break;
			case RewardType.EndlessEnergy: DWEnergyManager.MakeEndless(); break;
		}
	}

	public static void Save()
	{
		// Layout: coins;skulls;xp;kills; three bullet counts; four support counts; weapon levels
		// as id:level pairs joined by commas; then the upgrade timers' own text.
		var values = new List<string> { _coins.ToString(), _skulls.ToString(), xp.ToString(), zombiesKilled.ToString() };
		foreach (BulletType b in savedBullets) values.Add(GetAmmoAmount(b).ToString());
		foreach (SupportType s in savedSupports) values.Add(GetSupportAmount(s).ToString());
		var levels = new List<string>();
		foreach (var kv in weaponLevels) levels.Add((int)kv.Key + ":" + kv.Value);
		values.Add(string.Join(",", levels));
		values.Add(weaponUpgrades.ToString());
		SecurePrefs.SetString(PREFS_KEY, string.Join(";", values));
	}

	public static void Load()
	{
		// A new player's starting bullets stand in the ammo slot.
		if (!UnityEngine.PlayerPrefs.HasKey(PREFS_KEY))
		{
			DWEquipmentManager.EquipAmmo(BulletType.Basic);
			DWEquipmentManager.Save();
		}
		// The default has the same 13 fields: zeros, STARTING_BULLETS in the first bullet slot,
		// and two empty lists. A field that is not a number makes int.Parse throw.
		string[] v = SecurePrefs.GetString(PREFS_KEY, "0;0;0;0;" + STARTING_BULLETS + ";0;0;0;0;0;0;;").Split(';');
		_coins = int.Parse(v[0]);
		_skulls = int.Parse(v[1]);
		xp = int.Parse(v[2]);
		zombiesKilled = int.Parse(v[3]);
		int i = 4;
		foreach (BulletType b in savedBullets) ammo[b] = int.Parse(v[i++]);
		foreach (SupportType s in savedSupports) supports[s] = int.Parse(v[i++]);
		// Weapon levels are cleared before reading, while ammo and supports are overwritten key by
		// key. Empty entries from a blank list are skipped.
		weaponLevels.Clear();
		foreach (string entry in v[i++].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = entry.Split(':');
			weaponLevels[(WeaponType)int.Parse(kv[0])] = int.Parse(kv[1]);
		}
		// The last field goes whole to UpgradeTimers, whose text uses commas and colons but no
		// semicolons, so it survives the split above.
		weaponUpgrades.Parse(v[i]);
	}
}
