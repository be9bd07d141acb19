/*
 * Main menu pane. Show hides the map, selects background camera 0, fills in the player's level and
 * progress bar and sets the play action to mode selection. The click handlers forward to
 * DWMenuController.
 */
using UnityEngine;

public sealed class DWMainMenuPane : DWMenuPane
{
    public TextMesh levelText;
    public Transform levelProgress;

    public override void HardwareBackAction()
    {
        // Back quits only when there is no comic, or the comic is inactive or disabled; otherwise
        // this pane does nothing.
        if (!Comic.instance || !Comic.instance.gameObject.activeInHierarchy || !Comic.instance.enabled) {
            DWMenuController.instance.QuitAction();
        }
    }

    public override void Show()
    {
        base.Show();
        DWMenuController.HideMap();
        DWMenuController.instance.SetBGCamera(0);
        levelText.text = string.Format(Lang.instance.levelInfoFormatString, PlayerInfo.Level);
        Vector3 scale = levelProgress.localScale;
        // The bar's x scale is the progress value itself, so 0.5 draws it at half its unit-scale
        // width.
        scale.x = PlayerInfo.LevelProgress;
        levelProgress.localScale = scale;
        DWMenuController.instance.SetPlayAction(PlayAction.SelectMode);
    }

    void PlayClick()
    {
        DWMenuController.instance.Play(this, PlayAction.Default);
    }

    void ShopClick()
    {
        DWMenuController.instance.SwitchPane(this, DWMenuController.instance.shop);
    }

    void EquipmentClick()
    {
        DWMenuController.instance.SwitchPane(this, DWMenuController.instance.equipment);
    }
}
