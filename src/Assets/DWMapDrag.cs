using UnityEngine;

// The story map's drag area: a drag scrolls the map by the drag's distance in map units.
public sealed class DWMapDrag : Touchable {
	public DWStoryModePane control;
	public float pixelsPerUnit;

	public override void OnTouchDrag(Touch t) {
		control.Scroll(t.deltaPosition.x / pixelsPerUnit);
	}
}
