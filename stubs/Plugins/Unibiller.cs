// Stands in for Unibill (in-app billing): the store answers unpaid; only a test's CompleteTestPurchase marks an item bought.
using System;
using System.Collections.Generic;

public static class Unibiller {
	static readonly PurchasableItem[] items = {
		new PurchasableItem("offer.support", PurchaseType.Consumable, "$0.99"),
		new PurchasableItem("offer.grenades", PurchaseType.Consumable, "$0.99"),
		new PurchasableItem("offer.ammoholic", PurchaseType.Consumable, "$0.99"),
		new PurchasableItem("offer.goldrush", PurchaseType.NonConsumable, "$2.99"),
		new PurchasableItem("offer.thief", PurchaseType.NonConsumable, "$2.99"),
		new PurchasableItem("offer.tripple", PurchaseType.NonConsumable, "$2.99"),
		new PurchasableItem("offer.bear", PurchaseType.NonConsumable, "$2.99"),
		new PurchasableItem("offer.smuggler", PurchaseType.NonConsumable, "$2.99"),
		new PurchasableItem("offer.beast", PurchaseType.NonConsumable, "$2.99"),
		new PurchasableItem("offer.minigun", PurchaseType.NonConsumable, "$2.99"),
	};
	static readonly Dictionary<string, int> bought = new Dictionary<string, int>();
	public static readonly List<string> initiated = new List<string>();
	public static event Action<PurchasableItem> onPurchaseCompleteEvent;

	public static PurchasableItem GetPurchasableItemById(string id) {
		foreach (var item in items) if (item.Id == id) return item;
		return null;
	}

	public static int GetPurchaseCount(PurchasableItem item) {
		int count;
		bought.TryGetValue(item.Id, out count);
		return count;
	}

	public static void initiatePurchase(string id, string developerPayload) {
		initiated.Add(id);
	}

	public static void CompleteTestPurchase(string id) {
		var item = GetPurchasableItemById(id);
		bought[id] = GetPurchaseCount(item) + 1;
		onPurchaseCompleteEvent?.Invoke(item);
	}
}
