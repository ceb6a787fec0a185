/*
 * Keeps the game's progress, purchases, settings and jigsaw state in static fields. It loads that
 * state from PlayerPrefs at startup and writes it back as Base64-encoded, pipe-separated strings.
 * Start runs once on an object kept across scenes: it allocates the level arrays and jigsaw
 * sequences, reads saved data, applies unlock rules and saves again. It then starts platform
 * services, a remote version check and the menu load. Other scripts read the statics directly and
 * call the load coroutines, PurchaseItem and the save methods, while the version check reads fixed
 * lines of a downloaded text file to set ad timing and the player's category and may offer an
 * update dialog.
 */
using UnityEngine;
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;

/// <summary>
/// Start must run before any other script reads the static level arrays, because they stay null
/// until Start allocates them.
/// </summary>
public class GameControler_Script : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start; PurchaseItem tests it to decide whether the in-memory level flags can be
	/// updated and saved.
	/// </summary>
	public static GameControler_Script instance ;
	//ZONE 1
	public static int numberOfLevelsZone1 = 11;
	/// <summary>
	/// Null until Start allocates it; element 0 is built with a different constructor from the
	/// rest.
	/// </summary>
	public static Level[] levelsZone1;
	
	//ZONE 2
	public static int numberOfLevelsZone2 = 11;
	public static Level[] levelsZone2;

	//ZONE 3
	public static int numberOfLevelsZone3 = 11;
	public static Level[] levelsZone3;

	//ZOMBIE ZONE
	public static int numberOfLevelsZoneHard1 = 11;
	public static Level[] levelsZoneHard1;

	//bedroom zone
	public static int numberOfLevelsbedroom = 11;
	public static Level[] levelsBedroom;
	
	//STORE
	public static string currentVersionNumber = "1.1.4";
	/// <summary>
	/// The store flags are persisted together under the "Store" key in the order zone2, adsRemoved,
	/// global, hardZone1, zone3, bedroom, which differs from the declaration order here.
	/// </summary>
	public static bool zone2Unlock = false;
	public static bool zone3Unlock;
	public static bool adsRemoved = false;
	/// <summary>
	/// When true, SetSomeVariablesAgain and PurchaseItem mark every level in every zone unlocked
	/// and force category "A".
	/// </summary>
	public static bool globalUnlock;
	public static bool hardZone1Unlock;
	public static bool bedroomZoneUnlock;
	
	//SETTINGS 
	public static bool soundEnabled = true;
	public static bool musicEnabled = true;
	public static bool showRateDialog = true;
	public static int rateNumber = 2;
	/// <summary>
	/// Expected to be "A" or "B"; GetStats repairs any other stored value, CheckForNewVersion sets
	/// it from the server only while categoryWritten is false, and LoadLevel caches an interstitial
	/// only when it is not "A".
	/// </summary>
	public static string categoryNumber = "B";
	/// <summary>
	/// A zone's sequence is written only while its randomized flag is true, so a puzzle that was
	/// never randomized reloads with the default order built in Start.
	/// </summary>
	public static bool jigsawRandomizedZone1=false;
	public static bool jigsawRandomizedZone2 = false;
	public static bool jigsawRandomizedZone3 = false;
	public static bool jigsawRandomizedHardZone1 = false;
	public static bool jigsawRandomizedBedroomZone1 = false;
	public static bool jigsawSolvedZone1 = false;
	public static bool jigsawSolvedZone2 = false;
	public static bool jigsawSolvedZone3 = false;
	public static bool jigsawSolvedHardZone1 = false;
	public static bool jigsawSolvedBedroomZone1 = false;
	
	/// <summary>
	/// Each array holds twelve entries once Start runs: 1 to 11 followed by 0.
	/// </summary>
	public static int[] jigsawSequenceZone1 ;
	public static int[] jigsawSequenceZone2 ;
	public static int[] jigsawSequenceZone3 ;
	public static int[] jigsawSequenceHardZone1 ;
	public static int[] jigsawSequenceBedroomZone1 ;
	/// <summary>
	/// Screen diagonal in inches, replaced by CheckForTablet on Android and iOS; a value of 6 or
	/// more sets isTablet.
	/// </summary>
	public static float sizeInInches = 3.5f;
	public static bool isTablet = false;
	/// <summary>
	/// Holds a Quality enum value cast to int; it is read from PlayerPrefs or computed once by
	/// SetQualitySettings, and SetGraphics reads it.
	/// </summary>
	public static int qualitySetting = 3;
	public static string adColonyUnlockZoneID = "YOUR_ADCOLONY_UNLOCK_ZONE_ID";
	
	public GameObject whiteAlphaFlash;
	public GameObject loadingScreenFader;
	public static bool categoryWritten = false;
	public static language currentLanugage;
	/// <summary>
	/// Inspector value; Awake copies it into the static below so static code such as SetGraphics
	/// can read the build type.
	/// </summary>
	public androidBuildType _currentAndroidBuildType;
	public static androidBuildType currentAndroidBuildType;

	/// <summary>
	/// Becomes true only after the downloaded version file passes its marker check and its ad
	/// settings are parsed.
	/// </summary>
	public static bool onlineFileRead = false;
	public static int numHints = 2;
	public static bool firsttimeGameOpened = false;
	/// <summary>
	/// Stored in the "Stats" record; Start signs in again when it is true or when the game is
	/// opened for the first time.
	/// </summary>
	public static bool signedInGPGS;

	public static bool isPaused = false;

	public static bool hintUsed = false;

	public static bool showSettingsBar;
	/// <summary>
	/// Seconds since Start or since the last focus-triggered permission request; Update adds each
	/// frame's time to it.
	/// </summary>
	public static float focusStatusDelay;
	/// <summary>
	/// Offset of the first meaningful line in the downloaded version file; every line index in
	/// CheckForNewVersion and in the update dialog handler is relative to it.
	/// </summary>
	public static int htmlPading = 5;
	/// <summary>
	/// Kept after the version check so OnDialogButtonClickedPositive can read the link line later.
	/// </summary>
	public static string webData;

	/// <summary>
	/// Unity calls this on both gaining and losing focus, so both branches below can run for either
	/// event.
	/// </summary>
	void OnApplicationFocus(bool focusStatus){
		print("Application LostTwins focusStatus : " + focusStatus);
		
		// The permission request runs only on the menu with the jigsaw screen selected and the
		// settings bar flag set, and only after more than 3 seconds since the last request;
		// resetting the timer keeps a burst of focus events from queueing several requests.
		if (GameObject.Find ("MenuGroup") && focusStatusDelay > 3f && MenuSelect_Script.screenToLoad == Screens.JigsawScreen && showSettingsBar) {
			focusStatusDelay = 0f;
			StartCoroutine("AskForPermission");
		}
		
		// Inside a level, any focus change pauses the game unless the level is already won or
		// pausing is blocked by InGame_Script.
		if(GameObject.Find("Level_Stage_Group/Main_Controller") && !InGame_Script.levelSuccess && !InGame_Script.dontBringPauseMenu){
			GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().MakeGamePause();
		}
	}

	/// <summary>
	/// Waits one second, then asks NoodlePermissionGranter for write access to external storage.
	/// </summary>
	private IEnumerator AskForPermission(){
		yield return new WaitForSeconds(1f);
		NoodlePermissionGranter.GrantPermission(NoodlePermissionGranter.NoodleAndroidPermission.WRITE_EXTERNAL_STORAGE);
	}

	void Update()
	{
		
		// Frame time accumulates here so OnApplicationFocus can measure how long ago the timer was
		// reset.
		focusStatusDelay += Time.deltaTime;
		
	}

	void Awake(){
		// Awake runs before Start, so the static build type is already set when Start and the
		// static methods read it.
		currentAndroidBuildType = _currentAndroidBuildType;
	}

	void Start()
	{
		// Keeps the device screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		focusStatusDelay = 0f;
		
		// The native "initBatch" call is made only on GooglePlayStore builds and never inside the
		// editor.
		if(currentAndroidBuildType == androidBuildType.GooglePlayStore && !Application.isEditor)
			AndroidManager_Script.jo.Call("initBatch");

		if(currentAndroidBuildType == androidBuildType.Amazon){
			Debug.Log("Amazon Build Detected in GameController_Script Start");
			adColonyUnlockZoneID = "YOUR_ADCOLONY_AMAZON_UNLOCK_ZONE_ID";
		}
		
		onlineFileRead = false;
		instance = this;
		Application.targetFrameRate = 60;
		// SetQualitySettings must come before SetGraphics, which reads the qualitySetting it
		// decides.
		SetQualitySettings();
		SetGraphics();
		
		
		// The object survives scene loads, so this controller and its coroutines stay alive in
		// every level.
		DontDestroyOnLoad(this.gameObject);
		
		int i = 0;
		
		// The arrays must be allocated before GetData, because GetStats writes into existing Level
		// elements instead of creating them.
		levelsZone1 = new Level[numberOfLevelsZone1];
		// Only the first level of zone 1 uses the seven-argument Level constructor; every other
		// level uses the default one.
		levelsZone1[0] = new Level(true, false, 0, false, false, false, false);
		for(i = 1; i < numberOfLevelsZone1; i++)
			levelsZone1[i] = new Level();
		
		
		levelsZone2 = new Level[numberOfLevelsZone2];
		for(i = 0; i < numberOfLevelsZone2; i++)
			levelsZone2[i] = new Level();
		
		levelsZone3 = new Level[numberOfLevelsZone3];
		for(i = 0; i < numberOfLevelsZone3; i++)
			levelsZone3[i] = new Level();
		
		
		levelsZoneHard1 = new Level[numberOfLevelsZoneHard1];
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			levelsZoneHard1[i] = new Level();

		levelsBedroom = new Level[numberOfLevelsbedroom];
		for(i = 0; i < numberOfLevelsbedroom; i++)
			levelsBedroom[i] = new Level();
		
		// Slots 0 to 10 get 1 to 11 and slot 11 gets 0; GetJigsaw later overwrites a zone's array
		// only when that zone's sequence key exists.
		jigsawSequenceZone1 = new int[12];
		jigsawSequenceZone2 = new int[12];
		jigsawSequenceZone3 = new int[12];
		jigsawSequenceHardZone1 = new int[12];
		jigsawSequenceBedroomZone1 = new int[12];
		for(i = 0; i < 11; i++){
			jigsawSequenceZone1[i] = i + 1;
			jigsawSequenceZone2[i] = i + 1;
			jigsawSequenceZone3[i] = i + 1;
			jigsawSequenceHardZone1[i] = i + 1;
			jigsawSequenceBedroomZone1[i] = i + 1;
		}
		
		jigsawSequenceZone1[11] = 0;
		jigsawSequenceZone2[11] = 0;
		jigsawSequenceZone3[11] = 0;
		jigsawSequenceHardZone1[11] = 0;
		jigsawSequenceBedroomZone1[11] = 0;
		
		// Runs before GetData, which reads as many achievement entries as Ach_Script.achUnlocked
		// holds.
		GetComponent<Ach_Script>().Init();

		// This test must come before SaveData, which writes the "Zone1_UnlockedFlag" key that
		// marks a returning player.
		firsttimeGameOpened = false;
		if(!PlayerPrefs.HasKey("Zone1_UnlockedFlag")){
			AnalyticsManager.logEvent("First Time Game Opened");
			firsttimeGameOpened = true;
		}
		
		GetData();

		//This function unlocks all zones if global unlock is true
		SetSomeVariablesAgain();
		
		// Saving right after loading writes every record in the current key layout, including keys
		// missing on a first run and the unlocks just applied.
		SaveData();
		if(currentAndroidBuildType == androidBuildType.GooglePlayStore){
			
			// StartInit is called before any sign-in attempt on the same component.
			GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().StartInit();
			if(firsttimeGameOpened || signedInGPGS) //from v1.1 onwards signed in is saved
				GameObject.Find("AndroidManager").GetComponent<GooglePlayServicesBinding>().signIn();
		}
		
		GetComponent<Localization_Script>().Init();
		
		CheckForTablet();
		
		// Runs as a coroutine, so the network request does not hold up the menu load below.
		StartCoroutine("CheckForNewVersion");
		
		// The splash renderer is hidden just before the menu scene load begins.
		GameObject.Find("MenuGroup/MainScreen/splash").GetComponent<Renderer>().enabled = false;
		StartCoroutine(LoadMenu());

		
		Ads_Script.init();
	}
	
	
	
	#region LOAD LEVELS
	
	/// <summary>
	/// Makes the loading screen transparent, spawns the fader prefab when a loading screen exists,
	/// waits half a second, makes it opaque and then loads build index 1.
	/// </summary>
	public IEnumerator LoadMenu(){
		SetLoadingScreenColors(0f);
		
		if(GameObject.Find("LoadingScreen")){
			Instantiate(loadingScreenFader);
		}
		
		yield return new WaitForSeconds(0.5f);
		SetLoadingScreenColors(1f);
		Application.LoadLevel(1);
		
		yield return new WaitForFixedUpdate();
	}
	
	
	/// <summary>
	/// Loads a level scene by name, so zone 2, level 5 loads "Level_2_5". Before the fade it marks
	/// an ad as due and, outside category "A", caches the "Main_Menu" interstitial when none is
	/// cached yet.
	/// </summary>
	public IEnumerator LoadLevel(int zoneNumber, int levelNumber)
	{
		MenuSelect_Script.showAd = true;
		
		if(categoryNumber != "A")
		{
			if(!Ads_Script.hasCachedInterstitial("Main_Menu") )
			{
				print("caching Interstitial Main_Menu");
			    Ads_Script.cacheInterstitial("Main_Menu");
			}
		}
		
		SetLoadingScreenColors(0f);
		
		if(GameObject.Find("LoadingScreen"))
		{
			Instantiate(loadingScreenFader);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		SetLoadingScreenColors(1f);
		
		Tut1_Script.waitForEvent = false;
		// The star count text is hidden only when that object exists in the current scene.
		if(GameObject.Find("MenuGroup/LevelSelectScreen/LevelSelectStarsCollectedGroup/text"))
			GameObject.Find("MenuGroup/LevelSelectScreen/LevelSelectStarsCollectedGroup/text").GetComponent<Renderer>().enabled = false;
		Application.LoadLevel("Level_" + zoneNumber + "_" + levelNumber);
	}
	
	
	/// <summary>
	/// Same fade-and-load sequence by build index, without the interstitial caching or the star
	/// text step.
	/// </summary>
	public IEnumerator LoadLevel(int levelNumber)
	{
		MenuSelect_Script.showAd = true;
		
		SetLoadingScreenColors(0f);
		
		if(GameObject.Find("LoadingScreen")){
			Instantiate(loadingScreenFader);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		SetLoadingScreenColors(1f);
		
		Tut1_Script.waitForEvent = false;
		
		Application.LoadLevel(levelNumber);
	}
	
	#endregion
	
	#region SOUND
	/// <summary>
	/// Plays this object's AudioSource only while sound is enabled.
	/// </summary>
	public void PlayTapSound()
	{
		if(soundEnabled)
			GetComponent<AudioSource>().Play();
	}
	#endregion
	
	#region SAVE DATA
	/// <summary>
	/// Each Save method sets its own PlayerPrefs keys and calls PlayerPrefs.Save, so any of them
	/// can also be called alone.
	/// </summary>
	public void SaveData()
	{
		SaveAch();
		SaveStats();
		SaveStore();
		SaveJigsaw();
		SaveQualitySettings();
		SaveLanguage();
		print("Data Saved");
	}
	
	
	/// <summary>
	/// Missing keys leave the current in-memory values untouched; quality is read separately by
	/// SetQualitySettings.
	/// </summary>
	public void GetData()
	{
		GetAch();
		GetStats();
		GetStore();
		GetJigsaw();
		GetLanguage();
		print("Data Retrieved");
	}
	
	
	public void SaveQualitySettings()
	{
		PlayerPrefs.SetInt("QualitySettings", qualitySetting);
		PlayerPrefs.Save();
	}
	
	//stores the currently selected language
	public void SaveLanguage(){
		// The language is stored as its enum number, and GetLanguage casts it back, so reordering
		// the language enum changes what stored values mean.
		PlayerPrefs.SetInt("CurrentLanguage", (int)currentLanugage );
		PlayerPrefs.Save();
	}
	
	//gets the last selected language
	public void GetLanguage(){
		if(PlayerPrefs.HasKey("CurrentLanguage")){
			currentLanugage = (language)PlayerPrefs.GetInt("CurrentLanguage");
		}
		PlayerPrefs.Save();
	}
	
	
	
	public void SaveJigsaw()
	{
		// A randomized zone's sequence is written as values each followed by "|", so the default
		// order becomes "1|2|3|4|5|6|7|8|9|10|11|0|". The randomized and solved flags are written
		// for every zone in every call, as pairs such as "True|False|".
		int i = 0;
		string str = string.Empty;
		
		if(jigsawRandomizedZone1){
			for(i = 0; i < jigsawSequenceZone1.Length; i ++){
				str += jigsawSequenceZone1[i] + "|";
			}
			PlayerPrefs.SetString("JigsawSequenceZone1", Encrypt(str));
		}
		
		if(jigsawRandomizedZone2){
			str = string.Empty;
			for(i = 0; i < jigsawSequenceZone2.Length; i ++){
				str += jigsawSequenceZone2[i] + "|";
			}
			PlayerPrefs.SetString("JigsawSequenceZone2", Encrypt(str));
		}
		
		if(jigsawRandomizedZone3){
			str = string.Empty;
			for(i = 0; i < jigsawSequenceZone3.Length; i ++){
				str += jigsawSequenceZone3[i] + "|";
			}
			PlayerPrefs.SetString("JigsawSequenceZone3", Encrypt(str));
		}
		
		if(jigsawRandomizedHardZone1){
			str = string.Empty;
			for(i = 0; i < jigsawSequenceHardZone1.Length; i ++){
				str += jigsawSequenceHardZone1[i] + "|";
			}
			PlayerPrefs.SetString("JigsawSequenceHardZone1", Encrypt(str));
		}
		
		if(jigsawRandomizedBedroomZone1){
			str = string.Empty;
			for(i = 0; i < jigsawSequenceBedroomZone1.Length; i ++){
				str += jigsawSequenceBedroomZone1[i] + "|";
			}
			// The bedroom sequence key starts with a lowercase j in both SaveJigsaw and GetJigsaw,
			// so changing it in one place only would stop saved sequences from loading.
			PlayerPrefs.SetString("jigsawSequenceBedroomZone1", Encrypt(str));
		}
		str = string.Empty;
		str = str + jigsawRandomizedZone1 + "|" + jigsawSolvedZone1 + "|";
		PlayerPrefs.SetString("JigsawZone1", Encrypt(str));
		
		
		str = string.Empty;
		str = str + jigsawRandomizedZone2 + "|" + jigsawSolvedZone2 + "|";
		PlayerPrefs.SetString("JigsawZone2", Encrypt(str));
		
		
		str = string.Empty;
		str = str + jigsawRandomizedZone3 + "|" + jigsawSolvedZone3 + "|";
		PlayerPrefs.SetString("JigsawZone3", Encrypt(str));
		
		
		str = string.Empty;
		str = str + jigsawRandomizedHardZone1 + "|" + jigsawSolvedHardZone1 + "|";
		PlayerPrefs.SetString("JigsawHardZone1", Encrypt(str));
		
		
		str = string.Empty;
		str = str + jigsawRandomizedBedroomZone1 + "|" + jigsawSolvedBedroomZone1 + "|";
		PlayerPrefs.SetString("JigsawBedroomZone1", Encrypt(str));
		
		PlayerPrefs.Save();
	}
	
	public void GetJigsaw()
	{
		// Splitting a stored sequence with its trailing "|" gives 13 parts, and the first 12 fill
		// the fixed-size arrays; int.Parse and bool.Parse throw on malformed entries.
		int i = 0;
		int j = 0;
		string str = string.Empty;
		
		if(PlayerPrefs.HasKey("JigsawSequenceZone1"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("JigsawSequenceZone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < 12; i++){
				jigsawSequenceZone1[i] = int.Parse( tempStr[j] );
				j++;
			}
		}
		
		
		if(PlayerPrefs.HasKey("JigsawSequenceZone2"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("JigsawSequenceZone2"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < 12; i++){
				jigsawSequenceZone2[i] = int.Parse( tempStr[j] );
				j++;
			}
		}
		
		if(PlayerPrefs.HasKey("JigsawSequenceZone3"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("JigsawSequenceZone3"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < 12; i++){
				jigsawSequenceZone3[i] = int.Parse( tempStr[j] );
				j++;
			}
		}
		
		
		if(PlayerPrefs.HasKey("JigsawSequenceHardZone1"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("JigsawSequenceHardZone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < 12; i++){
				jigsawSequenceHardZone1[i] = int.Parse( tempStr[j] );
				j++;
			}
		}
		
		
		if(PlayerPrefs.HasKey("jigsawSequenceBedroomZone1"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("jigsawSequenceBedroomZone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < 12; i++){
				jigsawSequenceBedroomZone1[i] = int.Parse( tempStr[j] );
				j++;
			}
		}
		
		
		if(PlayerPrefs.HasKey("JigsawZone1"))
		{
			str = Decrypt(PlayerPrefs.GetString("JigsawZone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			// Index 0 holds the randomized flag and index 1 the solved flag; the empty part after
			// the trailing "|" is ignored.
			jigsawRandomizedZone1 = bool.Parse( tempStr[0] );
			jigsawSolvedZone1 = bool.Parse( tempStr[1] );
		}
		
		if(PlayerPrefs.HasKey("JigsawZone2"))
		{
			str = Decrypt(PlayerPrefs.GetString("JigsawZone2"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			jigsawRandomizedZone2 = bool.Parse( tempStr[0] );
			jigsawSolvedZone2 = bool.Parse( tempStr[1] );
		}
		
		if(PlayerPrefs.HasKey("JigsawZone3"))
		{
			str = Decrypt(PlayerPrefs.GetString("JigsawZone3"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			jigsawRandomizedZone3 = bool.Parse( tempStr[0] );
			jigsawSolvedZone3 = bool.Parse( tempStr[1] );
		}
		
		
		
		if(PlayerPrefs.HasKey("JigsawHardZone1"))
		{
			str = Decrypt(PlayerPrefs.GetString("JigsawHardZone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			jigsawRandomizedHardZone1 = bool.Parse( tempStr[0] );
			jigsawSolvedHardZone1 = bool.Parse( tempStr[1] );
		}
		
		
		
		if(PlayerPrefs.HasKey("JigsawBedroomZone1"))
		{
			str = Decrypt(PlayerPrefs.GetString("JigsawBedroomZone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			jigsawRandomizedBedroomZone1 = bool.Parse( tempStr[0] );
			jigsawSolvedBedroomZone1 = bool.Parse( tempStr[1] );
		}
	}
	
	//WARNING: doesn't call SaveAch()
	public void SaveStats()
	{
		// Every zone gets six keys, one per Level field, each holding one entry per level followed
		// by "|", so 11 levels give 11 entries and a trailing separator. The "Stats" and
		// "Category" records that follow have no trailing separator.
		int i = 0;
		string str = string.Empty;
		
		for(i = 0; i < numberOfLevelsZone1; i++)
			str = str + levelsZone1[i].unlockedFlag + "|";
		PlayerPrefs.SetString("Zone1_UnlockedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone1; i++)
			str = str + levelsZone1[i].clearedFlag + "|";
		PlayerPrefs.SetString("Zone1_ClearedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone1; i++)
			str = str + levelsZone1[i].starsCollected + "|";
		PlayerPrefs.SetString("Zone1_StarsCollected", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone1; i++)
			str = str + levelsZone1[i].levelStartedFlag + "|";
		PlayerPrefs.SetString("Zone1_LevelStartedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone1; i++)
			str = str + levelsZone1[i].imageCollected + "|";
		PlayerPrefs.SetString("Zone1_ImageCollectedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone1; i++)
			str = str + levelsZone1[i].hintUnlocked + "|";
		PlayerPrefs.SetString("Zone1_HintUnlockedFlag", Encrypt(str));
		
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone2; i++)
			str = str + levelsZone2[i].unlockedFlag + "|";
		PlayerPrefs.SetString("Zone2_UnlockedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone2; i++)
			str = str + levelsZone2[i].clearedFlag + "|";
		PlayerPrefs.SetString("Zone2_ClearedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone2; i++)
			str = str + levelsZone2[i].starsCollected + "|";
		PlayerPrefs.SetString("Zone2_StarsCollected", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone2; i++)
			str = str + levelsZone2[i].levelStartedFlag + "|";
		PlayerPrefs.SetString("Zone2_LevelStartedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone2; i++)
			str = str + levelsZone2[i].imageCollected + "|";
		PlayerPrefs.SetString("Zone2_ImageCollectedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone2; i++)
			str = str + levelsZone2[i].hintUnlocked + "|";
		PlayerPrefs.SetString("Zone2_HintUnlockedFlag", Encrypt(str));
		
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone3; i++)
			str = str + levelsZone3[i].unlockedFlag + "|";
		PlayerPrefs.SetString("Zone3_UnlockedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone3; i++)
			str = str + levelsZone3[i].clearedFlag + "|";
		PlayerPrefs.SetString("Zone3_ClearedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone3; i++)
			str = str + levelsZone3[i].starsCollected + "|";
		PlayerPrefs.SetString("Zone3_StarsCollected", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone3; i++)
			str = str + levelsZone3[i].levelStartedFlag + "|";
		PlayerPrefs.SetString("Zone3_LevelStartedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone3; i++)
			str = str + levelsZone3[i].imageCollected + "|";
		PlayerPrefs.SetString("Zone3_ImageCollectedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZone3; i++)
			str = str + levelsZone3[i].hintUnlocked + "|";
		PlayerPrefs.SetString("Zone3_HintUnlockedFlag", Encrypt(str));
		
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			str = str + levelsZoneHard1[i].unlockedFlag + "|";
		PlayerPrefs.SetString("ZoneHard1_UnlockedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			str = str + levelsZoneHard1[i].clearedFlag + "|";
		PlayerPrefs.SetString("ZoneHard1_ClearedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			str = str + levelsZoneHard1[i].starsCollected + "|";
		PlayerPrefs.SetString("ZoneHard1_StarsCollected", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			str = str + levelsZoneHard1[i].levelStartedFlag + "|";
		PlayerPrefs.SetString("ZoneHard1_LevelStartedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			str = str + levelsZoneHard1[i].imageCollected + "|";
		PlayerPrefs.SetString("ZoneHard1_ImageCollectedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			str = str + levelsZoneHard1[i].hintUnlocked + "|";
		PlayerPrefs.SetString("ZoneHard1_HintUnlockedFlag", Encrypt(str));

		
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsbedroom; i++)
			str = str + levelsBedroom[i].unlockedFlag + "|";
		PlayerPrefs.SetString("ZoneBedroom_UnlockedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsbedroom; i++)
			str = str + levelsBedroom[i].clearedFlag + "|";
		PlayerPrefs.SetString("ZoneBedroom_ClearedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsbedroom; i++)
			str = str + levelsBedroom[i].starsCollected + "|";
		PlayerPrefs.SetString("ZoneBedroom_StarsCollected", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsbedroom; i++)
			str = str + levelsBedroom[i].levelStartedFlag + "|";
		PlayerPrefs.SetString("ZoneBedroom_LevelStartedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsbedroom; i++)
			str = str + levelsBedroom[i].imageCollected + "|";
		PlayerPrefs.SetString("ZoneBedroom_ImageCollectedFlag", Encrypt(str));
		
		str = string.Empty;
		for(i = 0; i < numberOfLevelsbedroom; i++)
			str = str + levelsBedroom[i].hintUnlocked + "|";
		PlayerPrefs.SetString("ZoneBedroom_HintUnlockedFlag", Encrypt(str));
		
		// Stats layout: 0 version, 1 sound, 2 music, 3 showRateDialog, 4 rateNumber, 5
		// signedInGPGS, 6 hintUsed, 7 numHints, 8 showSettingsBar. New fields belong at the end so
		// the length checks in GetStats still accept older, shorter records.
		str = currentVersionNumber + "|" + soundEnabled + "|" + musicEnabled + "|" + showRateDialog + "|" + rateNumber + "|" + signedInGPGS + "|" + hintUsed + "|" + numHints + "|" + showSettingsBar;
		PlayerPrefs.SetString("Stats", Encrypt(str));
		
		// Written as two fields, for example "B|True".
		str = categoryNumber + "|" + categoryWritten;
		PlayerPrefs.SetString("Category", Encrypt(str));
		
		PlayerPrefs.Save();
	}
	
	public void GetStats()
	{
		// Every key is optional, and a missing key keeps whatever value the level or setting
		// already holds.
		int i = 0;
		int j = 0;
		string str = string.Empty;
		
		// Single-record layout: unlocked flags at indexes 0 to 10, four skipped entries, cleared
		// flags at 15 to 25, four more skipped, and stars at 30 to 40. The key is deleted after
		// reading, and the per-field keys checked next still override it when present.
		if(PlayerPrefs.HasKey("Zone1"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("Zone1"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < numberOfLevelsZone1; i++){
				levelsZone1[i].unlockedFlag = bool.Parse( tempStr[j] );
				j++;
			}
			j = j + 4;
			
			for(i = 0; i < numberOfLevelsZone1; i++){
				levelsZone1[i].clearedFlag = bool.Parse( tempStr[j] );
				j++;
			}
			j = j + 4;
			
			for(i = 0; i < numberOfLevelsZone1; i++){
				levelsZone1[i].starsCollected = int.Parse( tempStr[j] );
				j++;
			}
			
			PlayerPrefs.DeleteKey("Zone1");
		}
		
		if(PlayerPrefs.HasKey("Zone1_UnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone1_UnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			// Splitting "True|False|...|" leaves an empty last element, so the loop stops one
			// short; the number of entries read comes from the stored string, not from
			// numberOfLevelsZone1.
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone1[i].unlockedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone1_ClearedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone1_ClearedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone1[i].clearedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone1_StarsCollected"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone1_StarsCollected"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone1[i].starsCollected = int.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone1_LevelStartedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone1_LevelStartedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone1[i].levelStartedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone1_ImageCollectedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone1_ImageCollectedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone1[i].imageCollected = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone1_HintUnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone1_HintUnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone1[i].hintUnlocked = bool.Parse( tempStr[i] );
			}
		}
		
		// Same single-record layout and deletion as the zone 1 branch above, applied to zone 2.
		if(PlayerPrefs.HasKey("Zone2"))
		{
			j = 0;
			str = Decrypt(PlayerPrefs.GetString("Zone2"));
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < numberOfLevelsZone2; i++){
				levelsZone2[i].unlockedFlag = bool.Parse( tempStr[j] );
				j++;
			}
			j = j + 4;
			
			for(i = 0; i < numberOfLevelsZone2; i++){
				levelsZone2[i].clearedFlag = bool.Parse( tempStr[j] );
				j++;
			}
			j = j + 4;
			
			for(i = 0; i < numberOfLevelsZone2; i++){
				levelsZone2[i].starsCollected = int.Parse( tempStr[j] );
				j++;
			}
			
			PlayerPrefs.DeleteKey("Zone2");
		}
		
		if(PlayerPrefs.HasKey("Zone2_UnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone2_UnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone2[i].unlockedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone2_ClearedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone2_ClearedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone2[i].clearedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone2_StarsCollected"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone2_StarsCollected"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone2[i].starsCollected = int.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone2_LevelStartedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone2_LevelStartedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone2[i].levelStartedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone2_ImageCollectedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone2_ImageCollectedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone2[i].imageCollected = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone2_HintUnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone2_HintUnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone2[i].hintUnlocked = bool.Parse( tempStr[i] );
			}
		}
		
		
		// Zone 3 and the later zones are read only from the per-field keys.
		if(PlayerPrefs.HasKey("Zone3_UnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone3_UnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone3[i].unlockedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone3_ClearedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone3_ClearedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone3[i].clearedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone3_StarsCollected"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone3_StarsCollected"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone3[i].starsCollected = int.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone3_LevelStartedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone3_LevelStartedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone3[i].levelStartedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone3_ImageCollectedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone3_ImageCollectedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone3[i].imageCollected = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Zone3_HintUnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("Zone3_HintUnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZone3[i].hintUnlocked = bool.Parse( tempStr[i] );
			}
		}
		
		
		if(PlayerPrefs.HasKey("ZoneHard1_UnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneHard1_UnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZoneHard1[i].unlockedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneHard1_ClearedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneHard1_ClearedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZoneHard1[i].clearedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneHard1_StarsCollected"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneHard1_StarsCollected"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZoneHard1[i].starsCollected = int.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneHard1_LevelStartedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneHard1_LevelStartedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZoneHard1[i].levelStartedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneHard1_ImageCollectedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneHard1_ImageCollectedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZoneHard1[i].imageCollected = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneHard1_HintUnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneHard1_HintUnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsZoneHard1[i].hintUnlocked = bool.Parse( tempStr[i] );
			}
		}

		if(PlayerPrefs.HasKey("ZoneBedroom_UnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneBedroom_UnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsBedroom[i].unlockedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneBedroom_ClearedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneBedroom_ClearedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsBedroom[i].clearedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneBedroom_StarsCollected"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneBedroom_StarsCollected"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsBedroom[i].starsCollected = int.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneBedroom_LevelStartedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneBedroom_LevelStartedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsBedroom[i].levelStartedFlag = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneBedroom_ImageCollectedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneBedroom_ImageCollectedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsBedroom[i].imageCollected = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("ZoneBedroom_HintUnlockedFlag"))
		{
			str = Decrypt(PlayerPrefs.GetString("ZoneBedroom_HintUnlockedFlag"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			for(i = 0; i < tempStr.Length - 1; i++){
				levelsBedroom[i].hintUnlocked = bool.Parse( tempStr[i] );
			}
		}
		
		if(PlayerPrefs.HasKey("Stats"))
		{
			// Index 0 holds the saved version string and is not read back.
			str = Decrypt(PlayerPrefs.GetString("Stats"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			soundEnabled = bool.Parse( tempStr[1] );
			musicEnabled = bool.Parse( tempStr[2] );
			
			// Each length test lets a record with fewer fields load, and later fields keep their
			// current values.
			if(tempStr.Length>3){
				showRateDialog = bool.Parse(tempStr[3]);
				rateNumber = int.Parse(tempStr[4]);
			}
			
			if(tempStr.Length > 5)
				signedInGPGS = bool.Parse(tempStr[5]);
			
			if(tempStr.Length > 6){
				hintUsed = bool.Parse(tempStr[6]);
				numHints = int.Parse(tempStr[7]);
			}

			if(tempStr.Length>8){
				showSettingsBar = bool.Parse(tempStr[8]);
			}
		}
		
		if(PlayerPrefs.HasKey("Category"))
		{
			str = Decrypt(PlayerPrefs.GetString("Category"));
			
			string[] tempStr = str.Split(new char[]{'|'});
			categoryNumber = tempStr[0];
			categoryWritten = bool.Parse(tempStr[1]);
			
			//doing this because the category files went wrong uptill 1.0.5
			if(categoryNumber != "A" && categoryNumber != "B" ){
				// An unknown category becomes "B", or "A" when globalUnlock is already true, and
				// the repaired value is saved at once.
				categoryNumber = "B";
				if(globalUnlock)
					categoryNumber = "A";
				categoryWritten = true;
				SaveStats();
			}
		}
	}
	
	
	public void SaveStore()
	{
		string str = string.Empty;
		
		// Six fields with no trailing separator, for example "True|False|False|False|False|False".
		str = zone2Unlock + "|" + adsRemoved + "|" + globalUnlock + "|" + hardZone1Unlock + "|" + zone3Unlock + "|" + bedroomZoneUnlock;
		
		PlayerPrefs.SetString("Store", Encrypt(str));
		
		PlayerPrefs.Save();
	}
	
	public void GetStore()
	{
		if(PlayerPrefs.HasKey("Store"))
		{
			string str = Decrypt(PlayerPrefs.GetString("Store"));
			string[] tempStr = str.Split(new char[]{'|'});
			
			
			// The first three fields are always parsed; the last three only when the record is
			// long enough.
			zone2Unlock = bool.Parse( tempStr[0] );
			adsRemoved = bool.Parse( tempStr[1] );
			globalUnlock = bool.Parse( tempStr[2] );
			
			if(tempStr.Length > 3)
				hardZone1Unlock = bool.Parse(tempStr[3]);
			
			if(tempStr.Length > 4)
				zone3Unlock = bool.Parse(tempStr[4]);
			
			if(tempStr.Length > 5)
				bedroomZoneUnlock = bool.Parse(tempStr[5]);
		}
	}
	
	
	public void SaveAch()
	{
		int i = 0;
		string str = string.Empty;
		
		// One entry per achievement, each followed by "|".
		for(i = 0; i < Ach_Script.achUnlocked.Length; i++)
			str = str + Ach_Script.achUnlocked[i] + "|";
		
		PlayerPrefs.SetString("Ach", Encrypt(str));
		PlayerPrefs.Save();
	}
	
	
	
	public void GetAch()
	{
		int i = 0;
		string str = string.Empty;
		
		if(PlayerPrefs.HasKey("Ach"))
		{
			str = Decrypt(PlayerPrefs.GetString("Ach"));
			string[] tempStr = str.Split(new char[]{'|'});
			
			// Reads exactly achUnlocked.Length entries, so the stored string needs at least that
			// many fields.
			for(i = 0; i < Ach_Script.achUnlocked.Length; i++){
				Ach_Script.achUnlocked[i] = bool.Parse( tempStr[i] );
			}
		}
	}
	
	#endregion
	
	#region SAVING
	public string Encrypt(string data)
	{
		// UTF-8 bytes are turned into Base64, so "True|" becomes "VHJ1ZXw="; an empty string stays
		// empty.
		if(data == string.Empty)
			return string.Empty;
		byte[] dataToEncrypt = System.Text.Encoding.UTF8.GetBytes(data);
		string encryptedData = System.Convert.ToBase64String(dataToEncrypt);
		return encryptedData;
	}
	
	public string Decrypt(string data)
	{
		// Reverses Encrypt; Convert.FromBase64String throws a FormatException on text that is not
		// valid Base64.
		if(data == string.Empty)
			return string.Empty;
		byte[] dataToDecrypt = System.Convert.FromBase64String(data);
		string decryptedData = System.Text.Encoding.UTF8.GetString(dataToDecrypt);
		return decryptedData;	
	}
	#endregion
	
	#region Update Checker
	
	public void CheckForTablet(){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Pixel size divided by dpi gives inches; 1080 by 1920 pixels at 480 dpi gives 2.25
			// and 4, a diagonal of about 4.59, so not a tablet. On other platforms sizeInInches
			// and isTablet keep their current values.
			float width = (Screen.width / Screen.dpi);
			float height = (Screen.height / Screen.dpi);
			double screenSize = Mathf.Sqrt(Mathf.Pow(width, 2) + Mathf.Pow(height, 2));
			sizeInInches = (float)screenSize;
			
			if(screenSize >= 6)
			{
				isTablet = true;
			}
			else
			{
				isTablet = false;
			}
		}
	}
	
	public IEnumerator CheckForNewVersion()
	{
		string url = "http://www.ixsavik.com/LT_Data/LT_Version.html";
		// The build type picks which version file is fetched, and the languages file used later is
		// derived from the same address.
		if(currentAndroidBuildType == androidBuildType.GooglePlayStore){
			url = "http://www.ixsavik.com/LT_Data/LT_Version_Android_GooglePlay.html";
		}
		else if(currentAndroidBuildType == androidBuildType.Amazon){
			url = "http://www.ixsavik.com/LT_Data/LT_Version_Android_Amazon.html";
		}
		else if (currentAndroidBuildType == androidBuildType.Samsung){
			url = "http://www.ixsavik.com/LT_Data/LT_Version_Android_Samsung.html";
		}
		
		WWW www = new WWW(url);
		yield return www;
		
		// On a network error nothing is changed and onlineFileRead stays false.
		if(www.error != null)
		{
			Debug.Log("Update Checker Error: " + www.error);
			yield break;
		}
			
		webData = www.text.ToString();
		
		//checking the marker line of the HTML File
		if( webData.Split(new char[] {'\n'})[htmlPading+4] != "robin_the_greatest_ever"){
			Debug.Log("File Not Found!!!");
			yield break;
		}		
		
		if(!categoryWritten){
			if(webData.Split(new char[] {'\n'})[htmlPading+3] == "A")
				categoryNumber = "A";
			else
				categoryNumber = "B";
			categoryWritten = true;
		}
			
		// Saving here persists the category decided above.
		SaveData();
		
		Debug.Log(webData.Split(new char[] {'\n'})[htmlPading+3]);
		if(categoryNumber == "A")
			PauseMenu_Script.maxNumRetriesBeforeDisplayingAd = int.Parse(webData.Split(new char[] {'\n'})[htmlPading+6]);
		else
			PauseMenu_Script.maxNumRetriesBeforeDisplayingAd = int.Parse(webData.Split(new char[] {'\n'})[htmlPading+5]);
		
		SuccessMenu_Script.adWaitTime = int.Parse(webData.Split(new char[] {'\n'})[htmlPading+7]);
		
		if(webData.Split(new char[] {'\n'}).Length > 15){
			Ads_Script.levelsAdsPref = int.Parse(webData.Split(new char[] {'\n'})[htmlPading+8]);
			Ads_Script.removeAdsPref = int.Parse(webData.Split(new char[] {'\n'})[htmlPading+9]);
			Ads_Script.videoAdsPref = int.Parse(webData.Split(new char[] {'\n'})[htmlPading+10]);			
		}
		
		onlineFileRead = true;
		
		if(VersionGreaterThan(currentVersionNumber, webData.Split(new char[] {'\n'})[htmlPading])){
			string lanugageURL = url.Replace(".html", "_Languages.html");
			WWW www2 = new WWW(lanugageURL);
			yield return www2;
			
			if(www2.error != null)
			{
				Debug.Log("Update Checker Error: " + www2.error);
				yield break;
			}
			
			// Takes the line at htmlPading plus the language enum value, and "##" in it marks line
			// breaks.
			string updateDesc = www2.text.ToString().Split(new char[] {'\n'})[htmlPading+(int)currentLanugage];
			updateDesc = updateDesc.Replace("##","\n");
			
			print(updateDesc);
			
			// Waits frame by frame until the menu accepts clicks and an "insideMenu" object
			// exists, so the dialog appears only on that menu.
			while(MenuSelect_Script.disableAllClicks || !GameObject.Find("insideMenu")){
				yield return new WaitForEndOfFrame();
			}
			
			AnalyticsManager.logEvent("Update New Version Came");
			// The "update_tag" tag is what OnDialogButtonClickedPositive checks before opening the
			// link.
			AndroidDialogAndToastBinding.instance.dialogBoxWithTwoButtons(Localization_Script.instance.dialogBoxStrings[0], updateDesc, Localization_Script.instance.dialogBoxStrings[2], Localization_Script.instance.dialogBoxStrings[3], "dialogicon" ,"update_tag" );
			Debug.Log("NEW VERSION");
		}
	}
	
	bool VersionGreaterThan(string gameVersion, string serverGameVersion)
	{
		// Returns true only when the server version is strictly greater, so equal versions show no
		// dialog.
		float floatGameVersion = GetFloatVersion(gameVersion);
		float floatserverGameVersion = GetFloatVersion(serverGameVersion);
		Debug.Log(floatGameVersion + " " + floatserverGameVersion);
		
		if( floatserverGameVersion > floatGameVersion)
			return true;
		else
			return false;
	}
	float GetFloatVersion(string versionNumber)
	{
		int i = 0;
		// Keeps the first dot and drops the rest: "1.1.4" becomes "1.14", which is 1.14, and
		// "1.2.0" becomes "1.20", which is 1.2, so 1.2 counts as newer. Invariant culture makes
		// the dot parse the same under every locale.
		string[] strs = versionNumber.Split(new char[]{'.'});
		string str = string.Empty;
		
		for(i = 0; i < strs.Length; i++)
		{
			str = str + strs[i];
			
			if(i == 0)
				str = str + ".";
		}
		return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
		
	}
	
	void OnEnable()
	{
		// OnDisable removes the same two handlers, so a disabled controller receives no dialog
		// clicks.
		AndroidDialogAndToastBinding.pressedPositiveEvent += OnDialogButtonClickedPositive;
		AndroidDialogAndToastBinding.pressedNegativeEvent += OnDialogButtonClickedNegative;
	}
	
	void OnDisable()
	{
		AndroidDialogAndToastBinding.pressedPositiveEvent -= OnDialogButtonClickedPositive;
		AndroidDialogAndToastBinding.pressedNegativeEvent -= OnDialogButtonClickedNegative;
	}
	
	void OnDialogButtonClickedPositive(string Tag)
	{
		Debug.Log("Dialog Button Clicked. Tag: " + Tag);

		if(!Tag.Contains("update"))
			return;
		
		AnalyticsManager.logEvent("Yes in Update New Version");
		Application.OpenURL(webData.Split(new char[] {'\n'})[htmlPading+2]);
			
	}
	void OnDialogButtonClickedNegative(string Tag)
	{
		// Logs the decline for every tag, not only the update dialog.
		Debug.Log("Dialog Button Clicked. Tag: " + Tag);
		AnalyticsManager.logEvent("Later in Update New Version");
	}
	#endregion
	#region Other Functions
	public static int GetTotalStarsCollected()
	{
		// Sums stars across all five zones; the arrays must already have been allocated by Start.
		int i = 0;
		int totalStarsCollected = 0;
		
		for(i = 0; i < numberOfLevelsZone1; i++)
			totalStarsCollected += levelsZone1[i].starsCollected;
		
		for(i = 0; i < numberOfLevelsZone2; i++)
			totalStarsCollected += levelsZone2[i].starsCollected;
		
		for(i = 0; i < numberOfLevelsZone3; i++)
			totalStarsCollected += levelsZone3[i].starsCollected;
		
		for(i = 0; i < numberOfLevelsZoneHard1; i++)
			totalStarsCollected += levelsZoneHard1[i].starsCollected;

		for(i = 0; i < numberOfLevelsbedroom; i++)
			totalStarsCollected += levelsBedroom[i].starsCollected;
		
		return totalStarsCollected;
	}
	
	private void SetSomeVariablesAgain()
	{
		// Runs after GetData, so a saved global unlock marks every level unlocked, forces category
		// "A" and sets the four zone flags before the checks below.
		if(globalUnlock){
			for(int i = 0; i < numberOfLevelsZone1; i++){
				levelsZone1[i].unlockedFlag = true;
			}
			for(int i = 0; i < numberOfLevelsZone2; i++){
				levelsZone2[i].unlockedFlag = true;
			}
			for(int i = 0; i < numberOfLevelsZone3; i++){
				levelsZone3[i].unlockedFlag = true;
			}
			for(int i = 0; i < numberOfLevelsZoneHard1; i++){
				levelsZoneHard1[i].unlockedFlag = true;
			}
			for(int i = 0; i < numberOfLevelsbedroom; i++){
				levelsBedroom[i].unlockedFlag = true;
			}
			categoryNumber = "A";
			categoryWritten = true;
			zone2Unlock = true;
			zone3Unlock = true;
			hardZone1Unlock = true;
			bedroomZoneUnlock = true;
		}
		// Each zone flag unlocks only that zone's first level; zone 1 is not touched here.
		if(zone2Unlock)
			levelsZone2[0].unlockedFlag = true;
		if(zone3Unlock)
			levelsZone3[0].unlockedFlag = true;
		if(hardZone1Unlock)
			levelsZoneHard1[0].unlockedFlag = true;
		if(bedroomZoneUnlock)
			levelsBedroom[0].unlockedFlag = true;
	}
	
	//sets the quality depending on the phone
	//uses the algorithm proposed by unity
	
	void SetQualitySettings()
	{
		//If the quality has already been set then return
		if(PlayerPrefs.HasKey("QualitySettings"))
		{
			qualitySetting = PlayerPrefs.GetInt("QualitySettings");
			return; 
		}
		
		// Runs only when no quality has been saved. The device score maps VeryLow or lower to Low,
		// up to Medium to Medium and up to VeryGood to Good, and any higher score keeps Medium;
		// the result is saved so later launches skip the scoring.
		Quality deviceQuality = computeDeviceSpecifications();
		print("deviceQuality : " + deviceQuality);
		qualitySetting = (int)Quality.Medium;
		if(deviceQuality <= Quality.VeryLow)
		{
			qualitySetting = (int)Quality.Low;
		}
		else if(deviceQuality <= Quality.Medium)
		{
			qualitySetting = (int)Quality.Medium;
		}
		else if (deviceQuality <= Quality.VeryGood)
		{
			qualitySetting = (int)Quality.Good;
		}
		
		SaveQualitySettings();
	}
	
	public static void SetGraphics()
	{
		// Only non-GooglePlayStore builds change the anti-aliasing sample count: 0, 2 or 4 for
		// Low, Medium and Good; any other quality value leaves it unchanged.
		if(currentAndroidBuildType != androidBuildType.GooglePlayStore)
		{
			if(qualitySetting == (int)Quality.Low)
			{
				QualitySettings.antiAliasing = 0;
			}
			else if(qualitySetting == (int)Quality.Medium)
			{
				QualitySettings.antiAliasing = 2;
			}
			else if(qualitySetting == (int)Quality.Good)
			{
				QualitySettings.antiAliasing = 4;
			}
		}
	}
	//http://forum.unity3d.com/threads/graphics-quality-or-performance-based-on-device.146239/
	private Quality computeDeviceSpecifications()
	{
		int renderTargets = SystemInfo.supportedRenderTargetCount;
		
		
		int cpuCores = SystemInfo.processorCount;
		int gpuRam = SystemInfo.graphicsMemorySize;
		int systemRam = SystemInfo.systemMemorySize;
		// More than one render target returns VeryGood at once. Otherwise the score is a fixed 5
		// points plus up to 5 each for NPOT support, CPU cores, GPU memory and system memory.
		Quality ret = Quality.VeryLow;
		int points = 0;
		int numSpecs = 5;
		
		
		if (renderTargets > 1)
		{
			
			return Quality.VeryGood;
		}
		
		// The fixed five points stand in for the render target count once it is known to be 1 or
		// less.
		points += 5;
		
		if (SystemInfo.npotSupport == NPOTSupport.Full)
			points += 5;
		else if (SystemInfo.npotSupport == NPOTSupport.Restricted)
			points += 4;
		else
			points += 3;
		
		// A core count below 1 adds no points.
		if (cpuCores >= 4)
			points += 5;
		else if (cpuCores == 3)
			points += 4;
		else if (cpuCores == 2)
			points += 3;
		else if (cpuCores == 1)
			points += 1;
		
		// GPU or system memory reported as zero or less is left out of the divisor instead of
		// scoring points.
		if (gpuRam >= 200)
			points += 5;
		else if (gpuRam >= 190 && gpuRam < 200)
			points += 4;
		else if (gpuRam >= 180 && gpuRam < 190)
			points += 3;
		else if (gpuRam >= 100 && gpuRam < 180)
			points += 2;
		else if (gpuRam > 0 && gpuRam < 100)
			points += 1;
		else if (gpuRam <= 0)
			numSpecs--;
		
		if (systemRam >= 1000)
			points += 5;
		else if (systemRam >= 800 && systemRam < 1000)
			points += 4;
		else if (systemRam >= 600 && systemRam < 800)
			points += 3;
		else if (systemRam >= 400 && systemRam < 600)
			points += 2;
		else if (systemRam > 0 && systemRam < 400)
			points += 1;
		else if (systemRam <= 0)
			numSpecs--;
		
		//First computing the average and then converting that to an int so
		//that it is floored
		int finalLevel = Mathf.RoundToInt((points / numSpecs) - 1);
		// Full NPOT support, 4 cores, 256 MB of GPU memory and 2048 MB of RAM give 25 points over
		// 5 specs, so 5 minus 1 is 4. Restricted NPOT, 2 cores, GPU memory 0 and 512 MB of RAM
		// give 14 points over 4 specs, integer 3 minus 1 is 2. The result is clamped to 0 to 4
		// before the cast.
		ret = (Quality)Mathf.Clamp(finalLevel, 0 , 4); 
		
		return ret;
	}
	
	
	private void SetLoadingScreenColors(float alphaValue)
	{
		// Does nothing when the scene has no "LoadingScreen" object; otherwise it shows the
		// renderer and sets the tint's alpha.
		if(GameObject.Find("LoadingScreen")){
			GameObject.Find("LoadingScreen").GetComponent<Renderer>().enabled = true;
			GameObject.Find("LoadingScreen").GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, alphaValue));
			
			
			// The text label is shown and faded along with the screen unless the screen's texture
			// is named "black".
			if(GameObject.Find("LoadingScreen").GetComponent<Renderer>().material.mainTexture.name != ("black"))
			{
				GameObject.Find("LoadingScreen/text").GetComponent<UILabel>().enabled = true;
				Color col = GameObject.Find("LoadingScreen/text").GetComponent<UILabel>().color;
				// Color is a struct, so the modified copy has to be assigned back to the label.
				col = new Color(col.r, col.g, col.b, alphaValue);
			GameObject.Find("LoadingScreen/text").GetComponent<UILabel>().color = col;
			}
		}
	}
	
	public void PurchaseItem(int index)
	{
		// Index 0 unlocks zone 2, 1 zone 3, 2 hard zone 1, 3 everything and 4 the bedroom zone;
		// any other index does nothing. The flag is always set, while the level update, menu
		// refresh and save happen only when instance exists.
		if(index == 0)
		{
			zone2Unlock = true;
			
			if(instance) //if the scene running is MainMenu
			{
				levelsZone2[0].unlockedFlag = true;
				
				if(GameObject.Find("MenuGroup"))
				{
					if(MenuSelect_Script.screenToLoad == Screens.ZoneSelectScreen)
					{
						// Refreshes whichever menu screen is showing, so the new unlock appears
						// without leaving it.
						GameObject.Find("MenuGroup/ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script>().ResetLocks();		
					}
					else if(MenuSelect_Script.screenToLoad == Screens.levelSelectScreen)
					{
						GameObject.Find("MenuGroup/LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(LevelSelectScreen_Script.selectedZone);
					}
				}
				
				// SaveStore stores the zone flag and SaveStats stores the level's unlocked flag.
				instance.SaveStore();
				instance.SaveStats();
			}
		}
		
		else if(index == 1)
		{
				zone3Unlock = true;
				
				if(instance) //if the scene running is MainMenu
				{
					levelsZone3[0].unlockedFlag = true;
					
					if(GameObject.Find("MenuGroup"))
					{
						if(MenuSelect_Script.screenToLoad == Screens.ZoneSelectScreen)
						{
							GameObject.Find("MenuGroup/ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script>().ResetLocks();		
						}
						else if(MenuSelect_Script.screenToLoad == Screens.levelSelectScreen)
						{
							GameObject.Find("MenuGroup/LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(LevelSelectScreen_Script.selectedZone);
						}
					}
					
					instance.SaveStore();
					instance.SaveStats();
				}
		}
		
		else if(index == 2)
		{
			hardZone1Unlock = true;
			
			if(instance) //if the scene running is MainMenu
			{
				levelsZoneHard1[0].unlockedFlag = true;
				
				if(GameObject.Find("MenuGroup"))
				{
					if(MenuSelect_Script.screenToLoad == Screens.ZoneSelectScreen)
					{
						GameObject.Find("MenuGroup/ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script>().ResetLocks();		
					}
					else if(MenuSelect_Script.screenToLoad == Screens.levelSelectScreen)
					{
						GameObject.Find("MenuGroup/LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(LevelSelectScreen_Script.selectedZone);
					}
				}
				
				instance.SaveStore();
				instance.SaveStats();
			}
		}
		
		else if(index == 3)
		{
			//playerPref bools
			globalUnlock = true;
			
			if(instance) //if the scene running is MainMenu
			{
				// The per-zone flags are not set here; the saved globalUnlock makes
				// SetSomeVariablesAgain set them on the next Start.
				for(int i = 0; i < GameControler_Script.numberOfLevelsZone1; i++){
					GameControler_Script.levelsZone1[i].unlockedFlag = true;
				}
				
				for(int i = 0; i < GameControler_Script.numberOfLevelsZone2; i++){
					GameControler_Script.levelsZone2[i].unlockedFlag = true;
				}
				
				for(int i = 0; i < GameControler_Script.numberOfLevelsZone3; i++){
					GameControler_Script.levelsZone3[i].unlockedFlag = true;
				}
				
				for(int i = 0; i < GameControler_Script.numberOfLevelsZoneHard1; i++){
					GameControler_Script.levelsZoneHard1[i].unlockedFlag = true;
				}
				
				for(int i = 0; i < GameControler_Script.numberOfLevelsbedroom; i++){
					GameControler_Script.levelsBedroom[i].unlockedFlag = true;
				}

				if(GameObject.Find("MenuGroup"))
				{
					
					if(MenuSelect_Script.screenToLoad == Screens.ZoneSelectScreen)
					{
						GameObject.Find("MenuGroup/ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script>().ResetLocks();		
					}
					else if(MenuSelect_Script.screenToLoad == Screens.levelSelectScreen)
					{
						GameObject.Find("MenuGroup/LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(LevelSelectScreen_Script.selectedZone);
					}
				}
				categoryNumber = "A";
				categoryWritten = true;
				// SaveData writes every record, including the category just forced to "A".
				instance.SaveData();
			}
		}
		
		else if(index == 4)
		{
				bedroomZoneUnlock = true;
				
				if(instance) //if the scene running is MainMenu
				{
					levelsBedroom[0].unlockedFlag = true;
					
					if(GameObject.Find("MenuGroup"))
					{
						if(MenuSelect_Script.screenToLoad == Screens.ZoneSelectScreen)
						{
							GameObject.Find("MenuGroup/ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script>().ResetLocks();		
						}
						else if(MenuSelect_Script.screenToLoad == Screens.levelSelectScreen)
						{
							GameObject.Find("MenuGroup/LevelSelectScreen").GetComponent<LevelSelectScreen_Script>().changeZone(LevelSelectScreen_Script.selectedZone);
						}
					}
					instance.SaveStore();
					instance.SaveStats();
				}
		}
	}
	
	#endregion
}
