/*
 * Any collider entering this trigger makes the controller win the level.
 */
using UnityEngine;

public class WinTrigger : MonoBehaviour {

	public GameController controller;
	
	void OnTriggerEnter(){
		controller.WinLevel();
	}
}
