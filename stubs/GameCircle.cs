// Stands in for the Amazon GameCircle plugin. No service is reached: Init makes it ready, and the
// achievements and scores it is sent are kept where a test can read them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameCirclePopupLocation
{
	BOTTOM_CENTER,
}

public static class AGSClient
{
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static bool ready;
	public static bool popUpEnabled;
	public static GameCirclePopupLocation popUpLocation;
	public static bool overlayShown;

	public static void Init(bool enableCloudSaving, bool enableWhispersync, bool automaticGameStateSupport)
	{
		ready = true;
		if (ServiceReadyEvent != null)
			ServiceReadyEvent();
	}

	public static bool IsServiceReady()
	{
		return ready;
	}

	public static void SetPopUpEnabled(bool enabled)
	{
		popUpEnabled = enabled;
	}

	public static void SetPopUpLocation(GameCirclePopupLocation location)
	{
		popUpLocation = location;
	}

	public static void ShowGameCircleOverlay()
	{
		overlayShown = true;
	}
}

public static class AGSAchievementsClient
{
	// Progress per achievement id, in percent.
	public static Dictionary<string, float> progress = new Dictionary<string, float>();

	public static void UpdateAchievementProgress(string achievementId, float percent)
	{
		Debug.Log("GameCircle achievement " + achievementId + ": " + percent);
		progress[achievementId] = percent;
	}
}

public static class AGSLeaderboardsClient
{
	public static Dictionary<string, int> bestScores = new Dictionary<string, int>();

	public static void SubmitScore(string leaderboardId, int score)
	{
		Debug.Log("GameCircle submit score " + score + " to " + leaderboardId);
		int best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = score;
	}
}
