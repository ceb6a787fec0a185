/*
 * End-to-end tests of playing a level and of its pause, success, hint and rate screens. Each test
 * calls Scenes.NewInstall before setting up its own progress in GameControler_Script's static
 * fields. It then enters a level through the local Level helper or Scenes.Level, drives frames,
 * key presses and HUD taps, and checks the game's static state. Where a result must persist, the
 * test calls Scenes.Restart and checks again, so those asserts cover what a restart keeps. Tap
 * resolves paths under HUD_Main_Group. Level returns only after the camera reaches state 30,
 * unless the level is entered at its gate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InGameTests
{
	const string Hud = "HUD_Main_Group/";

	[Fact]
	public void WinningALevelClearsItWithItsStarsOpensTheNextAndRoom2AtThirtyStars()
	{
		Scenes.NewInstall();
		for (int i = 0; i < 9; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;
		GameControler_Script.levelsZone1[10].starsCollected = 2;	// 29 stars from earlier play
		// Winning level 10 (index 9) at the gate adds one star: 9 × 3 + 2 = 29 before, 30 after,
		// the total at which zone 2 is expected to open.
		Level(1, 10, true);

		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus == 96, 1000));
		Assert.Equal(1, InGame_Script.starsCollected);
		Assert.Equal(2, ZoneUnlockedPopup_Script.zoneNumberUnlocked);
		Assert.Equal(10, ZoneUnlockedPopup_Script.startingStatus);

		// After the restart, index 9 (level 10) is cleared with its one star, index 10 (level 11)
		// is open and zone 2's first level is unlocked.
		Scenes.Restart();
		Assert.True(GameControler_Script.levelsZone1[9].clearedFlag);
		Assert.Equal(1, GameControler_Script.levelsZone1[9].starsCollected);
		Assert.True(GameControler_Script.levelsZone1[10].unlockedFlag);
		Assert.True(GameControler_Script.levelsZone2[0].unlockedFlag);
	}

	[Fact]
	public void TheZoneUnlockedPopupsCancelGivesTheTitlesTheirOwnColoursBack()
	{
		Scenes.NewInstall();
		// Three stars on each of the first ten levels already make 30 before level 11 is won.
		for (int i = 0; i < 10; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;
		Scenes.Level(1, 11, true);
		GameObject popup = GameObject.Find(Hud + "SuccessScreen/ZoneUnlockedGroup");
		// The popup's script, its Play and Cancel buttons, its renderers, its four zone materials
		// and its curves are all put together here by the test.
		ZoneUnlockedPopup_Script script = popup.AddComponent<ZoneUnlockedPopup_Script>();
		script.buttonTlist = new[] { Scenes.Button(popup, "Play/PlayButton", -5f, -5f), Scenes.Button(popup, "Cancel/CancelButton", 5f, -5f) };
		foreach (string part in new[] { "rays", "BG", "UnlockedZone_Group/UnlockedZone" })
			Scenes.Under(popup, part, typeof(Renderer));
		script.zoneMaterials = new[] { new Material(), new Material(), new Material(), new Material() };
		// All three curves share one linear pair of keys, from (0,0) to (1,1).
		script.easeInOutElastic = script.sinCurve = script.scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		UILabel successTitle = GameObject.Find(Hud + "Success_Title_Group/Title").GetComponent<UILabel>(), pauseTitle = GameObject.Find(Hud + "PauseScreen/Title").GetComponent<UILabel>();
		// Each title gets a colour unlike the other's and unlike the level number's white, so the
		// asserts after Cancel show that each title got its own colour back and not a shared one.
		Color gold = new Color(1f, 0.8f, 0f, 1f), blue = new Color(0f, 0.5f, 1f, 1f);
		successTitle.color = gold;
		pauseTitle.color = blue;
		GameObject.Find(Hud + "SuccessScreen/LevelNumber/Visual").GetComponent<UILabel>().color = Color.white;

		Assert.True(Scenes.Until(() => ZoneUnlockedPopup_Script.startingStatus == 60, 1000));
		Tap("SuccessScreen/ZoneUnlockedGroup/Cancel/CancelButton");

		Assert.Null(GameObject.Find(Hud + "SuccessScreen/ZoneUnlockedGroup"));
		Assert.Equal(gold, successTitle.color);
		Assert.Equal(blue, pauseTitle.color);
	}

	[Fact]
	public void ReplayingARoomsLastLevelWithFewerStarsKeepsTheBestAndBelowThirtyOpensNoRoom()
	{
		Scenes.NewInstall();
		// Two stars already stand on level 11 (index 10). Replaying it at the gate must keep those
		// two, and with no stars elsewhere the total stays far below 30, so zone 2 stays locked
		// and the popup's startingStatus stays 0.
		GameControler_Script.levelsZone1[10].starsCollected = 2;
		Level(1, 11, true);

		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus == 100, 1000));
		Assert.True(GameControler_Script.levelsZone1[10].clearedFlag);
		Assert.Equal(2, GameControler_Script.levelsZone1[10].starsCollected);
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);
		Assert.Equal(0, ZoneUnlockedPopup_Script.startingStatus);
	}

	[Fact]
	public void TheRateDialogsNoThanksTurnsThePromptOffForGoodAndRemindMeLaterKeepsIt()
	{
		Scenes.NewInstall();
		AndroidDialogAndToastBinding dialog = AndroidDialogAndToastBinding.instance;
		// It comes on every third level of five won from the menu; this is the third
		GameControler_Script.rateNumber = 2;
		Level(1, 5, true);
		Assert.True(Scenes.Until(() => dialog.dialogShown, 1000));
		dialog.Press("Remind me later");
		Assert.True(GameControler_Script.showRateDialog);

		// The count goes back to 2 so that this win is again the third; level 10, like level 5, is
		// a multiple of five.
		GameControler_Script.rateNumber = 2;
		Level(1, 10, true);
		Assert.True(Scenes.Until(() => dialog.dialogShown, 1000));
		dialog.Press("No thanks");
		Assert.False(GameControler_Script.showRateDialog);
		// After the restart the prompt is still off, so No thanks was saved and not only held in
		// memory.
		Scenes.Restart();
		Assert.False(GameControler_Script.showRateDialog);
	}

	[Fact]
	public void EscapePausesMuteIsSavedResumeUnpausesAndExitGoesToTheRoomsLevelScreen()
	{
		Scenes.NewInstall();
		Level(2, 3);
		Assert.False(InGame_Script.gamePaused);

		Scenes.Press(KeyCode.Escape);
		Assert.True(Scenes.Until(() => PauseMenu_Script.pauseStatus == 20));
		Assert.True(InGame_Script.gamePaused);

		Tap("PauseScreen/Mute/MuteButton");
		Assert.False(GameControler_Script.soundEnabled);
		Assert.False(GameControler_Script.musicEnabled);
		Assert.True(GameObject.Find(Hud + "PauseScreen/Mute/VisualOff").GetComponent<Renderer>().enabled);

		Tap("PauseScreen/Resume/ResumeButton");
		Assert.True(Scenes.Until(() => !InGame_Script.gamePaused));
		Assert.Equal(0, PauseMenu_Script.pauseStatus);

		Scenes.Press(KeyCode.Escape);
		Assert.True(Scenes.Until(() => PauseMenu_Script.pauseStatus == 20));
		Tap("PauseScreen/Exit/ExitButton");
		// Exit asks to load level index 1 with the level-select screen and zone 2 chosen, the zone
		// of Level_2_3.
		Assert.True(Scenes.Until(() => Host.requestedLevel == 1));
		Assert.Equal(Screens.levelSelectScreen, MenuSelect_Script.screenToLoad);
		Assert.Equal(2, LevelSelectScreen_Script.selectedZone);

		Scenes.Restart();
		Assert.False(GameControler_Script.soundEnabled);
		Assert.False(GameControler_Script.musicEnabled);
	}

	[Fact]
	public void RetryInThePauseMenuReloadsTheSameLevel()
	{
		Scenes.NewInstall();
		Level(1, 4);
		// The index of the level now loaded, to compare with what Retry asks for; requestedLevel
		// stays -1 until a load is requested, which is what Until waits on.
		int index = Application.loadedLevel;

		Scenes.Press(KeyCode.Escape);
		Assert.True(Scenes.Until(() => PauseMenu_Script.pauseStatus == 20));
		Tap("PauseScreen/Retry/RetryButton");

		Assert.True(Scenes.Until(() => Host.requestedLevel != -1));
		Assert.Equal(index, Host.requestedLevel);
		Assert.Equal("Level_1_4", Host.requestedLevelName);
	}

	[Fact]
	public void HintKeyWithHintsLeftSpendsOneUnlocksTheLevelsHintAndPlaysItsVideo()
	{
		Scenes.NewInstall();
		Level(1, 2);
		// A new install starts with two hints. With hintUsed still false, H spends one at once,
		// whereas the next test, with hintUsed set, gets a confirmation first.
		Assert.Equal(2, GameControler_Script.numHints);

		Input.SetKey(KeyCode.H, true);
		Host.Frame();
		Input.SetKey(KeyCode.H, false);
		Assert.Equal(1, GameControler_Script.numHints);
		Assert.True(GameControler_Script.levelsZone1[1].hintUnlocked);
		Assert.True(AndroidDevice.instance.videoPlaying);
		// The hint video group sits at the origin while the video plays and is moved to (0,1000,0)
		// once it ends.
		Assert.Equal(Vector3.zero, GameObject.Find("HintVideoGroup").transform.localPosition);

		// The device reports the video's end
		Assert.True(Scenes.Until(() => !InGame_Script.gamePaused));
		Assert.False(AndroidDevice.instance.videoPlaying);
		Assert.Equal(new Vector3(0, 1000, 0), GameObject.Find("HintVideoGroup").transform.localPosition);

		// An unlocked level replays its hint free
		Scenes.Press(KeyCode.H);
		Assert.Equal(1, GameControler_Script.numHints);
		// WatchHintConfirmation stays at (1000,1000,1000): no confirmation opened and no hint was
		// spent.
		Assert.Equal(new Vector3(1000, 1000, 1000), GameObject.Find(Hud + "WatchHintConfirmation").transform.localPosition);

		Scenes.Restart();
		Assert.Equal(1, GameControler_Script.numHints);
		Assert.True(GameControler_Script.hintUsed);
		Assert.True(GameControler_Script.levelsZone1[1].hintUnlocked);
	}

	[Fact]
	public void LaterHintsAskBeforeSpendingAndWithNoneLeftTheVideoAdGivesOnlyTheHintVideo()
	{
		Scenes.NewInstall();
		GameControler_Script.hintUsed = true;	// the first hint was spent on an earlier level
		GameControler_Script.numHints = 1;
		Level(1, 5);

		Scenes.Press(KeyCode.H);
		Assert.Equal(Vector3.zero, GameObject.Find(Hud + "WatchHintConfirmation").transform.localPosition);
		Assert.Equal(1, GameControler_Script.numHints);
		Tap("WatchHintConfirmation/Yes/YesButton");
		Assert.Equal(0, GameControler_Script.numHints);
		Assert.True(GameControler_Script.levelsZone1[4].hintUnlocked);
		Assert.True(Scenes.Until(() => !InGame_Script.gamePaused && !AndroidDevice.instance.videoPlaying));

		// Level 7 (index 6) with no hints left: H opens BuyHints instead. The video ad bought
		// there plays the hint video, but it neither adds a hint nor unlocks index 6.
		Level(1, 7);
		Scenes.Press(KeyCode.H);
		Assert.Equal(Vector3.zero, GameObject.Find(Hud + "BuyHints").transform.localPosition);
		Tap("BuyHints/HintAd/HintAdButton");
		Assert.Contains(GameControler_Script.adColonyUnlockZoneID, AdColony.shownZones);
		Assert.True(Scenes.Until(() => AndroidDevice.instance.videoPlaying));
		Assert.Equal(Vector3.zero, GameObject.Find("HintVideoGroup").transform.localPosition);
		Assert.True(Scenes.Until(() => !AndroidDevice.instance.videoPlaying));
		Assert.Equal(new Vector3(1000, 1000, 1000), GameObject.Find(Hud + "BuyHints").transform.localPosition);
		Assert.Equal(0, GameControler_Script.numHints);
		Assert.False(GameControler_Script.levelsZone1[6].hintUnlocked);
	}

	/// <summary>
	/// Taps the HUD object at this path under HUD_Main_Group, through the HUD camera.
	/// </summary>
	static void Tap(string path)
	{
		Scenes.Tap(GameObject.Find(Hud + path), "HUD_Camera");
	}

	// The level, zoomed out once it opens, where the keys work.
	static void Level(int zone, int level, bool atGate = false)
	{
		Scenes.Level(zone, level, atGate);
		Host.Frame();
		// Entered at the gate, the helper returns after one frame; those callers wait on the
		// success screen themselves.
		if (!atGate)
			Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
	}
}
