/*
 * Sets up one row of the equip popup for the weapon or ammo type given by id: icon, level or owned
 * count, lock, equip button and, for weapons, the upgrade timer. Init must run after type, id and
 * popup are set.
 */
using UnityEngine;

public sealed class DWEquipItemView : DWItemView
{
    public DWEquipPopupView popup;
    public DWEquipPopupView.ItemType type;
    public int id;

    public SpriteRenderer image;
    public TextMesh infoText;
    public GameObject equipButton;
    public TextMesh equipText;
    public GameObject lockGO;
    public DWUpdateTimerView updateTimer;

    public override void Init()
    {
        bool usable;
        bool equipped;
        if (type == DWEquipPopupView.ItemType.Weapon) {
            WeaponType w = (WeaponType)id;
            int level = PlayerInfo.GetWeaponLevel(w);
            // Weapon1 counts as usable even at level 0, and its level text shows at least 1.
            usable = level > 0 || w == WeaponType.Weapon1;
            // Which slot it is compared against depends on whether the popup edits the primary
            // slot.
            equipped = popup.primarySlot ? DWEquipmentManager.firstWeaponSlot == w : DWEquipmentManager.secondWeaponSlot == w;
            image.sprite = DWIconManager.instance.GetWeaponIcon(w);
            infoText.text = string.Format(Lang.instance.levelInfoFormatString, Mathf.Max(level, 1));
            if (PlayerInfo.isWeaponUpdatePending(w)) {
                updateTimer.Setup(w, this);
            } else {
                updateTimer.gameObject.SetActive(false);
            }
        } else {
            BulletType b = (BulletType)id;
            // Ammo unlocks by player level from DWShopInfo's table.
            usable = PlayerInfo.Level >= DWShopInfo.bulletRequiredLevel[b];
            equipped = DWEquipmentManager.bulletSlot == b;
            image.sprite = DWIconManager.instance.GetAmmoIcon(b);
            infoText.text = string.Format(Lang.instance.ownedAmount, PlayerInfo.GetAmmoAmount(b));
        }
        lockGO.SetActive(!usable);
        // An equipped ammo type hides the button, while an equipped weapon keeps it with the
        // unequip text.
        equipButton.SetActive(usable && !(equipped && type == DWEquipPopupView.ItemType.Ammo));
        equipText.text = equipped ? Lang.instance.unequip_button : Lang.instance.equip_text;
    }

    void EquipClick()
    {
        // Passes only the id; the popup decides what equipping means.
        popup.EquipClick(id);
    }
}
