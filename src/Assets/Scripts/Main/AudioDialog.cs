/*
 * Plays a random voice line from one of four clip sets, stopping the current line first.
 */
using UnityEngine;

public class AudioDialog : MonoBehaviour {
	public AudioSource voice;
	public AudioClip[] intro;
	public AudioClip[] win;
	public AudioClip[] gameOver;
	public AudioClip[] resurrect;

	public void PlayIntro() { Say(intro); }
	public void PlayWin() { Say(win); }
	public void PlayGameOver() { Say(gameOver); }
	public void PlayResurrect() { Say(resurrect); }

	private void Say(AudioClip[] lines) {
		voice.Stop();
		voice.volume = AudioControl.sfxVolume;
		// Integer Random.Range excludes its upper bound, so any index it returns fits the array.
		voice.PlayOneShot(lines[Random.Range(0, lines.Length)]);
	}
}
