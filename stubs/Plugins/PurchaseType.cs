// Stands in for Unibill's purchase type.
public enum PurchaseType { Consumable, NonConsumable }
