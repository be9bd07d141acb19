/*
 * Equipment menu pane. Show and Setup rerun pending upgrade checks and reinitialise every
 * equipment item view. The unlock handlers change second-slot availability in DWEquipmentManager,
 * then call Setup so the views reflect it. Update lets the player drag the row of items sideways
 * on narrower aspect ratios.
 */
using UnityEngine;

public sealed class DWEquipmentPane : DWMenuPane
{
    public DWItemView[] equipmentItemViews;
    public Transform itemsTr;

    /// <summary>
    /// Viewport position of the finger in the previous frame, used to get the per-frame drag.
    /// </summary>
    Vector3 lastFingerPos;
    /// <summary>
    /// Largest horizontal offset of itemsTr in either direction, in its local units.
    /// </summary>
    public float swipeLimit = 0.25f;

    public override void HardwareBackAction()
    {
        DWMenuController.instance.BackAction(this);
    }

    public override void Show()
    {
        base.Show();
        Setup();
        itemsTr.localPosition = Vector3.zero;
    }

    public void Setup()
    {
        DWPowerupManager.CheckPendingPowerupUpgrades(false);
        PlayerInfo.CheckPendingWeaponUpgrades(false);
        for (int i=0; i<equipmentItemViews.Length; ++i) {
            equipmentItemViews[i].Init();
        }
    }

    void PlayClick()
    {
        DWMenuController.instance.Play(this, PlayAction.Default);
    }

    void UnlockSecondWepClick()
    {
        // Permanent unlock for 500 skulls; nothing changes if the spend fails.
        if (PlayerInfo.TryToSpendSkulls(500)) {
            DWEquipmentManager.EnableSecondWeaponSlot();
            DWEquipmentManager.Save();
            Setup();
        }
    }

    void UnlockSecondSupportSlot()
    {
        if (PlayerInfo.TryToSpendSkulls(500)) {
            DWEquipmentManager.EnableSecondSupportSlot();
            DWEquipmentManager.Save();
            Setup();
        }
    }

    void DailyUnlock2ndWeaponClick()
    {
        AdManager.ShowVideo((result) => {
            if (result) {
                // 86400 seconds is 24 hours; if a timed unlock is still running, the call leaves
                // it unchanged.
                DWEquipmentManager.TimedEnableSecondWeaponSlot(86400);
                Setup();
            }
        });
    }

    void DailyUnlock2ndSupportClick()
    {
        AdManager.ShowVideo((result) => {
            if (result) {
                DWEquipmentManager.TimedEnableSecondSupportSlot(86400);
                Setup();
            }
        });
    }

    void Update()
    {
        // Allow swipe only on iPad-like resolutions
        if (Device.ScreenAspectRaw > 1.49) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            lastFingerPos = UICam.Get().ScreenToViewportPoint(Input.mousePosition);
        } else if (Input.GetMouseButton(0)) {
            float deltaX = UICam.Get().ScreenToViewportPoint(Input.mousePosition).x - lastFingerPos.x;
            lastFingerPos = UICam.Get().ScreenToViewportPoint(Input.mousePosition);
            // Viewport x spans 0 to 1 whatever the screen width, so the drag is scaled by aspect.
            // E.g. a 0.1 drag at aspect 1.33 moves the items 0.133, then the position is clamped
            // to plus or minus swipeLimit.
            deltaX *= Device.ScreenAspectRaw;
            Vector3 currentPos = itemsTr.localPosition;
            currentPos.x += deltaX;
            if (currentPos.x < -swipeLimit) {
                currentPos.x = -swipeLimit;
            } else if (currentPos.x > swipeLimit) {
                currentPos.x = swipeLimit;
            }
            itemsTr.localPosition = currentPos;
        }
    }
}
