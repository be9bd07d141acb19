/*
 * Exposes the Camera component of this object through a static getter. It is set in Awake, so Get
 * returns null before that.
 */
using UnityEngine;

public class UICam : MonoBehaviour {
	private static Camera cam;

	private void Awake () {
		cam = camera;
	}

	public static Camera Get() {
		return cam;
	}
}
