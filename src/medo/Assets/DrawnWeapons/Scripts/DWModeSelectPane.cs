/*
 * Mode choice pane: story opens the story pane, while survival, locked below level 5, spends one
 * energy and starts a game with no chapter. Back returns through the controller's history.
 */
using UnityEngine;

public sealed class DWModeSelectPane : DWMenuPane
{
    public const int SURVIVAL_REQUIRED_LEVEL = 5;

    public GameObject survivalLock;

    public override void HardwareBackAction()
    {
        DWMenuController.instance.BackAction(this);
    }

    public override void Show()
    {
        base.Show();
        survivalLock.SetActive(PlayerInfo.Level < SURVIVAL_REQUIRED_LEVEL);
    }

    void StoryClick()
    {
        DWMenuController.instance.SwitchPane(this, DWMenuController.instance.storyMode);
    }

    void SurvivalClick()
    {
        if (survivalLock.activeSelf) {
            return;
        }
        // Energy is charged here because Play with an explicit StartGame does not charge it.
        if (!DWEnergyManager.TryUseEnergy(1)) {
            DWMenuController.ShowNoEnergyPopup();
            return;
        }
        DWMenuController.instance.selectedStage = 0;
        DWMenuController.instance.Play(this, PlayAction.StartGame);
    }
}
