/*
 * Keeps two fixed catalogs of bundle offers, `offers` and `skullOffers`, and picks one entry from
 * either by index. It is a lazily created singleton component attached to the `PersistentAnchor`
 * GameObject. Both pickers wrap any index, negative or past the end, onto the catalog. They walk
 * forward past offers the player already bought as non-consumables, using the store item's
 * purchase type and a `PlayerPrefs` flag. The skull variant skips a bought offer only when one of
 * its clothing rewards is already owned. `OfferAvailable` reports false while try mode is active.
 */
using UnityEngine;

public sealed class DWSpecialOfferManager : MonoBehaviour {

	public const bool SPECIAL_OFFERS_DISABLED = false;

	static DWSpecialOfferManager _instance;
	/// <summary>
	/// Created on first access by adding the component to the persistent anchor's GameObject.
	/// Unity's overloaded `==` treats a destroyed component as null, so a destroyed instance is
	/// recreated on the next access.
	/// </summary>
	public static DWSpecialOfferManager instance {
		get {
			if (_instance == null) {
				_instance = PersistentAnchor.Get().gameObject.AddComponent<DWSpecialOfferManager>();
			}
			return _instance;
		}
	}

	// Offers for normal IAP
	public static readonly DWSpecialOfferParams[] offers = {
		new DWSpecialOfferParams("offer.support", 0,
			new DWReward(RewardType.Grenade, 50),
			new DWReward(RewardType.FastReload, 50),
			new DWReward(RewardType.Defibrilator, 50)
		),

		// 1 = grenades
		new DWSpecialOfferParams("offer.grenades", 1,
			new DWReward(RewardType.Grenade, 300),
			new DWReward(RewardType.Skulls, 5000)
		),

		// 2 = ammoholic
		new DWSpecialOfferParams("offer.ammoholic", 2,
			new DWReward(RewardType.BulletsNormal, 100000),
			new DWReward(RewardType.BulletsPiercing, 50000),
			new DWReward(RewardType.Skulls, 1000)
		),

		// 3 = goldrush
		new DWSpecialOfferParams("offer.goldrush", 3,
			new DWReward(RewardType.Weapon, 8),
			new DWReward(RewardType.BulletsExplo, 25000),
			new DWReward(RewardType.FastReload, 300)
		),
		// 4 = thief
		new DWSpecialOfferParams("offer.thief", 4,
			new DWReward(RewardType.Clothing, 2),
			new DWReward(RewardType.Defibrilator, 100),
			new DWReward(RewardType.Grenade, 50),
			new DWReward(RewardType.NoAds, 1)
		),
		// 5 = tripple
		new DWSpecialOfferParams("offer.tripple", 5,
			new DWReward(RewardType.Clothing, 1),
			new DWReward(RewardType.Clothing, 3),
			new DWReward(RewardType.Clothing, 7)
		),
		// 6 = bear
		new DWSpecialOfferParams("offer.bear", 6,
			new DWReward(RewardType.Clothing, 8),
			new DWReward(RewardType.Grenade, 100),
			new DWReward(RewardType.FastReload, 100),
			new DWReward(RewardType.NoAds, 1)
		),
		// 7 = smuggler
		new DWSpecialOfferParams("offer.smuggler", 7,
			new DWReward(RewardType.Clothing, 11),
			new DWReward(RewardType.EndlessEnergy, 1),
			new DWReward(RewardType.FastReload, 500),
			new DWReward(RewardType.NoAds, 1)
		),
		// 8 = beast
		new DWSpecialOfferParams("offer.beast", 8,
			new DWReward(RewardType.Clothing, 12),
			new DWReward(RewardType.Grenade, 500),
			new DWReward(RewardType.FastReload, 500),
			new DWReward(RewardType.NoAds, 1)
		),
		// 9 = minigun
		new DWSpecialOfferParams("offer.minigun", 9,
			new DWReward(RewardType.Weapon, 11),
			new DWReward(RewardType.BulletsNormal, 150000),
			new DWReward(RewardType.NoAds, 1)
		),

	};

