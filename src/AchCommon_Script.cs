/*
 * Maps numbered achievements and leaderboards to the IDs of the store service the Android build
 * targets, Google Play Games or Amazon GameCircle, and forwards unlocks, score submissions and
 * dashboard requests to it. Start fills the two static ID tables once and, on Amazon builds,
 * starts GameCircle. The static methods read those tables, so Start must have run before any of
 * them is called. Each public call returns at once in the editor. Otherwise it sends only when the
 * player is connected and signed in, or GameCircle is ready; when not, unlocks and scores are
 * dropped and the dashboard calls show a one-button dialog instead.
 */
using UnityEngine;

public class AchCommon_Script : MonoBehaviour
{

	/// <summary>
	/// Achievement IDs indexed by the game's achievement number, 0 to 33. The array is null until
	/// Start runs, and every entry stays null if the build type is neither Google Play nor Amazon.
	/// </summary>
	private static string[] achIDList = null;
	/// <summary>
	/// Leaderboard IDs indexed by the integer value of a LeaderboardNames member; three slots.
	/// </summary>
	private static string[] leaderboardIDList;

	/// <summary>
	/// True while GameCircle can be used. Start, InitForAmazon and the two GameCircle event
	/// handlers write it, and every Amazon call checks it first.
	/// </summary>
	public static bool isServiceReadyAmazon = false;

