/*
 * Touch up sends the named message to target, or else to itself.
 */
using UnityEngine;

public class ButtonWithEvent : Touchable {
	public MonoBehaviour target;
	public string method;

	public override void OnTouchUp() {
		(target ? target : this).SendMessage(method);
	}
}
