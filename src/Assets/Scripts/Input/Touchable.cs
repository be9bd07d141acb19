/*
 * Base for touch targets: each Touch overload forwards to a parameterless hook, so subclasses
 * override whichever form they need, and FireTouch passes every touch on to static listeners.
 */
using UnityEngine;

public class Touchable : MonoBehaviour {
	public delegate void TouchDelegate(Touch t, Touchable touchedObj);
	public static event TouchDelegate touchDelegate;

	/// <summary>
	/// Listeners get a null object when nothing was hit.
	/// </summary>
	public static void FireTouch(Touch t, Touchable touchedObj) {
		if(touchDelegate != null) {
			touchDelegate(t, touchedObj);
		}
	}

	public virtual void OnTouchDown(Touch t) {
		OnTouchDown();
	}

	public virtual void OnTouchDrag(Touch t) {
		OnTouchDrag();
	}

	public virtual void OnTouchStay(Touch t) {
		OnTouchStay();
	}

	public virtual void OnTouchUp(Touch t) {
		OnTouchUp();
	}

	public virtual void OnTouchDown() {}

	public virtual void OnTouchDrag() {}

	public virtual void OnTouchStay() {}

	public virtual void OnTouchUp() {}
}
