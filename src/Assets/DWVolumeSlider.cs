/*
 * A touch control for the music or sound-effects volume. A touch released within 0.2 s toggles the
 * sound on or off. Dragging after that turns the sound on and sets the volume from the finger's
 * vertical screen position. Both paths redraw the options pane.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DWVolumeSlider : Touchable {
	
	public bool isMusic;
	
	public DWSettingsPane optionsPane;
	
	public override void OnTouchDown() {
		tapOrSwipe = true;
		touchStartTime = Time.time;
	}
	
	private bool tapOrSwipe;
	private float touchStartTime;
	
	public override void OnTouchDrag() {
		if(Time.time > touchStartTime + 0.2f) {
			tapOrSwipe = false;
			float localY = Input.mousePosition.y;
			// The volume is 0 at 8% of screen height and reaches 1 at 35.5%. For example, at 20%,
			// (0.4 - 0.16) / 0.55 ≈ 0.44.
			localY = Mathf.Clamp01((localY * 2f / Screen.height - 0.16f) / 0.55f);
			if(isMusic) {
				DWSettings.music_on = true;
				DWSettings.music_volume = localY;
			} else {
				DWSettings.sfx_on = true;
				DWSettings.sfx_volume = localY;
			}
			optionsPane.Setup();
		}
	}
	
	public override void OnTouchUp() {
		if(tapOrSwipe) {
			if(isMusic) {
				// `^= true` flips the flag.
				DWSettings.music_on ^= true;
			} else {
				DWSettings.sfx_on ^= true;
			}
			optionsPane.Setup();
		}
	}

}