	// Use this for initialization
	void Start()
	{

		isServiceReadyAmazon = false;

		// 34 slots, so the highest valid index is 33; a larger index passed to UnlockAchievement
		// throws IndexOutOfRangeException.
		achIDList = new string[34];
		
		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			
			achIDList[0] = "CgkIs56RvJsVEAIQAQ";
			achIDList[1] = "CgkIs56RvJsVEAIQBA";
			achIDList[2] = "CgkIs56RvJsVEAIQBQ";
			achIDList[3] = "CgkIs56RvJsVEAIQCQ";
			achIDList[4] = "CgkIs56RvJsVEAIQCg";
			achIDList[5] = "CgkIs56RvJsVEAIQCw";
			achIDList[6] = "CgkIs56RvJsVEAIQDA";
			achIDList[7] = "CgkIs56RvJsVEAIQDQ";
			achIDList[8] = "CgkIs56RvJsVEAIQDg";
			achIDList[9] = "CgkIs56RvJsVEAIQDw";
			achIDList[10] = "CgkIs56RvJsVEAIQEA";
			achIDList[11] = "CgkIs56RvJsVEAIQEQ";
			achIDList[12] = "CgkIs56RvJsVEAIQHQ";
			achIDList[13] = "CgkIs56RvJsVEAIQHg";
			achIDList[14] = "CgkIs56RvJsVEAIQHw";
			achIDList[15] = "CgkIs56RvJsVEAIQIA";
			achIDList[16] = "CgkIs56RvJsVEAIQAw";
			achIDList[17] = "CgkIs56RvJsVEAIQEg";
			achIDList[18] = "CgkIs56RvJsVEAIQAg";
			achIDList[19] = "CgkIs56RvJsVEAIQEw";

			//20
			achIDList[20] = "null";
			achIDList[21] = "CgkIs56RvJsVEAIQFA";
			achIDList[22] = "null";
			achIDList[23] = "null";
			achIDList[24] = "CgkIs56RvJsVEAIQFQ";
			achIDList[25] = "null";
			achIDList[26] = "null";

			achIDList[27] = "CgkIs56RvJsVEAIQFg";
			achIDList[28] = "CgkIs56RvJsVEAIQFw";
			achIDList[29] = "CgkIs56RvJsVEAIQGA";

			achIDList[30] = "CgkIs56RvJsVEAIQGQ";
			achIDList[31] = "CgkIs56RvJsVEAIQGg";
			achIDList[32] = "CgkIs56RvJsVEAIQGw";

			achIDList[33] = "CgkIs56RvJsVEAIQHA";
			
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{

			int i = 0;

			// Amazon IDs are built from the slot number, e.g. i = 5 gives "Ach_5", up to "Ach_33".
			for (i = 0; i < achIDList.Length; i++)
			{
				
				achIDList[i] = "Ach_" + i;
				
			}

			
		}

		leaderboardIDList = new string[3];

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			leaderboardIDList[0] = "CgkIs56RvJsVEAIQBg";
			leaderboardIDList[1] = "CgkIs56RvJsVEAIQBw";
			leaderboardIDList[2] = "CgkIs56RvJsVEAIQCA";
			
			
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			// ReportScore indexes this array by (int)LeaderboardNames, so the slot order is what
			// ties an enum value to a board.
			leaderboardIDList[0] = "levelscompleted";
			leaderboardIDList[1] = "starscollected";
			leaderboardIDList[2] = "imagescollected";
			
			// Only Amazon builds start a service from this method.
			InitForAmazon();
			

		}
	}




	/// <summary>
	/// Unlocks achievement number index (0 to 33). Google Play needs the player connected and
	/// signed in. On Amazon, progress is set to 100 percent, which GameCircle treats as unlocked,
	/// and only when the service is ready. A call made while not ready is dropped, not queued.
	/// </summary>
	public static void UnlockAchievement(int index)
	{

		if (Application.isEditor)
			return;

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{

			if (GooglePlayServicesBinding.instance.isConnected() && GooglePlayServicesBinding.instance.isSignedIn())
			{
				
				GooglePlayServicesBinding.instance.unlockAchievement(achIDList[index]);
				
			}
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			
			
			if (isServiceReadyAmazon == true)
			{

				AGSAchievementsClient.UpdateAchievementProgress(achIDList[index], 100.0f);

				
			}
			
		}

		

	}

	/// <summary>
	/// Opens the achievements UI: Google Play's achievement list or the GameCircle overlay. When
	/// the service is unavailable it shows a localized one-button dialog instead; the two builds
	/// use different message strings and the tags "tag_10" and "tag_20".
	/// </summary>
	public static void ShowDashboard()
	{

		if (Application.isEditor)
			return;

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			
			if (GooglePlayServicesBinding.instance.isConnected() && GooglePlayServicesBinding.instance.isSignedIn())
			{
				
				GooglePlayServicesBinding.instance.displayAllAchievements();
				
			}
			else
			{
				AndroidDialogAndToastBinding.instance.dialogBoxWithOneButton(Localization_Script.instance.dialogBoxStrings[11],
				                                                             Localization_Script.instance.dialogBoxStrings[12] + "!!!",
				                                                             Localization_Script.instance.dialogBoxStrings[10], "dialogicon", "tag_10");

			}
		}
		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{


			if (isServiceReadyAmazon == true)
			{

				AGSClient.ShowGameCircleOverlay();

				
			}
			else
			{
				
				AndroidDialogAndToastBinding.instance.dialogBoxWithOneButton(Localization_Script.instance.dialogBoxStrings[11],
				                                                             Localization_Script.instance.dialogBoxStrings[13],
				                                                             Localization_Script.instance.dialogBoxStrings[10], "dialogicon", "tag_20");
			}
			
			
		}


	}

	/// <summary>
	/// Google Play only; on Amazon builds this method does nothing.
	/// </summary>
	public static void ShowDashboardLeaderboard()
	{

		if (Application.isEditor)
			return;

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{
			
			if (GooglePlayServicesBinding.instance.isConnected() && GooglePlayServicesBinding.instance.isSignedIn())
			{
				
				GooglePlayServicesBinding.instance.displayAllLeaderborads();
				
			}
			else
			{
				AndroidDialogAndToastBinding.instance.dialogBoxWithOneButton(Localization_Script.instance.dialogBoxStrings[11],
				                                                             Localization_Script.instance.dialogBoxStrings[12] + "!!!",
				                                                             Localization_Script.instance.dialogBoxStrings[10], "dialogicon", "tag_10");

			}
		}
	}

	/// <summary>
	/// Submits val to the board in the slot matching (int)index, e.g. an enum value of 1 selects
	/// leaderboardIDList[1]. The score is dropped when the player is signed out or GameCircle is
	/// not ready.
	/// </summary>
	public static void ReportScore(LeaderboardNames index, int val)
	{

		if (Application.isEditor)
			return;

		if (GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore)
		{

			if (GooglePlayServicesBinding.instance.isConnected() && GooglePlayServicesBinding.instance.isSignedIn())
			{
				
				GooglePlayServicesBinding.instance.submitScore(leaderboardIDList[(int)index], val);
				
			}


		}

		else if (GameControler_Script.currentAndroidBuildType == androidBuildType.Amazon)
		{
			
			
			if (isServiceReadyAmazon == true)
			{

				AGSLeaderboardsClient.SubmitScore(leaderboardIDList[(int)index], val);


				
			}
			
		}

	}

	void InitForAmazon()
	{
		if (Application.isEditor)
			return;

		// Seeds the flag from the current state, because the service may already be ready before
		// either event fires.
		isServiceReadyAmazon = AGSClient.IsServiceReady();
		Debug.Log("Amazon Game Circle Service Ready Response: " + isServiceReadyAmazon);
		
		// The handlers are attached before Init, so a ready or not-ready event raised during
		// initialization is caught.
		AGSClient.ServiceReadyEvent += GameCircleServiceReadyHandler;
		
		AGSClient.ServiceNotReadyEvent += GameCircleServiceNotReadyHandler;

		bool enableCloudSaving = true;
		bool enableWhispersync = false;
		bool automaticGameStateSupport = false;
		
		AGSClient.Init(enableCloudSaving, enableWhispersync, automaticGameStateSupport);
		
	}

	void GameCircleServiceReadyHandler()
	{
		isServiceReadyAmazon = true;
		
		Debug.Log("GameCircle Service ready");
		
		// Pop-ups are enabled only once the service has reported ready.
		AGSClient.SetPopUpEnabled(true);
		
		// Make the overlay pop-up appear at the bottom, which is fine for landscape mode.  If you're in portrait, you might
		// want to use Top.
		AGSClient.SetPopUpLocation(GameCirclePopupLocation.BOTTOM_CENTER);
		
	}
	
	/// <summary>
	/// The error text is ignored and only the flag is cleared. Later Amazon calls are skipped until
	/// a ready event sets it again.
	/// </summary>
	void GameCircleServiceNotReadyHandler(string error)
	{
		isServiceReadyAmazon = false;
		
		Debug.Log("GameCircle Service NOT ready");		
	}

}
