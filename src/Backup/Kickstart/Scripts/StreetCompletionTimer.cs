/*
 * Counts down timeLimit seconds per street. enabled drives Update, while on remembers whether a
 * countdown exists, so Unpause resumes only a live one.
 */
using UnityEngine;

public class StreetCompletionTimer : MonoBehaviour {
	[Tooltip("Seconds allowed to get through one street")]
	public float timeLimit = 60f;

	private GameController controller;
	private float timeLeft;
	private bool on;

	public void Init(GameController controller) {
		this.controller = controller;
		enabled = false;
	}

	public void Restart() {
		RestartPaused();
		enabled = true;
	}

	public void RestartPaused() {
		timeLeft = timeLimit;
		on = true;
	}

	public void Pause() {
		enabled = false;
	}

	public void Unpause() {
		enabled = on;
	}

	public void Stop() {
		on = false;
		enabled = false;
	}

	void Update() {
		timeLeft -= Time.deltaTime;
		if (timeLeft < 0) {
			// Stopping first lets StreetTimeout restart the timer without that restart being
			// undone.
			Stop();
			controller.StreetTimeout();
		}
	}
}
