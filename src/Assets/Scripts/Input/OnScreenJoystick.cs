/*
 * Steers the player sideways from one captured finger: Update turns that finger's horizontal
 * offset from its start point into movement while controlling is on, and the global touch-up event
 * releases the finger.
 */
using System.Collections;
using UnityEngine;

public class OnScreenJoystick : Touchable {
	public static OnScreenJoystick instance;

	[Tooltip("Drag distance in pixels that gives full side speed")]
	public float radius = 100f;
	[Tooltip("Sideways distance per second at full tilt")]
	public float maxSpeed = 30f;

	private bool controlling;
	private bool moved;
	/// <summary>
	/// -1 means no finger is captured.
	/// </summary>
	private int fingerId = -1;
	private float startX;
	private float currentX;

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		STouchSCamController.touchUp -= TouchUpHandler;
	}

	public void StartController() {
		controlling = true;
	}

	public void StopController() {
		controlling = false;
	}

	public IEnumerator TutorialMoveWait() {
		moved = false;
		while (!moved) yield return null;
	}

	public override void OnTouchDown(Touch t) {
		// A second finger is ignored while one is held.
		if (fingerId != -1) return;
		fingerId = t.fingerId;
		startX = currentX = t.position.x;
		// Subscribed per touch, because the finger may lift outside this control and never reach
		// OnTouchUp.
		STouchSCamController.touchUp += TouchUpHandler;
	}

	public override void OnTouchDrag(Touch t) {
		if (t.fingerId == fingerId) currentX = t.position.x;
	}

	private void TouchUpHandler(int upFingerId) {
		if (upFingerId != fingerId) return;
		STouchSCamController.touchUp -= TouchUpHandler;
		fingerId = -1;
		if (controlling) GameController.instance.cap.ChangePositionBy2(0);
	}

	void Update() {
		if (!controlling || fingerId == -1) return;
		// Offset over radius, clamped to ±1, times speed and frame time: a 50 pixel drag with
		// radius 100 gives 0.5 × 30 = 15 units per second.
		float delta = Mathf.Clamp((currentX - startX) / radius, -1f, 1f) * maxSpeed * Time.deltaTime;
		GameController.instance.cap.ChangePositionBy2(delta);
		if (Mathf.Abs(delta) >= 0.1f) moved = true;
	}
}
