/*
 * Fills the pause screen with the run's totals and loot boxes and picks a button set, then
 * activates the pane. Try mode, lacking energy, or having neither basic nor slotted ammo and too
 * few run coins to buy basic bullets each switch to the try-mode buttons. During the tutorial,
 * neither set is shown.
 */
using System;
using UnityEngine;

public class PausePane : MonoBehaviour {
	/// <summary>
	/// One slot per reward type, shown only when boxes of that type were gathered.
	/// </summary>
	[Serializable]
	public struct LootBoxDisplay {
		public RewardType reward;
		public GameObject display;
		public GameObject amountParent;
		public TextMesh counter;
	}
	
	/// <summary>
	/// Horizontal spacing between loot box icons, in local units.
	/// </summary>
	private const float boxWidth = 0.125f;
	
	public TextMesh coinsDisplay;
	public TextMesh specialCoinsDisplay;
	public TextMesh distanceDisplay;

	public GameObject normalButtons;
	public GameObject tryModeButtons;
	
	public LootBoxDisplay[] lootBoxes;
	
	public void Show(int coins, int specialCoins, int distance, bool doublePoints) {
		if (TryModeInfo.tryModeActive) {
			tryModeButtons.SetActive(true);
			normalButtons.SetActive(false);
		}
		else {
			if (TutorialManager.currentState == TutorialState.InProgress) {
				normalButtons.SetActive(false);
				tryModeButtons.SetActive(false);
			}
			else if (!DWEnergyManager.CanUseEnergy(1)) {
				normalButtons.SetActive(false);
				tryModeButtons.SetActive(true);
			}
			else {
				// Normal buttons remain if the player has either ammo type or earned enough coins
				// this run to buy basic bullets.
				if (PlayerInfo.GetAmmoAmount(BulletType.Basic) == 0 && PlayerInfo.GetAmmoAmount(DWEquipmentManager.bulletSlot) == 0 && GameController.instance.coinsThisRun < DWShopInfo.bulletPriceNormal[BulletType.Basic]) {
					normalButtons.SetActive(false);
	                tryModeButtons.SetActive(true);
				}
				else {
					tryModeButtons.SetActive(false);
					normalButtons.SetActive(true);
				}
			}
		}
		
		// "n0" formats with group separators and no decimals, using Helper.numberFormatter.
		coinsDisplay.text = coins.ToString("n0", Helper.numberFormatter);
		specialCoinsDisplay.text = specialCoins.ToString("n0", Helper.numberFormatter);
		distanceDisplay.text = distance.ToString("n0", Helper.numberFormatter);
		
		LootBoxesDisplay();
		
		GC.Collect();
		
		// The pane is activated only after its text and icons are set.
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	
	public bool IsVisible() {
		return gameObject.activeSelf;
	}
	
	private void LootBoxesDisplay() {
		Vector3 sPos = Vector3.zero;
		Vector3 mPos = new Vector3(boxWidth, 0f, 0f);
		
		int k = 0;
		int amount = 0;
		
		for (int i = 0; i < lootBoxes.Length; i++) {
			amount = DWLoot.GetLootBoxesGathered(lootBoxes[i].reward);
			
			if (amount > 0) {
				lootBoxes[i].display.SetActive(true);
				
				k++;
				
				// The amount badge appears only for two or more boxes.
				lootBoxes[i].amountParent.SetActive(amount > 1);
				lootBoxes[i].counter.text = amount.ToString();
			}
			else {
				lootBoxes[i].display.SetActive(false);
			}
		}
		
		// Centres the shown icons on zero. With 2 icons the positions are -0.0625 and 0.0625.
		sPos.x -= (k - 1) * boxWidth / 2;
		
		for (int j = 0, ji = 0; j < lootBoxes.Length; j++) {
			// Reads the activeSelf values just set by the first loop.
			if (!lootBoxes[j].display.activeSelf) {
				continue;
			}
			
			lootBoxes[j].display.transform.localPosition = sPos + ji * mPos;
			
			ji++;
		}
	}
}
