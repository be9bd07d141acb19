/*
 * Popup that lets the player pick one item for a single equipment slot. Setup chooses which item
 * views belong to the slot, stacks them at one position and shows only the first; Next and Prev
 * cycle through them. EquipClick writes the choice into DWEquipmentManager and keeps the weapon
 * and support pairs free of duplicates by swapping items between slots. Every exit goes through
 * Close, which empties the item list, refreshes the calling equipment pane and saves the
 * equipment, so Setup must run before Close, Next or Prev.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DWEquipPopupView : MonoBehaviour, IHardwareBackable
{
    public enum ItemType
    {
        Weapon,
        Ammo,
        Support
    }

    public DWItemView[] weaponItems;
    public DWItemView[] ammoItems;
    public DWItemView[] supportItems;
    public GameObject prevArrow;
    public GameObject nextArrow;
    public TextMesh slotName;

    /// <summary>
    /// Items reachable with Next and Prev, in order. Setup fills it and Close empties it, so a
    /// second Setup without a Close in between appends to the old list.
    /// </summary>
    List<DWItemView> activeItems = new List<DWItemView>();

    /// <summary>
    /// Slot being edited: 0 and 1 are the first and second weapon, 2 is ammo, and 3 and 4 are the
    /// first and second support. Setup sets it and EquipClick reads it.
    /// </summary>
    int slotId;
    DWEquipmentPane callingPane;

    int activeItemIdx;
    /// <summary>
    /// Shared local position for every listed item, so the one visible item always appears in the
    /// same place.
    /// </summary>
    static readonly Vector3 mid = new Vector3(0, -0.28f, 0);

    public bool primarySlot;

	public Roller roller;

    void OnEnable()
    {
        HardwareBackHandler.Register(this);
    }

    void OnDisable()
    {
        HardwareBackHandler.Deregister(this);
    }

    public void HardwareBackAction()
    {
        Close();
    }

    public void Close()
    {
        activeItems.Clear();
        gameObject.SetActive(false);
        callingPane.Setup();
        DWEquipmentManager.Save();
    }

    /// <summary>
    /// Wraps around: with three items, index 2 advances to 3 and resets to 0. Needs a non-empty
    /// list.
    /// </summary>
    public void Next()
    {
        activeItems[activeItemIdx].gameObject.SetActive(false);
        activeItemIdx++;
        if (activeItemIdx >= activeItems.Count) {
            activeItemIdx = 0;
        }
        activeItems[activeItemIdx].gameObject.SetActive(true);
    }

    /// <summary>
    /// Wraps the other way: index 0 goes to Count - 1.
    /// </summary>
    public void Prev()
    {
        activeItems[activeItemIdx].gameObject.SetActive(false);
        activeItemIdx--;
        if (activeItemIdx < 0) {
            activeItemIdx = activeItems.Count - 1;
        }
        activeItems[activeItemIdx].gameObject.SetActive(true);
    }

    /// <summary>
    /// The integer is cast to the enum for the slot being edited, so it must be a valid WeaponType,
    /// BulletType or SupportType value for that slot.
    /// </summary>
    public void EquipClick(int what)
    {
        switch (slotId) {
            case 0: // Set first weapon
                WeaponType w1 = (WeaponType)what;
                // Player just tried to put it in same slot as second weapon -> switch slots
                if (DWEquipmentManager.firstWeaponSlot == w1) {
                    DWMenuController.instance.ShowInfoPopup(Lang.instance.primaryWepCantBeNone, Lang.instance.primaryWepCantBeNone_msg, Lang.instance.ok, delegate {
                        Close();
                    });
                    return;
                } 
                else if (DWEquipmentManager.secondWeaponSlot == w1) {
                    WeaponType originalFirst = DWEquipmentManager.firstWeaponSlot;
                    DWEquipmentManager.EquipFirstWeapon(WeaponType.None);
                    DWEquipmentManager.EquipSecondWeapon(originalFirst);
                }
                DWEquipmentManager.EquipFirstWeapon(w1);
                break;
            case 1: // Set second weapon
                WeaponType w2 = (WeaponType)what;
                // Picking the weapon already in the second slot empties that slot instead.
                if (DWEquipmentManager.secondWeaponSlot == w2) {
                    w2 = WeaponType.None;
                }
                // Player just tried to put it in same slot as first weapon -> switch slots
                if (DWEquipmentManager.firstWeaponSlot == w2 && w2 != WeaponType.None) {
                    WeaponType origSecond = DWEquipmentManager.secondWeaponSlot;
                    // Swapping here would leave the first slot empty, so it is refused with the
                    // same info popup.
                    if (origSecond == WeaponType.None) {
                        DWMenuController.instance.ShowInfoPopup(Lang.instance.primaryWepCantBeNone, Lang.instance.primaryWepCantBeNone_msg, Lang.instance.ok, delegate {
                            Close();
                        });
                        return;
                    }
                    DWEquipmentManager.EquipSecondWeapon(WeaponType.None);
                    DWEquipmentManager.EquipFirstWeapon(origSecond);
                }
                DWEquipmentManager.EquipSecondWeapon(w2);
                break;
            case 2: // Set ammo
                DWEquipmentManager.EquipAmmo((BulletType)what);
                break;
            case 3: // Set first support
                SupportType s1 = (SupportType)what;
                // Same toggle-and-swap rules as the second weapon slot, except the first support
                // slot is allowed to become None.
                if (DWEquipmentManager.firstSupportSlot == s1) {
                    s1 = SupportType.None;
                }
                // Player just tried to put it in same slot as second support -> switch slots
                if (DWEquipmentManager.secondSupportSlot == s1 && s1 != SupportType.None) {
                    SupportType origFirst = DWEquipmentManager.firstSupportSlot;
                    DWEquipmentManager.EquipFirstSupport(SupportType.None);
                    DWEquipmentManager.EquipSecondSupport(origFirst);
                }
                DWEquipmentManager.EquipFirstSupport(s1);
                break;
            case 4: // Set second support
                SupportType s2 = (SupportType)what;
                if (DWEquipmentManager.secondSupportSlot == s2) {
                    s2 = SupportType.None;
                }
                // Player just tried to put it in same slot as first support -> switch slots
                if (DWEquipmentManager.firstSupportSlot == s2 && s2 != SupportType.None) {
                    SupportType origSecond = DWEquipmentManager.secondSupportSlot;
                    DWEquipmentManager.EquipSecondSupport(SupportType.None);
                    DWEquipmentManager.EquipFirstSupport(origSecond);
                }
                DWEquipmentManager.EquipSecondSupport(s2);
                break;
        }
        // Every slot case that reaches here plays the sound and closes, including ammo.
        AudioControl.instance.GearUp();
        Close();
    }

    /// <summary>
    /// Close later calls Setup on the pane, so pane is expected to be a DWEquipmentPane.
    /// </summary>
    public void Setup(ItemType type, bool primarySlot, DWMenuPane pane)
    {
        this.primarySlot = primarySlot;
        callingPane = pane as DWEquipmentPane;

        // Each opening starts from the first item of the list.
        activeItemIdx = 0;
        switch (type) {
            case ItemType.Ammo:
                slotId = 2;
                slotName.text = Lang.instance.ammo;
                // Views of the other two kinds are hidden so only this slot's kind can appear.
                for (int i=0; i<weaponItems.Length; ++i) {
                    weaponItems[i].gameObject.SetActive(false);
                }
                for (int i=0; i<supportItems.Length; ++i) {
                    supportItems[i].gameObject.SetActive(false);
                }
                for (int i=0; i<ammoItems.Length; ++i) {
                    ammoItems[i].gameObject.SetActive(true);
                    activeItems.Add(ammoItems[i]);
                }
                break;
            case ItemType.Support:
                if (primarySlot) {
                    slotId = 3;
                    slotName.text = Lang.instance.primarySupport;
                } 
                else {
                    slotId = 4;
                    slotName.text = Lang.instance.secondarySupport;
                }
                for (int i=0; i<weaponItems.Length; ++i) {
                    weaponItems[i].gameObject.SetActive(false);
                }
                for (int i=0; i<ammoItems.Length; ++i) {
                    ammoItems[i].gameObject.SetActive(false);
                }
                // The last support view is left out of the list, along with index 2.
                for (int i=0; i<supportItems.Length-1; ++i) {
                    if (i == 2) { // not displaying skull boost
                        continue;
                    }
                    supportItems[0].gameObject.SetActive(true);
                    activeItems.Add(supportItems[i]);
                }
                break;
            case ItemType.Weapon:
                if (primarySlot) {
                    slotId = 0;
                    slotName.text = Lang.instance.primaryWeapon;
                } 
                else {
                    slotId = 1;
                    slotName.text = Lang.instance.secondaryWeapon;
                }
                for (int i=0; i<supportItems.Length; ++i) {
                    supportItems[i].gameObject.SetActive(false);
                }
                for (int i=0; i<ammoItems.Length; ++i) {
                    ammoItems[i].gameObject.SetActive(false);
                }
                for (int i=0; i<weaponItems.Length-1; ++i) { // not displaying "none" weapon type
                    weaponItems[i].gameObject.SetActive(true);
                    activeItems.Add(weaponItems[i]);
                }
                break;
        }

        // Init refreshes each view before it is placed at mid. Only the item at activeItemIdx,
        // which is 0 here, stays visible.
        for (int i=0; i<activeItems.Count; ++i) {
            activeItems[i].Init();
            activeItems[i].transform.localPosition = mid;
            if (i == activeItemIdx) {
                activeItems[i].gameObject.SetActive(true);
            } else {
                activeItems[i].gameObject.SetActive(false);
            }
        }

        // Arrows are hidden when there is nothing to cycle to, e.g. a slot with a single item.
        if (activeItems.Count > 1) {
            nextArrow.SetActive(true);
            prevArrow.SetActive(true);
        } else {
            nextArrow.SetActive(false);
            prevArrow.SetActive(false);
        }
    }
}
