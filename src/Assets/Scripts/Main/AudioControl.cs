/*
 * Plays the game's sound: one-shot clips go through the shared sfx source, and looping sources are
 * started and stopped through Loop, which keeps playing as the list of loops that should be
 * sounding. Pause, Resume and the weapon pause act only on that list, and volumes are read from
 * DWSettings when a loop starts or a shot plays. Awake publishes the component as instance, and
 * Reset stops every loop, music included.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioControl : MonoBehaviour {
	public static AudioControl instance;

	public AudioDialog dialog;

	[Header("Sources")]
	public AudioSource sfx;
	public AudioSource music;
	public AudioSource walkLoop;
	public AudioSource runLoop;
	public AudioSource machinegunLoop;
	public AudioSource minigunLoop;
	public AudioSource bailoutPromptLoop;
	public AudioSource timeEndingLoop;
	public AudioSource shieldLoop;
	public AudioSource massiveFirerateLoop;

	[Header("One shots")]
	public AudioClip pistolShot;
	public AudioClip shotgunShot;
	public AudioClip machinegunShot;
	public AudioClip minigunShot;
	public AudioClip reload;
	public AudioClip grenade;
	public AudioClip loot;
	public AudioClip zombieKilled;
	public AudioClip bruceDeath;
	public AudioClip levelUp;
	public AudioClip gearUp;
	public AudioClip gateClosing;

	private readonly List<AudioSource> playing = new List<AudioSource>();
	private bool paused;
	private bool weaponPaused;

	/// <summary>
	/// Gives 0 when sound effects are off, so shots still play but muted.
	/// </summary>
	public static float sfxVolume {
		get { return DWSettings.sfx_on ? DWSettings.sfx_volume : 0f; }
	}

	void Awake() {
		instance = this;
	}

	private void Shot(AudioClip clip) {
		// Set before each shot, so a settings change takes effect on the next one.
		sfx.volume = sfxVolume;
		sfx.PlayOneShot(clip);
	}

	private bool Audible(AudioSource source) {
		// False while paused; the machinegun and minigun loops are also silent while the weapon
		// pause is on.
		return !paused && !(weaponPaused && (source == machinegunLoop || source == minigunLoop));
	}

	private void Loop(AudioSource source, bool on) {
		// Returns when the state already matches, so a second MachinegunFireStart doesn't restart
		// the loop and stopping a silent loop does nothing.
		if (on == playing.Contains(source)) return;
		if (on) {
			playing.Add(source);
			// Music takes the music settings; every other loop takes sfxVolume.
			source.volume = source == music ? (DWSettings.music_on ? DWSettings.music_volume : 0f) : sfxVolume;
			// An inaudible loop stays in the list unstarted; Resume or RestartWeaponFire starts it
			// later.
			if (Audible(source)) source.Play();
		}
		else {
			playing.Remove(source);
			source.Stop();
		}
	}

	public void Run() {
		paused = false;
		Loop(music, true);
	}

	public void Pause() {
		paused = true;
		foreach (AudioSource s in playing) s.Pause();
	}

	public void Resume() {
		paused = false;
		foreach (AudioSource s in playing) {
			// Weapon loops are skipped here while the weapon pause is on.
			if (!Audible(s)) continue;
			s.UnPause();
			if (!s.isPlaying) s.Play(); // a loop turned on while paused was never started
		}
	}

	public void Reset() {
		StopAllSFX();
		Loop(music, false);
		paused = false;
		weaponPaused = false;
	}

	public void StopAllSFX() {
		// Walks backwards because Loop removes entries from the list being walked.
		for (int i = playing.Count - 1; i >= 0; i--) {
			if (playing[i] != music) Loop(playing[i], false);
		}
		sfx.Stop();
	}

	public void ChangeSpeed(int oldSpeed, int newSpeed) {
		// Speed 1 plays the walk loop, above 1 the run loop, 0 or less neither; going from 1 to 2
		// stops walk and starts run.
		Loop(walkLoop, newSpeed == 1);
		Loop(runLoop, newSpeed > 1);
	}

	public void PistolFire() { Shot(pistolShot); }
	public void ShotgunFire() { Shot(shotgunShot); }
	public void MachinegunFire() { Shot(machinegunShot); }
	public void MinigunFire() { Shot(minigunShot); }

	public void MachinegunFireStart() { Loop(machinegunLoop, true); }
	public void MachinegunFireStop() { Loop(machinegunLoop, false); }
	public void MinigunFireStart() { Loop(minigunLoop, true); }
	public void MinigunFireStop() { Loop(minigunLoop, false); }

	public void PauseWeaponFire() {
		weaponPaused = true;
		// Stopped, not paused, and left in the list, so RestartWeaponFire plays them again from
		// the start.
		machinegunLoop.Stop();
		minigunLoop.Stop();
	}

	public void RestartWeaponFire() {
		weaponPaused = false;
		// Only loops still in the list restart, and not while the game is paused.
		if (playing.Contains(machinegunLoop) && Audible(machinegunLoop)) machinegunLoop.Play();
		if (playing.Contains(minigunLoop) && Audible(minigunLoop)) minigunLoop.Play();
	}

	public void Reload() { Shot(reload); }
	public void Grenade() { Shot(grenade); }
	public void Loot() { Shot(loot); }
	public void ZombieKilled() { Shot(zombieKilled); }
	public void BruceDeath() { Shot(bruceDeath); }
	public void BruceLevelUp() { Shot(levelUp); }
	public void GearUp() { Shot(gearUp); }

	public void GateClosing() {
		// The ticking loop ends before the gate shot plays.
		Loop(timeEndingLoop, false);
		Shot(gateClosing);
	}

	public void TimeEnding() { Loop(timeEndingLoop, true); }
	public void StopTimeEndingSound() { Loop(timeEndingLoop, false); }

	public void StartBailoutPromptLoop() { Loop(bailoutPromptLoop, true); }
	public void StopBailoutPromptLoop() { Loop(bailoutPromptLoop, false); }

	public void StartShieldActive() { Loop(shieldLoop, true); }
	public void StopShieldActive() { Loop(shieldLoop, false); }

	public void StartMassiveFirerate() { Loop(massiveFirerateLoop, true); }
	public void StopMassiveFirerate() { Loop(massiveFirerateLoop, false); }
}
