/*
 * Shows an arrow pointing in a given swipe direction. Awake starts endless iTween loops that slide
 * the inner arrow up from 0.3 below its place and fade it in from alpha 0.3. Both loops ignore the
 * time scale, so they run while the game is paused. SetForDir activates the arrow and rotates it
 * about z.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour {
	public GameObject innerArrow;
	
	void Awake () {
        iTween.MoveFrom(innerArrow, iTween.Hash(
            "y", -0.3f,
            "time", 1.5f,
            "looptype", iTween.LoopType.loop,
            "islocal", true,
			"ignoretimescale", true
            ));

        iTween.FadeFrom(innerArrow, iTween.Hash(
            "alpha", 0.3,
            "time", 1.5f,
            "looptype", iTween.LoopType.loop,
            "easetype", iTween.EaseType.easeOutCubic,
			"ignoretimescale", true
            ));

	}

	/// <summary>
	/// Forward is the unrotated pose. Left and Right turn 90 degrees each way, and Backward turns
	/// 180. Other Direction values keep the previous rotation.
	/// </summary>
	public void SetForDir(Direction dir) {
		gameObject.SetActive (true);
		switch (dir) {
		case Direction.Right:
			transform.SetLocalEulerZ (-90);
			break;

		case Direction.Forward:
			transform.SetLocalEulerZ (0);
			break;

		case Direction.Left:
			transform.SetLocalEulerZ (90);
			break;

		case Direction.Backward:
			transform.SetLocalEulerZ (180);
			break;
		}
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
