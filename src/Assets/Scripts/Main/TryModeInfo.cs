/// <summary>
/// Static state for a try mode run, holding the tested weapon, the tested bullet type and a time
/// limit. Its Award adds only bullet rewards, straight to the current weapon, and ignores every
/// other type.
/// </summary>
public static class TryModeInfo
{
	public static bool tryModeActive;
	public static WeaponType weaponTested = WeaponType.None;
	public static BulletType bulletTested = BulletType.None;
	public static float timeLimit = 60f;

	public static void Award(DWReward reward)
	{
		switch (reward.rewardType)
		{
			case RewardType.BulletsNormal: Weapon.instance.AddBullets(BulletType.Basic, reward.amount); break;
			case RewardType.BulletsExplo: Weapon.instance.AddBullets(BulletType.Explo, reward.amount); break;
			case RewardType.BulletsPiercing: Weapon.instance.AddBullets(BulletType.Piercing, reward.amount); break;
		}
	}
}
