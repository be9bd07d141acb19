/*
 * Builds the Game scene. The objects are created in an order that later steps depend on: the
 * AnimAndFX manager comes first because Bruce and GameUI both fill its fields, and Bruce sets
 * gc.cap, which Zombies then reads. GameUI returns the UIControl that Zombies gives to every loot
 * prefab. Each weapon's figures come from one row of weaponValues and are expanded into upgrade
 * levels by Levels. The GameController object is built inactive, so Root leaves it out of roots;
 * Game adds it at the very end, which makes it the last object ActivateRoots switches on.
 */
using UnityEngine;

public static partial class Scenes
{
	// The game's UI is placed far above the town, so that no UI collider ever touches the road's triggers.
	const float UI_Y = 10000;

	// Weapon1..Weapon12 and the minigun: fire rate (shots/s), damage, reload time (s), clip size.
	static readonly float[,] weaponValues =
	{
		{ 3, 10, 1.2f, 12 }, { 3.5f, 12, 1.2f, 14 }, { 4, 14, 1.1f, 16 },
		{ 1.5f, 12, 1.8f, 6 }, { 1.6f, 15, 1.7f, 7 }, { 1.8f, 18, 1.6f, 8 },
		{ 8, 6, 2, 30 }, { 9, 7, 2, 35 }, { 10, 8, 2, 40 },
		{ 14, 6, 2.5f, 80 }, { 16, 7, 2.5f, 90 }, { 18, 8, 2.5f, 100 },
		{ 20, 10, 0, 100 },
	};
	/// <summary>
	/// Upgrade levels for each of the twelve regular weapons; the minigun is built with a single
	/// level.
	/// </summary>
	const int WEAPON_LEVELS = 3;
	/// <summary>
	/// This order fixes the loot pool's prefab slots and the loot box slots on the pause and result
	/// panes. For example, Grenade is index 2, so its box sits at x = -100 + 100*2 = 100.
	/// </summary>
	static readonly RewardType[] lootTypes = { RewardType.Coins, RewardType.BulletsNormal, RewardType.Grenade };

	// A run: GameController (woken last, as it hides the HUD it finds awake) with Bruce, his weapon, the road, the zombies and their pools, the UI, audio and effects.
	static void Game()
	{
		// The run's UI root is also placed at UI_Y, so this camera, like the UI, sits 10000 units
		// above the road.
		Camera uiCam = UICamera(UI_Y);
		// The tutorial's pages keep their prefabs' place, the menu's UI around the origin: a camera there shows them over the run.
		Camera pages = Root("TutorialPagesCamera", 0, 0, -100).AddComponent<Camera>();
		pages.orthographic = true;
		pages.orthographicSize = 360;
		// Only the UI layer is drawn, so the road and zombies near the origin stay hidden from
		// this camera.
		pages.cullingMask = 1 << UI_LAYER;
		// The swipe area lies at world z 50, farther from the UI camera (z -100) than the HUD at z
		// 0, so the HUD's colliders lie in front of it.
		GameObject swipe = Obj(uiCam.gameObject, "SwipeArea", 0, 0, 150);
		// The 1280×720 box covers the camera's whole 720-unit-high view, so a swipe can start
		// anywhere on the screen.
		Box(swipe, 1280, 720);
		swipe.AddComponent<SwipeController>();

		GameObject gcGo = Root("GameController", 0, 0, 0, false);
		var gc = gcGo.AddComponent<GameController>();
		Obj(gcGo, "StreetTimer").AddComponent<StreetCompletionTimer>();
		Obj(gcGo, "RunTimer").AddComponent<RunTimer>();
		gc.runningSpeeds = new float[] { 0, 30, 45 };

		// This is created before Bruce and GameUI because both of them assign fields on it.
		var fx = Root("AnimAndFX").AddComponent<AnimAndFXManager>();
		Bruce(gc, fx);
		Road(gc);
		UIControl ui = GameUI(gc, fx);
		Zombies(gc, ui);
		Audio();
		// The kill thresholds and the rewards are three entries each, given in matching order.
		var lr = Root("LeaderboardRewards").AddComponent<LeaderboardRewards>();
		lr.killsRequired = new[] { 100, 250, 500 };
		lr.rewards = new[] { new DWReward(RewardType.Coins, 1000), new DWReward(RewardType.Skulls, 10), new DWReward(RewardType.Grenade, 5) };
		// gcGo is appended after every other root, so ActivateRoots activates it last.
		roots.Add(gcGo);
		ActivateRoots();
	}

