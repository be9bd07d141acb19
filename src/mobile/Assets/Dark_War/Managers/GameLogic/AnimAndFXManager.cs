/*
 * Sets animator parameters and plays effects for bruceController and for zombie animators.
 * Parameter names are hashed once in Awake through BruceStart and ZombieStart, and the animator
 * setters use those hashes, so they need Awake to have run first. Callers reach the manager
 * through the lazily found static instance, which the static powerup and level-up helpers also
 * use. On Low graphics the effect objects are skipped, while sounds still go through AudioControl
 * when it exists. Zombie idle loops are tracked per animator in a dictionary, and all of them stop
 * whenever any zombie switches to walking or eating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimAndFXManager : MonoBehaviour {

	#region Bruce

	#region Animator parameters

	#region Float

	// Values: -1 left, 0 center, 1 right
	private const string SIDE_MOVE_VAR = "SideMoveSpeed";
	
	// Values: [-1..1]
	private const string TARGET_DIRECTION_VAR = "TargetDirection";

	#endregion

	#region Int

	private const string RUN_SPEED_INT = "RunSpeed";

	private const string IDLE_ACTION_INT = "IdleActionSelect";

	// Values: WeaponType enum
	private const string BRUCE_WEAPON = "Weapon";

	#endregion

	#region Bool
	private const string FIRING_BOOL = "Firing";
	#endregion
	
	#region Trigger
	private const string RELOAD_TRIGGER = "Reload";
	private const string IDLE_ACTION_TRIGGER = "IdleActionTrigger";
	
	private const string GRENADE_TRIGGER = "BGrenade";
	private const string BRUCE_STAGE_INTRO = "BIntro";
	private const string BRUCE_DEATH = "BDeath";
	private const string BRUCE_RESET = "Reset";

	#endregion

	#endregion

	static AnimAndFXManager _instance;
	/// <summary>
	/// The instance is cached on first use by searching the scene, and is null if none exists. A
	/// destroyed instance compares equal to null under Unity's overloaded ==, so it is looked up
	/// again.
	/// </summary>
	public static AnimAndFXManager instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<AnimAndFXManager>();

			return _instance;
		}
	}

	public Transform reloadTextObj;
	public Transform lootTextObj;
	public Transform levelUpTextObj;
	public AnimationCurve reloadTextXposAnim;
	public AnimationCurve lootTextXposAnim;

	public Animator bruceController;
	
	int side_move_hash;
	int target_direction_hash;
	int run_speed_hash;
	
	int firing_bool_hash;
	int reload_trigger_hash;
	int idle_action_select_hash;
	int idle_action_trigger_hash;
	
	int grenade_hash;
	int bruce_stage_intro_hash;
	int bruce_death_hash;

	int bruce_weapon_hash;
	int bruce_reset_hash;	//HACK: for some reason after reset, animator enters Idle state but doesn't seem to reset the state properly (remains weapon idle instead of unarmed idle)
	
	/// <summary>
	/// StringToHash turns each parameter name into the int ID that the Animator setters accept,
	/// which avoids a string lookup on every call.
	/// </summary>
	void BruceStart() {
		side_move_hash = Animator.StringToHash(SIDE_MOVE_VAR);
		target_direction_hash = Animator.StringToHash(TARGET_DIRECTION_VAR);
		run_speed_hash = Animator.StringToHash(RUN_SPEED_INT);
		firing_bool_hash = Animator.StringToHash(FIRING_BOOL);
		reload_trigger_hash = Animator.StringToHash(RELOAD_TRIGGER);
		idle_action_select_hash = Animator.StringToHash(IDLE_ACTION_INT);
		idle_action_trigger_hash = Animator.StringToHash(IDLE_ACTION_TRIGGER);
		grenade_hash = Animator.StringToHash(GRENADE_TRIGGER);
		bruce_stage_intro_hash = Animator.StringToHash(BRUCE_STAGE_INTRO);
		bruce_death_hash = Animator.StringToHash(BRUCE_DEATH);

		bruce_weapon_hash = Animator.StringToHash(BRUCE_WEAPON);
		bruce_reset_hash = Animator.StringToHash(BRUCE_RESET);
	}

	void Awake() {
		BruceStart();
		ZombieStart();
	}

	IEnumerator idleWalkActionsE;

	/// <summary>
	/// Every 4 to 7 seconds, while RunSpeed is 1 and the current state of layer 1 is tagged Idle,
	/// this picks idle action 0 or 1 and fires its trigger. StartFire starts the loop and StopFire
	/// stops it.
	/// </summary>
	IEnumerator IdleWalkActionsC() {
		yield return null;

		while(true) {
			yield return new WaitForSeconds(Random.Range(4f, 7f));
			
			if(bruceController.GetInteger(run_speed_hash) == 1) {
				if(bruceController.GetCurrentAnimatorStateInfo(1).IsTag("Idle")) {
					bruceController.SetInteger(idle_action_select_hash, Random.Range(0, 2));
					bruceController.SetTrigger(idle_action_trigger_hash);
				}
			}
		}
	}
	
	public void SetIdle() {
		SetSpeed(0);
	}
	
	public void Grenade() {
		
		bruceController.SetTrigger(grenade_hash);
	}
	
	public GameObject grenadeFX;
	static readonly Vector3 GrenadeFXStartPos = new Vector3(0, 7.5f, 144.8f);
	public void GrenadeFX() {
		StartCoroutine(GrenadeFXC());
	}

	/// <summary>
	/// The effect is switched off for a frame before being moved and switched on again, so an
	/// effect that is already active restarts. The grenade sound follows 0.2 seconds later on any
	/// graphics setting.
	/// </summary>
	public System.Collections.IEnumerator GrenadeFXC() {
		if(grenadeFX != null && DWSettings.graphics != DWSettings.Quality.Low) {
			grenadeFX.SetActive(false);
			yield return null;
			grenadeFX.transform.position = GrenadeFXStartPos;
			grenadeFX.SetActive(true);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		if (AudioControl.instance != null)
			AudioControl.instance.Grenade();
	}

	public void Fire() {
		
	}

	/// <summary>
	/// Starting at -1 makes the first SetSpeed call always apply, even for speed 0.
	/// </summary>
	int _speed = -1;

	public void SetSpeed(int speed) {

		// On the first call only, the two camera transition clips move to layer 1 so they take
		// priority over clips on layer 0.
		if(!cameraAnimsInitialized) {
			bruceCameraAnim["BruceCameraWalkToRun"].layer = 1;
			bruceCameraAnim["BruceCameraRunToWalk"].layer = 1;

			cameraAnimsInitialized = true;
		}

		if(_speed != speed) {

			// Speeds above 1 count as running. Going from 1 to 2 crossfades to
			// BruceCameraWalkToRun, and from 2 to 1 to BruceCameraRunToWalk. A change within one
			// side, such as 0 to 1, only updates the animator and the audio.
			if(speed > 1 && _speed <= 1) {
				bruceCameraAnim.CrossFade("BruceCameraWalkToRun", 0.2f);
			}
			else if(_speed > 1 && speed <= 1) {
				bruceCameraAnim.CrossFade("BruceCameraRunToWalk", 0.2f);
			}

			bruceController.SetInteger(run_speed_hash, speed);
			
			// AudioControl receives the old and new speed before _speed is overwritten.
			if (AudioControl.instance != null)
				AudioControl.instance.ChangeSpeed(_speed, speed);
			
			_speed = speed;
		}
	}

	public void SetSideSpeed(float sideSpeed) {
		
		bruceController.SetFloat(side_move_hash, sideSpeed);
	}

	public void Target(float direction) {

		bruceController.SetFloat(target_direction_hash, direction);
	}

	public void StartFire() {
		
		bruceController.SetBool(firing_bool_hash, true);
		idleWalkActionsE = IdleWalkActionsC();
		StartCoroutine(idleWalkActionsE);
	}

	public void StopFire() {
		
		bruceController.SetBool(firing_bool_hash, false);
		if(idleWalkActionsE != null) {
			StopCoroutine(idleWalkActionsE);
		}
	}
	
	public void Reload() {

		StartCoroutine(ReloadTextSequence());
		if (AudioControl.instance != null)
			AudioControl.instance.Reload();
		
		bruceController.SetTrigger(reload_trigger_hash);
	}
	
	System.Collections.IEnumerator ReloadTextSequence() {
		
		float t = 0f;
		Vector3 xpos = reloadTextObj.localPosition;
		
		// The loop runs until t passes the time of the curve's last key and moves only x. With a
		// last key at 1.5 seconds, the text slides for about 1.5 seconds. The curve needs at least
		// one key.
		while(t < reloadTextXposAnim.keys[reloadTextXposAnim.length-1].time) {
			xpos.x = reloadTextXposAnim.Evaluate(t);
			reloadTextObj.localPosition = xpos;
			t += Time.deltaTime;
			yield return null;
		}
	}
	
	public void LootText(int ID) {
		// ID indexes Lang.instance.lootText directly, so it must lie within that list.
		lootTextObj.GetComponent<TextMesh>().text = Lang.instance.lootText[ID];
		StartCoroutine(LootTextSequence());
	}
	
	System.Collections.IEnumerator LootTextSequence() {
		
		float t = 0f;
		Vector3 xpos = lootTextObj.localPosition;
		
		while(t < lootTextXposAnim.keys[lootTextXposAnim.length-1].time) {
			xpos.x = lootTextXposAnim.Evaluate(t);
			lootTextObj.localPosition = xpos;
			t += Time.deltaTime;
			yield return null;
		}
	}

	public void EvadeLeft() {
	}

	public void EvadeRight() {
	}

	public void ChangeWeapon(WeaponType newWeapon) {
		bruceController.SetInteger(bruce_weapon_hash, (int)newWeapon);
	}

	public void StageModeIntro() {
		bruceController.SetTrigger(bruce_stage_intro_hash);
	}

	public void BruceDeath() {
		bruceController.SetTrigger(bruce_death_hash);

		// Rewind restarts the clip from its beginning even if it has already played, and StopAll
		// fades out every other camera clip.
		bruceCameraAnim.Rewind("BruceCameraDeath");
		bruceCameraAnim.CrossFade("BruceCameraDeath", 0.2f, PlayMode.StopAll);	//note: for some reason after changing to blend cameras this animation need to be played in code
	}

	public void BruceReset() {

		// The death trigger is cleared first so a pending death cannot fire after the reset.
		// Firing is also switched off.
		bruceController.ResetTrigger(bruce_death_hash);
		bruceController.SetTrigger(bruce_reset_hash);
		bruceController.SetBool(firing_bool_hash, false);
	}

	public GameObject shieldFX;
	public GameObject massFireFX;
	/// <summary>
	/// Only massiveFireRate and shield do anything here; any other PowerupType passes through the
	/// switch unchanged.
	/// </summary>
	public static void StartPWUpFX(PowerupType powerupType) {
		switch(powerupType) {
			case PowerupType.massiveFireRate:
				if (AudioControl.instance != null)
					AudioControl.instance.StartMassiveFirerate();
				if(DWSettings.graphics != DWSettings.Quality.Low)
					instance.massFireFX.SetActive(true);
				break;
			case PowerupType.shield:
				if (AudioControl.instance != null)
					AudioControl.instance.StartShieldActive();
				if(DWSettings.graphics != DWSettings.Quality.Low)
					instance.shieldFX.SetActive(true);
				break;
		}
	}

	public static void StopPWUpFX(PowerupType powerupType) {
		// Returns without action when no manager can be found.
		if(!instance)
			return;
		
		switch(powerupType) {
			case PowerupType.massiveFireRate:
				if (AudioControl.instance != null)
					AudioControl.instance.StopMassiveFirerate();
				if(DWSettings.graphics != DWSettings.Quality.Low)
					instance.massFireFX.SetActive(false);
				break;
			case PowerupType.shield:
				if (AudioControl.instance != null)
					AudioControl.instance.StopShieldActive();
				// In try mode, the shield effect stays active after the shield powerup stops.
				if(DWSettings.graphics != DWSettings.Quality.Low && !TryModeInfo.tryModeActive)
					instance.shieldFX.SetActive(false);
				break;
		}
	}

	public ParticleSystem lvlUpFX;
	public static void LevelUpFX() {

		if(DWSettings.graphics != DWSettings.Quality.Low)
			instance.lvlUpFX.gameObject.SetActive(true);
		
		instance.StartCoroutine(instance.LevelUpTextFXC());

		if(AudioControl.instance != null)
			AudioControl.instance.BruceLevelUp();
	}

	/// <summary>
	/// Timing and x positions come from reloadTextXposAnim, so the level-up text moves exactly like
	/// the reload text.
	/// </summary>
	public IEnumerator LevelUpTextFXC() {
		float t = 0f;
		Vector3 xpos = levelUpTextObj.localPosition;
				
		while(t < reloadTextXposAnim.keys[reloadTextXposAnim.length-1].time) {
			xpos.x = reloadTextXposAnim.Evaluate(t);
			instance.levelUpTextObj.localPosition = xpos;
			t += Time.deltaTime;
			yield return null;
		}
	}

	public Animation bruceCameraAnim;
	bool cameraAnimsInitialized;
	#endregion

	#region Zombies

	#region Animator parameters

	#region Animator variables
	private const string ZOMBIE_STATE_VAR = "ZState";
	#endregion

	#region Animator triggers
	private const string ZOMBIE_ATTACK_TRIGGER = "ZAttack";
	private const string ZOMBIE_DEATH_TRIGGER = "ZDeath";
	private const string ZOMBIE_HIT_TRIGGER = "ZHit";
	#endregion

	#region Animator parameter IDs
	private const string ZOMBIE_IDLE_ACTION_ID = "ZIdleActionSelect";
	private const string ZOMBIE_DEATH_SELECT = "ZDeathSelect";
	#endregion

	#region Animator states
	private const int ZOMBIE_IDLE_STATE = 0;
	private const int ZOMBIE_WALKING_STATE = 1;
	private const int ZOMBIE_EATING_BRUCE_STATE = 2;
	#endregion

	#endregion

	int zombie_state_hash;
	int zombie_attack_hash;
	int zombie_death_hash;
	int zombie_hit_hash;
	int zombie_action_id_hash;
	int zombie_death_select_hash;

	int zombieDeathCounter;

	void ZombieStart() {
		zombie_state_hash = Animator.StringToHash(ZOMBIE_STATE_VAR);
		zombie_attack_hash = Animator.StringToHash(ZOMBIE_ATTACK_TRIGGER);
		zombie_death_hash = Animator.StringToHash(ZOMBIE_DEATH_TRIGGER);
		zombie_hit_hash = Animator.StringToHash(ZOMBIE_HIT_TRIGGER);
		zombie_action_id_hash = Animator.StringToHash(ZOMBIE_IDLE_ACTION_ID);
		zombie_death_select_hash = Animator.StringToHash(ZOMBIE_DEATH_SELECT);
	}

	public void ZombieWalk(Animator zombieController) {

		// Stops the idle loop of every tracked zombie, not only this animator's, and empties the
		// dictionary.
		foreach(KeyValuePair<Animator, IEnumerator> kvp in zombieIdleActionsCoroutines) {
			StopCoroutine(kvp.Value);
		}
		
		zombieIdleActionsCoroutines.Clear();
		
		zombieController.SetInteger(zombie_state_hash, ZOMBIE_WALKING_STATE);
	}

	public void ZombieEat(Animator zombieController) {

		foreach(KeyValuePair<Animator, IEnumerator> kvp in zombieIdleActionsCoroutines) {
			StopCoroutine(kvp.Value);
		}
		
		zombieIdleActionsCoroutines.Clear();

		zombieController.SetInteger(zombie_state_hash, ZOMBIE_EATING_BRUCE_STATE);
	}

	Dictionary<Animator, IEnumerator> zombieIdleActionsCoroutines = new Dictionary<Animator, IEnumerator>();

	public void ZombieIdle(Animator zombieController) {

		// Dictionary.Add throws if this animator already has a loop. ZombieIdle must not be called
		// twice for one animator before ZombieWalk or ZombieEat clears the dictionary.
		zombieIdleActionsCoroutines.Add(zombieController, ZombieIdleActions(zombieController));
		StartCoroutine(zombieIdleActionsCoroutines[zombieController]);

		zombieController.SetInteger(zombie_state_hash, ZOMBIE_IDLE_STATE);
	}

	/// <summary>
	/// Every 3 to 7 seconds this sets ZIdleActionSelect to 0 or 1, and it keeps looping until
	/// ZombieWalk or ZombieEat stops it.
	/// </summary>
	IEnumerator ZombieIdleActions(Animator zombieController) {
		yield return null;
		
		while(true) {
			yield return new WaitForSeconds(Random.Range(3f, 7f));
			zombieController.SetInteger(zombie_action_id_hash, Random.Range(0, 2));
		}
	}

	public void ZombieHit(Animator zombieController) {
		zombieController.SetTrigger(zombie_hit_hash);
	}

	public void ZombieDeath(Animator zombieController, float deathSelect) {

		// The float is set before the trigger so the death transition reads this death's value.
		// ZombieAI passes the same roll that chose the death sound.
		zombieController.SetFloat(zombie_death_select_hash, deathSelect);
		zombieController.SetTrigger(zombie_death_hash);
	}

	public void ZombieAttack(Animator zombieController) {
		zombieController.SetTrigger(zombie_attack_hash);
	}
	#endregion
}
