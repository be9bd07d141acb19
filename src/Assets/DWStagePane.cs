/*
 * A menu pane for a single chapter, chosen through `DWMenuController.instance.selectedStage`. It
 * shows the chapter's three missions, its lock state and its two rewards. `Show` sets the play
 * action and calls `Setup`. `Setup` picks one of four lock states and toggles the lock objects and
 * bottom menu to match. `PlayClick` and `LevelUnlockClick` rely on those objects and on the
 * `selectedChapter` that `Setup` stores. A successful unlock re-runs `Setup` to refresh the view.
 */
using UnityEngine;

public sealed class DWStagePane : DWMenuPane {

	public DWMissionView[] missions;

	public GameObject levelLockGO;
	public GameObject previousIncompleteLockGO;
	public TextMesh unlockPriceLevelLock;
	public TextMesh unlockPriceOtherLock;
	public Transform lockLevelSkull;
	public Transform lockOtherSkull;

	public GameObject bottomMenu;

	public SpriteRenderer reward1;
	public SpriteRenderer reward2;
	public TextMesh reward1name;
	public TextMesh reward2name;
	public TextMesh reward1amount;
	public TextMesh reward2amount;
	public GameObject rewardsClaimedObj;

	public GameObject safeZoneReached;

	public TextMesh chapterName;
	public GameObject FX;

	public override void HardwareBackAction()
	{
		DWMenuController.instance.BackAction(this);
	}

	public override void Show() {
		base.Show();
		DWMenuController.instance.SetPlayAction(PlayAction.StartGame);
		Setup();
	}

	void PlayClick() {
		// The active lock objects set by `Setup` are the only gate here, so the chapter's lock
		// state is not re-read.
		if(levelLockGO.activeSelf || previousIncompleteLockGO.activeSelf) {
			return;
		}
		// One energy is consumed before the pane hides. If there is not enough, a popup is shown
		// and the game does not start.
		if(!DWEnergyManager.TryUseEnergy(1)) {
			DWMenuController.ShowNoEnergyPopup();
			return;
		}
		Hide();
		DWMenuController.instance.Play(this, PlayAction.StartGame);
	}

	void EquipmentClick() {
		DWMenuController.instance.SwitchPane(this, DWMenuController.instance.equipment);
	}

	void ShopClick() {
		DWMenuController.instance.SwitchPane(this, DWMenuController.instance.shop);
	}

	DWChapter selectedChapter;

	void Setup() {
		DWMenuController.HideMap();

		selectedChapter = DWChapters.GetChapterById(DWMenuController.instance.selectedStage);
		// `prev` is null-checked below, so a chapter without a previous chapter skips straight to
		// its own lock checks.
		DWChapter prev = DWChapters.GetChapterById(selectedChapter.prevChapterID);

		chapterName.text = selectedChapter.chapterName;

		missions[0].Init(selectedChapter.GetMissionID(0));
		missions[1].Init(selectedChapter.GetMissionID(1));
		missions[2].Init(selectedChapter.GetMissionID(2));

		// The branches are checked in order. An unfinished previous chapter (safe zone not
		// reached) takes precedence. Next comes a locked but not level-locked chapter, with its
		// price in the other-lock panel. Then a level-locked chapter, with its price in the
		// level-lock panel. Only a fully open chapter enables the bottom menu.
		bool bottomMenuEnabled = false;
		if(prev != null && !prev.safeZoneReached()) {
			unlockPriceOtherLock.text = Lang.instance.reach_safe_zone_previous;
			levelLockGO.SetActive(false);
			previousIncompleteLockGO.SetActive(true);
			lockOtherSkull.gameObject.SetActive(false);
		} else if(selectedChapter.isLocked() && !selectedChapter.isLevelLocked()) {
			levelLockGO.SetActive(false);
			previousIncompleteLockGO.SetActive(true);
			unlockPriceOtherLock.text = string.Format(Lang.instance.unlockStagePrice, selectedChapter.unlockPrice);
			lockOtherSkull.gameObject.SetActive(true);
			Vector3 pos = lockOtherSkull.localPosition;
			// Places the skull just right of the price text: the rendered width is divided by the
			// constant and 20 is added. A width of 0.1 gives 0.1 / 0.003703704 + 20 = 47.
			pos.x = unlockPriceOtherLock.renderer.bounds.size.x / 0.003703704f + 20f;
			lockOtherSkull.localPosition = pos;
		} else if(selectedChapter.isLevelLocked()) {
			levelLockGO.SetActive(true);
			previousIncompleteLockGO.SetActive(false);
			unlockPriceLevelLock.text = string.Format(Lang.instance.unlockStagePrice, selectedChapter.unlockPrice);
			Vector3 pos = lockLevelSkull.localPosition;
			pos.x = unlockPriceLevelLock.renderer.bounds.size.x / 0.003703704f + 20f;
			lockLevelSkull.localPosition = pos;
		} else {
			levelLockGO.SetActive(false);
			previousIncompleteLockGO.SetActive(false);
			bottomMenuEnabled = true;
		}

		bottomMenu.SetActive(bottomMenuEnabled);

		// Expects `GetReward` to return at least two rewards; the reward type's integer value
		// indexes the name and amount-format tables.
		DWReward r1 = selectedChapter.GetReward()[0];
		DWReward r2 = selectedChapter.GetReward()[1];
		reward1.sprite = DWIconManager.instance.GetRewardIcon(r1);
		reward2.sprite = DWIconManager.instance.GetRewardIcon(r2);
		reward1name.text = Lang.instance.rewardNames[(int)r1.rewardType];
		reward2name.text = Lang.instance.rewardNames[(int)r2.rewardType];
		reward1amount.text = string.Format(Lang.instance.rewardAmountFormat[(int)r1.rewardType], selectedChapter.GetReward()[0].amount);
		reward2amount.text = string.Format(Lang.instance.rewardAmountFormat[(int)r2.rewardType], selectedChapter.GetReward()[1].amount);

		rewardsClaimedObj.SetActive(selectedChapter.isRewardClaimed());

		safeZoneReached.SetActive(selectedChapter.safeZoneReached());

		// Unity's bool conversion is false for an unassigned or destroyed object, so panes without
		// FX skip this.
		if(FX) {
            FX.SetActive(DWChapters.IsSpecialChapter(selectedChapter.ID));
        }

	}

	/// <summary>
	/// Repeats the previous-chapter guard from `Setup`. When `TryToSpendSkulls` reports too few
	/// skulls, nothing changes. After a successful unlock, `Setup` redraws the lock state.
	/// </summary>
	void LevelUnlockClick() {
		DWChapter prev = DWChapters.GetChapterById(selectedChapter.prevChapterID);
		if(prev != null && !prev.safeZoneReached()) {
			return;
		}
		if(PlayerInfo.TryToSpendSkulls(selectedChapter.unlockPrice)) {
			selectedChapter.LevelUnlock();
			Setup();
		}
	}
}
