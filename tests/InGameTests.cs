using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InGameTests
{
	const string Stage = "Level_Stage_Group/", Hud = "HUD_Main_Group/", Group = "HUD_Main_Group/HUD_Group/";

	[Fact]
	public void WinningALevelClearsItWithItsStarsOpensTheNextAndRoom2AtThirtyStars()
	{
		Scenes.NewInstall();
		for (int i = 0; i < 9; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;	// 27 stars from earlier play
		Level(1, 10, true, 3);

		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus == 96, 1000));
		Assert.Equal(3, InGame_Script.starsCollected);
		Assert.Equal(2, ZoneUnlockedPopup_Script.zoneNumberUnlocked);
		Assert.Equal(10, ZoneUnlockedPopup_Script.startingStatus);

		Scenes.Restart();
		Assert.True(GameControler_Script.levelsZone1[9].clearedFlag);
		Assert.Equal(3, GameControler_Script.levelsZone1[9].starsCollected);
		Assert.True(GameControler_Script.levelsZone1[10].unlockedFlag);
		Assert.True(GameControler_Script.levelsZone2[0].unlockedFlag);
	}

	[Fact]
	public void ReplayingARoomsLastLevelWithFewerStarsKeepsTheBestAndBelowThirtyOpensNoRoom()
	{
		Scenes.NewInstall();
		GameControler_Script.levelsZone1[10].starsCollected = 2;
		Level(1, 11, true);

		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus == 100, 1000));
		Assert.True(GameControler_Script.levelsZone1[10].clearedFlag);
		Assert.Equal(2, GameControler_Script.levelsZone1[10].starsCollected);
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);
		Assert.Equal(0, ZoneUnlockedPopup_Script.startingStatus);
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
		Assert.Equal(2, GameControler_Script.numHints);

		Input.SetKey(KeyCode.H, true);
		Host.Frame();
		Input.SetKey(KeyCode.H, false);
		Assert.Equal(1, GameControler_Script.numHints);
		Assert.True(GameControler_Script.levelsZone1[1].hintUnlocked);
		Assert.True(AndroidDevice.instance.videoPlaying);
		Assert.Equal(Vector3.zero, GameObject.Find("HintVideoGroup").transform.localPosition);

		// The device reports the video's end
		Assert.True(Scenes.Until(() => !InGame_Script.gamePaused));
		Assert.False(AndroidDevice.instance.videoPlaying);
		Assert.Equal(new Vector3(0, 1000, 0), GameObject.Find("HintVideoGroup").transform.localPosition);

		// An unlocked level replays its hint free
		Scenes.Press(KeyCode.H);
		Assert.Equal(1, GameControler_Script.numHints);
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

	static void Tap(string path)
	{
		Scenes.Tap(GameObject.Find(Hud + path), "HUD_Camera");
	}

	// A level loaded from the menu, with only the objects that its controller, HUD, pause, success and
	// hint scripts look up: one part holding both characters, the final gate at them or away from them,
	// and the given number of stars where the boy stands.
	static void Level(int zone, int level, bool atGate = false, int stars = 0)
	{
		List<string> names = new List<string> { "Boot", "Menu" };
		for (int z = 1; z <= 5; z++)
			for (int l = 1; l <= 11; l++)
				names.Add("Level_" + z + "_" + l);
		Host.levelNames = names.ToArray();
		Application.LoadLevel("Level_" + zone + "_" + level);
		Host.Frame();
		Host.requestedLevel = -1;

		InGame_Script game = Scenes.LevelController();
		game.loadingTexture = new Texture { name = "loading" };
		Scenes.Make(Stage + "HUD_Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -300);
		// The level camera's own work is not run here: it stays zoomed out (state 30), where the keys work
		Scenes.Make(Stage + "Camera", typeof(Camera), typeof(Camera_Script)).GetComponent<Camera_Script>().enabled = false;
		Camera_Script.cameraState = 30;

		Shuffle_Script shuffle = Scenes.Make(Stage + "Level_Parts_Group/Part_1").transform.parent.gameObject.AddComponent<Shuffle_Script>();
		shuffle.CommonElements = Host.Prefab("common").transform;
		Transform walls = new GameObject("walls").transform;
		walls.parent = shuffle.CommonElements;
		foreach (string wall in new[] { "leftWall", "rightWall", "topWall", "bottomWall" })
		{
			Transform w = new GameObject(wall).transform;
			w.parent = walls;
			new GameObject("glow_group").transform.parent = w;
		}
		shuffle.forceFieldOnMaterial = new Material();
		shuffle.glowMaterial = new Material();
		Scenes.Make(Stage + "Objects_Group", typeof(Objects_Script));
		for (int i = 1; i <= stars; i++)
		{
			Star_Script star = Scenes.Make(Stage + "Objects_Group/Star_" + i + "/Star").transform.parent.gameObject.AddComponent<Star_Script>();
			star.transform.position = new Vector3(-16, 6, -0.5f);
			star.starsInsideParticlesGameObject = Host.Prefab("StarsInsideParticles");
			star.starsCollectionParticlesGameObject = Host.Prefab("StarsCollectionParticles");
		}
		foreach (string who in new[] { "Boy", "Girl" })
		{
			Scenes.Make(Stage + who, typeof(CharacterController), typeof(CharacterMovement_Script)).transform.position = new Vector3(who == "Boy" ? -16 : -14, 5, 0);
			Scenes.Make(Stage + who + "/centerPosition").transform.localPosition = new Vector3(0, 1, 0);
			Scenes.Make(Stage + who + "/" + who.ToLower() + "_anim", typeof(Animation));
			Scenes.Make(Stage + who + "/" + who.ToLower() + "_anim/" + (who == "Boy" ? "Box03" : "girl"), typeof(Renderer));
			Scenes.Make(Stage + who + "_Collider", typeof(BoxCollider));
			Scenes.Make(Stage + "ShadowPlane" + who, typeof(Renderer));
		}
		Transform gate = Scenes.Make(Stage + "Final_Gate_Group", typeof(Final_Gate_Script)).transform;
		gate.position = atGate ? new Vector3(-15, 5, 0) : new Vector3(-5, 15, 0);
		gate.GetComponent<Final_Gate_Script>().successConfettiParticles = Host.Prefab("SuccessConfettiParticles");
		foreach (string head in new[] { "boylHead", "girlHead", "main" })
			Scenes.Make(Stage + "Final_Gate_Group/Finalgate/FinalGate_" + head, typeof(Animation));
		Scenes.Make(Stage + "Final_Gate_Group/centerPositionForBoy").transform.localPosition = new Vector3(-1, 1, 0);
		Scenes.Make(Stage + "Final_Gate_Group/centerPositionForGirl").transform.localPosition = new Vector3(1, 1, 0);
		Scenes.Make(Stage + "Final_Gate_Group/centerPosition").transform.localPosition = new Vector3(0, 1, 0);
		Scenes.LevelHud();

		PauseMenu_Script pause = Scenes.Make(Hud + "PauseScreen", typeof(PauseMenu_Script)).GetComponent<PauseMenu_Script>();
		pause.buttonTlist = Buttons("PauseScreen/", "Resume", "Retry", "Exit", "Mute", "Shop", "SkipLevel");
		Scenes.Make(Hud + "PauseScreen/Exit").transform.localPosition = new Vector3(100, -60, -5);
		Scenes.Make(Hud + "PauseScreen/Mute").transform.localPosition = new Vector3(-100, 60, -5);
		Scenes.Make(Hud + "PauseScreen/Shop").transform.localPosition = new Vector3(-100, -60, -5);
		Scenes.Make(Hud + "PauseScreen/Mute/VisualOn", typeof(Renderer));
		Scenes.Make(Hud + "PauseScreen/Mute/VisualOff", typeof(Renderer));

		SuccessMenu_Script success = Scenes.Make(Hud + "SuccessScreen", typeof(SuccessMenu_Script)).GetComponent<SuccessMenu_Script>();
		success.buttonTlist = Buttons("SuccessScreen/", "Next", "Retry", "Exit", "GCLB", "Shop");
		success.successStarParticles = Host.Prefab("SuccessStarParticles");
		Scenes.Make(Hud + "SuccessScreen/GCLB/Visual", typeof(MeshRenderer));
		for (int i = 1; i <= 3; i++)
			foreach (string part in new[] { "filled", "empty", "glow" })
				Scenes.Make(Hud + "SuccessScreen/Stars_Group/Star_Group_" + i + "/" + part, typeof(Renderer));
		Scenes.Make(Hud + "LoadingScreen", typeof(Renderer)).GetComponent<Renderer>().material.mainTexture = new Texture { name = "loading" };

		WatchHintConfirmationPopup watch = Scenes.Make(Hud + "WatchHintConfirmation", typeof(WatchHintConfirmationPopup)).GetComponent<WatchHintConfirmationPopup>();
		watch.buttonTlist = Buttons("WatchHintConfirmation/", "Cancel", "Yes");
		Scenes.Make(Hud + "WatchHintConfirmation/Yes").transform.localPosition = new Vector3(30, -30, -5);
		BuyHintsPopup buy = Scenes.Make(Hud + "BuyHints", typeof(BuyHintsPopup)).GetComponent<BuyHintsPopup>();
		buy.buttonTlist = Buttons("BuyHints/", "BuyCancel", "HintAd", "HintIAP");
		Scenes.Make(Hud + "HintVideoGroup").transform.localPosition = new Vector3(0, 1000, 0);
		// Moved once their children are in place, as a made child keeps its place in the world
		pause.transform.localPosition = success.transform.localPosition = new Vector3(-400, 0, 20);
		watch.transform.localPosition = buy.transform.localPosition = new Vector3(1000, 1000, 1000);

		// A level without help slides: it unpauses the game once the controller has started
		Scenes.Make(Hud + "Help_Group", typeof(Help_Script));
		Host.Frame();
	}

	// Each button "X/XButton" under its group X, with the group's "Visual_Group" that the popups animate
	static Transform[] Buttons(string screen, params string[] groups)
	{
		return Array.ConvertAll(groups, group =>
		{
			Scenes.Make(Hud + screen + group + "/Visual_Group");
			return Scenes.Make(Hud + screen + group + "/" + group + "Button", typeof(BoxCollider)).transform;
		});
	}
}
