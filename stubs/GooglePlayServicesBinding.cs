// Stands in for the Google Play Game Services plugin on the "AndroidManager" object. No service is
// reached: sign-in follows signIn/signOut, and what the game sends is kept where a test can read it.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayServicesBinding : MonoBehaviour
{
	public static GooglePlayServicesBinding instance;

	public bool initialized;
	public bool signedIn;
	public HashSet<string> unlockedAchievements = new HashSet<string>();
	public Dictionary<string, int> bestScores = new Dictionary<string, int>();
	// The last screen the game asked for: "achievements" or "leaderboards".
	public string shownScreen;

	void Awake()
	{
		instance = this;
	}

	public void StartInit()
	{
		initialized = true;
	}

	public void signIn()
	{
		signedIn = true;
	}

	public void signOut()
	{
		signedIn = false;
	}

	public bool isSignedIn()
	{
		return signedIn;
	}

	// Sign-in ends at once here, so it is never seen in progress.
	public bool isConnecting()
	{
		return false;
	}

	public bool isConnected()
	{
		return initialized;
	}

	public void unlockAchievement(string id)
	{
		Debug.Log("GPGS unlock achievement " + id);
		unlockedAchievements.Add(id);
	}

	public void submitScore(string leaderboardId, int score)
	{
		Debug.Log("GPGS submit score " + score + " to " + leaderboardId);
		int best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = score;
	}

	public void displayAllAchievements()
	{
		shownScreen = "achievements";
	}

	public void displayAllLeaderborads()
	{
		shownScreen = "leaderboards";
	}
}
