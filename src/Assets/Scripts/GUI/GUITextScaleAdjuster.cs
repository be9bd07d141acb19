/*
 * Stretches this object's x scale once, from a layout made for a 1.777 aspect to the device
 * aspect, then removes only this component.
 */
using UnityEngine;

public class GUITextScaleAdjuster : MonoBehaviour
{
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		float scale;
		Transform transform;
		
		transform = base.transform;
		scale = transform.localScale.x;
		
		// Example: if ScreenAspectRaw is 1.333, an x scale of 1 becomes 1 / 1.777 * 1.333, about
		// 0.75.
		scale /= 1.777f;
		scale *= Device.ScreenAspectRaw;
		
		Vector3 newLocalScale = transform.localScale;
		newLocalScale.x = scale;
		transform.localScale = newLocalScale;
		
		Destroy(this);
	}
}
