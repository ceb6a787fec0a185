using UnityEngine;

/// <summary>
/// Keeps the 34 achievement flags, indexed as AchCommon_Script's ids. Sits on the GameController
/// object; GameControler_Script.Start calls Init before GetAch loads the saved flags.
/// </summary>
public class Ach_Script : MonoBehaviour
{
	public static Ach_Script instance;
	public static bool[] achUnlocked;

	// Counted during a level; InGame_Script resets the first two at level start.
	public static int numCharacterSwitches;
	public static int numZoomOuts;
	public static int numButtonsPressed;

	public void Init()
	{
		instance = this;
		achUnlocked = new bool[34];
	}

	/// <summary>
	/// Callers check achUnlocked first, so an unlocked achievement is not reported again.
	/// </summary>
	public void UnlockAchievement(int index)
	{
		achUnlocked[index] = true;
		GameControler_Script.instance.SaveAch();
		AchCommon_Script.UnlockAchievement(index);
	}

	/// <summary>
	/// Called on a won level entered from the menu, after its results are stored.
	/// </summary>
	public void CheckForAchievementsAtLevelEnd()
	{
		// Each zone's block holds all levels cleared, then all stars; the pictures and the jigsaw
		// that follow are unlocked by JigsawImage_Script and Jigsaw_Script.
		CheckZone(GameControler_Script.levelsZone1, 0);
		CheckZone(GameControler_Script.levelsZone2, 4);
		CheckZone(GameControler_Script.levelsZoneHard1, 8);
		CheckZone(GameControler_Script.levelsZone3, 12);

		// A level won without zooming out, and one won without switching characters.
		if(!achUnlocked[24] && numZoomOuts == 0)
			UnlockAchievement(24);
		if(!achUnlocked[27] && numCharacterSwitches == 0)
			UnlockAchievement(27);

		// The levels cleared and the stars collected, over the rooms that GetTotalStarsCollected sums.
		int levelsCleared = 0;
		foreach(Level[] levels in new[] { GameControler_Script.levelsZone1, GameControler_Script.levelsZone2, GameControler_Script.levelsZone3, GameControler_Script.levelsZoneHard1, GameControler_Script.levelsBedroom })
			foreach(Level l in levels)
				if(l.clearedFlag)
					levelsCleared++;
		AchCommon_Script.ReportScore(LeaderboardNames.levelscompleted, levelsCleared);
		AchCommon_Script.ReportScore(LeaderboardNames.starscollected, GameControler_Script.GetTotalStarsCollected());
	}

	void CheckZone(Level[] levels, int firstIndex)
	{
		bool allCleared = true;
		bool allStars = true;
		foreach(Level l in levels)
		{
			if(!l.clearedFlag)
				allCleared = false;
			if(l.starsCollected < 3)
				allStars = false;
		}

		if(allCleared && !achUnlocked[firstIndex])
			UnlockAchievement(firstIndex);
		if(allStars && !achUnlocked[firstIndex + 1])
			UnlockAchievement(firstIndex + 1);
	}
}