	/// <summary>
	/// Holds the same ten entries, in the same order, as `offers`, and only `GetSpecialOfferSkulls`
	/// reads it. The number after each id is stored as `offerIdx`, which the popup uses to index
	/// its icon and text arrays.
	/// </summary>
	public static readonly DWSpecialOfferParams[] skullOffers = {
		new DWSpecialOfferParams("offer.support", 0,
			new DWReward(RewardType.Grenade, 50),
			new DWReward(RewardType.FastReload, 50),
			new DWReward(RewardType.Defibrilator, 50)
		),

		// 1 = grenades
		new DWSpecialOfferParams("offer.grenades", 1,
			new DWReward(RewardType.Grenade, 300),
			new DWReward(RewardType.Skulls, 5000)
		),

		// 2 = ammoholic
		new DWSpecialOfferParams("offer.ammoholic", 2,
			new DWReward(RewardType.BulletsNormal, 100000),
			new DWReward(RewardType.BulletsPiercing, 50000),
			new DWReward(RewardType.Skulls, 1000)
		),

		// 3 = goldrush
		new DWSpecialOfferParams("offer.goldrush", 3,
			new DWReward(RewardType.Weapon, 8),
			new DWReward(RewardType.BulletsExplo, 25000),
			new DWReward(RewardType.FastReload, 300)
		),
		// 4 = thief
		new DWSpecialOfferParams("offer.thief", 4,
			new DWReward(RewardType.Clothing, 2),
			new DWReward(RewardType.Defibrilator, 100),
			new DWReward(RewardType.Grenade, 50),
			new DWReward(RewardType.NoAds, 1)
		),
		// 5 = tripple
		new DWSpecialOfferParams("offer.tripple", 5,
			new DWReward(RewardType.Clothing, 1),
			new DWReward(RewardType.Clothing, 3),
			new DWReward(RewardType.Clothing, 7)
		),
		// 6 = bear
		new DWSpecialOfferParams("offer.bear", 6,
			new DWReward(RewardType.Clothing, 8),
			new DWReward(RewardType.Grenade, 100),
			new DWReward(RewardType.FastReload, 100),
			new DWReward(RewardType.NoAds, 1)
		),
		// 7 = smuggler
		new DWSpecialOfferParams("offer.smuggler", 7,
			new DWReward(RewardType.Clothing, 11),
			new DWReward(RewardType.EndlessEnergy, 1),
			new DWReward(RewardType.FastReload, 500),
			new DWReward(RewardType.NoAds, 1)
		),
		// 8 = beast
		new DWSpecialOfferParams("offer.beast", 8,
			new DWReward(RewardType.Clothing, 12),
			new DWReward(RewardType.Grenade, 500),
			new DWReward(RewardType.FastReload, 500),
			new DWReward(RewardType.NoAds, 1)
		),
		// 9 = minigun
		new DWSpecialOfferParams("offer.minigun", 9,
			new DWReward(RewardType.Weapon, 11),
			new DWReward(RewardType.BulletsNormal, 150000),
			new DWReward(RewardType.NoAds, 1)
		),
	
	};

	/// <summary>
	/// The result depends only on the try-mode flag: false while it is active, true otherwise.
	/// </summary>
	public bool OfferAvailable() {
		if(TryModeInfo.tryModeActive)
			return false;
		return true;
	}

	/// <summary>
	/// Starts at `idx` and steps forward until it reaches an offer that is consumable, not yet
	/// flagged as purchased, or unknown to the store. Every access takes `idx` modulo the catalog
	/// length, so 23 selects entry 3.
	/// </summary>
	public DWSpecialOfferParams GetSpecialOffer(int idx) {
		while(true) {
			// C# `%` keeps the sign of the dividend. With 10 offers, -3 becomes 10 + (-3) = 7, and
			// -10 becomes 10 + 0 = 10, which the modulo below maps to 0.
			if(idx < 0) {
				idx = offers.Length + (idx % offers.Length);
			}
			var p = Unibiller.GetPurchasableItemById(offers[idx % offers.Length].inAppId);
			// When the store has no item for the id, the offer is returned as it is, without any
			// purchase check.
			if(p != null) {
				if(p.PurchaseType == PurchaseType.Consumable) {
					break;
				} else if(PlayerPrefs.GetInt(p.Id + ".purchased", 0) == 0) {
					break;
				}
				// `idx` can grow past the catalog length, because every lookup takes it modulo the
				// length.
				idx ++;
			} else {
				break;
			}
		}
		return offers[idx % offers.Length];
	}

	/// <summary>
	/// Uses the same wrapping and walk as `GetSpecialOffer`, over `skullOffers`. A bought
	/// non-consumable is skipped only when one of its clothing rewards is already owned.
	/// </summary>
	public DWSpecialOfferParams GetSpecialOfferSkulls(int idx) {
		while(true) {
			if(idx < 0) {
				idx = skullOffers.Length + (idx % skullOffers.Length);
			}
			var p = Unibiller.GetPurchasableItemById(skullOffers[idx % skullOffers.Length].inAppId);
			if(p != null) {
				if(p.PurchaseType == PurchaseType.Consumable) {
					break;
				} else if(PlayerPrefs.GetInt(p.Id + ".purchased", 0) == 0) {
					break;
				}
				// `breakFlag` stays true unless some Clothing reward's set id is in `ownedSetIDs`.
				// A bought offer with no clothing, or with only unowned clothing, is therefore
				// still returned. For example, "offer.tripple" (sets 1, 3 and 7) is skipped once
				// any of those sets is owned.
				bool breakFlag = true;
				foreach(var r in skullOffers[idx % skullOffers.Length].rewards) {
					if(r.rewardType == RewardType.Clothing && DWBruceClothing.ownedSetIDs.Contains(r.clothingSetID)) {
						breakFlag = false;
					}
				}
				if(breakFlag) {
					break;
				}
				idx ++;
			} else {
				break;
			}
		}
		return skullOffers[idx % skullOffers.Length];
	}
}

/// <summary>
/// Fixed description of one offer. `inAppId` is the store item id used with `Unibiller`. `offerIdx`
/// is filled from the constructor's `iconIdx`.
/// </summary>
public sealed class DWSpecialOfferParams {
	public readonly string inAppId;
	public readonly DWReward[] rewards;
	public readonly int offerIdx;

	public DWSpecialOfferParams(string inAppId, int iconIdx, params DWReward[] rewards) {
		this.inAppId = inAppId;
		this.offerIdx = iconIdx;
		// The `params` array is stored as passed; it is not copied.
		this.rewards = rewards;
	}

	public override string ToString() {
		// Formats the id together with the reward array, rendered through the `ToPrintableString`
		// extension.
		return string.Format ("[DWSpecialOfferParams: inAppId={0}, rewards={1}]", inAppId, rewards.ToPrintableString());
	}
}