	static void Bruce(GameController gc, AnimAndFXManager fx)
	{
		GameObject anchor = Root("BruceAnchor");
		GameObject bruce = Obj(anchor, "Bruce");
		fx.bruceController = bruce.AddComponent<Animator>();
		bruce.AddComponent<CapTimer>();
		// Zombies later reads gc.cap.transform, so Bruce has to run before Zombies.
		var cap = gc.cap = bruce.AddComponent<Cap>();
		Obj(bruce, "BruceModel").AddComponent<SkinnedMeshRenderer>();
		bruce.AddComponent<CapShadow>().shadow = Sprite(bruce, "BruceShadow", 0, 0, "fx/shadow").transform;
		bruce.AddComponent<DWBruceClothing>();
		// The camera hangs on the anchor that moves Bruce across, not on Bruce, who turns as he steers.
		GameObject camAnchor = Obj(anchor, "CameraAnchor", 0, 12, -25);
		cap.camAnim = fx.bruceCameraAnim = camAnchor.AddComponent<Animation>();
		var cam = gc.mainCamera = Obj(camAnchor, "MainCamera").AddComponent<Camera>();
		// Every layer except UI is drawn, so the main camera never draws the HUD.
		cam.cullingMask = ~(1 << UI_LAYER);
		cap.anchor = anchor.transform;
		cap.cameraAnchor = camAnchor.transform;
		cap.cameraTransform = cam.transform;
		cap.coinCollider = Obj(anchor, "CoinCollider").transform;
		cap.headItemAnchor = Obj(bruce, "HeadItemAnchor", 0, 14).transform;
		// Clip loads each animation from Resources and sets its length to 0.45 s.
		cap.turnLeft = Clip("anim/BruceCameraTurnLeft", 0.45f);
		cap.turnRight = Clip("anim/BruceCameraTurnRight", 0.45f);
		cap.runLeft = Clip("anim/BruceCameraRunLeft", 0.45f);
		cap.runRight = Clip("anim/BruceCameraRunRight", 0.45f);
		GameObject body = Obj(anchor, "BruceCollider");
		body.tag = "Player";
		// The box is 15 units tall and centred at y 7.5, so the body collider spans y 0 to 15
		// above the anchor.
		Box(body, 4, 15, 4, 7.5f);
		GameObject attack = Obj(anchor, "ZAttackTrigger", 0, 0, 9);
		attack.tag = "ZAttackTrigger";
		// The trigger is centred 9 units ahead and is 10 units deep, so it covers z 4 to 14. It is
		// 30 units wide and 2 units high (y 0 to 2).
		Box(attack, 30, 2, 10, 1, 0, true);
		gc.weapon = Gun(bruce);

		GameObject fxGo = fx.gameObject;
		// The effects are built inactive, as children of the manager.
		fx.grenadeFX = Obj(fxGo, "GrenadeFX", 0, 0, 0, false);
		fx.shieldFX = Obj(fxGo, "ShieldFX", 0, 0, 0, false);
		fx.massFireFX = Obj(fxGo, "MassFireFX", 0, 0, 0, false);
		fx.lvlUpFX = Obj(fxGo, "LevelUpFX", 0, 0, 0, false).AddComponent<ParticleSystem>();
		// Curve reads these values as time/value pairs. The text starts at x -800 (where GameUI
		// places its anchors), reaches 0 at 0.3 s, holds there until 1.2 s, and leaves to x 800 at
		// 1.5 s.
		fx.reloadTextXposAnim = Curve(0, -800, 0.3f, 0, 1.2f, 0, 1.5f, 800);
		fx.lootTextXposAnim = Curve(0, -800, 0.3f, 0, 1.2f, 0, 1.5f, 800);
	}

