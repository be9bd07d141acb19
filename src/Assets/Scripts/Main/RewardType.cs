/// <summary>
/// Kinds of reward a DWReward carries, from currencies to unlocks.
/// </summary>
public enum RewardType
{
	Coins,
	Skulls,
	BulletsNormal,
	BulletsExplo,
	BulletsPiercing,
	Grenade,
	FastReload,
	Multicoins,
	Defibrilator,
	Weapon,
	Clothing,
	NoAds,
	EndlessEnergy
}
