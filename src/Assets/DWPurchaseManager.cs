/*
 * Grants the rewards of the special offer whose in-app ID matches a completed purchase, ignores
 * unknown IDs, then saves player data and prefs.
 */
using System.Linq;
using UnityEngine;

public static class DWPurchaseManager
{
	public static void HandleOnPurchaseCompleteEvent(string inAppId)
	{
		DWSpecialOfferParams offer = DWSpecialOfferManager.offers.Concat(DWSpecialOfferManager.skullOffers).FirstOrDefault(o => o.inAppId == inAppId);
		if (offer == null) return;
		PurchasableItem item = Unibiller.GetPurchasableItemById(inAppId);
		bool nonConsumable = item != null && item.PurchaseType == PurchaseType.NonConsumable;
		// A non-consumable already marked under "<id>.purchased" is not rewarded again.
		if (nonConsumable && PlayerPrefs.GetInt(inAppId + ".purchased", 0) != 0) return;

		foreach (DWReward reward in offer.rewards)
		{
			PlayerInfo.Award(reward);
		}
		if (nonConsumable) PlayerPrefs.SetInt(inAppId + ".purchased", 1);
		PlayerInfo.Save();
		PlayerPrefs.Save();
	}
}
