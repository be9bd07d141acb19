/*
 * Shop pane that refreshes every item view when shown and buys support items for coins or skulls,
 * opening the special offer when the player cannot pay.
 */
using UnityEngine;

public sealed class DWShopController : DWMenuPane {
	public DWItemView[] allItems;

	public override void HardwareBackAction() {
		DWMenuController.instance.BackAction(this);
	}

	public override void Show() {
		base.Show();
		for(int i = 0; i < allItems.Length; i ++) {
			allItems[i].Init();
		}
	}

	public bool TryBuyingSupportC(SupportType sType, int amount) {
		int price = DWShopInfo.supportPriceNormal[sType] * amount;
		// A level that is too low fails quietly, without showing the special offer.
		if(PlayerInfo.Level < DWShopInfo.supportRequiredLevel[sType]) {
			return false;
		}
		if(PlayerInfo.coins < price) {
			NoMoney();
			return false;
		}
		PlayerInfo.AddCoins(-price);
		Give(sType, amount);
		return true;
	}

	public bool TryBuyingSupportS(SupportType sType, int amount) {
		// TryToSpendSkulls both checks and spends; the cost is the skull price times the amount,
		// so 3 grenades cost 15.
		if(!PlayerInfo.TryToSpendSkulls(DWShopInfo.supportPriceSkull[sType] * amount)) {
			NoMoney();
			return false;
		}
		Give(sType, amount);
		return true;
	}

	void Give(SupportType sType, int amount) {
		// Any support type other than the first three maps to the Defibrilator reward.
		RewardType r = sType == SupportType.Grenade ? RewardType.Grenade
			: sType == SupportType.FastReload ? RewardType.FastReload
			: sType == SupportType.Multicoins ? RewardType.Multicoins
			: RewardType.Defibrilator;
		PlayerInfo.Award(new DWReward(r, amount));
		PlayerInfo.Save();
		PlayerPrefs.Save();
	}

	void NoMoney() {
		DWMenuController.instance.specialOffer.Show();
	}
}
