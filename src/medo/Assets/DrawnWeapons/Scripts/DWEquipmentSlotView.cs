/*
 * Shows one equipment slot (weapon, ammo or support, primary or secondary) by reading the equipped
 * item from DWEquipmentManager each time Init runs, then setting its icon, amount and lock. A
 * click opens the equip popup for the same slot unless Init left the lock showing.
 */
using System;
using UnityEngine;

public sealed class DWEquipmentSlotView : DWItemView
{
    public DWEquipPopupView.ItemType type;
    public bool primarySlot;
    public DWEquipmentPane pane;
    public DWEquipPopupView popup;
    public SpriteRenderer icon;
    public TextMesh amountText;
    public GameObject lockGO;

    public override void Init()
    {
        Sprite s = null;
        string amount = string.Empty;
        bool locked = false;
        switch (type) {
            case DWEquipPopupView.ItemType.Weapon:
                // Only a second slot can lock, and only when neither its permanent nor its timed
                // unlock holds; ammo never locks.
                locked = !primarySlot && !DWEquipmentManager.isSecondWeaponSlotEnabled() && !DWEquipmentManager.isSecondWeaponSlotTimeEnabled();
                WeaponType w = primarySlot ? DWEquipmentManager.firstWeaponSlot : DWEquipmentManager.secondWeaponSlot;
                if (Valid(w, WeaponType.None)) {
                    s = DWIconManager.instance.GetWeaponIcon(w);
                }
                break;
            case DWEquipPopupView.ItemType.Ammo:
                BulletType b = DWEquipmentManager.bulletSlot;
                if (Valid(b, BulletType.None)) {
                    s = DWIconManager.instance.GetAmmoIcon(b);
                    amount = PlayerInfo.GetAmmoAmount(b).ToString();
                }
                break;
            case DWEquipPopupView.ItemType.Support:
                locked = !primarySlot && !DWEquipmentManager.isSecondSupportSlotEnabled() && !DWEquipmentManager.isSecondSupportSlotTimeEnabled();
                SupportType st = primarySlot ? DWEquipmentManager.firstSupportSlot : DWEquipmentManager.secondSupportSlot;
                if (Valid(st, SupportType.None)) {
                    s = DWIconManager.instance.GetSupportIcon(st);
                    amount = PlayerInfo.GetSupportAmount(st).ToString();
                }
                break;
        }
        lockGO.SetActive(locked);
        icon.sprite = s;
        icon.enabled = s != null;
        amountText.text = amount;
    }

    /// <summary>
    /// An undefined value or the None member counts as empty, leaving no sprite, so the icon is
    /// hidden and the amount text is empty.
    /// </summary>
    static bool Valid<T>(T value, T none)
    {
        return Enum.IsDefined(typeof(T), value) && !value.Equals(none);
    }

    void ChangeClick()
    {
        // The lock object's active state, set by Init, is the only check before the popup opens.
        if (!lockGO.activeSelf) {
            popup.gameObject.SetActive(true);
            popup.Setup(type, primarySlot, pane);
        }
    }
}
