/*
 * Runs a single play session of the runner: Awake maps the equipped support slots, chooses
 * survival or chapter mode and initialises the town, UI and timers, and StartGame waits for
 * canStart, counts down, then Run resets the per-run counters and starts every subsystem. During
 * play, static events from road segments, enemies and touches drive turns, kills, coins and
 * distance. A run ends through GameOver (freeze, then offer a paid continue) or WinLevel.
 * FinishRun and AccountRunData commit results once per run. The State field gates touch input,
 * pausing and the back button, and the static instance lets other scripts reach this controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// HardwareBackAction fulfils IHardwareBackable, and Awake and OnDestroy pair up the static event
/// subscriptions.
/// </summary>
public class GameController : MonoBehaviour, IHardwareBackable
{
	/// <summary>
	/// Seconds of invulnerability after Continue, until StopInvulnerable clears recentlyContinued.
	/// </summary>
	private const float CONFIG_CONTINUE_SHIELD_TIME = 5.0f;
	private const bool godMode = false;
	public const bool autoTurn = true;
	/// <summary>
	/// Reset sets Ready, the start countdown and UnpauseC set CountingDown, and GameOver and
	/// WinLevel set Finished. Touches, CanBePaused and IsPlaying act only in Playing.
	/// </summary>
	private enum State
	{
		Ready, CountingDown, Playing, Finished,
	}
	
	
	public Camera mainCamera;
	
	/// <summary>
	/// StartGameC polls this every frame and does not begin the countdown until another script sets
	/// it true.
	/// </summary>
	[NonSerialized] public bool canStart;
	
	private State currentState;
	/// <summary>
	/// Set in Awake, so it points at the controller whose Awake ran last.
	/// </summary>
	public static GameController instance;
	public TownBuilder townBuilder;
	public Town town;
	public Cap cap;
	public Weapon weapon;
	public ZombieSpawner zombieSpawner;
	
	/// <summary>
	/// Raised first thing in FinishRun, before the weapon is unloaded and supports are stopped.
	/// </summary>
	public event Action gameEndEvent;
	
	/// <summary>
	/// Holds the run's coins in encoded form. Read and write it only through coinsThisRun, which
	/// Awake, Run and Reset set to 0.
	/// </summary>
	private int coinsCollected = -121;
	/// <summary>
	/// Coins and skulls go to the run counters, so they are multiplied and committed at the end of
	/// the run. Every other reward type goes straight to TryModeInfo in try mode, or to PlayerInfo
	/// otherwise.
	/// </summary>
	public void Award(DWReward what)
	{
		switch( what.rewardType )
		{
			case RewardType.Coins: coinsThisRun += what.amount; 
			break;
			case RewardType.Skulls: SpecialCoinsCollected += what.amount;
			break;
			default: 
			if( TryModeInfo.tryModeActive )
			{
				TryModeInfo.Award(what);
			}
			else
			{
				PlayerInfo.Award(what);
			}
			break;
		}
	}
	
	/// <summary>
	/// The setter subtracts 95 and XORs with 38, and the getter undoes those steps in reverse
	/// order. Writing 100 stores 5 ^ 38 = 35. Reading 35 gives 35 ^ 38 = 5, plus 95 = 100.
	/// </summary>
	public int coinsThisRun
	{
		set{coinsCollected = (value - 95) ^ 38;}
		get{return (coinsCollected ^ 38) + 95;}
	}
	
	/// <summary>
	/// Multiplies in float, then truncates toward zero. For example, 7 coins with a 1.5 multiplier
	/// gives 10.5, which returns 10.
	/// </summary>
	public int GetMultipliedCoinsThisRun()
	{
		float result = coinsThisRun;
		result *= DWSupportManager.coinsMultiplier;
		return (int)result;
	}

	/// <summary>
	/// Encoded skull count. XOR is its own inverse, so the setter and getter apply the same key.
	/// </summary>
	private int specialCoinsCollected = 4919;
	public int SpecialCoinsCollected
	{
		set{specialCoinsCollected = value ^ 4919;}
		get{return specialCoinsCollected ^ 4919 ;}
	}
	
	/// <summary>
	/// The skull multiplier comes from the equipped clothing set, not the support manager. With no
	/// set equipped, the raw count is returned.
	/// </summary>
	public int GetMultipliedSpecialCoinsCollected()
	{
		float result = SpecialCoinsCollected;
		if (DWBruceClothing.equippedSet != null) result *= DWBruceClothing.equippedSet.coinAndSkullMultiplier;
		return (int)result;
	}

	/// <summary>
	/// Stored as (value + 61) ^ 89 and read back with XOR, then minus 61. Writing 10 stores 71 ^ 89
	/// = 30, and reading 30 gives 30 ^ 89 = 71, minus 61 = 10.
	/// </summary>
	private int distanceTravelled = 0;	
	public int DistanceTravelled
	{
		set{distanceTravelled = (value + 61) ^ 89;}
		get{return (distanceTravelled ^ 89) - 61;}
	}

	/// <summary>
	/// Assigned by TurnSegmentEntered. Turn and Continue dereference it, so they rely on a turn
	/// segment having been entered.
	/// </summary>
	private TurnRoadSegment currentTurn;
	private bool canTurnLeft;
	private bool canTurnRight;
	
	/// <summary>
	/// Set by StartTurning once the cap starts turning. TurnThresholdReached commits the turn, then
	/// clears it.
	/// </summary>
	private bool willTurn;
	private Direction turnDir;
	
	/// <summary>
	/// Defibrilator cost of the next continue. Awake and Reset set it to 1 through the property,
	/// and each Continue doubles it, giving 1, 2, 4, 8.
	/// </summary>
	private int nextContinueCost = 1;
	private int NextContinueCost
	{
		set{nextContinueCost = (value + 13) ^ 45;}
		get{return (nextContinueCost ^ 45) - 13;}
	}
	
	/// <summary>
	/// Fractional scaled distance carried between AddDistanceTravelled calls, so that small steps
	/// still add up.
	/// </summary>
	private float distanceRemainder = 0;
	
	private StreetCompletionTimer streetTimer;
	
	private RunTimer runTimer;
	public RunTimer GetRunTimer()
	{
		return runTimer;
	}
	private bool isPaused;
	private bool canBePaused;
	private bool canExit;
	
	/// <summary>
	/// When true, Continue steers into the first open side of currentTurn. Reset and Continue clear
	/// it.
	/// </summary>
	private bool lostAtTurn;
	
	/// <summary>
	/// Stops the record checks once set and is stored in the RunData snapshot. Reset clears it.
	/// </summary>
	private bool recordBeaten;
	private RunData currentRunData;
	private AudioControl audioControl;
	public UIControl ui;
	/// <summary>
	/// In seconds. Awake sets -1 for survival or the chapter's limit, and Run overrides it with
	/// TryModeInfo.timeLimit in try mode.
	/// </summary>
	public float timelimit = 90;
	
	/// <summary>
	/// The indices must match the switches in Awake: 0 Grenade, 1 Multicoins, 2 FastReload, 3
	/// Defibrilator.
	/// </summary>
	[Tooltip("in order: [Grenade, Multicoins, FastReload, Defibrilator]")]
	public DWSupport[] availableSupports;
	
	/// <summary>
	/// Try mode takes precedence over the chapter check when choosing the category. After the
	/// screen hit, one event per equipment slot reports the slot's item with its level or amount.
	/// </summary>
	private void RunStartAnalytics()
	{
		string eventCategory;
		if(TryModeInfo.tryModeActive)
		{
			eventCategory = "GAME-TryMode";			
		}
		else if(DWChapters.selectedChapter == null)
		{
			eventCategory = "GAME-Survival";
		}
		else
		{
			eventCategory = "GAME-Chapter-ID_"+DWChapters.selectedChapter.ID;
		}
		
		GoogleUniversalAnalytics.Instance.sendAppScreenHit(eventCategory);
		GoogleUniversalAnalytics.Instance.sendEventHit("GameEquipment","Weapon1",DWEquipmentManager.firstWeaponSlot.ToString(),PlayerInfo.GetWeaponLevel(DWEquipmentManager.firstWeaponSlot));
		GoogleUniversalAnalytics.Instance.sendEventHit("GameEquipment","Weapon2",DWEquipmentManager.secondWeaponSlot.ToString(),PlayerInfo.GetWeaponLevel(DWEquipmentManager.secondWeaponSlot));
		GoogleUniversalAnalytics.Instance.sendEventHit("GameEquipment","Ammo",DWEquipmentManager.bulletSlot.ToString(),PlayerInfo.GetAmmoAmount(DWEquipmentManager.bulletSlot));
		GoogleUniversalAnalytics.Instance.sendEventHit("GameEquipment","Support1",DWEquipmentManager.firstSupportSlot.ToString(),PlayerInfo.GetSupportAmount(DWEquipmentManager.firstSupportSlot));
		GoogleUniversalAnalytics.Instance.sendEventHit("GameEquipment","Support2",DWEquipmentManager.secondSupportSlot.ToString(),PlayerInfo.GetSupportAmount(DWEquipmentManager.secondSupportSlot));
	}
	/// <summary>
	/// The suffix prefers a win, then time over, else death; a chapter 3 run lost on time reports
	/// "GAME-Chapter-ID_3-TIME_OVER". The stats sent are the multiplied values the player is
	/// credited with.
	/// </summary>
	private void RunEndAnalytics(bool won, bool timeOver)
	{
		string eventCategory, eventCategoryDetails;
		if(TryModeInfo.tryModeActive)
		{
			eventCategory = "GAME-TryMode";
			eventCategoryDetails = "TryMode";
		}
		else if(DWChapters.selectedChapter == null)
		{
			eventCategory = "GAME-Survival";
			eventCategoryDetails = "Survival";
		}
		else
		{
			eventCategory = "GAME-Chapter-ID_"+DWChapters.selectedChapter.ID;
			eventCategoryDetails = "Chapter-ID_"+DWChapters.selectedChapter.ID;
		}
		if(won){ eventCategory += "-WIN"; }
		else if(timeOver){ eventCategory += "-TIME_OVER"; }
		else { eventCategory += "-DEATH"; }
		
		GoogleUniversalAnalytics.Instance.sendAppScreenHit(eventCategory);
		
		GoogleUniversalAnalytics.Instance.sendEventHit("GameStats","Zombies",eventCategoryDetails, zombiesKilledThisRun);
		GoogleUniversalAnalytics.Instance.sendEventHit("GameStats","Coins",eventCategoryDetails, GetMultipliedCoinsThisRun());
		GoogleUniversalAnalytics.Instance.sendEventHit("GameStats","Skulls",eventCategoryDetails, GetMultipliedSpecialCoinsCollected());
		GoogleUniversalAnalytics.Instance.sendEventHit("GameStats","Distance",eventCategoryDetails, DistanceTravelled);
	}
	
	/// <summary>
	/// The supports must be mapped into PlayerInfo before anything reads support1 or support2. A
	/// SupportType outside the listed cases throws and aborts the rest of Awake.
	/// </summary>
	void Awake()
	{
		switch( DWEquipmentManager.firstSupportSlot )
		{
			case SupportType.Grenade: PlayerInfo.support1 = availableSupports[0]; break;
			case SupportType.Multicoins: PlayerInfo.support1 = availableSupports[1]; break;
			case SupportType.FastReload: PlayerInfo.support1 = availableSupports[2]; break;
			case SupportType.Defibrilator: PlayerInfo.support1 = availableSupports[3]; break;
			case SupportType.None: PlayerInfo.support1 = null; break;
			default: throw new Exception("Unsupported support type");
		}
		switch( DWEquipmentManager.secondSupportSlot )
		{
			case SupportType.Grenade: PlayerInfo.support2 = availableSupports[0]; break;
			case SupportType.Multicoins: PlayerInfo.support2 = availableSupports[1]; break;
			case SupportType.FastReload: PlayerInfo.support2 = availableSupports[2]; break;
			case SupportType.Defibrilator: PlayerInfo.support2 = availableSupports[3]; break;
			case SupportType.None: PlayerInfo.support2 = null; break;
			default: throw new Exception("Unsupported support type");
		}
		Global.Init();
		
		
		instance = this;
		
		// No selected chapter means survival mode, with an unlimited street length in townBuilder
		// and the matching static flag on ZombieSpawner.
		if (DWChapters.selectedChapter == null)
		{
			townBuilder.limitedLengthMode = false;
			_survivalMode = true;
			ZombieSpawner.survivalMode = true;
		}
		else
		{
			townBuilder.limitedLengthMode = true;
			_survivalMode = false;
			ZombieSpawner.survivalMode = false;
		}
		if(_survivalMode) { timelimit = -1; }
		// Each subsystem receives this controller. The two timers are looked up among this
		// object's children, so both components must exist there.
		townBuilder.Init(town);
		ui.Init(this);
		town.Init(this);
		streetTimer = GetComponentInChildren<StreetCompletionTimer>();
		streetTimer.Init(this);
		runTimer = GetComponentInChildren<RunTimer>();
		runTimer.Init(this);
		// Restores normal speed, because EndingAnimation changes Time.timeScale.
		Time.timeScale = 1;
		
		// These go through the properties, so the encoded fields hold a real zero before the run
		// starts.
		DistanceTravelled = 0;
		coinsThisRun = 0;
		NextContinueCost = 1;
		
		// Runs after the survival -1 assignment, so chapter runs end up with the chapter's own
		// time limit and segment count.
		if(!_survivalMode)
		{
			townBuilder.totalSegments = DWChapters.selectedChapter.length;
			timelimit = DWChapters.selectedChapter.timelimit;
		}
		
		// All subscriptions are to static events, so OnDestroy removes them to stop them calling
		// into a destroyed controller.
		RegisterForEvents();
	}
	void OnDestroy()
	{
		UnregisterFromEvents();
	}
	
	private bool _survivalMode;
	// Detects if the game is in endless mode. Cannot be changed after Awake.
	public bool survivalMode
	{
		get
		{
			return _survivalMode;
		}
	}

	private bool isDead;

	void Start()
	{
		isDead = false;
		
		// Builds the first street before play. GC.Collect then forces a collection before the run
		// begins.
		townBuilder.BuildFirstStreet();
		
		audioControl = AudioControl.instance;
		
		GC.Collect();
	}

	/// <summary>
	/// In try mode the shield effect starts at once, which matches IsInvulnerable always returning
	/// true there. The countdown and the run itself happen in StartGameC.
	/// </summary>
	public void StartGame()
	{
		if( TutorialManager.currentState == TutorialState.InProgress
		 || TutorialManager.currentState == TutorialState.Retaking )
		{
			ui.fireControlsCorner.SetActive(false);
		}
		
		if (audioControl == null) audioControl = AudioControl.instance;
		if (audioControl != null)
		{
			audioControl.Run();
		}
		if(TryModeInfo.tryModeActive)
		{
			AnimAndFXManager.StartPWUpFX(PowerupType.shield);
		}
		StartCoroutine(StartGameC());
	}
	
	/// <summary>
	/// Waits frame by frame for canStart, then spends 1.5 seconds in CountingDown while the UI
	/// countdown and intro play, then calls Run.
	/// </summary>
	private IEnumerator StartGameC()
	{
		while (!canStart) yield return null;
		
		currentState = State.CountingDown;
		ui.PlayCountdown();
		if (audioControl != null) audioControl.dialog.PlayIntro();
		yield return new WaitForSeconds(1.5f);
		Run();
	}

	// Start the endless runner, keeping all momentum, not including current speed boost.
	private void Run()
	{
		// Resets the per-run counters and flags, then starts the cap, town, timers, weapon and
		// managers. Tutorial runs hold back pausing, movement and firing until TutorialC enables
		// them.
		isDead = false;
		runDataAdded = false;
		
		currentState = State.Playing;
		zombiesKilledThisRun = 0;
		coinsThisRun = 0;
		SpecialCoinsCollected = 0;
		// Tier 1 leaves running false, because running needs a tier above 1, so ZombieCollided
		// does not evade until a higher tier is set.
		SetSpeed(1);
		cap.Run();
		town.Run();
		DWPowerupManager.Reset();
		StraightRoadTrigger.Reset();
		RunStartAnalytics();
		// The rater and the ad game count advance only for real runs, not in try mode or any
		// tutorial state.
		if( !TryModeInfo.tryModeActive
		  && TutorialManager.currentState != TutorialState.InProgress
		  && TutorialManager.currentState != TutorialState.Retaking
		  && TutorialManager.currentState != TutorialState.MenuWalkthrough )
		{
			DWRaterManager.OnRun();
			AdManager.gameCount = AdManager.gameCount + 1;
		}
		if( TutorialManager.currentState != TutorialState.InProgress
		  && TutorialManager.currentState != TutorialState.Retaking )
		{
			OnScreenJoystick.instance.StartController();
		}
		streetTimer.Restart();
		runTimer.Run();
		if(TryModeInfo.tryModeActive)
		{
			timelimit = TryModeInfo.timeLimit;
		}
		// Registers TimeOver at timelimit seconds and the warning sound 10 seconds earlier; a
		// limit of 90 gives events at 90 and 80. Survival outside try mode has timelimit -1 and
		// registers none.
		if(!_survivalMode || TryModeInfo.tryModeActive)
		{
			runTimer.AddEvent((int)timelimit, TimeOver);
			runTimer.AddEvent((int)(timelimit-10), AudioControl.instance.TimeEnding);
		}
		if(!_survivalMode && !TryModeInfo.tryModeActive)
		{
			GameParams.laneWidth = 18;
		}
		DWLoot.ClearChestsCollected();
		
		ui.TogglePauseButton(true);
		
		// Does nothing unless this is survival with a stored record that has not yet been beaten.
		StartCheckingForRecord();
		
		
		if( TutorialManager.currentState == TutorialState.InProgress
		 || TutorialManager.currentState == TutorialState.Retaking )
		{
			TutorialManager.StartTutorialRun();
		}
		else
		{
			canBePaused = true;
		}
		
		ui.RunStarted();
		townBuilder.RunStarted();
		if( TutorialManager.currentState != TutorialState.InProgress
		  && TutorialManager.currentState != TutorialState.Retaking )
		{
			weapon.running = true;
		}
		DWSupportManager.RunStarted();
		ComboManager.Reset();
		DWPowerupManager.GameStarted();
		Weapon.instance.StartWeapon();
		Weapon.instance.Reset();
		
		if( TutorialManager.currentState == TutorialState.InProgress
		 || TutorialManager.currentState == TutorialState.Retaking )
		{
			StartCoroutine(TutorialC());
		}
	}
	
	/// <summary>
	/// Shows four tutorial pages. Each one pauses the game, waits for a specific input, then
	/// unpauses. canBePaused stays false while a page is up so the pause menu cannot cover it. Gaps
	/// are measured with InternalWaitForSeconds, so time spent paused does not count.
	/// </summary>
	private IEnumerator TutorialC()
	{
		ui.fireControlsCorner.SetActive(false);
		yield return new WaitForSeconds(0.35f);
		
		PauseGame();
		
		TutorialManager.ShowPage(0);
		yield return StartCoroutine(WaitForAnyKey());
		UnpauseGame();
		canBePaused = true;
		TutorialManager.HidePages();
		
		yield return StartCoroutine(InternalWaitForSeconds(7f));
		
		canBePaused = false;
		
		PauseGame();
		TutorialManager.ShowPage(1);
		OnScreenJoystick.instance.StartController();
		// Set before UnpauseGame, which starts the joystick in tutorial mode only when this cache
		// is true.
		tutorialMovementEnabledCache = true;
		yield return StartCoroutine(OnScreenJoystick.instance.TutorialMoveWait());
		UnpauseGame();
		canBePaused = true;
		TutorialManager.HidePages();
		yield return StartCoroutine(InternalWaitForSeconds(10f));
		
		canBePaused = false;
		
		PauseGame();
		ui.fireControlsCorner.SetActive(true);
		TutorialManager.ShowPage(2);
		weapon.running = true;
		// This cache makes UnpauseGame keep the weapon running during the rest of the tutorial.
		tutorialWeaponEnabledCache = true;
		yield return StartCoroutine(Weapon.instance.WaitForFire());
		UnpauseGame();
		canBePaused = true;
		TutorialManager.HidePages();
		
		// Play continues until the town reports a turn, then the last page is shown.
		yield return StartCoroutine(town.WaitForTurn());
		canBePaused = false;
		PauseGame();
		TutorialManager.ShowPage(3);
		yield return StartCoroutine(WaitForAnyKey());
		UnpauseGame();
		OnScreenJoystick.instance.StartController();
		weapon.running = true;
		canBePaused = true;
		TutorialManager.HidePages();
	}
	
	/// <summary>
	/// Checks once per frame for a press of mouse button 0.
	/// </summary>
	private IEnumerator WaitForAnyKey()
	{
		while( !Input.GetMouseButtonDown(0) )
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Counts down only on unpaused frames. A 7-second wait with 2 seconds spent paused takes about
	/// 9 seconds in real time, and the first frame always passes before any time is subtracted.
	/// </summary>
	private IEnumerator InternalWaitForSeconds(float t)
	{
		while( true )
		{
			yield return null;
			if( !isPaused ) t -= Time.deltaTime;
			if( t<0 ) yield break;
		}
	}
	
	
	/// <summary>
	/// Both checks first fire 1 second after this call and then every second, until RecordBeaten or
	/// a CancelInvoke stops them.
	/// </summary>
	private void StartCheckingForRecord()
	{
		if(Stats.RecordDistance!=0 && !recordBeaten && _survivalMode)
		{
			//check once a second
			this.InvokeRepeating(CheckForRecord,1,1);
			this.InvokeRepeating(CheckForRecordIndicator,1,1);
		}
	}
	/// <summary>
	/// First check after 2 seconds, then every 5 seconds.
	/// </summary>
	private void StartCheckingForAchievs()
	{
		this.InvokeRepeating(CheckForAchievs, 2f, 5f); //check every 5 seconds, starting after 2 seconds.
	}
	
	/// <summary>
	/// Uses a strict comparison, so only exceeding the record counts; equalling it does not.
	/// </summary>
	private void CheckForRecord()
	{
		if(DistanceTravelled>Stats.RecordDistance)
		{
			RecordBeaten();
		}
	}
	public GameObject recordIndicator;
	public Transform recordIndicatorAnchor;
	public Transform recordIndicatorHolder;
	/// <summary>
	/// Triggers when distance plus 37 exceeds the record, so a record of 500 triggers from 464. The
	/// indicator is then parented to the anchor and followed until the cap passes it.
	/// </summary>
	private void CheckForRecordIndicator()
	{
		if(DistanceTravelled + 37 > Stats.RecordDistance)
		{
			recordIndicator.transform.parent = recordIndicatorAnchor;
			StartCoroutine(WaitAndDisableRecordIndicator());
		}
	}
	/// <summary>
	/// Guards WaitAndDisableRecordIndicator, so that only one copy runs even though
	/// CheckForRecordIndicator fires every second.
	/// </summary>
	bool __isWaiting = false;
	/// <summary>
	/// Checks once per second whether the indicator's z has fallen behind the cap's z. When it has,
	/// the indicator returns to the holder at local zero.
	/// </summary>
	IEnumerator WaitAndDisableRecordIndicator()
	{
		if(__isWaiting) { yield break; }
		__isWaiting = true;
		while(true)
		{
			yield return new WaitForSeconds(1);
			if(recordIndicator.transform.position.z < cap.transform.position.z)
			{
				recordIndicator.transform.parent = recordIndicatorHolder;
				recordIndicator.transform.localPosition = Vector3.zero;
				break;
			}
		}
		__isWaiting = false;
	}
	
	/// <summary>
	/// Cancelling both repeats means the record is signalled once per run. Reset clears
	/// recordBeaten again.
	/// </summary>
	private void RecordBeaten()
	{
		recordBeaten = true;
		this.CancelInvoke(CheckForRecord);
		this.CancelInvoke(CheckForRecordIndicator);
	}
	
	/// <summary>
	/// Only for chapter runs. It passes multiplied coins, points, distance, kills, elapsed run time
	/// and the outcome to the chapter's missions.
	/// </summary>
	private void CheckMissionProgress(bool won)
	{
		if (DWChapters.selectedChapter != null)
		{
			DWChapters.selectedChapter.UpdateMissions(GetMultipliedCoinsThisRun(), GameHelper.CalcPoints(GetMultipliedCoinsThisRun(), DistanceTravelled,false), DistanceTravelled, zombiesKilledThisRun, runTimer.time, true, won);	
		}
	}

	// TryUnlocking should also be added here if new setting are triggered somewhere within a run
	private void CheckForAchievs()
	{
		// Try mode never unlocks achievements.
		if(TryModeInfo.tryModeActive){ return; }
		Achievements.TryUnlocking(Achievements.Type.Coins, GetMultipliedCoinsThisRun(), false);
		Achievements.TryUnlocking(Achievements.Type.Skulls, GetMultipliedSpecialCoinsCollected(), false);
		Achievements.TryUnlocking(Achievements.Type.Distance, DistanceTravelled, false);
		Achievements.TryUnlocking(Achievements.Type.Kills, zombiesKilledThisRun, true);
		Achievements.TryUnlocking(Achievements.Type.CoinsTotal, Stats.OverallCoins, false);
		Achievements.TryUnlocking(Achievements.Type.SkullsTotal, Stats.OverallSkulls, false);
		Achievements.TryUnlocking(Achievements.Type.KillsTotal, Stats.OverallZombiesKilled, true);
	}

	/// <summary>
	/// Resets the visuals and the game-over pane, runs Reset to return every subsystem to Ready,
	/// collects garbage, then starts the countdown again through StartGame.
	/// </summary>
	public void RestartGame(bool startNew)
	{
		AnimAndFXManager.instance.BruceReset();
		cap.ResetCam();

		ui.HideGameOverPane();
		Weapon.instance.ChangeWeaponModel(WeaponType.None);

		Reset();
		GC.Collect();
			
		StartGame();
	}
	/// <summary>
	/// From Finished this restarts immediately; from any other state it only marks the game Ready.
	/// </summary>
	public void SetReady()
	{
		if( currentState == State.Finished )
		{
			RestartGame(true);
		}
		else
		{
			currentState = State.Ready;
		}
	}
	
	/// <summary>
	/// Converts the touch to screen fractions from 0 to 1. Firing starts only for a touch that
	/// begins in the bottom-right quarter-corner (x &gt; 0.75, y &lt; 0.25) on empty space or a
	/// SwipeController; on a 1000×800 screen, a touch at (900, 100) becomes (0.9, 0.125) and fires.
	/// </summary>
	public void TouchEventHandler(Touch t, Touchable touchedObj)
	{
		//Normalizing the touch point
		var touchPoint = (Vector3) t.position;
		touchPoint.x  /= Screen.width;
		touchPoint.y /= Screen.height;
		touchPoint.z = 0f;
		
		//Is the game playing?
		if( currentState != State.Playing )
		{
			return;
		}
		
		switch (t.phase)
		{
			case TouchPhase.Began:
				if( ( touchedObj == null || touchedObj is SwipeController ) && touchPoint.x >.75f && touchPoint.y < .25f )
				{
					weapon.StartFire(t.fingerId);
				}
				break;
			case TouchPhase.Stationary:
			case TouchPhase.Moved:
				break;
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				// Stopping is keyed by finger id, so lifting a different finger does not stop
				// another finger's fire.
				weapon.StopFire(t.fingerId);
				break;
		}
	}
	
	
	
	/// <summary>
	/// Uses the first slot if it holds a Grenade, otherwise the second slot.
	/// </summary>
	public void GrenadeClick()
	{
		if( PlayerInfo.support1 is Grenade ) PlayerInfo.support1.Use();
		else PlayerInfo.support2.Use();
	}
	
	public void ReloadClick()
	{
		weapon.Reload(false);
	}
	
	public void ChangeWeaponClick()
	{
		Weapon.ChangeWeapon();
	}
	
	public void FireTap()
	{
		weapon.Fire();
	}
	/// <summary>
	/// Indexed by the speed tier after it is capped by CurrentSpeedLimit.
	/// </summary>
	[Tooltip("WARNING: leave first element as 0, since index 0 is for idle animation")]
	public float[] runningSpeeds;	//associate speed with running speed of runner

	bool running = false;
	
	/// <summary>
	/// Returns the stored tier as requested, which can be above the cap actually applied.
	/// </summary>
	public int GetSpeed()
	{
		return _currentSpeedTier;
	}
	
	private int _currentSpeedTier = 0;
	/// <summary>
	/// A value of -1 re-applies the current tier. running comes from the uncapped tier, but the
	/// animation and town speed use the capped one. Tier 3 while Playing sets running true and uses
	/// runningSpeeds[2]; outside Playing the cap is 0, which selects the idle entry.
	/// </summary>
	public void SetSpeed(int speedTier)
	{
		if(speedTier==-1) { speedTier = _currentSpeedTier; }
		
		if(speedTier>1) running = true;
		else running = false;
		
		AnimAndFXManager.instance.SetSpeed( Mathf.Min(speedTier, CurrentSpeedLimit()) );
		
		town.ChangeSpeed(runningSpeeds[Mathf.Min(speedTier, CurrentSpeedLimit())]);
		_currentSpeedTier = speedTier;
	}

	/// <summary>
	/// 0 outside Playing, otherwise 2 whether or not the weapon is firing.
	/// </summary>
	int CurrentSpeedLimit()
	{
		if(currentState != State.Playing) return 0;
		
		if(weapon.isFiring)		return 2;
		return 2;
	}
	/// <summary>
	/// Only the first request per turn segment counts; later calls are ignored until
	/// TurnSegmentEntered or TurnThresholdReached clears willTurn.
	/// </summary>
	private void StartTurning(Direction direction)
	{
		if (!willTurn)
		{
			cap.Turn(direction);
			turnDir = direction;
			willTurn = true;
		}
	}

	/// <summary>
	/// Clears the last spawned road item, records the segment, resets any pending turn and reads
	/// which sides are open.
	/// </summary>
	private void TurnSegmentEntered(TurnRoadSegment turnSegment)
	{
		townBuilder.roadItemSpawner.ClearLast();
		currentTurn = turnSegment;
		willTurn = false;
		canTurnLeft = currentTurn.CanTurnLeft();
		canTurnRight = currentTurn.CanTurnRight();
	}
	
	/// <summary>
	/// Removes the last street and returns the record indicator to its holder.
	/// </summary>
	private void FinalTurnSegmentExited()
	{
		townBuilder.CleanupLastStreet();
		
		recordIndicator.transform.parent = recordIndicatorHolder;
	}

	/// <summary>
	/// Subscribed to TurnMissedEvent. A chosen turn is committed. A final segment forces a turn,
	/// preferring left when it is open. Otherwise the cap carries on straight. All turn flags are
	/// then cleared, so late input cannot act on this segment.
	/// </summary>
	private void TurnThresholdReached()
	{
		if (willTurn) Turn();
		else if (currentTurn.IsFinal())
		{
			if (canTurnLeft) turnDir = Direction.Left;
			else turnDir = Direction.Right;
			Turn();
		}
		
		canTurnLeft = false;
		canTurnRight = false;
		
		willTurn = false;
	}
	
	/// <summary>
	/// The order matters. The cap finishes its turn, the town rotates, and a new street of random
	/// length is built from the anchor on the chosen side before the old segment is marked to clean
	/// itself up.
	/// </summary>
	private void Turn()
	{
		cap.FinishTurn();
		
		town.ChangeDirection(turnDir);
		
		CheckForAchievs();
		
		townBuilder.BuildStreetFrom(currentTurn.GetNextSegmentAnchor(turnDir), GameParams.GetRandomStreetLength());
		
		currentTurn.shouldCleanAfterItself = true;
		
		// When paused, the street timer restarts in a paused state, so it does not run while the
		// game is frozen.
		if (!isPaused)
			streetTimer.Restart();
		else
			streetTimer.RestartPaused();
	}

	/// <summary>
	/// Invulnerable hits are ignored, and a Fireplace always kills. Otherwise, a running cap more
	/// than 4 units to the side evades: cap x 10 and zombie x 5 gives 5 &gt; 4, which evades right.
	/// Anything closer kills.
	/// </summary>
	private void ZombieCollided(DWEnemy zombie)
	{
		if ( IsInvulnerable() ){}
		else if ( zombie is Fireplace )
		{
			if (AudioControl.instance != null) AudioControl.instance.BruceDeath();
			CouldntEvadeObstacleHit(zombie.transform, true);
		}
		else if (running && cap.transform.position.x - zombie.transform.position.x > 4)
		{
			AnimAndFXManager.instance.EvadeRight();
		}
		else if (running && cap.transform.position.x - zombie.transform.position.x < -4)
		{
			AnimAndFXManager.instance.EvadeLeft();
		}
		else
		{
			if (AudioControl.instance != null) AudioControl.instance.BruceDeath();
			CouldntEvadeObstacleHit(zombie.transform, true);
		}
	}

	private int zombiesKilledThisRun = 0;

	// This is reset at the beginning of every session.
	public int GetZombiesKilled()
	{
		return zombiesKilledThisRun;
	}

	/// <summary>
	/// Already-dead zombies are skipped, so a kill is not counted twice. XP is reward × combo
	/// multiplier × coin multiplier ÷ max(1, ln level): reward 10, combo 2, multiplier 1 and level
	/// 20 gives 20 ÷ 3.0, truncated to 6.
	/// </summary>
	private void ZombieKilled(DWEnemy zombie)
	{
		if (zombie.isDead == true) return;

		zombiesKilledThisRun++;
		
		ComboManager.AddZombie(); //Don't reset the spawnMultiplier here... it's a cumulative thing.

		DWReward newReward = zombie.GetReward();
		
		Award( newReward );
		
		if (AudioControl.instance != null) AudioControl.instance.ZombieKilled();
		
		// ln is below 1 for levels under 3, so the divisor is clamped to 1 and XP is never
		// inflated.
		float levelModifier = Mathf.Log(PlayerInfo.Level);
		if (levelModifier < 1) levelModifier = 1;
		if( !TryModeInfo.tryModeActive )
		{
			PlayerInfo.AddXP((int)(newReward.amount * ComboManager.currentPointMultiplier * DWSupportManager.coinsMultiplier / levelModifier));
		}
		
		UpdateCoins();
	}
	
	/// <summary>
	/// Shows the multiplied coin count through the UIControl singleton rather than the ui field.
	/// </summary>
	public void UpdateCoins()
	{
		UIControl.instance.coinsDisplay.text= GetMultipliedCoinsThisRun().ToString();
	}

	//REGARDLESS OF where the point of collision is, only use this when you cannot smoothly evade this barricade... or if he hits something in the back
	private void  CouldntEvadeObstacleHit(Transform animPlayPoint, bool front = true)
	{
		// Returns without effect while invulnerable or already Finished, so repeated hits do not
		// rerun GameOver. Front hits play at the given point; other hits trip with no point.
		if ( IsInvulnerable() ) return;
		if( currentState == State.Finished ) return;
		if( front )
		{
			cap.PlayObstacleHit(animPlayPoint);
		}
		else
		{
			cap.PlayObstacleTrip(null);
		}
		GameOver();
	}
	
	/// <summary>
	/// Same guards as CouldntEvadeObstacleHit, but the trip animation also receives the hit point.
	/// </summary>
	private void RoadObstacleHit(Transform playAnimPoint, bool front)
	{
		if ( IsInvulnerable() ) return;
		if( currentState == State.Finished ) return;
		if( front )
		{
			cap.PlayObstacleHit(playAnimPoint);
		}
		else
		{
			cap.PlayObstacleTrip(playAnimPoint);
		}
		GameOver();
	}
	
	private void RoadEndHit()
	{
	}
	
	/// <summary>
	/// True when any one holds: the animation flag, an active shield powerup, a recent continue, or
	/// try mode.
	/// </summary>
	private bool IsInvulnerable()
	{
		bool anim = cap.invulnerableFromAnim;
		return anim || DWPowerupManager.shieldActive || recentlyContinued || TryModeInfo.tryModeActive;
	}

	public void ChangeTownSpeed(float factor)
	{
		town.ChangeSpeed(factor);
	}

	/// <summary>
	/// Scales by 0.15 and carries the fraction. 10 units gives 1.5, which adds 1 and keeps 0.5; the
	/// next 10 units gives 2.0, which adds 2 and keeps 0. The test is strictly greater than 1, so
	/// exactly 1.0 waits for more.
	/// </summary>
	public void AddDistanceTravelled(float distance)
	{
		distanceRemainder += distance*0.15f;
		if (distanceRemainder > 1)
		{
			int addDistance = distanceRemainder.ToFloorInt();
			DistanceTravelled += addDistance;
			distanceRemainder -= addDistance;
		}
	}

	/// <summary>
	/// A street timeout ends the run like an unavoidable front hit with no animation point.
	/// </summary>
	public void StreetTimeout()
	{
		CouldntEvadeObstacleHit(null, true);
	}
	
	public void MinutePassed()
	{
	}
	/// <summary>
	/// Returns everything to Ready for a restart. The argument-free CancelInvoke stops all Invoke
	/// calls on this behaviour, including the record checks and any pending FinalizeGameOver.
	/// </summary>
	public void Reset()
	{
		recordIndicator.transform.parent = recordIndicatorHolder;
		recordIndicator.transform.localPosition = Vector3.zero;
		
		runDataAdded = false;
		
		currentState = State.Ready;
		
		town.Reset();
		townBuilder.Reset();
		weapon.Reset();
		DWSupportManager.Reset();
		DWPowerupManager.Reset();

		cap.Reset();
		
		DistanceTravelled = 0;
		
		zombiesKilledThisRun = 0;
		coinsThisRun = 0;
		
		ui.Reset();

		SwipeController.ResetTotalDistance();
		coinsThisRun = 0;
		DistanceTravelled = 0;
		NextContinueCost = 1;
		OnScreenJoystick.instance.StopController();
		if (audioControl != null)
		{
			audioControl.Reset();
		}
		lostAtTurn = false;
		
		recordBeaten = false;
		isPaused = false;
		canBePaused = false;
		ui.TogglePauseButton(false);
		canExit = false;
		zombieSpawner.Restart();
		ComboManager.Reset();
		CancelInvoke();
		
		cap.stageRunStart = true;
	}
	
	/// <summary>
	/// Tutorial states are completed first. Run results are committed with won set before
	/// FinishRun(false), which skips the fail popup. The world then stops as in GameOver, but the
	/// spawner is stopped rather than paused, since no continue follows.
	/// </summary>
	public void WinLevel()
	{
		if( TutorialManager.currentState == TutorialState.InProgress )
		{
			TutorialManager.SetInGameCompleted();
		}
		else if( TutorialManager.currentState == TutorialState.Retaking )
		{
			TutorialManager.SetCompleted();
		}
		
		audioControl.dialog.PlayWin();

		DWChapters.selectedChapter.SetWon();
		AccountRunData(true);
		FinishRun(false);
		weapon.running = false;
		weapon.Unload();
		currentState = State.Finished;
		UnpauseGame();
		ui.pausePane.Hide();
		OnScreenJoystick.instance.StopController();
		town.Stop();
		zombieSpawner.Stop();
		streetTimer.Stop();
		runTimer.Pause();
		ComboManager.Reset();
		ui.TogglePauseButton(false);
		canBePaused = false;
		this.CancelInvoke(CheckForRecord);
		this.CancelInvoke(CheckForRecordIndicator);
		
		if(!TryModeInfo.tryModeActive)
		{
			LeaderboardsBridge.PostResults(zombiesKilledThisRun);
		}
		ui.ShowWinPane(GetMultipliedCoinsThisRun (), GetMultipliedSpecialCoinsCollected(), DistanceTravelled, GameHelper.CalcPoints(GetMultipliedCoinsThisRun(), DistanceTravelled, false), zombiesKilledThisRun);
	}
	
	/// <summary>
	/// Set by TimeOver. GameOver, DeathSequenceC and RunEndAnalytics read it, and FinalizeGameOver
	/// clears it.
	/// </summary>
	bool timeOver = false;
	void TimeOver()
	{
		timeOver = true;
		GameOver();
	}
	/// <summary>
	/// Set by AccountRunData and cleared by Run and Reset.
	/// </summary>
	private bool runDataAdded = false;
	
	// Accounts run data made before AND during runs.
	public void AccountRunData(bool won = false)
	{
		if(runDataAdded) { return; } //to prevent it from being called twice from both GameOver and WinLevel
		
		// The stats record every run, but coins and skulls are credited only outside try mode.
		// Missions update only in chapter runs outside try mode, energy is added only on a win,
		// and analytics always run.
		CreateRunData();
		if(currentRunData != null){
			Stats.AddRunResults(currentRunData, runTimer.time.ToFloorInt(), SwipeController.GetTotalDistance(), 0, 0, 0, zombiesKilledThisRun);
		}
		if ( !TryModeInfo.tryModeActive )
		{
			PlayerInfo.AddCoins(GetMultipliedCoinsThisRun());
			PlayerInfo.AddDiamonds(GetMultipliedSpecialCoinsCollected());
		}
		
		runDataAdded = true;
		
		if(!TryModeInfo.tryModeActive)
		{
			PlayerInfo.zombiesKilled += zombiesKilledThisRun;
			PlayerInfo.Save();
			CheckForAchievs();
		}
		if(!_survivalMode && !TryModeInfo.tryModeActive)
		{
			CheckMissionProgress(won);
		}
		DWMission.SaveMissions();
	
		if( won )
		{
			DWEnergyManager.AddEnergy(1);
		}
		RunEndAnalytics(won, timeOver);
	}
	
	public Animation gateClosingAnimation;
	/// <summary>
	/// Hides the UI and plays the gate clip, holding its last frame. FinalizeGameOver is invoked by
	/// name after the clip length.
	/// </summary>
	void TimeOverSequence()
	{
		ui.gameObject.SetActive(false);
		gateClosingAnimation.wrapMode = WrapMode.ClampForever;
		gateClosingAnimation.Rewind();
		gateClosingAnimation.Play();
		Invoke("FinalizeGameOver", gateClosingAnimation.clip.length);
		
		audioControl.GateClosing();
	}
	
	/// <summary>
	/// Freezes the world but only pauses the spawner, so Continue can resume it. A time-over loss
	/// goes through the gate animation before the prompt.
	/// </summary>
	private void GameOver()
	{
		if (audioControl != null)
			audioControl.StopTimeEndingSound();
		
		weapon.Reset();
		weapon.running = false;
		currentState = State.Finished;

		UnpauseGame();
		ui.pausePane.Hide();
		OnScreenJoystick.instance.StopController();
		town.Stop();
		zombieSpawner.Pause();
		streetTimer.Stop();
		runTimer.Pause();
		ComboManager.Reset();
		
		if(timeOver)
		{
			TimeOverSequence();
		}
		else
		{
			FinalizeGameOver();
		}
	}

	/// <summary>
	/// Tutorial runs skip the bailout prompt: they show page 4, back the town off and continue
	/// automatically after 3 unpaused seconds. Other runs show the prompt with the current continue
	/// cost. timeOver is cleared so the next loss does not reuse it.
	/// </summary>
	public void FinalizeGameOver()
	{
		if( TutorialManager.currentState == TutorialState.InProgress
		 || TutorialManager.currentState == TutorialState.Retaking )
		{
			ui.gameObject.SetActive(true);
			
			ui.TogglePauseButton(false);
			canBePaused = false;
			this.CancelInvoke(CheckForRecord);
			this.CancelInvoke(CheckForRecordIndicator);
			
			TutorialManager.ShowPage(4);
			town.BackOff();
			
			StartCoroutine(ContinueAfter(3f));
		}
		else
		{
			ui.gameObject.SetActive(true);
			
			ui.ShowBailoutPrompt(NextContinueCost, timeOver);
			ui.TogglePauseButton(false);
			canBePaused = false;
			this.CancelInvoke(CheckForRecord);
			this.CancelInvoke(CheckForRecordIndicator);
			if(survivalMode && LeaderboardRewards.instance != null)
			{
				LeaderboardRewards.instance.CheckScore();
			}
		}
		weapon.Reset();
		timeOver = false;
	}
	private IEnumerator ContinueAfter(float time)
	{
		yield return StartCoroutine(InternalWaitForSeconds(time));
		TutorialManager.HidePages();
		Continue();
	}
	
	/// <summary>
	/// Gives invulnerability for CONFIG_CONTINUE_SHIELD_TIME after each Continue.
	/// </summary>
	bool recentlyContinued = false;
	public IEnumerator StopInvulnerable()
	{
		yield return new WaitForSeconds(CONFIG_CONTINUE_SHIELD_TIME);
		recentlyContinued = false;
		AnimAndFXManager.StopPWUpFX(PowerupType.shield);
	}

	// Business logic for restarting the game (pay to restart)
	public void Continue()
	{
		// Starts the shield, then charges the current cost before doubling it, so the first three
		// continues in a run cost 1, 2 and 4. It then restarts everything GameOver stopped.
		recentlyContinued = true;
		AnimAndFXManager.StartPWUpFX(PowerupType.shield);
		
		StartCoroutine(StopInvulnerable());

		DWSupportManager.UseDefibrilator(NextContinueCost);

		NextContinueCost *= 2;

		weapon.running = true;
		zombieSpawner.Resume();
		DWSupportManager.Continue();
		currentState = State.Playing;

		OnScreenJoystick.instance.StartController();
		town.Run();
		streetTimer.Restart();
		runTimer.Unpause();
		cap.Continue();

		// Prefers the left branch when both sides are open.
		if (lostAtTurn)
		{
			if (currentTurn.CanTurnLeft())
			{
				town.ChangeDirection(Direction.Left);
				townBuilder.BuildStreetFrom(currentTurn.GetNextSegmentAnchorLeft(), GameParams.GetRandomStreetLength());
				currentTurn.shouldCleanAfterItself = true;
			}
			else if(currentTurn.CanTurnRight())
			{
				town.ChangeDirection(Direction.Right);
				townBuilder.BuildStreetFrom(currentTurn.GetNextSegmentAnchorRight(), GameParams.GetRandomStreetLength());
				currentTurn.shouldCleanAfterItself = true;
			}
		}
		lostAtTurn = false;
		ui.TogglePauseButton(true);
		canBePaused = true;
		StartCheckingForRecord();
	}

	/// <summary>
	/// isDead is cleared by Start and Run, so the sequence runs at most once per run.
	/// </summary>
	public void DeathSequence()
	{
		if (isDead) return; //so that it can only start once

		isDead = true;
		
		if (audioControl != null) audioControl.dialog.PlayGameOver();
		
		StartCoroutine( DeathSequenceC() );
	}
	
	private IEnumerator DeathSequenceC()
	{
		// Try mode and time-over losses skip the death animation and go straight to FinishRun.
		if(!TryModeInfo.tryModeActive && !timeOver)
		{
			AnimAndFXManager.instance.BruceDeath();
			zombieSpawner.ResumeSpecial();

			yield return StartCoroutine( EndingAnimation() );
		}
		FinishRun(true);
	}

	/// <summary>
	/// t grows by deltaTime/6 each frame, and timeScale becomes 1 + t/2, reaching 2 when t hits 2,
	/// so the 3.5 cap is not reached in this loop. deltaTime is scaled, so the speed-up shortens
	/// the real wait. A tap ends it early, and the time scale is restored to 1.
	/// </summary>
	private IEnumerator EndingAnimation()
	{
		float t = 0;
		while( t<2 && !Input.GetMouseButtonDown(0) )
		{
			yield return null;
			t+= Time.deltaTime/6;
			Time.timeScale = Mathf.Min( 1+t/2, 3.5f );
		}
		
		Time.timeScale = 1;
	}
	
	public void FinishRun(bool showFailPopup = true)
	{
		if( gameEndEvent != null ) gameEndEvent();
		
		// Every support is unscheduled, timers stopped and road items cleared before the UI learns
		// the run is over.
		weapon.Unload();
		DWSupportManager.GameOver();	//make sure to unschedule every support here, or they may persist
		runTimer.Stop();
		DWSupportManager.Stop();

		townBuilder.roadItemSpawner.ClearAll();

		ui.RunFinished();
		
		StartCoroutine( ContinueFinishingRun(showFailPopup) );
	}
	
	/// <summary>
	/// With the popup, it waits for the special offer, posts the kill count and shows the game-over
	/// pane; without it, it waits one frame and stops all sound effects. Both paths save, then set
	/// canExit so the back button can leave.
	/// </summary>
	private IEnumerator ContinueFinishingRun(bool showFailPopup)
	{
		if( showFailPopup )
		{
			yield return StartCoroutine( ui.ShowSpecialOffer() );
			
			LeaderboardsBridge.PostResults(zombiesKilledThisRun);
			
			ui.ShowGameOverPane(GetMultipliedCoinsThisRun (),
								GetMultipliedSpecialCoinsCollected(),
								DistanceTravelled,
								GameHelper.CalcPoints(GetMultipliedCoinsThisRun(), DistanceTravelled,false),
								zombiesKilledThisRun);
		}
		else
		{
			yield return null;
			if (audioControl != null) audioControl.StopAllSFX();
		}
		
		Achievements.Save();
		PlayerPrefs.Save();
		canExit = true;
	}


	/// <summary>
	/// Snapshots the multiplied values, the record flag and the floored run time for the stats and
	/// sharing.
	/// </summary>
	private void CreateRunData()
	{
		currentRunData = new RunData(GetMultipliedSpecialCoinsCollected(),
								GetMultipliedCoinsThisRun(),
								DistanceTravelled,
								PlayerInfo.UsedItemSet,
								recordBeaten,
								false,
								SwipeController.GetTotalDistance(),
								0,
								0,
								0,
								runTimer.time.ToFloorInt() );
	}
	
	/// <summary>
	/// Has no effect until CreateRunData has produced a snapshot.
	/// </summary>
	public void SetRunDataToShare()
	{
		if(currentRunData != null)
			currentRunData.hasAutoPost = true;
	}
	

	public void PlayLevelUp()
	{
		AnimAndFXManager.LevelUpFX();
	}

	private void AchievementUnlocked(Achievements.Type acType, int tier, string message)
	{
	}
	#region pause
	
	public bool CanBePaused()
	{
		return currentState == State.Playing && canBePaused;
	}
	
	/// <summary>
	/// Errors from iTween.Pause are swallowed so the rest of the pause still runs. isPaused is set
	/// after the subsystems, and UnpauseGame checks it before undoing them.
	/// </summary>
	public void PauseGame()
	{
		weapon.running = false;
		OnScreenJoystick.instance.StopController();
		
		try {
			iTween.Pause();
		} catch(Exception){}

		cap.Pause();
		town.Pause();
		streetTimer.Pause();
		runTimer.Pause();
		if (audioControl != null)
		{
			audioControl.Pause();
		}
		isPaused = true;
		zombieSpawner.Pause();
		DWSupportManager.Pause();
	}
	
	
	public void UnpauseGameAfterCountDown()
	{
		StartCoroutine( UnpauseC() );
	}
	public GameObject readyGO;
	public GameObject goGO;
	/// <summary>
	/// Holds CountingDown so touches and pausing are blocked. Ready shows for 0.8 seconds and Go
	/// for 0.6, then any pending invoke of UnpauseGame is cancelled before unpausing directly.
	/// </summary>
	private IEnumerator UnpauseC()
	{
		currentState = State.CountingDown;
		ui.TogglePauseButton(false);
		iTween.ScaleFrom(readyGO, iTween.Hash("time", 0.4f, "scale", Vector3.zero, "easetype", iTween.EaseType.easeOutCubic));
		readyGO.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		iTween.ScaleFrom(goGO, iTween.Hash("time", 0.3f, "scale", Vector3.zero, "easetype", iTween.EaseType.easeOutCubic));
		readyGO.SetActive(false);
		goGO.SetActive(true);
		yield return new WaitForSeconds(0.6f);
		goGO.SetActive(false);
		this.CancelInvoke(UnpauseGame);
		
		UnpauseGame();
	}
	
	bool tutorialWeaponEnabledCache;
	bool tutorialMovementEnabledCache;
	/// <summary>
	/// Does nothing unless paused. In the tutorial, only the weapon and movement the cache flags
	/// record are re-enabled. The pause button returns only when canBePaused is true.
	/// </summary>
	public void UnpauseGame()
	{
		if (isPaused)
		{
			if( TutorialManager.currentState != TutorialState.InProgress
			 && TutorialManager.currentState != TutorialState.Retaking )
			{
				weapon.running = true;
				OnScreenJoystick.instance.StartController();
			}
			else
			{
				weapon.running = tutorialWeaponEnabledCache;
				if(tutorialMovementEnabledCache) OnScreenJoystick.instance.StartController();
			}

			currentState = State.Playing;
			iTween.Resume();
			cap.Unpause();
			town.Unpause();
			zombieSpawner.Resume();
			streetTimer.Unpause();
			runTimer.Unpause();
			if (audioControl != null)
			{
				audioControl.Resume();
			}
			isPaused = false;
			DWSupportManager.Unpause();
			if (canBePaused)
				ui.TogglePauseButton(true);
		}
	}
	
	/// <summary>
	/// While Playing and pausable, back toggles the pause through the UI. In Finished it leaves
	/// only once canExit is set, and other states ignore it.
	/// </summary>
	public void HardwareBackAction()
	{
		if(currentState == State.Playing)
		{
			if(canBePaused)
			{
				if(isPaused)
				{
					ui.ResumeAction();
				}
				else if(canBePaused)
				{
					ui.PauseAction();
				}
			}
		}
		else if(currentState == State.Finished)
		{
			if(canExit)
			{
				ui.BackToMainAction();
			}
		}
	}
	
	
	#endregion
	
	/// <summary>
	/// DWSupportManager handlers are attached here too, so their lifetime matches this
	/// controller's.
	/// </summary>
	private void RegisterForEvents()
	{
		Touchable.touchDelegate +=TouchEventHandler;
		
		TurnRoadSegment.EnteredEvent +=TurnSegmentEntered;
		TurnRoadSegment.FinalTurnExitedEvent += FinalTurnSegmentExited;
		TurnRoadSegment.TurnMissedEvent += TurnThresholdReached;
		
		DWEnemy.zombieCollided += ZombieCollided;
		DWEnemy.zombieCollided += DWSupportManager.ZombieCollided;
		DWEnemy.zombieKilled += ZombieKilled;
		DWEnemy.zombieKilled += DWSupportManager.ZombieKilled;
		
		Weapon.outOfAmmoEvent += DWSupportManager.OutOfAmmo;
		
		Achievement.UnlockedEvent += AchievementUnlocked;
		
		PlayerInfo.LevelUpEvent += PlayLevelUp;
	}
	
	private void UnregisterFromEvents()
	{
		Touchable.touchDelegate -=TouchEventHandler;
		
		TurnRoadSegment.EnteredEvent -=TurnSegmentEntered;
		TurnRoadSegment.FinalTurnExitedEvent -= FinalTurnSegmentExited;
		TurnRoadSegment.TurnMissedEvent -= TurnThresholdReached;
		
		DWEnemy.zombieCollided -= ZombieCollided;
		DWEnemy.zombieCollided -= DWSupportManager.ZombieCollided;
		DWEnemy.zombieKilled -= ZombieKilled;
		DWEnemy.zombieKilled -= DWSupportManager.ZombieKilled;
		
		Weapon.outOfAmmoEvent -= DWSupportManager.OutOfAmmo;
		
		Achievement.UnlockedEvent -= AchievementUnlocked;
		
		PlayerInfo.LevelUpEvent -= PlayLevelUp;
	}

	public bool IsPlaying()
	{
		return currentState == State.Playing;
	}
	
	public bool gamePaused
	{
		get { return isPaused; }
	}
	
	/// <summary>
	/// Opens the pause UI when the app is sent to the background, but only if the game is pausable
	/// and not already paused.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if(paused && !isPaused && canBePaused)
		{
			ui.PauseAction();
		}
	}
}
