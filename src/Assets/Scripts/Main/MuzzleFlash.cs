/*
 * Shows the flash for duration seconds and restarts the timer on each shot.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
	public GameObject flash;
	public float duration = 0.05f;

	public void Fire()
	{
		flash.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", duration);
	}

	void Hide()
	{
		flash.SetActive(false);
	}
}
