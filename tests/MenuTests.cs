using System;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndPopupsOnceTheLanguagePopupIsClosed()
	{
		Scenes.NewInstall();
		Menu();

		// A new install shows the language popup first, and the menu takes no tap under it
		Assert.NotNull(GameObject.Find("LanguageSelect(Clone)"));
		Scenes.Tap(GameObject.Find("StartButton"));
		Scenes.Frames(30);
		Assert.Equal(1, Application.loadedLevel);
		Close("LanguageSelect(Clone)");

		Scenes.Tap(GameObject.Find("ShopButton"));
		Assert.NotNull(GameObject.Find("ShopScreen(Clone)"));
		Assert.True(MenuSelect_Script.disableAllClicks);
		Close("ShopScreen(Clone)");

		// More apps are cached as the menu starts and shown once; shown, they are no longer cached
		Scenes.Tap(GameObject.Find("MoreAppsButton"));
		Scenes.Tap(GameObject.Find("MoreAppsButton"));
		Assert.Equal(new[] { "mainMenu" }, Chartboost.shownMoreApps);

		// Settings, help and credits sit in the docs, which open around their button
		OpenDocs();
		Scenes.Tap(GameObject.Find("MuteButton"));
		Assert.NotNull(GameObject.Find("SettingsScreen(Clone)"));
		Close("SettingsScreen(Clone)");

		OpenDocs();
		Scenes.Tap(GameObject.Find("HelpButton"));
		Assert.Equal(Screens.HelpScreen, MenuSelect_Script.screenToLoad);
		Assert.NotNull(GameObject.Find("MenuGroup/HelpScreen"));
		Assert.Null(GameObject.Find("MenuGroup/MainScreen"));
		Scenes.Press(KeyCode.Escape);

		OpenDocs();
		Scenes.Tap(GameObject.Find("CreditsButton"));
		Assert.Equal(Screens.CreditScreen, MenuSelect_Script.screenToLoad);
		Assert.Equal(Vector3.zero, GameObject.Find("MenuGroup/CreditScreen").transform.localPosition);
		Assert.NotNull(GameObject.Find("MenuGroup/MainScreen"));
		Scenes.Press(KeyCode.Escape);
		Assert.Equal(Screens.MainScreen, MenuSelect_Script.screenToLoad);
		Assert.False(MenuSelect_Script.disableAllClicks);

		// Escape on the main menu asks before quitting
		Scenes.Press(KeyCode.Escape);
		Assert.NotNull(GameObject.Find("ExitGame(Clone)"));
		Scenes.Press(KeyCode.Escape);
		Assert.Null(GameObject.Find("ExitGame(Clone)"));

		// Before the first level is cleared, tap to start goes straight into it
		Scenes.Tap(GameObject.Find("StartButton"));
		Assert.True(Scenes.Until(() => Host.requestedLevelName == "Level_1_1", 30));
		Assert.True(InGame_Script.firstTimeFromMenu);
	}

	[Fact]
	public void LevelScreenShowsLocksStarsAndPicturesAndAnOpenLevelLoadsItsScene()
	{
		Scenes.NewInstall();
		Menu();
		Close("LanguageSelect(Clone)");
		GameControler_Script.levelsZone1[0] = new Level(true, true, 3, true, true, false, false);
		GameControler_Script.levelsZone1[1] = new Level(true, true, 2, true, false, false, false);
		GameControler_Script.levelsZone1[2].unlockedFlag = true;

		// With the first level cleared, tap to start opens the rooms, and room 1 its levels
		Scenes.Tap(GameObject.Find("StartButton"));
		Assert.Equal(Screens.ZoneSelectScreen, MenuSelect_Script.screenToLoad);
		Scenes.Tap(GameObject.Find("Zone1Button"));
		Assert.Equal(Screens.levelSelectScreen, MenuSelect_Script.screenToLoad);
		Scenes.Frames(1);

		Assert.Equal("5/33", GameObject.Find("LevelSelectStarsCollectedGroup/text").GetComponent<TextMesh>().text);
		string[] stars = { "Stars/star1", "Stars/star2", "Stars/star3", "Image_Group/imagefull", "Lock" };
		Assert.Equal(new[] { true, true, true, true, false }, Shown(1, stars));
		Assert.Equal(new[] { true, true, false, false, false }, Shown(2, stars));
		Assert.Equal(new[] { false, false, false, false, false }, Shown(3, stars));
		Assert.Equal(new[] { true, true }, Shown(3, "BG", "Stars_Empty/star3"));
		// The first locked level offers a video to skip it; the ones after it show their lock
		Assert.Equal(new[] { false, true, false }, Shown(4, "BG", "SkipLevel", "Lock"));
		Assert.Equal(new[] { false, false, true }, Shown(5, "BG", "SkipLevel", "Lock"));

		Scenes.Tap(GameObject.Find("Level4Button"));
		Scenes.Frames(30);
		Assert.Equal(1, Application.loadedLevel);
		Scenes.Tap(GameObject.Find("Level2Button"));
		Assert.True(Scenes.Until(() => Host.requestedLevelName == "Level_1_3", 30));
	}

	[Fact]
	public void HelpPagesTurnAndRestartCreditsScrollToTheirAchievementAndTheExitPopupCancelsOrQuits()
	{
		Scenes.NewInstall();
		Menu();
		Close("LanguageSelect(Clone)");

		// Eight help pages: the arrow of the end reached is put out of sight; reopened, help starts on page 1
		OpenDocs();
		Scenes.Tap(GameObject.Find("HelpButton"));
		Scenes.Frames(1);
		Transform help = GameObject.Find("MenuGroup/HelpScreen").transform;
		for (int i = 0; i < 7; i++)
			Scenes.Tap(GameObject.Find("HelpRightButton"));
		Assert.Equal(1000f, help.Find("HelpRight").localPosition.y);
		Scenes.Tap(GameObject.Find("HelpLeftButton"));
		Assert.Equal(-6 * 35.6f, help.Find("Help_Group").localPosition.x, 3);
		Scenes.Tap(GameObject.Find("HelpBackButton"));
		Assert.Equal(Screens.MainScreen, MenuSelect_Script.screenToLoad);
		OpenDocs();
		Scenes.Tap(GameObject.Find("HelpButton"));
		Scenes.Frames(1);
		Assert.Equal(0f, help.Find("Help_Group").localPosition.x);
		Assert.Equal(1000f, help.Find("HelpLeft").localPosition.y);
		Scenes.Tap(GameObject.Find("HelpBackButton"));

		// The credits scroll by themselves; near their end they unlock achievement 18
		OpenDocs();
		Scenes.Tap(GameObject.Find("CreditsButton"));
		Transform credits = GameObject.Find("MenuGroup/CreditScreen").transform;
		for (int i = 0; i < 60 && !Ach_Script.achUnlocked[18]; i++)
			Host.Frame(0.5f);
		Assert.True(Ach_Script.achUnlocked[18]);
		Scenes.Tap(GameObject.Find("CreditBackButton"));
		Assert.Equal(5000f, credits.localPosition.y);
		Assert.False(credits.gameObject.activeSelf);
		Assert.False(MenuSelect_Script.disableAllClicks);

		// The exit popup shows its text in the language; No keeps the game, Yes quits it
		Scenes.Press(KeyCode.Escape);
		GameObject popup = GameObject.Find("ExitGame(Clone)");
		Assert.Equal(Localization_Script.instance.menuStrings[(int)menuKeys.ExitDesc], popup.transform.Find("Text").GetComponent<UILabel>().text);
		Scenes.Tap(popup.transform.Find("No/NoButton").gameObject);
		Assert.Null(GameObject.Find("ExitGame(Clone)"));
		Assert.False(MenuSelect_Script.disableAllClicks);
		Assert.False(Application.quitRequested);
		Scenes.Press(KeyCode.Escape);
		Scenes.Tap(GameObject.Find("YesButton"));
		Assert.True(Application.quitRequested);
		Assert.Null(GameObject.Find("ExitGame(Clone)"));
	}

	[Fact]
	public void BatchOfferRedeemedOnTheDeviceUnlocksItsRoomsAndShowsItsTitleAndTextOnTheNextMenuLoad()
	{
		Scenes.NewInstall();
		AndroidDevice.instance.GiveBatchOffer("UNLOCK_ROOM_2^UNLOCK_ROOM_MYSTERY", "A gift", "Two rooms are open");
		Menu();
		Close("LanguageSelect(Clone)");
		Scenes.Frames(2);
		Assert.Null(GameObject.Find("BatchOffer(Clone)"));
		Assert.False(GameControler_Script.zone2Unlock);

		// The menu loads again, as after a level; the language popup is shown again so that no
		// label of the whole menu is translated (firsttimeGameOpened set as on a new install)
		Application.LoadLevel(1);
		Host.Frame();
		GameControler_Script.firsttimeGameOpened = true;
		Menu();
		Assert.Null(GameObject.Find("BatchOffer(Clone)"));
		Close("LanguageSelect(Clone)");
		Scenes.Frames(1);

		GameObject offer = GameObject.Find("BatchOffer(Clone)");
		Assert.Equal("A gift", offer.transform.Find("Title").GetComponent<UILabel>().text);
		Assert.Equal("Two rooms are open", offer.transform.Find("Text").GetComponent<UILabel>().text);
		Assert.True(GameControler_Script.zone2Unlock && GameControler_Script.levelsZone2[0].unlockedFlag);
		Assert.True(GameControler_Script.hardZone1Unlock && GameControler_Script.levelsZoneHard1[0].unlockedFlag);
		Assert.False(GameControler_Script.zone3Unlock || GameControler_Script.globalUnlock);
		Assert.True(MenuSelect_Script.disableAllClicks);
		Scenes.Tap(GameObject.Find("OkButton"));
		Assert.Null(GameObject.Find("BatchOffer(Clone)"));
		Assert.False(MenuSelect_Script.disableAllClicks);
	}

	static void OpenDocs()
	{
		Scenes.Tap(GameObject.Find("DocsButton"));
		Scenes.Frames(20);
	}

	// A popup that other tests drive, closed as its own close does: gone, and the menu takes taps again.
	static void Close(string popup)
	{
		UnityEngine.Object.Destroy(GameObject.Find(popup));
		MenuSelect_Script.disableAllClicks = false;
	}

	// Whether each part of a level button's visual is shown (level numbered from 1).
	static bool[] Shown(int level, params string[] parts)
	{
		Transform visual = GameObject.Find("LevelSelectLevelsGroup").transform.Find("Level" + level + "/Visual_Group/Visual");
		return Array.ConvertAll(parts, part => visual.Find(part).GetComponent<MeshRenderer>().enabled);
	}

	// What the menu scene holds that its scripts look up, on the main screen after the first frame.
	static void Menu()
	{
		// The boot scene's controller holds the flash that a screen change shows
		Camera cam = Scenes.Make("Main Camera", typeof(Camera)).GetComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -20f);
		MenuSelect_Script menu = Scenes.Make("MenuGroup", typeof(MenuSelect_Script)).GetComponent<MenuSelect_Script>();
		menu.highlighter = Host.Prefab("Highlighter");
		Scenes.Under(menu.highlighter, "visual", typeof(MeshRenderer));
		menu.languageSelectPrefab = Host.Prefab("LanguageSelect");
		menu.settingsScreen = Host.Prefab("SettingsScreen");
		menu.shopPrefab = Host.Prefab("ShopScreen");
		menu.batchOfferPrefab = Host.Prefab("BatchOffer");
		Scenes.Under(menu.batchOfferPrefab, "Title", typeof(UILabel));
		Scenes.Under(menu.batchOfferPrefab, "Text", typeof(UILabel));
		menu.batchOfferPrefab.AddComponent<BatchOfferGroup_Script>().buttonTlist = new[] { Scenes.Button(menu.batchOfferPrefab, "Ok/OkButton", 0f, -3f) };
		menu.menuList = new[] { MainScreen(menu, cam), ZoneScreen(menu, cam), LevelScreen(menu, cam), Scenes.Make("MenuGroup/JigsawScreen"), HelpScreen(menu, cam), CreditScreen(menu, cam) };
		// The menu moves up 200 a screen, so each screen faces the camera when shown
		for (int i = 0; i < 5; i++)
			menu.menuList[i].transform.localPosition = new Vector3(0f, -200f * i, 0f);
		Scenes.Frames(1);
	}

	static GameObject MainScreen(MenuSelect_Script menu, Camera cam)
	{
		MainScreen_Script main = Scenes.Make("MenuGroup/MainScreen", typeof(MainScreen_Script)).GetComponent<MainScreen_Script>();
		GameObject s = main.gameObject;
		main.cam = cam;
		main.menuSelectScript_H = menu;
		main.buttonTlist = new[] { Scenes.Button(s, "MainStart/StartButton", 0f, 0f), Scenes.Button(s, "MainCredits/CreditsButton", 0f, 0f), Scenes.Button(s, "MainMute/MuteButton", 0f, 0f),
			Scenes.Button(s, "MainHelp/HelpButton", 0f, 0f), Scenes.Button(s, "MainShop/ShopButton", 10f, 6f), Scenes.Button(s, "MainGC/GCButton", 0f, 0f), Scenes.Button(s, "MainDocs/DocsButton", -10f, -6f),
			Scenes.Button(s, "MainMoreApps/MoreAppsButton", 10f, -6f) };
		foreach (string part in new[] { "MainMute/Visual_Group/Visual/VisualOff", "MainMute/Visual_Group/Visual/VisualOn", "MainMute/Visual_Group/Visual/Options", "MainGC/Visual_Group/Visual",
			"MainHelp/Visual_Group/shadow", "MainMute/Visual_Group/shadow", "MainCredits/Visual_Group/shadow", "docs_bg_hor_group/bg", "docs_bg_vert_group/bg" })
			Scenes.Under(s, part, typeof(MeshRenderer));
		foreach (string group in new[] { "MainExit", "MainMoreApps", "MainGPGS", "MainRemoveAds", "MainGCLB" })
			Scenes.Under(s, group);
		main.exitGamePrefab = Host.Prefab("ExitGame");
		Scenes.Under(main.exitGamePrefab, "Text", typeof(UILabel));
		main.exitGamePrefab.AddComponent<ExitGame_Script>().buttonTlist = new[] { Scenes.Button(main.exitGamePrefab, "No/NoButton", -3f, -3f), Scenes.Button(main.exitGamePrefab, "Yes/YesButton", 3f, -3f) };
		return s;
	}

	static GameObject ZoneScreen(MenuSelect_Script menu, Camera cam)
	{
		ZoneSelectScreen_Script zones = Scenes.Make("MenuGroup/ZoneSelectScreen", typeof(ZoneSelectScreen_Script)).GetComponent<ZoneSelectScreen_Script>();
		GameObject s = zones.gameObject;
		zones.cam = cam;
		zones.menuSelectScript_H = menu;
		zones.buttonTlist = zones.buyButtonsTList = zones.previewButtonsTList = new Transform[0];
		zones.zoneButtonsTList = new[] { Scenes.Button(s, "ZoneSelectZonesGroup/Visual_Group/Zone1/Zone1Button", 0f, 0f) };
		Scenes.Under(s, "ZoneSelectBack");
		Scenes.Under(s, "ZoneSelectShop");
		Scenes.Under(s, "ZoneSelectSelectorGroup/Selector_Group");
		for (int i = 1; i <= 6; i++)
			Scenes.Under(s, "ZoneSelectSelectorGroup/Dots_Group/dot" + i);
		foreach (string zone in new[] { "Zone1", "Zone2", "Zone3", "ZoneHard", "ZoneBedroom" })
		{
			GameObject card = Scenes.Under(s, "ZoneSelectZonesGroup/Visual_Group/" + zone);
			Scenes.Under(card, "Stars_Group/starsCollected", typeof(UILabel));
			if (zone == "Zone1")
				continue;
			Scenes.Under(card, "Visual_Group/title", typeof(UILabel));
			Scenes.Under(card, "Visual_Group/Visual", typeof(MeshRenderer));
			Scenes.Under(card, "Visual_Group/CollectEnoughStars");
		}
		return s;
	}

	static GameObject LevelScreen(MenuSelect_Script menu, Camera cam)
	{
		LevelSelectScreen_Script levels = Scenes.Make("MenuGroup/LevelSelectScreen", typeof(LevelSelectScreen_Script)).GetComponent<LevelSelectScreen_Script>();
		GameObject s = levels.gameObject;
		levels.cam = cam;
		levels.menuSelectScript_H = menu;
		levels.buttonTlist = new Transform[0];
		levels.levelSelectBG = Scenes.Under(s, "LevelSelectBG", typeof(MeshRenderer)).transform;
		levels.zoneMatList = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
		Scenes.Under(s, "LevelSelectBack");
		Scenes.Under(s, "LevelSelectShop");
		Scenes.Under(s, "LevelSelectStarsCollectedGroup/text", typeof(TextMesh), typeof(MeshRenderer));
		levels.levelsgroup = Scenes.Under(s, "LevelSelectLevelsGroup").transform;
		for (int i = 0; i < GameControler_Script.numberOfLevelsZone1; i++)
		{
			GameObject level = Scenes.Button(levels.levelsgroup.gameObject, "Level" + (i + 1) + "/LevelButton", -7.5f + 3f * (i % 6), i < 6 ? 2f : -2f).parent.gameObject;
			foreach (string part in new[] { "BG", "Stars_Empty/star1", "Stars_Empty/star2", "Stars_Empty/star3", "Stars/star1", "Stars/star2", "Stars/star3",
				"Image_Group/imageempty", "Image_Group/imagefull", "SkipLevel", "Lock" })
				Scenes.Under(level, "Visual_Group/Visual/" + part, typeof(MeshRenderer));
		}
		return s;
	}

	static GameObject HelpScreen(MenuSelect_Script menu, Camera cam)
	{
		HelpScreen_Script help = Scenes.Make("MenuGroup/HelpScreen", typeof(HelpScreen_Script)).GetComponent<HelpScreen_Script>();
		GameObject s = help.gameObject;
		help.cam = cam;
		help.menuSelectScript_H = menu;
		help.buttonTlist = new[] { Scenes.Button(s, "HelpBack/HelpBackButton", -10f, 8f), Scenes.Button(s, "HelpLeft/HelpLeftButton", -12f, 0f), Scenes.Button(s, "HelpRight/HelpRightButton", 12f, 0f) };
		Scenes.Under(s, "Help_Group");
		return s;
	}

	static GameObject CreditScreen(MenuSelect_Script menu, Camera cam)
	{
		CreditScreen_Script credits = Scenes.Make("MenuGroup/CreditScreen", typeof(CreditScreen_Script)).GetComponent<CreditScreen_Script>();
		GameObject s = credits.gameObject;
		credits.cam = cam;
		credits.menuSelectScript_H = menu;
		credits.buttonTlist = new[] { Scenes.Button(s, "CreditBack/CreditBackButton", -10f, 8f) };
		Scenes.Under(s, "CreditText/Visual_Group");
		return s;
	}

}
