/*
 * Forwards touch down, drag and up to the linked Roller as Pressed, Dragged and Released. All
 * three are ignored during the MenuWalkthrough tutorial state.
 */
using UnityEngine;

public class RollerControl : Touchable {
	public Roller roller;
	
	public override void OnTouchDown() {
        if (TutorialManager.currentState == TutorialState.MenuWalkthrough)
            return;
		roller.Pressed();
	}
	
	public override void OnTouchDrag() {
        if (TutorialManager.currentState == TutorialState.MenuWalkthrough)
            return;
		roller.Dragged();
	}
	
	public override void OnTouchUp() {
        if (TutorialManager.currentState == TutorialState.MenuWalkthrough)
            return;
		roller.Released();
	}
}