	static Weapon Gun(GameObject bruce)
	{
		// The gun is mounted 5 units up on Bruce, who turns while steering, so the gun turns with
		// him.
		GameObject gun = Obj(bruce, "Gun", 0, 5);
		var w = gun.AddComponent<Weapon>();
		w.bulletAnchor = Obj(gun, "BulletAnchor", 0, 0, 2).transform;
		// The damage factor falls from 1 at curve time 0 to 0.25 at time 1.
		w.exploDamageDistribution = Curve(0, 1, 1, 0.25f);
		// This root is inactive and not in roots, so ActivateRoots leaves it switched off.
		w.exploFX = Root("ExploFX", 0, 0, 0, false);
		w.exploFX.AddComponent<ParticleSystem>();
		w.weapons = new WeaponParamsAggregat[12];
		// Rows 0 to 11 become Weapon1 to Weapon12, and each gets WEAPON_LEVELS entries.
		for (int i = 0; i < 12; i++) w.weapons[i] = new WeaponParamsAggregat { upgradeLevels = Levels(gun, "Weapon" + (i + 1), i, WEAPON_LEVELS) };
		// Row 12 is the minigun. Its reload time in the table is 0.
		w.minigun = Levels(gun, "Minigun", 12, 1);
		return w;
	}

	// One model (with its renderer and muzzle flash) per weapon; each upgrade level adds a quarter of the damage.
	static WeaponParams[] Levels(GameObject gun, string name, int row, int levels)
	{
		// Every level of a weapon shares this one inactive model, its renderer, its muzzle flash
		// and its texture.
		GameObject model = Obj(gun, name + "Model", 0, 0, 0, false);
		var r = model.AddComponent<MeshRenderer>();
		var flash = Obj(model, name + "Muzzle", 0, 0, 3).AddComponent<MuzzleFlash>();
		flash.flash = Sprite(flash.gameObject, name + "Flash", 0, 0, "fx/muzzle_flash", false).gameObject;
		var p = new WeaponParams[levels];
		// For example, Weapon4 (row 3) at level 1 gets fire rate 1.5, damage 12 × 1.25 = 15,
		// reload time 1.8 and clip size 6. Level 2 would give damage 18.
		for (int l = 0; l < levels; l++)
			p[l] = new WeaponParams
			{
				fireRate = weaponValues[row, 0], damage = weaponValues[row, 1] * (1 + 0.25f * l), reloadTime = weaponValues[row, 2],
				clipSize = (int)weaponValues[row, 3], maxFireAngle = 30, weaponModel = model, weaponRenderer = r,
				weaponTexture = Art<Texture>("weapons/" + name), muzzleFlash = flash,
			};
		return p;
	}

	// The road: the town the streets are built into (moving toward Bruce), the street, turn and obstacle prefabs,
	// the final segment with its WinTrigger, and the survival record indicator and time-over gate.
	static void Road(GameController gc)
	{
		// Program's road listing reads the spawned road items from under spawnablesAnchor.
		GameObject town = Root("Town");
		gc.town = town.AddComponent<Town>();
		gc.town.spawnablesAnchor = Obj(town, "Spawnables").transform;
		GameObject b = Root("TownBuilder");
		TownBuilder tb = gc.townBuilder = b.AddComponent<TownBuilder>();
		tb.roadItemSpawner = b.AddComponent<RoadItemSpawner>();

		// The fireplace is the spawner's only item. Its 6×4×6 trigger is centred at y 2, so it
		// spans y 0 to 4.
		GameObject fire = Driver.Prefab("Fireplace");
		fire.AddComponent<Fireplace>();
		fire.AddComponent<DWObstacle>();
		Box(fire, 6, 4, 6, 2, 0, true);
		Obj(fire, "Fire").AddComponent<ParticleSystem>();
		tb.roadItemSpawner.items = new[] { fire };

		GameObject street = Driver.Prefab("Street");
		tb.straightPrefab = street.AddComponent<StraightRoadTrigger>();
		// With centre y 10 and height 10, the street trigger spans y 5 to 15. Bruce's body (y 0 to
		// 15) reaches it, but the zombies' boxes (0 to 2) and the fireplace's box (0 to 4) stay
		// below it.
		Box(street, 40, 10, 60, 10, 0, true);
		Obj(street, "StreetModel").AddComponent<MeshRenderer>();
		RoadsideBoss(street);

		GameObject turn = Driver.Prefab("Turn");
		tb.turnPrefab = turn.AddComponent<TurnRoadSegment>();
		Box(turn, 48, 10, 48, 10, 0, true);
		Obj(turn, "TurnModel").AddComponent<MeshRenderer>();
		// The anchors are placed at ±24, the side edges of the 48-unit turn. Each is rotated 90°
		// to face outward on its own side.
		tb.turnPrefab.leftAnchor = Obj(turn, "LeftAnchor", -24).transform;
		tb.turnPrefab.leftAnchor.localRotation = Quaternion.Euler(0, -90, 0);
		tb.turnPrefab.rightAnchor = Obj(turn, "RightAnchor", 24).transform;
		tb.turnPrefab.rightAnchor.localRotation = Quaternion.Euler(0, 90, 0);

		// The final segment is inactive and not in roots, so ActivateRoots does not switch it on.
		tb.finalSegment = Root("FinalSegment", 0, 0, 0, false);
		Obj(tb.finalSegment, "SafeZoneModel").AddComponent<MeshRenderer>();
		GameObject win = Obj(tb.finalSegment, "WinTrigger");
		win.AddComponent<WinTrigger>().controller = gc;
		// Like the street trigger, this box spans y 5 to 15, across a 60-unit width.
		Box(win, 60, 10, 2, 10, 0, true);

		// The record indicator waits 37 run-distance units (0.15 a world unit) ahead of Bruce, as GameController counts it.
		GameObject holder = Root("RecordIndicatorHolder", 0, -100, 37 / 0.15f);
		// 37 / 0.15 puts the holder at z ≈ 246.7 and at y -100.
		gc.recordIndicatorHolder = holder.transform;
		gc.recordIndicator = Sprite(holder, "RecordIndicator", 0, 0, "fx/record").gameObject;
		// The anchor is a child of the town, 37 units along it.
		gc.recordIndicatorAnchor = Obj(town, "RecordIndicatorAnchor", 0, 0, 37).transform;
		gc.gateClosingAnimation = Root("Gate", 0, 0, 60).AddComponent<Animation>();
		gc.gateClosingAnimation.clip = Clip("anim/GateClosing", 2);
	}

