using UnityEngine;

/// <summary>
/// Plays the shared click effect at the button's position before the normal touch-down handling.
/// </summary>
public class ButtonWithEffect : ButtonWithEvent {
	public override void OnTouchDown() {
		ButtonClickEffect.EmitAt(transform.position);
		
		base.OnTouchDown();
	}
}
