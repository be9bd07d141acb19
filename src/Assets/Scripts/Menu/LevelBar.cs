/*
 * Shows progress by scaling the bar's x relative to the scale captured on its first Init.
 */
using UnityEngine;

public class LevelBar : MonoBehaviour {
	private Vector3 initialScale;
	private Vector3 currentScale;
	
	private bool initialized;
	
	public void Init() {
		if (!initialized) {
			initialScale = currentScale = transform.localScale;
			
			initialized = true;
		}
		
		// Every Init resets the bar to half width.
		SetLevelProgress(0.5f);
	}
	
	public void SetLevelProgress(float progress) {
		// Example: progress 0.25 on a bar with initial x scale 4 gives 1.
		currentScale.x = initialScale.x * progress;
		
		transform.localScale = currentScale;
	}
}
