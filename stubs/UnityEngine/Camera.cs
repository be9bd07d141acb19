// Stand-in of the Unity engine: Camera (orthographic or perspective projection of the 1280x720 screen).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, depth;
		public int cullingMask = -1;
		float aspect => (float)Screen.width / Screen.height;

		float HalfH => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (p.x / Screen.width * 2 - 1) * HalfH * aspect, y = (p.y / Screen.height * 2 - 1) * HalfH;
			Transform t = transform;
			if (orthographic) return new Ray(t.position + t.right * x + t.up * y + t.forward * nearClipPlane, t.forward);
			// The perspective ray starts at the camera position here, while Unity starts it on the
			// near clip plane.
			return new Ray(t.position, t.forward + t.right * x + t.up * y);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float s = orthographic ? 1 : (l.z == 0 ? 1e-6f : l.z);
			return new Vector3((l.x / s / (HalfH * aspect) + 1) / 2 * Screen.width, (l.y / s / HalfH + 1) / 2 * Screen.height, l.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
	}
}
