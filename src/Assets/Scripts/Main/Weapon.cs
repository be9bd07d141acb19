/*
 * Drives the player's gun through one static instance: which slot is active (main, offhand or a
 * temporary minigun), stats cached from the current upgrade level, reserve ammo per bullet type
 * and the rounds in the clip. StartWeapon sets up slots, caches stats and fills the clip.
 * StartFire then runs RapidFire, which calls Fire at the cached rate while FireDirection steers
 * the aim animation. Fire spends clip rounds and applies damage according to the cartridge type,
 * or starts a delayed Reload when the clip is empty. AfterReload moves rounds from reserve into
 * the clip, and Unload moves them back. Both save the reserve through PlayerInfo. Any change of
 * weapon or cartridge runs Recache, Unload and a reload in that order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public enum BulletType {
	Basic, 
	Explo, 
	Piercing, 
	Unlimited,
	None = 10
}

/// <summary>
/// From Weapon1 upward each value equals its index into Weapon.weapons, because activeWeaponIdx is
/// cast straight to this enum.
/// </summary>
public enum WeaponType {
	Minigun = -1,
	Weapon1,
	Weapon2,
	Weapon3,
	Weapon4,
	Weapon5,
	Weapon6,
	Weapon7,
	Weapon8,
	Weapon9,
	Weapon10,
	Weapon11,
	Weapon12,
    None = 999
}

[System.Serializable]
public class WeaponParamsAggregat {
	/// <summary>
	/// Indexed by upgrade level minus one, so level 1 is element 0.
	/// </summary>
	public WeaponParams[] upgradeLevels;
}

[System.Serializable]
public class WeaponParams {
	[Tooltip("number of shots per second")]
	public float fireRate;
	[Tooltip("Damage of a single bullet")]
	public float damage;
	[Tooltip("Time required to reload. Please adjust to reload animation time")]
	public float reloadTime;
	[Tooltip("How many bullets there is in a single clip.")]
	public int clipSize;
	[Tooltip("Max angle from the forward direction in which we're searching for the nearest zombie to shoot")]
	public float maxFireAngle;
	[Tooltip("Prefab with model and animation of the weapon")]
	public GameObject weaponModel;
	[Tooltip("Texture used for this weapon")]
	public Texture weaponTexture;
	[Tooltip("Renderer of this weapon on which the texture is changed")]
	public Renderer weaponRenderer;
	[Tooltip("Muzzle flash to use with this weapon")]
	public MuzzleFlash muzzleFlash;
}

public sealed class Weapon : MonoBehaviour {

	/// <summary>
	/// activeWeaponIdx holds this marker instead of Minigun's own value while the minigun is
	/// active; currentWeaponType maps it back to WeaponType.Minigun.
	/// </summary>
	private const int MINIGUN_INDICATOR_IDX = -1337;
	/// <summary>
	/// Layer mask with only layer 12 set, used to limit the explosion overlap test and the piercing
	/// raycast.
	/// </summary>
	private const int ZOMBIE_LAYER = 1 << 12;

	public static event System.Action<WeaponType> weaponChangeEvent;

	private void OnApplicationPause(bool pause) {
		if(pause)
			StopFire(triggerFingerId);
	}

	private Vector3 actualFireDirection = Vector3.forward;

	/// <summary>
	/// One-based level. Try mode for the tested weapon and the tutorial force level 1, and Weapon1
	/// at stored level 0 also counts as 1, so the starter weapon always has parameters.
	/// </summary>
	private int currentUpgradeLevel {
		get {
			if (TryModeInfo.tryModeActive && currentWeaponType == TryModeInfo.weaponTested) //TryModeInfo
				return 1;
				
			if (TutorialManager.currentState == TutorialState.InProgress)
				return 1;
				
			int weaponLevel = PlayerInfo.GetWeaponLevel(currentWeaponType);
			
			if (currentWeaponType == WeaponType.Weapon1 && weaponLevel == 0)
				return 1;
			
			return weaponLevel;
		}
	}

	private WeaponParams currentWeaponUpgradeParams {
		get {
			// The minigun always uses its first entry, whatever the upgrade level.
			if (activeWeaponIdx == MINIGUN_INDICATOR_IDX)
    return minigun[0];

  // Example: stored level 3 selects upgradeLevels[2].
  return weapons[activeWeaponIdx].upgradeLevels[currentUpgradeLevel - 1];
		}
	}


	public static WeaponType currentWeaponType {
		get {
			return activeWeaponIdx == MINIGUN_INDICATOR_IDX ? WeaponType.Minigun : (WeaponType) activeWeaponIdx;
		}
	}
	
	/// <summary>
	/// Swaps between main and offhand. It does nothing while the minigun is active or when either
	/// slot is empty (-1). Recache sets the new clip size before Unload returns the old rounds to
	/// reserve, and Reload then refills the clip.
	/// </summary>
	public static void ChangeWeapon() {
		if(activeWeaponIdx == MINIGUN_INDICATOR_IDX)
			return;
			
		if(mainWeaponIdx == -1 || offhandWeaponIdx == -1)
			return;
		
		AnimAndFXManager.instance.StopFire();
		
		if(activeWeaponIdx == mainWeaponIdx)
			activeWeaponIdx = offhandWeaponIdx;
		else
			activeWeaponIdx = mainWeaponIdx;
		
		if(weaponChangeEvent != null)
			weaponChangeEvent(currentWeaponType);
		
		instance.ChangeWeaponModel(currentWeaponType);
		instance.Recache();
		instance.Unload();
        instance.Reload();

    }

  /// <summary>
  /// Changes the weapon model
  /// </summary>
  /// <param name="wType">W type.</param>
  public void ChangeWeaponModel(WeaponType wType)
  {
    // Hides every model before one is shown; the try/catch covers weapon levels with no model
    // assigned.
    for (int i = 0; i < weapons.Length; i++)
    {
      for (int j = 0; j < weapons[i].upgradeLevels.Length; j++)
      {
        try { weapons[i].upgradeLevels[j].weaponModel.SetActive(false); } catch (NullReferenceException) { }
      }
    }
    for (int j = 0; j < minigun.Length; j++)
    {
            minigun[j].weaponModel.SetActive(false);
        }

        // WeaponType.None leaves every model hidden, as Awake uses it.
        if (wType != WeaponType.None)
        {
            // The model is chosen from activeWeaponIdx through currentWeaponUpgradeParams, not
            // from wType.
            currentWeaponUpgradeParams.weaponModel.SetActive(true);
            currentWeaponUpgradeParams.weaponRenderer.material.mainTexture = currentWeaponUpgradeParams.weaponTexture;
        }
    }

  /// <summary>
  /// Gets the max angle that this boosted/not boosted weapon can fire
  /// </summary>
  /// <returns>The max fire angle.</returns>
  public float GetMaxFireAngle() {
		return fireAngleCache;
	}

	/// <summary>
	/// Resets the weapon. Meant for onReset event call
	/// </summary>
	public void Reset() {

		// The minigun is turned off first, so the unload and refill below apply to the regular
		// weapon.
		if(activeWeaponIdx == MINIGUN_INDICATOR_IDX) {
			SwitchMinigun(false);
		}
			
		StopAllCoroutines();
		// Passing the current finger id guarantees StopFire accepts the call.
		StopFire(triggerFingerId);

		cachedTransform = GetComponent<Transform>();
		
		// Unload followed by AfterReload refills the clip at once, with no reload delay.
		Unload();
		AfterReload();
		
		AnimAndFXManager.instance.ChangeWeapon(currentWeaponType);
	}

	/// <summary>
	/// Recache all the variables (damage, reload rate, etc), according to current upgrade level
	/// </summary>
	public void Recache() {
		// The equipped clothing set scales clip size and the result is truncated. Example: 10 ×
		// 1.25 = 12.5 gives 12.
		clipSizeCache = currentWeaponUpgradeParams.clipSize;

      if (DWBruceClothing.equippedSet != null)
          clipSizeCache = (int)(clipSizeCache * DWBruceClothing.equippedSet.clipSizeMultiplayer);
      
      damageCache = currentWeaponUpgradeParams.damage;
		reloadTimeCache = currentWeaponUpgradeParams.reloadTime;
		fireRateCache = currentWeaponUpgradeParams.fireRate;
		fireAngleCache = currentWeaponUpgradeParams.maxFireAngle;

		if(AnimAndFXManager.instance)
			AnimAndFXManager.instance.ChangeWeapon(currentWeaponType);
	}
	
	/// <summary>
	/// The getter reads the equipped ammo slot. The setter unloads the clip into the old type's
	/// reserve, equips the new type, loads that type's reserve from PlayerInfo and reloads.
	/// </summary>
	private BulletType selectedCartridges {
		get {
			return DWEquipmentManager.bulletSlot;
		}
		set {
			Unload();
			DWEquipmentManager.EquipAmmo(value);
			bullets[value] = PlayerInfo.GetAmmoAmount(value);
            Reload();
		}
	}

	/// <summary>
	/// A type with no entry yet starts at amount rather than being added to.
	/// </summary>
	public void AddBullets(BulletType type, int amount) {
		if(!bullets.ContainsKey(type))
			bullets[type] = amount;
		else
			bullets[type] += amount;
		
		UIControl.instance.UpdateBulletCount(bullets[type]);
	}

	public void SyncBullets() {
		// Skipped in try mode and the tutorial, so their temporary ammo is not overwritten with
		// saved counts.
		if(TryModeInfo.tryModeActive || TutorialManager.currentState == TutorialState.InProgress || TutorialManager.currentState == TutorialState.MenuWalkthrough)
			return;
	  if (currentWeaponType == WeaponType.Minigun)
      return;
    
    // These assignments replace the in-memory reserves with the saved amounts; clip rounds are not
    // touched.
    bullets[BulletType.Basic] = PlayerInfo.GetAmmoAmount(BulletType.Basic);
		bullets[BulletType.Explo] = PlayerInfo.GetAmmoAmount(BulletType.Explo);
		bullets[BulletType.Piercing] = PlayerInfo.GetAmmoAmount(BulletType.Piercing);
		
		if(UIControl.instance != null)
			UIControl.instance.UpdateBulletCount(DWSupportManager.InfiniteAmmo() ? -1 : bullets[selectedCartridges]);
	}

	/// <summary>
	/// Reserve rounds per type outside the clip; entries are created lazily by StartWeapon, Reload,
	/// AddBullets and SyncBullets.
	/// </summary>
	Dictionary<BulletType, int> bullets = new Dictionary<BulletType, int>();

	private int clipSizeCache;
	private float damageCache;
	private float reloadTimeCache;
	private float fireRateCache;
	private float fireAngleCache;
	
	/// <summary>
	/// Static, so the slot choice is shared by every access through the static members.
	/// </summary>
	private static int activeWeaponIdx;
	private static int mainWeaponIdx;
	private static int offhandWeaponIdx;
	/// <summary>
	/// Slot index saved when the minigun starts and restored when it ends.
	/// </summary>
	private int oldActiveIdx;

	public static Weapon instance;
	public WeaponParamsAggregat[] weapons;
	public WeaponParams[] minigun;

	public GameObject exploFX;
	private ParticleSystem exploFxParticles;
	private DWBruceClothing bruceClothing;
	private Transform cachedTransform;
	public bool autofire;
	public static Action<BulletType> outOfAmmoEvent;

	void Awake() {
		instance = this;
		// All models start hidden until StartWeapon shows the equipped one.
		ChangeWeaponModel(WeaponType.None);
	}
	
	public void StartWeapon() {
      cachedTransform = GetComponent<Transform>();bruceClothing = UnityEngine.Object.FindObjectOfType<DWBruceClothing>();

      exploFxParticles = exploFX.GetComponent<ParticleSystem>();

        WeaponType weap1 = DWEquipmentManager.firstWeaponSlot;

        mainWeaponIdx = (int)weap1;
        // The first slot is both the main weapon and the one active at start.
        activeWeaponIdx = (int)weap1;

        if (DWEquipmentManager.secondWeaponSlot != WeaponType.None)
            offhandWeaponIdx = (int)DWEquipmentManager.secondWeaponSlot;
        else
            offhandWeaponIdx = -1;

        // Recache must precede the clip fill, because AfterReload uses clipSizeCache.
        Recache();

        bullets[selectedCartridges] = PlayerInfo.GetAmmoAmount(selectedCartridges);

        if (UIControl.instance != null)
        {
            UIControl.instance.UpdateBulletCount(DWSupportManager.InfiniteAmmo() ? -1 : bullets[selectedCartridges]);
            UIControl.instance.UpdateClip(0);
        }

        AfterReload();

        ChangeWeaponModel(currentWeaponType);

        nextAllowedFireTime = 0;

        GameController.instance.gameEndEvent += GameEndHandler;
        
        if(autofire)
            StartCoroutine(RapidFire());
    }

    private void GameEndHandler() {
		// Stops firing, direction tracking and any pending reload when the game ends.
		StopAllCoroutines();
	}

  private void OnDestroy()
  {
        GameController.instance.gameEndEvent -= GameEndHandler;
    }

  /// <summary>
  /// Enabling saves the active slot and unloads first, so clip rounds go back to the regular
  /// weapon's cartridge. Disabling only acts while the minigun is active. Either way the stats are
  /// recached and the clip is refilled at once.
  /// </summary>
  public static void SwitchMinigun(bool enable) {
		if(enable) {
			instance.oldActiveIdx = activeWeaponIdx;
			instance.Unload();
			activeWeaponIdx = MINIGUN_INDICATOR_IDX;
			instance.Recache();
			instance.AfterReload();
		}
		else {
			if(activeWeaponIdx != MINIGUN_INDICATOR_IDX)
				return;
				
			instance.Unload();
			activeWeaponIdx = instance.oldActiveIdx;
			instance.Recache();
			instance.AfterReload();
		}
		
		AnimAndFXManager.instance.ChangeWeapon(currentWeaponType);
		instance.ChangeWeaponModel(currentWeaponType);
	}

	private bool _fireBlocked = false;
	public bool fireBlocked { 
		get {
			// Firing is also blocked whenever the game is not playing; the setter changes only the
			// manual flag, which Reload and AfterReload write directly.
			return !GameController.instance.IsPlaying() || _fireBlocked;
		}
		set {
			_fireBlocked = value;
		}
	}

	public IEnumerator WaitForFire() {
		// Lets callers yield until firing has started.
		while(!isFiring)
			yield return null;
	}

	public bool isFiring = false;
	public bool reloadInProgress = false;
	/// <summary>
	/// -1 means no finger is holding the trigger.
	/// </summary>
	private int triggerFingerId = -1;

	private float lastFireDirectionNormalized = 0;

	/// <summary>
	/// Only the first touch starts sound, animation and the coroutines. Later touches only take
	/// over triggerFingerId, so only the finger that touched last can stop the fire.
	/// </summary>
	public void StartFire(int fingerId) {
      if (fireBlocked) return;

      if (triggerFingerId == -1)
      {
          if (currentWeaponType == WeaponType.Minigun || currentWeaponType == WeaponType.Weapon12 || currentWeaponType == WeaponType.Weapon11 || currentWeaponType == WeaponType.Weapon10)
          {
              if (AudioControl.instance != null) AudioControl.instance.MinigunFireStart();
          }
          else if (currentWeaponType == WeaponType.Weapon9 || currentWeaponType == WeaponType.Weapon8 || currentWeaponType == WeaponType.Weapon7)
          {
              if (AudioControl.instance != null) AudioControl.instance.MachinegunFireStart();
          }

          AnimAndFXManager.instance.StartFire();
		
          isFiring = true;
        GameController.instance.SetSpeed(-1);

        // An earlier RapidFire may still be in its one-second tail, so it is stopped before a new
        // one starts and two loops never overlap.
        if (null != rapidFireC)
        {
            StopCoroutine(rapidFireC);
            rapidFireC = null;
        }

        rapidFireC = RapidFire();
        StartCoroutine(rapidFireC);
        StartCoroutine(FireDirection());
      }

      triggerFingerId = fingerId;
	}

  /// <summary>
  /// Runs every frame while firing. The cross product of forward and the target direction, times 2,
  /// gives 2·sin of the angle between unit vectors, and the sign of y gives the side. Example: 30°
  /// gives 1.0, and blending halfway with a previous 0 gives 0.5 for the aim animation.
  /// </summary>
  public IEnumerator FireDirection()
  {
    while (isFiring)
    {
	      try {
		      actualFireDirection = ZombieSpawner.GetFireDirection(cachedTransform.forward, true);
	      } catch(Exception) {
	      }
	      Vector3 tmpAngle = Vector3.Cross (cachedTransform.forward, actualFireDirection) * 2;
	
			  float normalizedAngle = Mathf.Sign(tmpAngle.y) * tmpAngle.magnitude;
	    	normalizedAngle = Mathf.Lerp(lastFireDirectionNormalized, normalizedAngle, 0.5f);
	    	AnimAndFXManager.instance.Target(normalizedAngle);
      
	    	lastFireDirectionNormalized = normalizedAngle;
		    yield return null;
    }
  }

  public void StopFire(int fingerId) {
	  	// Calls for any other finger are ignored, so lifting a second finger does not stop fire.
	  	if(fingerId != triggerFingerId) //Makes sure we're only stopping our own fire
			return;

        if (AudioControl.instance != null) AudioControl.instance.MachinegunFireStop();
        if (AudioControl.instance != null) AudioControl.instance.MinigunFireStop();

        triggerFingerId = -1;
    // Clearing isFiring ends the RapidFire and FireDirection loops on their next pass.
    isFiring = false;
    if (GameController.instance)
    {
      GameController.instance.SetSpeed(-1);
    }
  }

	float nextAllowedFireTime;

	IEnumerator rapidFireC;

	/// <summary>
	/// The first yield delays the first shot by a frame. The interval is 1 / (rate × powerup
	/// multiplier × clothing multiplier); for example 5 × 2 × 1 gives 0.1 s.
	/// </summary>
	private IEnumerator RapidFire() {
		yield return null;
		while(isFiring || autofire) {
            if (!fireBlocked)
            {
                Fire();
            }

			yield return new WaitForSeconds(1f / (fireRateCache * DWPowerupManager.fireRateMultiplier * bruceClothing.GetCurrent().fireRateMultiplier));
        }
        // After the loop ends it waits one second before stopping the fire animation and clearing
        // the handle that StartFire checks.
        yield return new WaitForSeconds(1f);
		AnimAndFXManager.instance.StopFire();
		rapidFireC = null;
	}

	public bool running;
	public Transform bulletAnchor;

  /// <summary>
  /// Reloads the weapon
  /// </summary>
  /// <param name="reloadFromFiringEmpty">are we reloading the weapon because we tried to fire it and it ran out of ammo</param>
  public void Reload(bool reloadFromFiringEmpty = false) {
		// Does nothing when the clip is full or a reload is already running.
		if(roundsLeftInCurrentClip == clipSizeCache)
			return;	
		
		if (reloadInProgress)
			return;

            reloadInProgress = true;

            GameController.instance.SetSpeed(-1);
            // Firing stays blocked until AfterReload clears the flag.
            _fireBlocked = true;
            if (AudioControl.instance != null)
                AudioControl.instance.PauseWeaponFire();

		// The reserve entry for the selected type is loaded from PlayerInfo on first use.
		if(!bullets.ContainsKey(selectedCartridges)) {
			bullets[selectedCartridges] = PlayerInfo.GetAmmoAmount(selectedCartridges);
		}
		// Auto-buy runs here only for manual reloads; Fire already tries to buy before calling
		// Reload(true).
		if(DWSettings.autoBuyAmmo && bullets[selectedCartridges] == 0 && !reloadFromFiringEmpty) {
			TryBuyingAmmo(true);
		}
		// Fast reload skips the wait and fills the clip at once.
		if(DWSupportManager.FastReloadActive()) {
			AfterReload();
		}
		else {
			StartCoroutine(InvokeAfterReload(reloadFromFiringEmpty));
		}
	}

	/// <summary>
	/// A reload started by firing empty gets an extra 0.3 s before the animation. Both timers count
	/// down only while the game is playing, so pausing freezes the reload.
	/// </summary>
	private IEnumerator InvokeAfterReload(bool reloadFromFiringEmpty) {
		float t = 0;
		
		if (reloadFromFiringEmpty)
			t += .3f;
		
		while(t > 0) {
			yield return null;
			if(GameController.instance.IsPlaying())
				t -= Time.deltaTime;
		}
		
		
		AnimAndFXManager.instance.Reload();
		t = reloadTimeCache;
		
		while(t > 0) {
			yield return null;
			if(GameController.instance.IsPlaying())
				t -= Time.deltaTime;
		}
		AfterReload();
	}

	private void AfterReload() {
		// Example: clip size 30, 12 left and a reserve of 10 gives 18 needed, capped to 10, so the
		// clip ends at 22 and the reserve at 0. With infinite ammo there is no cap and the reserve
		// is unchanged.
		int roundsNeeded = clipSizeCache - roundsLeftInCurrentClip;
		
		if(!DWSupportManager.InfiniteAmmo() && roundsNeeded > bullets[selectedCartridges])
			roundsNeeded = bullets[selectedCartridges];
		
		roundsLeftInCurrentClip += roundsNeeded;
		
		if(!DWSupportManager.InfiniteAmmo())
			bullets[selectedCartridges] -= roundsNeeded;

		if(UIControl.instance != null) {
			UIControl.instance.UpdateClip(roundsLeftInCurrentClip);
			UIControl.instance.UpdateBulletCount(DWSupportManager.InfiniteAmmo() ? -1 : bullets[selectedCartridges]);
		}

		// The reserve is saved after every fill, so spent rounds persist.
		PlayerInfo.SetAmmoAmount(selectedCartridges, bullets[selectedCartridges]);

        if (AudioControl.instance != null)
            AudioControl.instance.RestartWeaponFire();

        _fireBlocked = false;
        reloadInProgress = false;
        GameController.instance.SetSpeed(-1);
    }

    /// <summary>
    /// Skipped in try mode and the tutorial. Otherwise clip rounds return to the reserve only for
    /// Basic, Piercing and Explo on a non-minigun weapon, and in every other case the clip is
    /// simply emptied.
    /// </summary>
    public void Unload() {
	  if (TryModeInfo.tryModeActive)
		return;

	  if (TutorialManager.currentState == TutorialState.InProgress || TutorialManager.currentState == TutorialState.MenuWalkthrough)
		return;
			
		if(currentWeaponType != WeaponType.Minigun) {
			if(selectedCartridges == BulletType.Basic || selectedCartridges == BulletType.Piercing || selectedCartridges == BulletType.Explo)
				bullets[selectedCartridges] += roundsLeftInCurrentClip;
		}
			
		roundsLeftInCurrentClip = 0;
		
		UIControl.instance.UpdateClip(roundsLeftInCurrentClip);
		UIControl.instance.UpdateBulletCount(DWSupportManager.InfiniteAmmo() ? -1 : bullets[selectedCartridges]);
		
		PlayerInfo.SetAmmoAmount(selectedCartridges, bullets[selectedCartridges]);
	}

	private int roundsLeftInCurrentClip;

	public void Fire() {
		// Nothing fires unless the external running flag is set.
		if(!running)
			return;
		
		if(Time.time < nextAllowedFireTime)
			return;
		// The same interval as RapidFire, enforced here so extra Fire calls cannot exceed the
		// rate.
		nextAllowedFireTime = Time.time + (1f / (fireRateCache * DWPowerupManager.fireRateMultiplier * bruceClothing.GetCurrent().fireRateMultiplier));
		
		if(roundsLeftInCurrentClip > 0) {
			bool burstShotgun = false;
			
			// Autofire shots leave the clip untouched.
			if(!autofire) {
				roundsLeftInCurrentClip --;
				// With fast reload the clip refills as soon as the last round is fired.
				if(DWSupportManager.FastReloadActive() && roundsLeftInCurrentClip == 0) {
					AfterReload();
				}

				// Raised when the reserve for the selected type is empty, even while rounds are
				// still in the clip.
				if(bullets[selectedCartridges] == 0 && outOfAmmoEvent != null)
					outOfAmmoEvent(selectedCartridges);
				
				UIControl.instance.UpdateClip(roundsLeftInCurrentClip);
			}
			if(currentWeaponType == WeaponType.Weapon1 || currentWeaponType == WeaponType.Weapon2 || currentWeaponType == WeaponType.Weapon3) {
				if(AudioControl.instance != null)
					AudioControl.instance.PistolFire();
			}
			else if(currentWeaponType == WeaponType.Weapon4 || currentWeaponType == WeaponType.Weapon5 || currentWeaponType == WeaponType.Weapon6) {
				// Weapons 4 to 6 fire three bullets per shot.
				burstShotgun = true;
				if(AudioControl.instance != null)
					AudioControl.instance.ShotgunFire();
			}
			else if(currentWeaponType == WeaponType.Weapon7 || currentWeaponType == WeaponType.Weapon8 || currentWeaponType == WeaponType.Weapon9) {
				if(AudioControl.instance != null)
					AudioControl.instance.MachinegunFire();
			}
			else if(currentWeaponType == WeaponType.Weapon10 || currentWeaponType == WeaponType.Weapon11 || currentWeaponType == WeaponType.Weapon12 || currentWeaponType == WeaponType.Minigun) {
				if(AudioControl.instance != null)
					AudioControl.instance.MinigunFire();
			}
			
			Flash();
			AnimAndFXManager.instance.Fire();
			
			DWEnemy e;
			
			int bulletCount = 1;
			
			if(burstShotgun)
				bulletCount = 3;
			
			// The targeted list is cleared once per shot, before all of its bullets pick targets.
			ZombieSpawner.instance.ClearTargetedZombieList();
            for (int i = 0; i < bulletCount; i++) {
                e = ZombieSpawner.instance.GetTargetedZombie(cachedTransform.forward, false);
				switch(selectedCartridges) {
					case BulletType.Basic:
                        // Basic rounds damage only the targeted enemy, and only within
                        // MAX_DISTANCE.
                        if (e != null && Vector3.Distance(transform.position, e.transform.position) < MAX_DISTANCE) {
                            e.Damage(damageCache);
                        }
                        break;
					case BulletType.Explo:
						if(e != null) {
							// continue moves on to the next bullet of this shot, so a target that
							// is too far gets no explosion.
							if (Vector3.Distance(cachedTransform.position, e.transform.position) > MAX_DISTANCE)
								continue;
							exploFX.transform.position = e.transform.position + Vector3.up * 7;
							exploFX.SetActive(true);
							exploFxParticles.Stop(true);
							exploFxParticles.Play(true);

							ZombieAI za;
                            Collider[] cols = Physics.OverlapSphere(e.transform.position, exploRadius, ZOMBIE_LAYER); 
                            for (int y = 0; y < cols.Length; y++)
                            {
                                za = cols[y].GetComponent<ZombieAI>();
                                if (za != null)
                                {
                                    // Damage falls off along exploDamageDistribution by distance
                                    // over radius. Example: radius 10 and a zombie 5 away
                                    // evaluates the curve at 0.5.
                                    za.Damage(damageCache * exploDamageDistribution.Evaluate(Vector3.Distance(cols[y].transform.position, e.transform.position) / exploRadius));
                                }
							}
						}
						break;
					case BulletType.Piercing:
						if(e != null) {
							Ray r = new Ray(transform.position, e.transform.position - transform.position);
							// Piercing rounds damage every zombie collider on the ray toward the
							// target, up to MAX_DISTANCE.
							RaycastHit[] hits = Physics.RaycastAll(r, MAX_DISTANCE, ZOMBIE_LAYER);

							for(int idx = 0; idx < hits.Length; idx++) {
								ZombieAI zai = null;
								if(hits[idx].collider)
									zai = hits[idx].collider.GetComponent<ZombieAI>();
								if(zai != null)
									zai.Damage(damageCache);
							}
						}
						break;
					default:
						// Unlimited and None are not handled as cartridges here, so firing with
						// them throws.
						throw new Exception("Unsupported bullet type: " + selectedCartridges);
				}
			}
			
		}
		else {
			// With an empty clip, auto-buy runs first. The reload starts only if rounds are
			// available and passes true for the extra delay and to skip buying again.
			if(DWSettings.autoBuyAmmo && bullets[selectedCartridges] == 0)
				TryBuyingAmmo(true);
			
			if(DWSupportManager.InfiniteAmmo() || bullets[selectedCartridges] > 0)
				Reload(true);
		}

	}
	
	/// <summary>
	/// Limit used both for Basic and Explo target distance and for the piercing ray length.
	/// </summary>
	public int MAX_DISTANCE = 300;
	public int exploRadius = 10;
	public AnimationCurve exploDamageDistribution;
	
	/// <summary>
	/// Tries buying the selected ammo and initiates the Flash if money not as expected
	/// Shorthand for TryBuyingAmmo(false)
	/// </summary>
	public bool TryBuyingAmmo() {
		return TryBuyingAmmo(false);
	}
	
	public bool TryBuyingAmmo(bool fromAuto)
	{
		// Manual purchases are refused during a reload; auto-buys are not.
		if (reloadInProgress && !fromAuto)
			return false;
		
		// Below the required level, an auto-buy falls back to Basic cartridges, and that setter
		// reloads.
		if(DWShopInfo.bulletRequiredLevel[selectedCartridges] > PlayerInfo.Level) {
			UIControl.instance.NotEnoughMoneyFlash();
			if(fromAuto)
				selectedCartridges = BulletType.Basic;
			return false;
		}

		if(GameController.instance.coinsThisRun >= DWShopInfo.bulletPriceNormal[selectedCartridges] && DWShopInfo.bulletRequiredLevel[selectedCartridges] <= PlayerInfo.Level) {
			
			// The price is paid from this run's coins, and the pack is added to the saved totals.
			GameController.instance.coinsThisRun -= DWShopInfo.bulletPriceNormal[selectedCartridges];
			
			int amm = DWShopInfo.bulletAmountInPack[selectedCartridges];

			switch(selectedCartridges) {
				case BulletType.Basic:
					PlayerInfo.bulletsNormal += amm;
					break;
				case BulletType.Explo:
					PlayerInfo.bulletsExplo += amm;
					break;
				case BulletType.Piercing:
					PlayerInfo.bulletsPiercing += amm;
					break;
				case BulletType.Unlimited:
					break;
			}

			UIControl.instance.ShowSpendMoney(DWShopInfo.bulletPriceNormal[selectedCartridges]);
			PlayerInfo.Save();
			
			DWUIUpdater.UpdateBullets();
			GameController.instance.UpdateCoins();
			// SyncBullets copies the new saved totals into the in-memory reserves and the UI.
			SyncBullets();
			return true;
		}
		else {
			UIControl.instance.NotEnoughMoneyFlash();
			// A failed auto-buy on a special type falls back to Basic. Basic itself just fails, so
			// the same purchase is not retried.
			if(fromAuto && selectedCartridges != BulletType.Basic) {
				selectedCartridges = BulletType.Basic;
				//no use trying to buy, same calls
				return false;
			}
		}
		return false;
	}
	
	void Flash() {
		// Each shot plays the current weapon's muzzle flash, or the minigun's while the minigun is
		// active.
		currentWeaponUpgradeParams.muzzleFlash.Fire();
	}
}
