// Stands in for Unibill's purchasable item.
public class PurchasableItem {
	public string Id { get; private set; }
	public PurchaseType PurchaseType { get; private set; }
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id, PurchaseType type, string price) {
		Id = id;
		PurchaseType = type;
		localizedPriceString = price;
	}
}
