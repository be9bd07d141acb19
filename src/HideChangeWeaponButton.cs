/*
 * Hides this object on Awake when secondWeaponSlot is None.
 */
using UnityEngine;

public class HideChangeWeaponButton : MonoBehaviour 
{
	void Awake () 
	{
		if (DWEquipmentManager.secondWeaponSlot == WeaponType.None)
		{
			gameObject.SetActive(false);
		}
	}
}
