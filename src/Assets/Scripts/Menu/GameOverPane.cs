/*
 * Shows the end-of-run summary. Counters roll up coins, special coins and distance, and an icon
 * for each gathered loot box type is shown and centred in a row. The button set is chosen from try
 * mode, ammo, chapter and energy. isBlocking is set true on Show. Outside try mode it clears
 * immediately. In try mode it clears only after AnimateBack has waited, rolled the counters back
 * to zero and removed the boxes one at a time. Hide stops that coroutine and the counters'
 * animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameOverPane : MonoBehaviour {
	/// <summary>
	/// Horizontal spacing between loot box icons, in local units.
	/// </summary>
	private const float boxWidth = 0.125f;
	
	/// <summary>
	/// One slot per reward type. The display is shown when any boxes were gathered, and
	/// amountParent holds the counter shown only for more than one.
	/// </summary>
	[Serializable]
	public struct LootBoxDisplay {
		public RewardType reward;
		public GameObject display;
		public GameObject amountParent;
		public TextMesh counter;
	}
	
	public TextUpCounter coinsCounter;
	public TextUpCounter specialCoinsCounter;
	public TextUpCounter distanceCounter;

	public GameObject normalButtons;
	public GameObject tryModeButtons;
	public GameObject fbShareButton;
	
	public LootBoxDisplay[] lootBoxes;
	
	private bool _won;
	private int _zombies;
	
	public static bool isBlocking;
	
	/// <summary>
	/// Number of loot box icons currently shown. It is used to centre the row and drops as
	/// AnimateBack hides icons.
	/// </summary>
	private int boxTypeAmount;
	
	public void Show(int coins, int specialCoins, int distance, int points, int zombies, bool won) {
		gameObject.SetActive(true);
		
		_won = won;
		_zombies = zombies;
		
		isBlocking = true;
		
		// Try-mode buttons replace the normal ones in try mode, with an empty bullet slot, in
		// chapter 61441 (the one StartTutorialRun selects), or without energy for another run.
		if (TryModeInfo.tryModeActive || PlayerInfo.GetAmmoAmount(DWEquipmentManager.bulletSlot) == 0 || (DWChapters.selectedChapter != null && DWChapters.selectedChapter.ID == 61441) || !DWEnergyManager.CanUseEnergy(1)) {
			normalButtons.SetActive(false);
			tryModeButtons.SetActive(true);
		}
		else {
			normalButtons.SetActive(true);
			tryModeButtons.SetActive(false);
		}
		
		coinsCounter.Play(0, coins, 0.6f);
		specialCoinsCounter.Play(0, specialCoins, 0.6f);
		distanceCounter.Play(0, distance, 0.6f);
		
		LootBoxesDisplay();
		
		if (TryModeInfo.tryModeActive) {
			StartCoroutine(AnimateBack(coins, specialCoins, distance, points));
		} else {
			isBlocking = false;
		}

		// The share button appears only outside try mode and outside the InProgress, Retaking and
		// MenuWalkthrough tutorial states.
		if (!TryModeInfo.tryModeActive && TutorialManager.currentState != TutorialState.InProgress && TutorialManager.currentState != TutorialState.Retaking && TutorialManager.currentState != TutorialState.MenuWalkthrough)
		{
			if (fbShareButton != null)
			{
				fbShareButton.SetActive(true);
			}
		}
		else
		{
			if (fbShareButton != null)
			{
				fbShareButton.SetActive(false);
			}
		}
		
		// Forces a full garbage collection each time the pane opens.
		GC.Collect();
	}
	
    private IEnumerator AnimateBack(int coins, int specialCoins, int distance, int points) {
		// The roll-up from Show takes 0.6 s, so the totals stay visible for about 2.4 s before
		// reversing.
		yield return new WaitForSeconds(3f);
		
		coinsCounter.Play(coins, 0, 0.6f);
		specialCoinsCounter.Play(specialCoins, 0, 0.6f);
		distanceCounter.Play(distance, 0, 0.6f);
		
		yield return null;
		
		int i = 0;
		
		// i is declared outside the loop, so it ends equal to lootBoxes.Length. Hidden slots are
		// counted too.
		for (; i < lootBoxes.Length; i++) {
			if (!lootBoxes[i].display.activeSelf) {
				continue;
			}
			
			lootBoxes[i].display.SetActive(false);
			boxTypeAmount--;
			
			// Re-centres the remaining icons after each removal.
			PositionLootBoxes();
			
			yield return new WaitForSeconds(0.2f);
		}
		
		// Example: with 1 slot the final wait is max(0.6, 0.8) = 0.8 s. With 2 or more slots it is
		// 0.6 s.
		yield return new WaitForSeconds(Mathf.Max(0.6f, 1f - i * 0.2f));
		
		isBlocking = false;
	}
	
	public void Hide() {
		StopAllCoroutines();
		
		coinsCounter.StopAllCoroutines();
		specialCoinsCounter.StopAllCoroutines();
		distanceCounter.StopAllCoroutines();
		
		gameObject.SetActive(false);
	}

	private void LootBoxesDisplay() {
		boxTypeAmount = 0;
		
		for (int i = 0; i < lootBoxes.Length; i++) {
			int amount = DWLoot.GetLootBoxesGathered(lootBoxes[i].reward);
			
			if (amount > 0) {
				lootBoxes[i].display.SetActive(true);
				
				boxTypeAmount++;
				
				lootBoxes[i].amountParent.SetActive(amount > 1);
				lootBoxes[i].counter.text = amount.ToString();
			}
			else {
				lootBoxes[i].display.SetActive(false);
			}
		}
		
		PositionLootBoxes();
	}
	
	private void PositionLootBoxes() {
		Vector3 sPos = Vector3.zero;
		Vector3 mPos = new Vector3(boxWidth, 0f, 0f);
		
		// The row is centred on zero. With 3 icons the start is -0.125, giving x positions -0.125,
		// 0 and 0.125.
		sPos.x -= (boxTypeAmount - 1) * boxWidth / 2;
		
		int l = 0;
		int li = 0;
		
		for (; l < lootBoxes.Length; l++) {
			// Relies on the activeSelf values set by LootBoxesDisplay or AnimateBack.
			if (!lootBoxes[l].display.activeSelf) {
				continue;
			}
			
			lootBoxes[l].display.transform.localPosition = sPos + li * mPos;
			
			li++;
		}
	}
	
	/// <summary>
	/// Passes the outcome and zombie count stored by Show to FacebookBridge.Share.
	/// </summary>
	private void ShareClick() {
		FacebookBridge.Share(_won, _zombies);
	}
}