	// A boss beside the street, hidden until Bruce passes it, then shown for its "Start" animation. Its trigger sphere
	// reaches over the road, within the segment and above the zombies' and obstacles' heads, so only Bruce enters it.
	static void RoadsideBoss(GameObject street)
	{
		// The boss stands 24 units to the right of the street's centre line.
		GameObject boss = Obj(street, "RoadsideBoss", 24);
		boss.AddComponent<RoadsideBossAnimation>();
		// The collider and the Animator are fetched rather than added, so the object must already
		// have them once RoadsideBossAnimation is added; otherwise these lines throw.
		var reach = boss.GetComponent<SphereCollider>();
		reach.isTrigger = true;
		// The x offset of -24 brings the sphere's centre back over the middle of the road. With y
		// 32.5 and radius 28, the sphere spans y 4.5 to 60.5. Along the road it spans ±28, which
		// fits inside the 60-unit segment.
		reach.center = new Vector3(-24, 32.5f, 0);
		reach.radius = 28;
		var start = new AnimationClip { name = "Start", length = 2.5f };
		// The Animator's controller holds only the "Start" clip, 2.5 s long.
		boss.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { start } };
		Obj(boss, "RoadsideBossModel").AddComponent<SkinnedMeshRenderer>().enabled = false;
	}

	// The zombie prefab (its body, HP bar and loot in pools), the sets placed ahead of Bruce, the spawner,
	// and the trigger behind Bruce for the zombies that got past him.
	static void Zombies(GameController gc, UIControl ui)
	{
		// The spawner follows Bruce through gc.cap, which Bruce set earlier.
		var spawner = gc.zombieSpawner = Root("ZombieSpawner").AddComponent<ZombieSpawner>();
		spawner.player = gc.cap.transform;
		GameObject behind = Root("ZombieBehind", 0, 0, -15);
		behind.AddComponent<ZombieBehind>();
		// A trigger 200 units wide, placed 15 units behind the anchor.
		Box(behind, 200, 2, 4, 1, 0, true);

		GameObject hp = Driver.Prefab("HPBar");
		var hpBar = hp.AddComponent<HPBar>();
		Sprite(hp, "HPBarFill", 0, 0, "ui/hp_bar");

		GameObject body = Driver.Prefab("ZombieBody");
		Obj(body, "ZombieMesh").AddComponent<SkinnedMeshRenderer>();
		// The body pool's only prefab is this PoolItem.
		var bodyItem = body.AddComponent<PoolItem>();
		body.AddComponent<Animator>();
		body.AddComponent<ZombieFX>().bloodFX = Obj(body, "Blood", 0, 8).AddComponent<ParticleSystem>();
		var tex = body.AddComponent<RandomizeZombieTexture>();
		// These load zombie1 to zombie3.
		tex.textures = Arts<Texture>("zombies/zombie", 3);
		tex.dissolveTime = 1;
		tex.shadow = Sprite(body, "ZombieShadow", 0, 0, "fx/shadow").gameObject;
		body.AddComponent<BodyAnchorReturner>().anchor = Obj(body, "BodyAnchor", 0, 8).transform;
		// Both pools are kept 1000 units below the road.
		var bodyPool = Root("BodyPool", 0, -1000).AddComponent<Pool>();
		bodyPool.prefabs = new[] { bodyItem };

		var lootPool = Root("LootPool", 0, -1000).AddComponent<Pool>();
		// PoolItem is fetched rather than added, so each slot depends on DWLoot bringing a
		// PoolItem with it.
		lootPool.prefabs = new PoolItem[lootTypes.Length];
		for (int i = 0; i < lootTypes.Length; i++)
		{
			GameObject l = Driver.Prefab("Loot" + lootTypes[i]);
			var loot = l.AddComponent<DWLoot>();
			loot.ID = (int)lootTypes[i];
			// A grenade loot gives 1 grenade; coins and bullets loot give 50 each.
			loot.reward = new[] { new DWReward(lootTypes[i], lootTypes[i] == RewardType.Grenade ? 1 : 50) };
			loot.uiControl = ui;
			Box(l, 3, 2, 3, 1, 0, true);
			Sprite(l, "Loot" + lootTypes[i] + "Box", 0, 1, "loot/box");
			lootPool.prefabs[i] = l.GetComponent<PoolItem>();
		}

		GameObject zombie = Driver.Prefab("Zombie");
		zombie.layer = ZOMBIE_LAYER;
		var ai = zombie.AddComponent<ZombieAI>();
		// The HP, speed and reward tiers all have six entries, listed in the same order.
		ai.HPtiers = new float[] { 15, 25, 40, 60, 80, 100 };
		ai.speedTiers = new float[] { 6, 7, 8, 9, 10, 12 };
		ai.rewardTiers = new[] { 10, 15, 20, 25, 30, 40 };
		ai.rewardType = RewardType.Coins;
		ai.dieSound1 = Art<AudioClip>("sound/zombie_die1");
		ai.dieSound2 = Art<AudioClip>("sound/zombie_die2");
		ai.hpBar = hpBar;
		ai.bodyPool = bodyPool;
		ai.lootPool = lootPool;
		ai.towardsPlayer = true;
		Box(zombie, 4, 2, 4, 1, 0, true);
		// Eleven sets are built, with IDs 0 to 10. All of them sit at z 250, and each holds the
		// single zombie prefab with weight 1.
		for (int i = 0; i <= 10; i++)
		{
			var set = Root("ZombieSet" + i, 0, 0, 250).AddComponent<ZombieSet>();
			set.setID = i;
			set.zombies = new[] { zombie };
			set.weights = new[] { 1f };
		}
	}

	static UIControl GameUI(GameController gc, AnimAndFXManager fx)
	{
		// The coordinates below are offsets from the screen's centre in pixels. For example, y 320
		// sits just under the top edge of the 720-unit-high view.
		GameObject ui = UIRoot("UI", UI_Y);
		var u = gc.ui = ui.AddComponent<UIControl>();
		GameObject hud = u.hud = Obj(ui, "HUD");
		u.coinsDisplay = Text(hud, "CoinsText", -540, 320);
		u.timeDisplay = Text(hud, "TimeText", 0, 320);
		GameObject level = Obj(hud, "LevelIndicator", -300, 320);
		u.levelIndicator = level.AddComponent<LevelIndicator>();
		u.levelIndicator.levelDisplay = Text(level, "LevelText", 0, 0);
		u.levelIndicator.levelBar = Sprite(level, "LevelBar", 0, -30, "ui/level_bar").gameObject.AddComponent<LevelBar>();
		u.bulletsDisplay = Text(hud, "BulletsText", 520, -140);
		u.clipDisplay = Text(hud, "ClipText", 400, -140);
		u.fireControlsCorner = Label(hud, "FireButton", 510, -270, LocalizedString.tutorial_2_info_trigger);
		Box(u.fireControlsCorner, 240, 160);
		// The HUD buttons send their messages straight to the GameController.
		Button(hud, "ReloadButton", 290, -300, gc, "ReloadClick", LocalizedString.ReloadText, 160, 80);
		Button(hud, "ChangeWeaponButton", 120, -300, gc, "ChangeWeaponClick", 140, 80).AddComponent<HideChangeWeaponButton>();
		GameObject grenade = Button(hud, "GrenadeButton", -40, -300, gc, "GrenadeClick", 140, 80);
		// The grenade button is built hidden; the Grenade support below holds it as g.button.
		grenade.SetActive(false);
		GameObject run = Obj(hud, "RunButton", -220, -300);
		Box(run, 160, 80);
		run.AddComponent<RunButton>().control = gc;
		GameObject joystick = Obj(hud, "Joystick", -500, -260);
		Box(joystick, 260, 200);
		joystick.AddComponent<OnScreenJoystick>();
		u.notEnoughMoneyFlash = Sprite(hud, "NotEnoughMoney", 0, 200, "ui/not_enough_money", false).gameObject;
		u.spendMoneyDisplay = Text(hud, "SpendMoney", -540, 270, "", false);
		// The pause button hangs on the UI root, not on the HUD, and starts hidden.
		u.pauseButton = Button(ui, "PauseButton", 570, 310, u, "PauseAction", 120, 80);
		u.pauseButton.SetActive(false);
		// The READY and GO! texts start hidden.
		gc.readyGO = Text(ui, "ReadyText", 0, 0, "READY", false).gameObject;
		gc.goGO = Text(ui, "GoText", 0, 0, "GO!", false).gameObject;
		// The three text anchors start at x -800, the value the FX curves begin with.
		fx.reloadTextObj = Obj(ui, "ReloadTextAnchor", -800, 100).transform;
		fx.lootTextObj = Text(ui, "LootText", -800, 150).transform;
		fx.levelUpTextObj = Obj(ui, "LevelUpTextAnchor", -800, 200).transform;

		GameObject supports = Root("Supports");
		var g = Obj(supports, "GrenadeSupport").AddComponent<Grenade>();
		g.button = grenade;
		g.amountDisplay = Text(grenade, "GrenadeAmount", 0, -30);
		// The Grenade support comes first; the other three are plain DWSupport objects.
		gc.availableSupports = new[] { g, Obj(supports, "MulticoinsSupport").AddComponent<DWSupport>(), Obj(supports, "FastReloadSupport").AddComponent<DWSupport>(), Obj(supports, "DefibrilatorSupport").AddComponent<DWSupport>() };

		// At z -20, the popup sits 20 units nearer the camera than the HUD at z 0.
		GameObject pp = Popup(ui, "PausePane", -20);
		var pause = u.pausePane = pp.AddComponent<PausePane>();
		Label(pp, "PauseTitle", 0, 300, LocalizedString.Pause);
		pause.coinsDisplay = Text(pp, "PauseCoins", -300, 220);
		pause.specialCoinsDisplay = Text(pp, "PauseSkulls", 0, 220);
		pause.distanceDisplay = Text(pp, "PauseDistance", 300, 220);
		pause.lootBoxes = new PausePane.LootBoxDisplay[lootTypes.Length];
		for (int i = 0; i < lootTypes.Length; i++)
		{
			var (d, a, c) = LootBox(pp, "PauseLoot" + lootTypes[i], i);
			pause.lootBoxes[i] = new PausePane.LootBoxDisplay { reward = lootTypes[i], display = d, amountParent = a, counter = c };
		}
		// The resume button stands outside both groups: during the tutorial the pane hides them both.
		Button(pp, "ResumeButton", 0, 0, u, "ResumeAction", LocalizedString.ContinueText);
		pause.normalButtons = Obj(pp, "PauseButtons");
		Button(pause.normalButtons, "RestartButton", 0, -90, u, "RestartAction", LocalizedString.AgainText);
		Button(pause.normalButtons, "PauseMenuButton", 0, -180, u, "BackToMainAction", LocalizedString.FinishText);
		pause.tryModeButtons = Obj(pp, "PauseTryButtons");
		// The try-mode group holds only the menu button.
		Button(pause.tryModeButtons, "PauseMenuButton", 0, -180, u, "BackToMainAction", LocalizedString.FinishText);

		GameObject bp = Popup(ui, "BailoutPrompt", -20);
		var b = u.bailoutPrompt = bp.AddComponent<BailoutPrompt>();
		b.control = u;
		b.promptDisplay = Label(bp, "BailoutTitle", 0, 250, LocalizedString.BailoutPromptTitle).GetComponent<TextMesh>();
		b.savePane = Obj(bp, "SavePane");
		b.heartCountDisplay = Text(b.savePane, "Defibrilators", 0, 120);
		Label(b.savePane, "ReviveCostLabel", -150, 50, LocalizedString.ReviveCost);
		b.countDisplay = Text(b.savePane, "ReviveCost", 100, 50);
		Button(b.savePane, "SaveButton", 0, -100, b, "BailoutClicked", LocalizedString.SaveHimText);
		Button(bp, "GiveUpButton", 0, -200, b, "BailoutIgnored", LocalizedString.No);
		b.countdownRend = Obj(bp, "BailoutCountdown", 0, -280).AddComponent<MeshRenderer>();

		// Both result panes are GameOverPane objects and differ only in their names and titles.
		u.gameOverPane = ResultPane(ui, u, "GameOver", LocalizedString.GameOver);
		u.winPane = ResultPane(ui, u, "Win", LocalizedString.YouWon);
		// At z -25, the special offer popup sits in front of the z -20 popups.
		u.specialOfferPopup = SpecialOfferPopup(ui);
		return u;
	}

	static (GameObject display, GameObject amountParent, TextMesh counter) LootBox(GameObject pane, string name, int i)
	{
		// With i = 0, 1, 2, the icons land at x -100, 0 and 100.
		GameObject d = Sprite(pane, name, -100 + 100 * i, 100, "icons/loot").gameObject;
		GameObject a = Obj(d, name + "Amount");
		// The count text sits 20 right and 20 below the icon, under an amount parent that can be
		// switched as one unit.
		return (d, a, Text(a, name + "Count", 20, -20));
	}

	// The game over pane and the win pane: the run's figures counting up, the loot boxes, and the way on.
	// The panes show either their normal or their try-mode buttons, so a button may share its name with one in the other group.
	static GameOverPane ResultPane(GameObject ui, UIControl u, string name, LocalizedString title)
	{
		GameObject go = Popup(ui, name + "Pane", -20);
		var p = go.AddComponent<GameOverPane>();
		Label(go, name + "Title", 0, 300, title);
		p.coinsCounter = Counter(go, name + "Coins", -300, LocalizedString.CoinsText);
		p.specialCoinsCounter = Counter(go, name + "Skulls", 0, LocalizedString.SkullsText);
		p.distanceCounter = Counter(go, name + "Distance", 300, LocalizedString.Distance);
		p.lootBoxes = new GameOverPane.LootBoxDisplay[lootTypes.Length];
		for (int i = 0; i < lootTypes.Length; i++)
		{
			var (d, a, c) = LootBox(go, name + "Loot" + lootTypes[i], i);
			p.lootBoxes[i] = new GameOverPane.LootBoxDisplay { reward = lootTypes[i], display = d, amountParent = a, counter = c };
		}
		p.normalButtons = Obj(go, name + "Buttons");
		Button(p.normalButtons, name + "AgainButton", -200, -220, u, "RestartAction", LocalizedString.AgainText);
		Button(p.normalButtons, name + "MenuButton", 200, -220, u, "BackToMainAction", LocalizedString.FinishText);
		p.tryModeButtons = Obj(go, name + "TryButtons");
		Button(p.tryModeButtons, name + "MenuButton", 200, -220, u, "BackToMainAction", LocalizedString.FinishText);
		// The share button stands outside both button groups.
		p.fbShareButton = Button(go, name + "ShareButton", 0, -310, p, "ShareClick", LocalizedString.SettingsFacebookHeader);
		return p;
	}

	static TextUpCounter Counter(GameObject pane, string name, float x, LocalizedString label)
	{
		// The label sits at y 200, 50 units above the counter.
		Label(pane, name + "Label", x, 200, label);
		var c = Obj(pane, name, x, 150).AddComponent<TextUpCounter>();
		c.display = Text(c.gameObject, name + "Value", 0, 0);
		// Both value texts occupy the same spot.
		c.alternateDisplay = Text(c.gameObject, name + "Value2", 0, 0);
		return c;
	}
}
