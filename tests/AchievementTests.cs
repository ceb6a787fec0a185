using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void LevelEndUnlocksAZonesBlockOnceAllItsLevelsAreClearedThenOnceAllHoldThreeStars()
	{
		Scenes.NewInstall();
		Level[] hard = GameControler_Script.levelsZoneHard1;
		for (int i = 0; i < hard.Length - 1; i++)
		{
			hard[i].clearedFlag = true;
			hard[i].starsCollected = 3;
		}

		// The level was won with a zoom out and a character switch, as InGame_Script and Camera_Script count them.
		Ach_Script.numZoomOuts = 1;
		Ach_Script.numCharacterSwitches = 1;

		// InGame_Script calls it when a level entered from the menu is won.
		Ach_Script.instance.CheckForAchievementsAtLevelEnd();
		Assert.Empty(Unlocked());

		hard[hard.Length - 1].clearedFlag = true;
		hard[hard.Length - 1].starsCollected = 2;
		Ach_Script.instance.CheckForAchievementsAtLevelEnd();
		Assert.Equal(new[] { 8 }, Unlocked());
		Assert.Equal(new[] { "CgkIs56RvJsVEAIQDg" }, GooglePlayServicesBinding.instance.unlockedAchievements);

		hard[hard.Length - 1].starsCollected = 3;
		Ach_Script.instance.CheckForAchievementsAtLevelEnd();
		Assert.Equal(new[] { 8, 9 }, Unlocked());

		// A level won without zooming out, then one won without switching.
		Ach_Script.numZoomOuts = 0;
		Ach_Script.instance.CheckForAchievementsAtLevelEnd();
		Assert.Equal(new[] { 8, 9, 24 }, Unlocked());
		Ach_Script.numCharacterSwitches = 0;
		Ach_Script.instance.CheckForAchievementsAtLevelEnd();
		Assert.Equal(new[] { 8, 9, 24, 27 }, Unlocked());
	}

	[Fact]
	public void LevelsWonFromTheMenuPostTheLevelsAndStarsBoardsAndNothingReachesTheServiceWhileSignedOut()
	{
		Scenes.NewInstall();
		GooglePlayServicesBinding service = GooglePlayServicesBinding.instance;

		// Two levels won from the menu, each with its star
		Win(1);
		Win(2);
		Assert.Equal(2, service.bestScores["CgkIs56RvJsVEAIQBg"]);
		Assert.Equal(2, service.bestScores["CgkIs56RvJsVEAIQBw"]);

		// As MainScreen_Script's sign-out button does.
		service.signOut();
		int sent = service.unlockedAchievements.Count;
		Win(3);
		Ach_Script.instance.UnlockAchievement(17); // Crate_Script's
		Assert.Equal(2, service.bestScores["CgkIs56RvJsVEAIQBg"]);
		Assert.Equal(2, service.bestScores.Count);
		Assert.Equal(sent, service.unlockedAchievements.Count);
		Assert.True(Ach_Script.achUnlocked[17]);
	}

	static void Win(int level)
	{
		Scenes.Level(1, level, true);
		Host.Frame();
		Assert.True(Scenes.Until(() => SuccessMenu_Script.successStatus == 100, 1000));
	}

	static int[] Unlocked()
	{
		return Enumerable.Range(0, Ach_Script.achUnlocked.Length).Where(i => Ach_Script.achUnlocked[i]).ToArray();
	}
}
