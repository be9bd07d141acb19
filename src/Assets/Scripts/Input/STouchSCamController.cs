/*
 * Sends each screen touch to the Touchable under it, found by a camera raycast. The target is kept
 * per finger, so drag, stay and up reach the object first touched, and every touch and each
 * finger's end are also broadcast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class STouchSCamController : MonoBehaviour {
	public static event Action<int> touchUp;

	/// <summary>
	/// -1 sets every bit, so the raycast hits all layers.
	/// </summary>
	public int touchLayers = -1;

	private Camera cam;
	private readonly Dictionary<int, Touchable> touched = new Dictionary<int, Touchable>();

	void Awake() {
		cam = camera;
	}

	void Update() {
		Touch[] touches = Input.touches;
		for(int i = 0; i < touches.Length; i++) {
			Touch t = touches[i];
			Touchable obj;
			switch(t.phase) {
				case TouchPhase.Began:
					obj = TouchableAt(t.position);
					// Null is stored too, so a finger that began on nothing keeps reaching
					// nothing.
					touched[t.fingerId] = obj;
					if(obj) {
						obj.OnTouchDown(t);
					}
					Touchable.FireTouch(t, obj);
					break;
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					touched.TryGetValue(t.fingerId, out obj);
					if(obj) {
						if(t.phase == TouchPhase.Moved) {
							obj.OnTouchDrag(t);
						} else {
							obj.OnTouchStay(t);
						}
					}
					Touchable.FireTouch(t, obj);
					break;
				default:
					touched.TryGetValue(t.fingerId, out obj);
					touched.Remove(t.fingerId);
					// OnTouchUp fires only for an ended, not canceled, touch that is still over
					// the same object.
					if(obj && t.phase == TouchPhase.Ended && TouchableAt(t.position) == obj) {
						obj.OnTouchUp(t);
					}
					Touchable.FireTouch(t, obj);
					if(touchUp != null) {
						touchUp(t.fingerId);
					}
					break;
			}
		}
	}

	Touchable TouchableAt(Vector2 screenPos) {
		RaycastHit hit;
		if(Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit, float.PositiveInfinity, touchLayers)) {
			return hit.collider.GetComponent<Touchable>();
		}
		return null;
	}
}
