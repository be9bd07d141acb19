/*
 * Sets player speed to 2 while one finger holds this button and back to 1 on release, through
 * either OnTouchUp or the global touchUp event. The static fingerId is shared by all instances and
 * records which finger is holding.
 */
using UnityEngine;

public class RunButton : Touchable {
	
	public GameController control;
	private static int fingerId = -1;

	public static void ForcedWalking(){
		fingerId = -1;
	}

	public override void OnTouchDown(Touch t){	
		if(fingerId == -1){
			control.SetSpeed(2);
			fingerId = t.fingerId;
			STouchSCamController.touchUp += TouchUpEventHandler;
		}
	}

	public override void OnTouchUp(Touch t){
		if(t.fingerId == fingerId ){
			STouchSCamController.touchUp -= TouchUpEventHandler;
			control.SetSpeed(1);
			fingerId = -1;
		}
	}

	void TouchUpEventHandler(int upFingerId){
		if(fingerId == upFingerId){
			STouchSCamController.touchUp -= TouchUpEventHandler;
			control.SetSpeed(1);
			fingerId = -1;
		}
	}
}
