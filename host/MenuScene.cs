/*
 * Builds the menu scene in code: Menu makes the UI camera, click effect, icon manager, audio and a
 * DWMenuController, then hangs every pane and popup off one UI root and stores each builder's
 * returned component in the controller's fields. Builders place children in pixels from their
 * parent, and each button names its handler as a method string on the target it is given. The
 * story map works in map units of MAP_UNIT px: its view is scaled up by 320 and each stage view is
 * scaled back down. ActivateRoots runs last, once every field is set.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	// The story map's stages in map order (DWChapters' IDs), ten to a page, then the special stages on the last page.
	static readonly int[] stageIDs =
	{
		1, 2, 3, 4, 5, 6, 7, 8, 9, 11000, 11, 12, 13, 14, 15, 16, 17, 18, 19, 11001,
		21, 22, 23, 24, 25, 26, 27, 28, 29, 11002, 31, 32, 33, 34, 35, 36, 37, 38, 39, 11003,
		41, 42, 43, 44, 45, 46, 47, 48, 49, 11004,
	};
	/// <summary>
	/// Five special stages, after the 50 story stages (five pages of ten), all placed on the map's
	/// sixth page.
	/// </summary>
	static readonly int[] specialStageIDs = { 10001, 10002, 10003, 10004, 10005 };

	// A map unit is 320 px: a map page (4 units) is the screen's width.
	const float MAP_UNIT = 320;

	// The menu: DWMenuController with every pane and popup, the icon manager, audio and the UI camera.
	static void Menu()
	{
		// On only while Menu builds its objects; Menu turns it off again once everything is built.
		buttonEffects = true;
		UICamera();
		Root("ClickEffect").AddComponent<ParticleSystem>().gameObject.AddComponent<ButtonClickEffect>();
		IconManager();
		Audio();
		var mc = Root("MenuController").AddComponent<DWMenuController>();
		// Both background cameras draw every layer except UI_LAYER (see BGCamera).
		mc.bgCameras = new[] { BGCamera("MenuBGCamera"), BGCamera("MapBGCamera") };
		GameObject ui = UIRoot("MenuUI");
		mc.map = Obj(ui, "Map", 0, 0, 50, false);
		Sprite(mc.map, "MapBackground");

		// Each builder returns the component the controller field expects; the main menu also gets
		// mc because its Settings and Quit buttons call the controller, not the pane.
		mc.mainMenu = MainMenuPane(ui, mc);
		mc.modeSelect = ModeSelectPane(ui);
		mc.storyMode = StoryModePane(ui);
		mc.stage = StagePane(ui);
		mc.equipment = EquipmentPane(ui);
		mc.shop = ShopPane(ui);
		mc.settings = SettingsPane(ui);
		mc.infoPopup = InfoPopup(ui);
		mc.yesNoPopup = YesNoPopup(ui);
		mc.energyPopup = EnergyPopup(ui);
		mc.specialOffer = SpecialOfferPopup(ui);
		mc.comic = ComicPopup(ui);
		// Neither is returned: the currency component holds its own texts, and the arrows are
		// written straight into mc's arrays.
		CurrencyView(ui);
		WalkthroughArrows(ui, mc);
		ActivateRoots();
		buttonEffects = false;
	}

	static GameObject BGCamera(string name)
	{
		GameObject go = Root(name, 0, 10, -30);
		// The mask clears only the UI_LAYER bit, so this camera draws every other layer and no UI.
		go.AddComponent<Camera>().cullingMask = ~(1 << UI_LAYER);
		return go;
	}

	/// <summary>
	/// Every pane is an Obj under the UI root at the origin with the flag false, carrying the
	/// component T that is returned; builders reach the object through its gameObject.
	/// </summary>
	static T Pane<T>(GameObject ui, string name) where T : MonoBehaviour => Obj(ui, name, 0, 0, 0, false).AddComponent<T>();

	static DWMainMenuPane MainMenuPane(GameObject ui, DWMenuController mc)
	{
		var p = Pane<DWMainMenuPane>(ui, "MainMenu");
		GameObject go = p.gameObject;
		Label(go, "BruceName", -500, 320, LocalizedString.BruceNameText);
		p.levelText = Text(go, "LevelText", -500, 270);
		p.levelProgress = Sprite(go, "LevelProgress", -500, 230).transform;
		Button(go, "PlayButton", 0, 60, p, "PlayClick", LocalizedString.PlayButtonText);
		Button(go, "EquipmentButton", 0, -40, p, "EquipmentClick", LocalizedString.EquipmentButtonText);
		Button(go, "ShopButton", 0, -140, p, "ShopClick", LocalizedString.ShopButtonText);
		// Settings and Quit are 120 by 80 px corner buttons with no text, calling the controller.
		Button(go, "SettingsButton", 560, 310, mc, "SettingsClick", 120, 80);
		Button(go, "QuitButton", -560, -310, mc, "QuitAction", 120, 80);
		return p;
	}

	static DWModeSelectPane ModeSelectPane(GameObject ui)
	{
		var p = Pane<DWModeSelectPane>(ui, "ModeSelect");
		GameObject go = p.gameObject;
		Label(go, "ModeSelectHeader", 0, 300, LocalizedString.SelectGameModeHeader);
		Button(go, "StoryButton", -250, 0, p, "StoryClick", LocalizedString.StoryModeHeader, 400, 200);
		Label(go, "StorySubHeader", -250, -150, LocalizedString.StoryModeSubHeader);
		Button(go, "SurvivalButton", 250, 0, p, "SurvivalClick", LocalizedString.SurvivalModeHeader, 400, 200);
		Label(go, "SurvivalSubHeader", 250, -150, LocalizedString.SurvialModeSubHeader);
		p.survivalLock = Label(go, "SurvivalLock", 250, -220, LocalizedString.SurvivalReqLevel);
		BackButton(go, "ModeSelectBackButton");
		return p;
	}

	// The map scrolls from maxX = 0 (page 1 at the screen's left edge) to minX (the last page); the map's x is in map units,
	// its pages 4 units wide (DWStoryModePane.Scroll). A drag on the area behind the stage views scrolls it.
	static DWStoryModePane StoryModePane(GameObject ui)
	{
		var p = Pane<DWStoryModePane>(ui, "StoryMode");
		GameObject go = p.gameObject;
		Label(go, "StoryHeader", 0, 330, LocalizedString.SelectStageHeader);
		// The view's left edge sits at x -640, the left of a 1280 px wide screen, and its scale of
		// 320 makes one child unit 320 px.
		GameObject view = Obj(go, "MapView", -640, 0);
		view.transform.localScale = Vector3.one * MAP_UNIT;
		GameObject map = Obj(view, "MapScroll");
		p.map = map.transform;
		p.mapPages = new Renderer[6];
		// Page i is centred at 4i + 2 units, so page 1 spans 0..4 units (0..1280 px) and page 6
		// spans 20..24; the z of 10/MAP_UNIT comes out as 10 px once scaled.
		for (int i = 0; i < p.mapPages.Length; i++) p.mapPages[i] = Obj(map, "MapPage" + (i + 1), 4 * i + 2, 0, 10 / MAP_UNIT).AddComponent<MeshRenderer>();
		// With six pages minX is -20, the map scrolled so that page 6 starts at the screen's left
		// edge.
		p.minX = -4 * (p.mapPages.Length - 1);
		p.maxX = 0;
		// SetPosition reads xOffsets[stage number - 1], the last for the special stages.
		p.xOffsets = new float[stageIDs.Length + 1];
		// Integer division gives -4 per full page: stages 1-10 get 0, stage 23 (index 22) gets -8,
		// stage 50 gets -16, and the extra last entry gets -20, equal to minX.
		for (int i = 0; i < p.xOffsets.Length; i++) p.xOffsets[i] = -4 * (i / 10);
		// 55 views: the 50 story stages in stageIDs order, then the five special stages.
		p.chapters = new DWItemView[stageIDs.Length + specialStageIDs.Length];
		// Story stage i sits at 1280*(i/10) + 64 + 128*(i%10) px: index 0 at 64, index 9 at 1216,
		// index 10 at 1344 on page 2; even indices are 100 px up, odd ones 100 px down.
		for (int i = 0; i < stageIDs.Length; i++)
			p.chapters[i] = StageView(p, map, "Stage" + (i + 1), stageIDs[i], 1280 * (i / 10) + 64 + 128 * (i % 10), i % 2 == 0 ? 100 : -100);
		// Special stage i is at 6528 + 256*i px (6528..7552), inside page 6's 6400..7680 px, all
		// 100 px up.
		for (int i = 0; i < specialStageIDs.Length; i++)
			p.chapters[stageIDs.Length + i] = StageView(p, map, "SpecialStage" + (i + 1), specialStageIDs[i], 1280 * 5 + 128 + 256 * i, 100);
		GameObject drag = Obj(go, "MapDragArea", 0, 0, 5);
		Box(drag, 1280, 720);
		var d = drag.AddComponent<DWMapDrag>();
		d.control = p;
		// Must match the view's scale, so that a 320 px drag scrolls one map unit.
		d.pixelsPerUnit = MAP_UNIT;
		BackButton(go, "StoryBackButton");
		return p;
	}

	// A stage's view on the map at (x, y) px from the map's left edge; tapping it selects the stage.
	static DWStoryModeView StageView(DWStoryModePane p, GameObject map, string name, int id, float x, float y)
	{
		// The pixel position is turned into map units, and the scale of 1/MAP_UNIT cancels the
		// view's 320, so the stage's own children are placed in pixels again.
		GameObject v = Obj(map, name, x / MAP_UNIT, y / MAP_UNIT);
		v.transform.localScale = Vector3.one / MAP_UNIT;
		// A 110 by 90 px tap area; ButtonWithEffect calls SelectChapter on the view.
		Box(v, 110, 90);
		var view = v.AddComponent<DWStoryModeView>();
		var b = v.AddComponent<ButtonWithEffect>();
		b.target = view;
		b.method = "SelectChapter";
		view.control = p;
		view.chapterID = id;
		view.starEmpty = Art<Sprite>("ui/star_empty");
		view.starFull = Art<Sprite>("ui/star_full");
		view.chapterName = Tm(v);
		view.lockGO = Sprite(v, name + "Lock", 0, -25, "ui/lock").gameObject;
		view.hilight = Sprite(v, name + "Next", 0, 0, "ui/stage_hilight").gameObject;
		view.stars = new[] { Sprite(v, name + "Star1", -30, 30, "ui/star"), Sprite(v, name + "Star2", 0, 35, "ui/star"), Sprite(v, name + "Star3", 30, 30, "ui/star") };
		return view;
	}

	static DWStagePane StagePane(GameObject ui)
	{
		var p = Pane<DWStagePane>(ui, "Stage");
		GameObject go = p.gameObject;
		p.chapterName = Text(go, "StageName", 0, 320);
		p.missions = new DWMissionView[3];
		// Five mission icons loaded once and shared by all three mission views.
		Sprite[] icons = Arts<Sprite>("icons/mission", 5);
		for (int i = 0; i < 3; i++)
		{
			string name = "Mission" + (i + 1);
			// Missions stacked 80 px apart, at y 220, 140 and 60.
			var m = Obj(go, name, 0, 220 - 80 * i).AddComponent<DWMissionView>();
			m.icons = icons;
			m.icon = Sprite(m.gameObject, name + "Icon", -400, 0, "icons/mission");
			m.goalText = Text(m.gameObject, name + "Goal", -150, 0);
			m.progressText = Text(m.gameObject, name + "Progress", 200, 0);
			m.completedGO = Sprite(m.gameObject, name + "Done", 400, 0, "ui/checkmark").gameObject;
			p.missions[i] = m;
		}
		Label(go, "RewardsHeader", 0, -20, LocalizedString.StagePaneAwardHeader);
		Label(go, "RewardsSubHeader", 0, -50, LocalizedString.StagePaneAwardsSubHeader);
		p.reward1 = Sprite(go, "Reward1", -250, -100, "icons/reward");
		p.reward1name = Text(go, "Reward1Name", -150, -100);
		p.reward1amount = Text(go, "Reward1Amount", -150, -130);
		p.reward2 = Sprite(go, "Reward2", 150, -100, "icons/reward");
		p.reward2name = Text(go, "Reward2Name", 250, -100);
		p.reward2amount = Text(go, "Reward2Amount", 250, -130);
		p.rewardsClaimedObj = Sprite(go, "RewardsClaimed", 450, -100, "ui/checkmark").gameObject;
		p.safeZoneReached = Sprite(go, "SafeZoneReached", 450, 320, "ui/safe_zone").gameObject;
		p.FX = Sprite(go, "SpecialStageFX", 0, 0, "fx/special_stage").gameObject;

		// Both lock groups sit at the same place, and both of their unlock buttons call
		// LevelUnlockClick.
		p.levelLockGO = Obj(go, "LevelLock", 0, -210);
		p.unlockPriceLevelLock = Text(p.levelLockGO, "LevelLockPrice", -150, 0);
		p.lockLevelSkull = Sprite(p.levelLockGO, "LevelLockSkull", 0, 0, "icons/skull").transform;
		Button(p.levelLockGO, "LevelUnlockButton", 250, 0, p, "LevelUnlockClick", LocalizedString.BuyText);
		p.previousIncompleteLockGO = Obj(go, "PreviousStageLock", 0, -210);
		p.unlockPriceOtherLock = Text(p.previousIncompleteLockGO, "PreviousStageLockText", -150, 0);
		p.lockOtherSkull = Sprite(p.previousIncompleteLockGO, "PreviousStageLockSkull", 0, 0, "icons/skull").transform;
		Button(p.previousIncompleteLockGO, "StageUnlockButton", 250, 0, p, "LevelUnlockClick", LocalizedString.BuyText);

		p.bottomMenu = Obj(go, "StageMenu", 0, -300);
		Button(p.bottomMenu, "StagePlayButton", 0, 0, p, "PlayClick", LocalizedString.PlayButtonText);
		Button(p.bottomMenu, "StageEquipmentButton", -260, 0, p, "EquipmentClick", LocalizedString.EquipmentButtonText);
		Button(p.bottomMenu, "StageShopButton", 260, 0, p, "ShopClick", LocalizedString.ShopButtonText);
		BackButton(go, "StageBackButton");
		return p;
	}

	static DWEquipmentPane EquipmentPane(GameObject ui)
	{
		var p = Pane<DWEquipmentPane>(ui, "Equipment");
		GameObject go = p.gameObject;
		// The popup is built first because every slot needs it; it hangs off the UI root, not the
		// pane.
		DWEquipPopupView popup = EquipPopup(ui);
		GameObject items = Obj(go, "EquipmentItems");
		p.itemsTr = items.transform;
		p.equipmentItemViews = new DWItemView[]
		{
			Slot(p, popup, items, "Weapon1Slot", -500, DWEquipPopupView.ItemType.Weapon, true, LocalizedString.EqWeaponHeader),
			Slot(p, popup, items, "Weapon2Slot", -250, DWEquipPopupView.ItemType.Weapon, false, LocalizedString.Eq2ndWeaponHeader),
			Slot(p, popup, items, "AmmoSlot", 0, DWEquipPopupView.ItemType.Ammo, true, LocalizedString.EqAmmoHeader),
			Slot(p, popup, items, "Support1Slot", 250, DWEquipPopupView.ItemType.Support, true, LocalizedString.EqSupportHeader),
			Slot(p, popup, items, "Support2Slot", 500, DWEquipPopupView.ItemType.Support, false, LocalizedString.Eq2ndSupportHeader),
		};
		// Entries 1 and 4 are the secondary slots (primary false); their lock objects receive the
		// unlock buttons, placed 70 px apart.
		GameObject weaponLock = ((DWEquipmentSlotView)p.equipmentItemViews[1]).lockGO, supportLock = ((DWEquipmentSlotView)p.equipmentItemViews[4]).lockGO;
		Button(weaponLock, "UnlockWeapon2Button", 0, 0, p, "UnlockSecondWepClick", LocalizedString.UnlockWeaponSlot2, 230);
		Button(weaponLock, "DailyWeapon2Button", 0, -70, p, "DailyUnlock2ndWeaponClick", LocalizedString.EqDailyUnlockText, 230);
		Button(supportLock, "UnlockSupport2Button", 0, 0, p, "UnlockSecondSupportSlot", LocalizedString.UnlockSupportSlot2, 230);
		Button(supportLock, "DailySupport2Button", 0, -70, p, "DailyUnlock2ndSupportClick", LocalizedString.EqDailyUnlockText, 230);
		Button(go, "EquipmentPlayButton", 400, -300, p, "PlayClick", LocalizedString.PlayButtonText);
		BackButton(go, "EquipmentBackButton");
		return p;
	}

	// A slot of the equipment pane: tapping it opens the popup for its kind; its lock holds the pane's unlock buttons.
	static DWEquipmentSlotView Slot(DWEquipmentPane pane, DWEquipPopupView popup, GameObject items, string name, float x, DWEquipPopupView.ItemType type, bool primary, LocalizedString header)
	{
		// Slots share y 180 and are spread 250 px apart by the caller's x; the lock hangs 120 px
		// below the slot.
		GameObject go = Obj(items, name, x, 180);
		Box(go, 230, 120);
		Say(go, header);
		var s = go.AddComponent<DWEquipmentSlotView>();
		var b = go.AddComponent<ButtonWithEffect>();
		b.target = s;
		b.method = "ChangeClick";
		s.type = type;
		s.primarySlot = primary;
		s.pane = pane;
		s.popup = popup;
		s.icon = Sprite(go, name + "Icon", 0, -20, "icons/slot");
		s.amountText = Text(go, name + "Amount", 0, -50);
		s.lockGO = Obj(go, name + "Lock", 0, -120);
		return s;
	}

	// The equipment popup: one item shown at a time (Prev / Next), each with its equip button.
	static DWEquipPopupView EquipPopup(GameObject ui)
	{
		GameObject go = Popup(ui, "EquipPopup", -20);
		var pv = go.AddComponent<DWEquipPopupView>();
		pv.slotName = Text(go, "EquipPopupSlotName", 0, 300);
		pv.prevArrow = Button(go, "PopupPrevButton", -450, 0, pv, "Prev", 120, 120);
		pv.nextArrow = Button(go, "PopupNextButton", 450, 0, pv, "Next", 120, 120);
		Button(go, "PopupCloseButton", 540, 300, pv, "Close", LocalizedString.BackButtonText, 160);
		// Thirteen weapon entries: Weapon1..Weapon12 with ids 0..11, then NoWeapon with
		// WeaponType.None's value as its id.
		pv.weaponItems = new DWItemView[13];
		for (int i = 0; i < 13; i++)
			pv.weaponItems[i] = EquipItem(go, pv, i < 12 ? "Weapon" + (i + 1) : "NoWeapon", DWEquipPopupView.ItemType.Weapon, i < 12 ? i : (int)WeaponType.None);
		pv.ammoItems = new DWItemView[3];
		// Ammo items are named after BulletType values 0..2 plus "Ammo", with that value as id.
		for (int i = 0; i < 3; i++)
			pv.ammoItems[i] = EquipItem(go, pv, ((BulletType)i) + "Ammo", DWEquipPopupView.ItemType.Ammo, i);
		// Setup skips index 2 (the skull boost, not sold) and the last (no support).
		SupportType[] order = { SupportType.Grenade, SupportType.FastReload, SupportType.None, SupportType.Multicoins, SupportType.Defibrilator, SupportType.None };
		pv.supportItems = new DWItemView[order.Length];
		// Names come from the type, except index 2, named SkullBoost though its type is None; shop
		// is null and x is 0, so these are popup items.
		for (int i = 0; i < order.Length; i++) pv.supportItems[i] = SupportItem(go, (i == 2 ? "SkullBoost" : order[i].ToString()) + "Popup", order[i], null, pv, 0);
		return pv;
	}

	static DWEquipItemView EquipItem(GameObject popup, DWEquipPopupView pv, string name, DWEquipPopupView.ItemType type, int id)
	{
		// Every item of the popup sits at its centre, so they overlap.
		var v = Obj(popup, name + "Item", 0, 0, 0, false).AddComponent<DWEquipItemView>();
		GameObject go = v.gameObject;
		v.popup = pv;
		v.type = type;
		v.id = id;
		v.image = Sprite(go, name + "Image", 0, 120, "icons/item");
		v.infoText = Text(go, name + "Info", 0, 40);
		v.lockGO = Text(go, name + "Lock", 0, 0, "LOCKED").gameObject;
		v.equipButton = Button(go, name + "EquipButton", 0, -100, v, "EquipClick");
		v.equipText = Tm(v.equipButton);
		// The upgrade timer gets the flag false and holds its time text and a skip button whose
		// text is kept as the price display.
		GameObject timer = Obj(go, name + "UpgradeTimer", 0, -180, 0, false);
		v.updateTimer = timer.AddComponent<DWUpdateTimerView>();
		v.updateTimer.timer = Text(timer, name + "UpgradeTime", -200, 0);
		v.updateTimer.skipPriceDisplay = Tm(Button(timer, name + "SkipButton", 150, 0, v.updateTimer, "SkipClick"));
		return v;
	}

	// A support item: in the shop (buy and equip buttons) or in the equipment popup (equip only).
	static DWSupportItemView SupportItem(GameObject parent, string name, SupportType type, DWShopController shop, DWEquipPopupView popup, float x)
	{
		// Obj's flag is true for shop items and false for popup items.
		var v = Obj(parent, name + "Item", x, 0, 0, shop != null).AddComponent<DWSupportItemView>();
		GameObject go = v.gameObject;
		v.sType = type;
		v.shopController = shop;
		v.equipmentPopup = popup;
		v.itemName = Text(go, name + "Name", 0, 220);
		v.description = Text(go, name + "Description", 0, 160);
		v.image = Sprite(go, name + "Image", 0, 100, "icons/item");
		v.ownedAmountText = Text(go, name + "Owned", 0, 40);
		v.reqLvGO = Obj(go, name + "RequiredLevel", 0, -10);
		v.reqLvText = Tm(v.reqLvGO);
		v.equipButton = Button(go, name + "EquipButton", 0, -80, v, "EquipClick", 260);
		v.equipText = Tm(v.equipButton);
		// Shop items show their coin and skull prices as the labels of two buy buttons; popup
		// items show them as plain texts side by side.
		if (shop != null)
		{
			v.valueNormalText = Tm(Button(go, name + "BuyCoinsButton", 0, -160, v, "BuyNormalClick", 260));
			v.valueSkullText = Tm(Button(go, name + "BuySkullsButton", 0, -240, v, "BuySpecialClick", 260));
		}
		else
		{
			v.valueNormalText = Text(go, name + "PriceCoins", -80, -160);
			v.valueSkullText = Text(go, name + "PriceSkulls", 80, -160);
		}
		return v;
	}

	static DWShopController ShopPane(GameObject ui)
	{
		var p = Pane<DWShopController>(ui, "Shop");
		Label(p.gameObject, "ShopHeader", 0, 330, LocalizedString.ShopTabNameSupport);
		SupportType[] types = { SupportType.Grenade, SupportType.Multicoins, SupportType.FastReload, SupportType.Defibrilator };
		p.allItems = new DWItemView[types.Length];
		// Four shop items, 320 px apart at x -480, -160, 160 and 480, in an order other than the
		// popup's.
		for (int i = 0; i < types.Length; i++) p.allItems[i] = SupportItem(p.gameObject, types[i].ToString(), types[i], p, null, -480 + 320 * i);
		BackButton(p.gameObject, "ShopBackButton");
		return p;
	}

	static DWSettingsPane SettingsPane(GameObject ui)
	{
		var p = Pane<DWSettingsPane>(ui, "Settings");
		GameObject go = p.gameObject;
		p.musicBar = Slider(p, "Music", -350, true, LocalizedString.SettingsMusicHeader);
		p.sfxBar = Slider(p, "Sfx", -100, false, LocalizedString.SettingsSFXHeader);
		Button(go, "AutoBuyButton", 300, 150, p, "AutoBuyClick", LocalizedString.AutoBuyAmmoSettingsHeader, 300);
		// The on and off labels share one spot.
		p.autoBuyOn = Label(go, "AutoBuyOn", 300, 90, LocalizedString.AutobuyOn);
		p.autoBuyOff = Label(go, "AutoBuyOff", 300, 90, LocalizedString.AutobuyOff);
		Button(go, "GraphicsButton", 300, -50, p, "GraphicsClick", LocalizedString.SettingsGraphicsHeader, 300);
		// One mark per Quality value, all at the same spot, each showing the value's name in upper
		// case.
		var q = (DWSettings.Quality[])Enum.GetValues(typeof(DWSettings.Quality));
		p.qualityMarks = new GameObject[q.Length];
		for (int i = 0; i < q.Length; i++) p.qualityMarks[i] = Text(go, "Quality" + q[i], 300, -110, q[i].ToString().ToUpper()).gameObject;
		BackButton(go, "SettingsBackButton");
		return p;
	}

	// A volume slider spanning the screen height DWVolumeSlider reads (y 58..256 px); tap toggles, a drag sets the volume.
	static Transform Slider(DWSettingsPane pane, string name, float x, bool music, LocalizedString header)
	{
		Label(pane.gameObject, name + "Header", x, -60, header);
		GameObject go = Obj(pane.gameObject, name + "Slider", x, -203);
		Box(go, 120, 200);
		var s = go.AddComponent<DWVolumeSlider>();
		s.isMusic = music;
		s.optionsPane = pane;
		// The 200 px tall box is centred at y -203; the bar sprite at its bottom edge is what the
		// pane gets back.
		return Sprite(go, name + "Bar", 0, -100, "ui/volume_bar").transform;
	}

	static DWInfoPopupView InfoPopup(GameObject ui)
	{
		GameObject go = Popup(ui, "InfoPopup", -30);
		var p = go.AddComponent<DWInfoPopupView>();
		p.title = Text(go, "InfoTitle", 0, 150);
		p.message = Text(go, "InfoMessage", 0, 50);
		// Tm takes the button's text, so the popup holds its OK button's label.
		p.button = Tm(Button(go, "InfoOkButton", 0, -150, p, "OkClick"));
		return p;
	}

	static DWYesNoPopupView YesNoPopup(GameObject ui)
	{
		GameObject go = Popup(ui, "YesNoPopup", -30);
		var p = go.AddComponent<DWYesNoPopupView>();
		p.title = Text(go, "YesNoTitle", 0, 150);
		p.question = Text(go, "YesNoQuestion", 0, 50);
		p.yesButton = Tm(Button(go, "YesButton", -200, -150, p, "YesClick"));
		p.noButton = Tm(Button(go, "NoButton", 200, -150, p, "NoClick"));
		return p;
	}

	static DWEnergyPopup EnergyPopup(GameObject ui)
	{
		GameObject go = Popup(ui, "EnergyPopup", -25);
		var p = go.AddComponent<DWEnergyPopup>();
		Label(go, "EnergyTitle", 0, 250, LocalizedString.EnergyPopupTitle);
		Label(go, "EnergySubtitle", 0, 190, LocalizedString.EnergyPopupSubtitle);
		p.timer = Text(go, "EnergyTimer", 0, 100);
		Label(go, "EnergyBuyInfo", -250, 0, LocalizedString.EnergyPopupInfoBuy);
		p.price = Text(go, "EnergyPrice", -250, -60);
		Button(go, "EnergyBuyButton", -250, -150, p, "BuyClick", LocalizedString.ChargeText);
		Label(go, "EnergyWatchInfo", 250, 0, LocalizedString.EnergyPopupWatchVideoText);
		Button(go, "EnergyWatchButton", 250, -150, p, "WatchClick", LocalizedString.WatchText);
		Button(go, "EnergyCloseButton", 540, 300, p, "Close", LocalizedString.BackButtonText, 160);
		return p;
	}

	// The coins and skulls, above the panes, as one object.
	static void CurrencyView(GameObject ui)
	{
		// Placed at y 330 and z -5; the DWCurrencyView keeps the coin and skull texts.
		var c = Obj(ui, "Currency", 0, 330, -5).AddComponent<DWCurrencyView>();
		Label(c.gameObject, "CoinsLabel", 150, 0, LocalizedString.CoinsText);
		c.coinsText = Text(c.gameObject, "Coins", 250, 0);
		Label(c.gameObject, "SkullsLabel", 350, 0, LocalizedString.SkullsText);
		c.skullsText = Text(c.gameObject, "Skulls", 450, 0);
	}

	// The walkthrough's arrows, left of the main menu's buttons that its pages name: 6 EQUIPMENT, 10 SHOP, 16 PLAY.
	static void WalkthroughArrows(GameObject ui, DWMenuController mc)
	{
		mc.walkthroughArrows = new TutorialArrow[13];
		mc.walkthroughArrowDirections = new Direction[13];
		// The arrays are indexed by page minus 5, so pages 6, 10 and 16 land at 1, 5 and 11 and
		// the other ten entries stay null; each arrow's y matches its button's y in MainMenuPane.
		mc.walkthroughArrows[6 - 5] = Arrow(ui, "EquipmentArrow", -40);
		mc.walkthroughArrows[10 - 5] = Arrow(ui, "ShopArrow", -140);
		mc.walkthroughArrows[16 - 5] = Arrow(ui, "PlayArrow", 60);
		// Every direction is Right, null entries included.
		for (int i = 0; i < mc.walkthroughArrowDirections.Length; i++) mc.walkthroughArrowDirections[i] = Direction.Right;
	}

	static TutorialArrow Arrow(GameObject ui, string name, float y)
	{
		// x -190 puts the arrow left of the buttons at x 0; z is -55 and the flag false.
		var a = Obj(ui, name, -190, y, -55, false).AddComponent<TutorialArrow>();
		a.innerArrow = Sprite(a.gameObject, name + "Inner", 0, 0, "ui/tutorial_arrow").gameObject;
		return a;
	}

	static Comic ComicPopup(GameObject ui)
	{
		GameObject go = Popup(ui, "Comic", -40);
		var c = go.AddComponent<Comic>();
		c.pages = new GameObject[3];
		// Three comic pages stacked at the popup's centre.
		for (int i = 0; i < c.pages.Length; i++) c.pages[i] = Sprite(go, "ComicPage" + (i + 1), 0, 0, "comic/page" + (i + 1)).gameObject;
		Button(go, "ComicNextButton", 520, -300, c, "NextClick", 200, 80);
		return c;
	}
}
