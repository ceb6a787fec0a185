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
		Assert.Equal("Cancel in Exit Game Menu", AndroidDevice.instance.events[AndroidDevice.instance.events.Count - 1]);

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
		Scenes.Tap(GameObject.Find("ZoneButton1"));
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

	// The menu scene on the main screen, after its first frame.
	static void Menu()
	{
		Scenes.Menu();
		Scenes.Frames(1);
	}
}
