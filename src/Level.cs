using System;
using UnityEngine;
/// <summary>
/// This is a class to hold Level data.
/// </summary>
public class Level
{
	public bool unlockedFlag; // whether the level is locked or unlocked when you first click
	public bool clearedFlag; // whether the level is currently beaten (shows tick)
	public int starsCollected; // how many stars currently collected
	public bool levelStartedFlag; // whether level has been started
	public bool imageCollected; // whether full image has been unlocked yet
	public bool minMovesBadgeCollected; // whether minimum moves badge has been unlocked yet
	public int minMovesNumber;
	public bool hintUnlocked; // whether the use can use the hint for a level

	/// <summary>
	/// Constructor for a new blank level
	/// </summary>
	public Level()
	{
		// A blank level starts locked, uncleared, with no stars and no hint.
		unlockedFlag = false;
		clearedFlag = false;
		levelStartedFlag = false;
		starsCollected = 0;
		imageCollected = false;
		minMovesBadgeCollected = false;
		minMovesNumber = 10;
		hintUnlocked = false;
	}

	/// <summary>
	/// Constructor for a loaded  level
	/// </summary>
	public Level(Boolean unlocked, Boolean cleared, int starsNum, Boolean levelStarted, Boolean imageC, bool movesBadge, bool isHintUnlocked)
	{
		unlockedFlag = unlocked;
		clearedFlag = cleared;
		starsCollected = starsNum;
		levelStartedFlag = levelStarted;
		imageCollected = imageC;
		minMovesBadgeCollected = movesBadge;
		// minMovesNumber is 10 for every level, new or loaded.
		minMovesNumber = 10;
		hintUnlocked = isHintUnlocked;
	}
}
