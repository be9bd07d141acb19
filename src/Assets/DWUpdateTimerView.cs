/*
 * Shows the countdown and skull skip price for one pending weapon or powerup upgrade. `Setup`
 * records the type and owning row, then activates the object. `OnEnable` starts the
 * once-per-second polling coroutine. When the upgrade is no longer pending, the view hides itself,
 * re-inits the parent row and saves. Paying the skip price ends the wait immediately.
 */
using UnityEngine;
using System.Collections;
using System;

public sealed class DWUpdateTimerView : MonoBehaviour
{
	bool isForWeapon;
	int objType;

	DWItemView parent;

	public TextMesh timer;

	public TextMesh skipPriceDisplay;
	int skipPrice;

	public void Setup(WeaponType wType, DWItemView parent)
	{
		isForWeapon = true;
		// `isForWeapon` and the type are set before activation, because `OnEnable` starts the
		// coroutine, which runs up to its first yield right away.
		Setup((int)wType, parent);
	}

	public void Setup(PowerupType pType, DWItemView parent)
	{
		isForWeapon = false;
		Setup((int)pType, parent);
	}

	void Setup(int oType, DWItemView parent)
	{
		this.parent = parent;
		this.objType = oType;
		gameObject.SetActive(true);
	}

	void OnEnable()
	{
		StartCoroutine(UpdateTimer());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void SkipClick()
	{
		// If too few skulls are available, nothing happens and the countdown keeps running.
		if(PlayerInfo.TryToSpendSkulls(skipPrice)) {
			StopAllCoroutines();
			if(isForWeapon) {
				PlayerInfo.SkipWeaponUpgradeWaitTime((WeaponType)objType);
			} else {
				DWPowerupManager.SkipUpgradeWaitingTime((PowerupType)objType);
			}
			
			parent.Init();
			gameObject.SetActive(false);
		}
	}

	IEnumerator UpdateTimer()
	{
		bool someTimeLeft = true;
		TimeSpan ts = TimeSpan.Zero;
		while(someTimeLeft) {
			if(isForWeapon) {
				PlayerInfo.CheckPendingWeaponUpgrades(false);
				if(PlayerInfo.isWeaponUpdatePending((WeaponType)objType)) {
					ts = PlayerInfo.GetWeaponUpdateRemainingTime((WeaponType)objType);
				} else {
					someTimeLeft = false;
				}
			} else {
				DWPowerupManager.CheckPendingPowerupUpgrades(false);
				if(DWPowerupManager.isUpdatePending((PowerupType)objType)) {
					ts = DWPowerupManager.GetUpdateRemainingTime((PowerupType)objType);
				} else {
					someTimeLeft = false;
				}
			}
			// The skip price is one skull per remaining second, truncated, so 1 min 30.5 s costs
			// 90.
			skipPrice = (int)(1d * ts.TotalSeconds);
			skipPriceDisplay.text = skipPrice.ToString();
			// `ts.Hours` excludes whole days, so waits of 24 hours or more show only the
			// remainder.
			timer.text = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);

			yield return new WaitForSeconds(1f);
		}
		// Once nothing is pending, the loop exits after one last update and wait.
		gameObject.SetActive(false);
		
		parent.Init();
		PlayerInfo.Save();
		PlayerPrefs.Save();
	}
}
