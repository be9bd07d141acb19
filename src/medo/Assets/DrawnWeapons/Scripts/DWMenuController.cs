/*
 * Runs the menu scene through one instance reached as DWMenuController.instance, which Awake sets
 * after Global.Init. Panes move forward with SwitchPane, which pushes the pane they leave onto a
 * history stack, and back with BackAction, which pops it. Play chooses between the first tutorial
 * run, the mode pane, and loading the Game scene for a story stage or survival. Start also runs
 * the menu walkthrough when the tutorial is at that step, and other code shows its popups through
 * this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DWMenuController : MonoBehaviour
{
    public static DWMenuController instance;

    public DWMainMenuPane mainMenu;
    public DWModeSelectPane modeSelect;
    public DWStoryModePane storyMode;
    public DWStagePane stage;
    public DWEquipmentPane equipment;
    public DWShopController shop;
    public DWSettingsPane settings;

    public DWInfoPopupView infoPopup;
    public DWYesNoPopupView yesNoPopup;
    public DWEnergyPopup energyPopup;
    public DWSpecialOfferPopup specialOffer;
    public Comic comic;

    public GameObject map;
    public GameObject[] bgCameras;

    // The menu walkthrough's pages, 5 to 17: the arrow at the button a page names (none where it names none) and its direction.
    public TutorialArrow[] walkthroughArrows;
    public Direction[] walkthroughArrowDirections;

    public int selectedStage;

    /// <summary>
    /// The walkthrough arrays are indexed by page minus WALKTHROUGH_FIRST_PAGE, so page 5 reads
    /// index 0 and page 17 reads index 12; both arrays need at least 13 entries.
    /// </summary>
    const int WALKTHROUGH_FIRST_PAGE = 5, WALKTHROUGH_LAST_PAGE = 17;

    readonly Stack<DWMenuPane> history = new Stack<DWMenuPane>();
    DWMenuPane current;
    /// <summary>
    /// Used when Play receives PlayAction.Default; it is changed through SetPlayAction.
    /// </summary>
    PlayAction playAction = PlayAction.SelectMode;
    /// <summary>
    /// Set by LoadGame; while it is true, Play returns at once and canSelectStage is false.
    /// </summary>
    bool loading;

    public static bool canSelectStage {
        get { return instance && !instance.loading && instance.current == instance.storyMode; }
    }

    void Awake()
    {
        Global.Init();
        instance = this;
    }

    void Start()
    {
        current = mainMenu;
        mainMenu.Show();
        if (TutorialManager.currentState == TutorialState.MenuWalkthrough) {
            StartCoroutine(WalkthroughC());
        }
    }

    // Each page of the walkthrough until the player taps, as the tutorial run's pages wait; then the tutorial is completed.
    IEnumerator WalkthroughC()
    {
        for (int page = WALKTHROUGH_FIRST_PAGE; page <= WALKTHROUGH_LAST_PAGE; page++) {
            TutorialArrow arrow = walkthroughArrows[page - WALKTHROUGH_FIRST_PAGE];
            TutorialManager.ShowPage(page);
            if (arrow) {
                arrow.SetForDir(walkthroughArrowDirections[page - WALKTHROUGH_FIRST_PAGE]);
            }
            // Yielding before the first check keeps the tap that closed one page from also closing
            // the next.
            do {
                yield return null;
            } while (!Input.GetMouseButtonDown(0));
            if (arrow) {
                arrow.Hide();
            }
        }
        TutorialManager.HidePages();
        TutorialManager.SetCompleted();
    }

    public void SwitchPane(DWMenuPane from, DWMenuPane to)
    {
        history.Push(from);
        from.Hide();
        current = to;
        to.Show();
    }

    public void BackAction(DWMenuPane from)
    {
        from.Hide();
        // An empty history falls back to the main menu.
        current = history.Count > 0 ? history.Pop() : mainMenu;
        current.Show();
    }

    public void SetPlayAction(PlayAction action)
    {
        playAction = action;
    }

    public void Play(DWMenuPane from, PlayAction action)
    {
        if (loading) {
            return;
        }
        // Before any tutorial attempt, every Play runs the tutorial instead, after the comic when
        // one is set, and spends no energy.
        if (TutorialManager.currentState == TutorialState.NonAttempted) {
            if (comic) {
                comic.Show(StartTutorial);
            } else {
                StartTutorial();
            }
            return;
        }
        if (action == PlayAction.Default) {
            action = playAction;
            // Energy is charged only on the Default path; a caller that passes StartGame directly,
            // as the survival button does, charges it itself.
            if (action == PlayAction.StartGame && !DWEnergyManager.TryUseEnergy(1)) {
                ShowNoEnergyPopup();
                return;
            }
        }
        switch (action) {
            case PlayAction.SelectMode:
                SwitchPane(from, modeSelect);
                break;
            case PlayAction.StartGame:
                // A stage of 0 or less, which survival sets, selects no chapter.
                DWChapters.selectedChapter = selectedStage > 0 ? DWChapters.GetChapterById(selectedStage) : null;
                LoadGame();
                break;
        }
    }

    void StartTutorial()
    {
        TutorialManager.StartTutorialRun();
        LoadGame();
    }

    void LoadGame()
    {
        loading = true;
        Application.LoadLevelAsync("Game");
    }

    public void SelectStage(int chapterID)
    {
        selectedStage = chapterID;
        // Always leaves from the story pane, whichever pane is current.
        SwitchPane(storyMode, stage);
    }

    public static void ShowMap()
    {
        instance.map.SetActive(true);
    }

    public static void HideMap()
    {
        instance.map.SetActive(false);
    }

    public void SetBGCamera(int idx)
    {
        for (int i = 0; i < bgCameras.Length; i++) {
            // Only the camera at idx is active; an idx outside the array turns all of them off.
            bgCameras[i].SetActive(i == idx);
        }
    }

    public void QuitAction()
    {
        ShowYesNoPopup(quit => {
            if (quit) {
                Application.Quit();
            }
        }, null, Lang.instance.areYouSure, Lang.instance.yes, Lang.instance.no);
    }

    void SettingsClick()
    {
        // Pushing the current pane lets Back from settings return to wherever settings was opened.
        SwitchPane(current, settings);
    }

    public void ShowInfoPopup(string title, string message, string buttonText = null, Action closeCallback = null)
    {
        infoPopup.Show(title, message, buttonText, closeCallback);
    }

    public void ShowYesNoPopup(Action<bool> callback, string title, string question, string yesText, string noText)
    {
        yesNoPopup.Show(callback, title, question, yesText, noText);
    }

    public static void ShowNoEnergyPopup()
    {
        instance.energyPopup.Show();
    }
}
