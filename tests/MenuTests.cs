using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{

	// The menu as the loader leaves it: the game's data loaded, then the Menu scene built and started.
	static void OpenMenu()
	{
		Scenes.Register();
		Global.Init();
		Driver.LoadScene("Menu");
		Driver.Step();
	}

	static void Tap(string name)
	{
		GameObject go = Driver.Find(name);
		Assert.True(go != null, name + " is not on screen");
		Assert.True(Driver.TapObject(go), name + " is out of view");
		Driver.Step(4);
	}

	static void Back()
	{
		Driver.Back();
		Driver.Step(3);
	}

	static bool Shown(string name) => Driver.Find(name) != null;

	static string TextOf(string name)
	{
		GameObject go = Driver.Find(name);
		Assert.True(go != null, name + " is not on screen");
		return go.GetComponent<TextMesh>().text;
	}

	[Fact]
	public void TouchReachesTheButtonUnderTheFingerOnly()
	{
		OpenMenu();
		Tap("PlayButton");
		Assert.True(Shown("StoryButton"));
		Assert.False(Shown("PlayButton"));

		Driver.TouchDown(Driver.ScreenPoint(Driver.Find("StoryButton")).Value);
		Driver.TouchMove(Driver.ScreenPoint(Driver.Find("SurvivalButton")).Value);
		Driver.TouchUp();
		Driver.Step(4);
		Assert.True(Shown("StoryButton") && !Shown("Stage1"));

		Tap("ModeSelectBackButton");
		Tap("QuitButton");
		Assert.True(Shown("YesNoPopup"));
		Assert.True(Driver.TapObject(Driver.Find("ShopButton")));
		Driver.Step(4);
		Assert.False(Shown("Shop"));
		Tap("NoButton");
		Assert.False(Driver.Quit);
		Tap("ShopButton");
		Assert.True(Shown("Shop"));
	}

	[Fact]
	public void StagePlayStartsTheGameWithThatChapter()
	{
		OpenMenu();
		Tap("PlayButton");
		Tap("StoryButton");
		Tap("Stage2");
		Assert.True(Shown("PreviousStageLock"));
		Assert.False(Shown("StagePlayButton"));
		Tap("StageBackButton");
		Tap("Stage1");
		Assert.Equal("STAGE 01", TextOf("StageName"));
		Tap("StagePlayButton");
		Driver.Step();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(1, DWChapters.selectedChapter?.ID);
		Assert.Equal(9, DWEnergyManager.energy);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void PlayWithoutEnergyOpensTheEnergyPopupAndSkullsRefillIt()
	{
		OpenMenu();
		DWEnergyManager.TryUseEnergy(10);
		Tap("PlayButton");
		Tap("StoryButton");
		Tap("Stage1");
		Tap("StagePlayButton");
		Assert.True(Shown("EnergyPopup"));
		Tap("EnergyCloseButton");
		Tap("StageEquipmentButton");
		Tap("EquipmentPlayButton");
		Assert.True(Shown("EnergyPopup"));
		Assert.Equal("Menu", Application.loadedLevelName);

		PlayerInfo.AddDiamonds(100);
		Tap("EnergyBuyButton");
		Assert.False(Shown("EnergyPopup"));
		Assert.Equal(0, PlayerInfo.skulls);
		Tap("EquipmentPlayButton");
		Driver.Step();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(1, DWChapters.selectedChapter?.ID);
		Assert.Equal(9, DWEnergyManager.energy);
	}

	[Fact]
	public void BackKeyClosesTheTopPopupBeforeThePane()
	{
		OpenMenu();
		Tap("PlayButton");
		Tap("StoryButton");
		Tap("Stage1");
		Tap("StageEquipmentButton");
		Tap("Weapon1Slot");
		Assert.True(Shown("EquipPopup"));
		Back();
		Assert.False(Shown("EquipPopup"));
		Assert.True(Shown("Equipment"));
		Back();
		Assert.True(Shown("Stage"));
		Back();
		Back();
		Back();
		Assert.True(Shown("MainMenu"));
		Back();
		Assert.True(Shown("YesNoPopup"));
		Back();
		Assert.False(Shown("YesNoPopup"));
		Assert.True(Shown("MainMenu"));
		Assert.False(Driver.Quit);
		Tap("QuitButton");
		Tap("YesButton");
		Assert.True(Driver.Quit);
	}

	[Fact]
	public void SlotChangedInEquipPopupIsSavedAndPrimaryWeaponStaysFilled()
	{
		OpenMenu();
		PlayerInfo.Award(new DWReward(RewardType.Weapon, (int)WeaponType.Weapon3));
		PlayerInfo.grenadeAmount = 1;
		PlayerInfo.Save();
		Tap("EquipmentButton");
		Tap("Weapon1Slot");
		Assert.True(Shown("Weapon1Item"));
		Tap("PopupNextButton");
		Assert.True(Shown("Weapon2Lock"));
		Assert.False(Shown("Weapon2EquipButton"));
		Tap("PopupNextButton");
		Tap("Weapon3EquipButton");
		Assert.False(Shown("EquipPopup"));
		Tap("Support1Slot");
		Tap("GrenadePopupEquipButton");
		Restart();
		Assert.Equal(WeaponType.Weapon3, DWEquipmentManager.firstWeaponSlot);
		Assert.Equal(SupportType.Grenade, DWEquipmentManager.firstSupportSlot);

		OpenMenu();
		Tap("EquipmentButton");
		Tap("Weapon1Slot");
		Tap("PopupNextButton");
		Tap("PopupNextButton");
		Assert.Equal("UNEQUIP", TextOf("Weapon3EquipButton"));
		Tap("Weapon3EquipButton");
		Assert.Equal("PRIMARY WEAPON", TextOf("InfoTitle"));
		Tap("InfoOkButton");
		Assert.False(Shown("EquipPopup"));
		Assert.Equal(WeaponType.Weapon3, DWEquipmentManager.firstWeaponSlot);

		PlayerInfo.AddDiamonds(500);
		Tap("UnlockWeapon2Button");
		Tap("Weapon2Slot");
		Tap("PopupNextButton");
		Tap("PopupNextButton");
		Tap("Weapon3EquipButton");
		Assert.True(Shown("InfoPopup"));
		Tap("InfoOkButton");
		Assert.Equal(WeaponType.Weapon3, DWEquipmentManager.firstWeaponSlot);
		Assert.Equal(WeaponType.None, DWEquipmentManager.secondWeaponSlot);
	}

	[Fact]
	public void SupportBoughtWithSkullsIsOwnedAndEquippedIntoTheChosenSlot()
	{
		OpenMenu();
		PlayerInfo.AddDiamonds(15);
		Tap("ShopButton");
		Assert.False(Shown("GrenadeEquipButton"));
		Tap("GrenadeBuySkullsButton");
		Assert.Equal(1, PlayerInfo.grenadeAmount);
		Assert.Equal(10, PlayerInfo.skulls);
		Tap("GrenadeEquipButton");
		Assert.Equal(SupportType.Grenade, DWEquipmentManager.firstSupportSlot);
		Assert.Equal("UNEQUIP", TextOf("GrenadeEquipButton"));

		DWEquipmentManager.EnableSecondSupportSlot();
		Tap("FastReloadBuySkullsButton");
		Tap("FastReloadEquipButton");
		Assert.Equal("EQUIP", TextOf("YesNoTitle"));
		Tap("NoButton");
		Assert.Equal(SupportType.FastReload, DWEquipmentManager.secondSupportSlot);
		Assert.Equal(SupportType.Grenade, DWEquipmentManager.firstSupportSlot);
		Restart();
		Assert.Equal(1, PlayerInfo.fastReloadAmount);
		Assert.Equal(2, PlayerInfo.skulls);
		Assert.Equal(SupportType.FastReload, DWEquipmentManager.secondSupportSlot);

		OpenMenu();
		Tap("ShopButton");
		Tap("MulticoinsBuySkullsButton");
		Assert.Equal(0, PlayerInfo.multicoinsAmount);
		Assert.Equal(2, PlayerInfo.skulls);
		Assert.True(Shown("SpecialOffer"));
	}

	[Fact]
	public void FreshPlayerPlaysTheTutorialAndTheMenuWalkthroughCompletesIt()
	{
		new NewPlayer();
		OpenMenu();
		Tap("PlayButton");
		Assert.True(Shown("ComicPage1"));
		Tap("ComicNextButton");
		Tap("ComicNextButton");
		Assert.Equal("Menu", Application.loadedLevelName);
		Tap("ComicNextButton");
		Driver.Step();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(TutorialState.InProgress, TutorialManager.currentState);
		Assert.Equal(61441, DWChapters.selectedChapter?.ID);
		Assert.Equal(10, DWEnergyManager.energy);

		TutorialManager.SetInGameCompleted();
		Driver.LoadScene("Menu");
		Driver.Step();
		Assert.Equal("This is the main menu.", TextOf("Tutorial5Info"));
		Back();
		Tap("QuitButton");
		Assert.False(Shown("YesNoPopup"));
		for (int page = 6; page <= 16; page++)
		{
			Assert.True(Shown("Tutorial" + page + "Info") && !Shown("Tutorial" + (page - 1) + "Info"));
			Assert.Equal(page == 6, Shown("EquipmentArrow"));
			Assert.Equal(page == 10, Shown("ShopArrow"));
			Assert.Equal(page == 16, Shown("PlayArrow"));
			Tap("Tutorial" + page + "Info");
		}
		Assert.Equal("WELL DONE", TextOf("Tutorial17Header1"));
		Assert.Equal(TutorialState.MenuWalkthrough, TutorialManager.currentState);
		Tap("Tutorial17Info");
		Assert.Equal(TutorialState.Completed, TutorialManager.currentState);
		Assert.False(Shown("Tutorial17Info") || Shown("PlayArrow"));
		Tap("PlayButton");
		Assert.True(Shown("StoryButton"));
	}

	[Fact]
	public void PurchasesShowInTheCountersAndAnOwnedMulticoinsIsOfferedInTheEquipPopup()
	{
		OpenMenu();
		PlayerInfo.AddCoins(600);
		PlayerInfo.AddDiamonds(10);
		Assert.Equal("600", TextOf("Coins"));
		Assert.Equal("10", TextOf("Skulls"));
		Tap("ShopButton");
		Tap("GrenadeBuyCoinsButton");
		Tap("MulticoinsBuySkullsButton");
		Assert.Equal("100", TextOf("Coins"));
		Assert.Equal("0", TextOf("Skulls"));

		Tap("ShopBackButton");
		Tap("EquipmentButton");
		Tap("Support1Slot");
		Assert.True(Shown("GrenadePopupItem"));
		Tap("PopupNextButton");
		Tap("PopupNextButton");
		Tap("MulticoinsPopupEquipButton");
		Assert.Equal(SupportType.Multicoins, DWEquipmentManager.firstSupportSlot);
	}

	static void DragMap(float dx)
	{
		Assert.True(Driver.HoldObject(Driver.Find("MapDragArea")));
		Driver.Step();
		Vector3 from = Input.mousePosition;
		for (int i = 1; i <= 10; i++) Driver.TouchMove(from + new Vector3(dx * i / 10, 0, 0));
		Driver.TouchUp();
		Driver.Step(12);
	}

	static string PageArt(int page) => DWMenuController.instance.storyMode.mapPages[page].material.mainTexture?.name;

	[Fact]
	public void StoryMapOpensAtTheLastUnlockedStageAndADragScrollsItPageByPageWithinItsBounds()
	{
		OpenMenu();
		PlayerInfo.AddXP(100);
		DWChapters.GetChapterById(29).SetWon();
		Tap("PlayButton");
		Tap("StoryButton");
		Assert.Equal("map/03", PageArt(2));
		Assert.Null(PageArt(0));
		Tap("Stage30");
		Assert.Equal("STAGE 30", TextOf("StageName"));
		Tap("StageBackButton");

		DragMap(1000);
		Assert.False(Driver.TapObject(Driver.Find("Stage30")));
		Assert.Equal("map/02", PageArt(1));
		Assert.Equal("map/03", PageArt(2));
		Assert.Null(PageArt(3));
		DragMap(5000);
		Assert.Equal(0, DWMenuController.instance.storyMode.map.localPosition.x);
		Assert.Equal("map/01", PageArt(0));
		DragMap(-50000);
		Assert.Equal(-20, DWMenuController.instance.storyMode.map.localPosition.x);
		Assert.Equal("map/06", PageArt(5));
		Tap("SpecialStage1");
		Assert.Equal("FIRE STAGE", TextOf("StageName"));
		Assert.True(Shown("SpecialStageFX"));
	}

	[Fact]
	public void MenuSceneStartedDirectlyLoadsTheSavedProfile()
	{
		SecurePrefs.SetString("player", "0;0;5000;0;500;0;0;0;0;0;0;;");
		Scenes.Register();
		Driver.LoadScene("Menu");
		Driver.Step();
		Assert.Equal(10, PlayerInfo.Level);
		Assert.Contains("10", TextOf("LevelText"));
		Back();
		Assert.True(Shown("YesNoPopup"));
	}
}
