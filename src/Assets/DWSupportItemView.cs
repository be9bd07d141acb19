/*
 * One shop row for a support item, identified by `sType`. `Init` fills in the name, description,
 * owned count, both prices, the level requirement and the equip/unequip label. Equipping is
 * delegated to an equip popup when one is assigned. Otherwise an equipped item is unequipped from
 * its slot. When a second slot is usable, the player is asked which slot to use; otherwise the
 * item goes into the first slot. `Equip` keeps the two slots from holding the same type, saves,
 * and re-inits every shop item.
 */
using UnityEngine;

public sealed class DWSupportItemView : DWItemView {
	public DWShopController shopController;
	public SupportType sType;

	public GameObject equipButton;
	public TextMesh equipText;
	public GameObject reqLvGO;
	public TextMesh reqLvText;
	public TextMesh valueNormalText;
	public TextMesh valueSkullText;
	public TextMesh ownedAmountText;

	public TextMesh itemName;
	public TextMesh description;

	public SpriteRenderer image;

	public DWEquipPopupView equipmentPopup;

	void EquipClick() {
		if(equipmentPopup != null){
			equipmentPopup.EquipClick((int)sType);		
		}else {
			
			// Clicking an item that already sits in a slot empties that slot.
			if(DWEquipmentManager.firstSupportSlot == sType) {
				DWEquipmentManager.EquipFirstSupport(SupportType.None);
			} else if(DWEquipmentManager.secondSupportSlot == sType) {
				DWEquipmentManager.EquipSecondSupport(SupportType.None);
			} else if(DWEquipmentManager.isSecondSupportSlotEnabled() || DWEquipmentManager.isSecondSupportSlotTimeEnabled()) {
				DWMenuController.instance.ShowYesNoPopup(Equip, Lang.instance.which_slot_popup_title, Lang.instance.which_slot_popup_question, Lang.instance.primary_text, Lang.instance.secondary_text);
			} else {
				Equip(true);
			}		
		}
		// Refreshes this row immediately; when the slot question is shown, `Equip` later refreshes
		// all rows again.
		Init();
	}

	void Equip(bool primary) {
		if(primary) {
			// Moving the second-slot item to the first slot swaps the two slots. With first =
			// Grenade and second = FastReload, equipping FastReload as primary leaves second =
			// Grenade and first = FastReload.
			if(DWEquipmentManager.secondSupportSlot == sType) {
				SupportType temp = DWEquipmentManager.firstSupportSlot;
				DWEquipmentManager.EquipFirstSupport(SupportType.None);
				DWEquipmentManager.EquipSecondSupport(temp);
			}
			DWEquipmentManager.EquipFirstSupport(sType);
		} else {
			if(DWEquipmentManager.firstSupportSlot == sType) {
				SupportType temp = DWEquipmentManager.secondSupportSlot;
				DWEquipmentManager.EquipSecondSupport(SupportType.None);
				DWEquipmentManager.EquipFirstSupport(temp);
			}

			DWEquipmentManager.EquipSecondSupport(sType);
		}

		// Saves the equipment first, then flushes `PlayerPrefs` to storage.
		DWEquipmentManager.Save();
		PlayerPrefs.Save();

		// Every row is refreshed, because a slot change also changes the equip label of other
		// items.
		for(int i = 0; i < shopController.allItems.Length; i ++) {
			shopController.allItems[i].Init();
		}
		AudioControl.instance.GearUp();
	}
	
	void BuyNormalClick() {
		// The normal-currency purchase is blocked while the required-level notice is shown; the
		// skull purchase below has no level check.
		if(!reqLvGO.activeSelf) {
			shopController.TryBuyingSupportC(sType, 1);
		}
		Init();
	}
	
	void BuySpecialClick() {
		shopController.TryBuyingSupportS(sType, 1);
		Init();
	}
	
	public override void Init() {
		if(sType == SupportType.None) {
			return;
		}

		// Both name tables are indexed by the enum value minus 100.
		itemName.text = Lang.instance.supportNames[((int)sType) - 100];
		description.text = Lang.instance.supportDescriptions[((int)sType) - 100];
		image.sprite = DWIconManager.instance.GetSupportIcon(sType);

		// Only these four types update the equip button and owned count; any other type leaves
		// them as they were.
		switch(sType){
			case SupportType.Grenade:
				// `iamount` is declared in the first case and, sharing the switch scope, is
				// assigned in each later case's condition.
				int iamount;
				if((iamount = PlayerInfo.grenadeAmount) > 0) {
					equipButton.SetActive(true);
				} else {
					equipButton.SetActive(false);
				}
				ownedAmountText.text = string.Format(Lang.instance.ownedAmount, iamount);
				break;
			case SupportType.FastReload:
				if((iamount = PlayerInfo.fastReloadAmount) > 0) {
					equipButton.SetActive(true);
				} else {
					equipButton.SetActive(false);
				}
				ownedAmountText.text = string.Format(Lang.instance.ownedAmount, iamount);
			
				break;
			case SupportType.Multicoins:
				if((iamount = PlayerInfo.multicoinsAmount) > 0) {
					equipButton.SetActive(true);
				} else {
					equipButton.SetActive(false);
				}
				ownedAmountText.text = string.Format(Lang.instance.ownedAmount, iamount);
				break;
			case SupportType.Defibrilator:
				if((iamount = PlayerInfo.defibrilatorAmount) > 0) {
					equipButton.SetActive(true);
				} else {
					equipButton.SetActive(false);
				}
				ownedAmountText.text = string.Format(Lang.instance.ownedAmount, iamount);
				break;
		}

		valueNormalText.text = DWShopInfo.supportPriceNormal[sType].ToString();
		valueSkullText.text = DWShopInfo.supportPriceSkull[sType].ToString();
		
		int level = PlayerInfo.Level;
		int req = DWShopInfo.supportRequiredLevel[sType];
		if(level >= req) {
			reqLvGO.SetActive(false);
		} else {
			reqLvGO.SetActive(true);
			
			reqLvText.text = string.Format(Lang.instance.required_level, req);
		}

		// Without a popup, the label reads unequip when the item is in either slot. With a popup,
		// it reads unequip only when the item is in the slot the popup targets, chosen by
		// `primarySlot`.
		if((equipmentPopup == null && (DWEquipmentManager.firstSupportSlot == sType || DWEquipmentManager.secondSupportSlot == sType)) ||
		   (equipmentPopup != null && (equipmentPopup.primarySlot && DWEquipmentManager.firstSupportSlot == sType || 
		                               !equipmentPopup.primarySlot && DWEquipmentManager.secondSupportSlot == sType))) {
			equipText.text = Lang.instance.unequip_button;
		} else {
			equipText.text = Lang.instance.equip_text;
		}
	}
}
