/*
 * Static price, level and pack-size tables for bullets and support items, looked up by their enum
 * keys.
 */
using System.Collections.Generic;

public static class DWShopInfo
{
	public static readonly Dictionary<BulletType, int> bulletPriceNormal = new Dictionary<BulletType, int>
	{
		{ BulletType.Basic, 50 }, { BulletType.Explo, 300 }, { BulletType.Piercing, 200 }, { BulletType.Unlimited, 5000 }, { BulletType.None, 0 },
	};

	/// <summary>
	/// BulletType.None requires int.MaxValue, a level no player reaches.
	/// </summary>
	public static readonly Dictionary<BulletType, int> bulletRequiredLevel = new Dictionary<BulletType, int>
	{
		{ BulletType.Basic, 0 }, { BulletType.Explo, 5 }, { BulletType.Piercing, 3 }, { BulletType.Unlimited, 10 }, { BulletType.None, int.MaxValue },
	};

	/// <summary>
	/// Unlimited and None come with zero bullets per pack.
	/// </summary>
	public static readonly Dictionary<BulletType, int> bulletAmountInPack = new Dictionary<BulletType, int>
	{
		{ BulletType.Basic, 50 }, { BulletType.Explo, 50 }, { BulletType.Piercing, 50 }, { BulletType.Unlimited, 0 }, { BulletType.None, 0 },
	};

	/// <summary>
	/// Coin price of a single item; the shop multiplies it by the amount bought.
	/// </summary>
	public static readonly Dictionary<SupportType, int> supportPriceNormal = new Dictionary<SupportType, int>
	{
		{ SupportType.Grenade, 500 }, { SupportType.Multicoins, 1000 }, { SupportType.FastReload, 800 }, { SupportType.Defibrilator, 1500 },
	};

	/// <summary>
	/// Each skull price is a hundredth of the matching coin price.
	/// </summary>
	public static readonly Dictionary<SupportType, int> supportPriceSkull = new Dictionary<SupportType, int>
	{
		{ SupportType.Grenade, 5 }, { SupportType.Multicoins, 10 }, { SupportType.FastReload, 8 }, { SupportType.Defibrilator, 15 },
	};

	/// <summary>
	/// Checked by the coin purchase in DWShopController.
	/// </summary>
	public static readonly Dictionary<SupportType, int> supportRequiredLevel = new Dictionary<SupportType, int>
	{
		{ SupportType.Grenade, 0 }, { SupportType.Multicoins, 2 }, { SupportType.FastReload, 1 }, { SupportType.Defibrilator, 3 },
	};
}
