/*
 * Tests of the pause menu's skip-level video popup. SkipLevelPopup brings each test to the same
 * point: a fresh install, Level_1_2 opened from the menu, the game paused and the popup open. Each
 * test then taps the popup's Yes button through the HUD camera and checks what the game did.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void TheSkipLevelVideoWatchedFromThePauseMenuOpensTheNextLevelAndLoadsIt()
	{
		SkipLevelPopup();
		Scenes.Tap(GameObject.Find("WatchVideoAd(Clone)/Yes/YesVideoButton"), "HUD_Camera");
		Assert.True(Scenes.Until(() => Host.requestedLevelName == "Level_1_3", 60));
		Assert.Contains("Level Skipped in Pause Menu", AndroidDevice.instance.events);

		// The skip has to survive Scenes.Restart: index 2, the third level, is open and index 3 is
		// still locked, so only the one level was skipped.
		Scenes.Restart();
		Assert.True(GameControler_Script.levelsZone1[2].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone1[3].unlockedFlag);
	}

	[Fact]
	public void YesWithNoVideoLeftClosesTheSkipLevelPopupAndLeavesTheMusicAndThePauseMenuOn()
	{
		SkipLevelPopup();
		// The last video was taken while the popup stood open
		AdColony.videoAvailable = false;
		Scenes.Tap(GameObject.Find("WatchVideoAd(Clone)/Yes/YesVideoButton"), "HUD_Camera");

		Assert.Null(GameObject.Find("WatchVideoAd(Clone)"));
		Assert.False(PauseMenu_Script.disableAllButtonClicks);
		AudioSource[] music = Music_Manager_Script.instance.musicList;
		// With the music on, the two tracks' volumes add up to 0.5, checked to three decimal
		// places.
		Assert.Equal(0.5f, music[0].volume + music[1].volume, 3);
		Assert.False(GameControler_Script.levelsZone1[2].unlockedFlag);
	}

	// Level_1_2 from the menu, paused, with the pause menu's skip-level popup open.
	static void SkipLevelPopup()
	{
		Scenes.NewInstall();
		Scenes.Level(1, 2);
		Host.Frame();
		Assert.True(Scenes.Until(() => Camera_Script.cameraState == 30, 60));
		Scenes.Press(KeyCode.Escape);
		Assert.True(Scenes.Until(() => PauseMenu_Script.pauseStatus == 20));
		Scenes.Tap(GameObject.Find("HUD_Main_Group/PauseScreen/SkipLevel/SkipLevelButton"), "HUD_Camera");
		// One more frame after the tap, before the tests look up WatchVideoAd(Clone)'s button by
		// its path.
		Scenes.Frames(1);
	}
}
