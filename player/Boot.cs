/*
 * Builds by hand the objects the startup path looks for, under the names other code finds them by,
 * and fills the fields those scripts read. Scene returns the GameController object; Child hangs a
 * named empty object under a parent, and Font puts a UIFont on a Host prefab.
 */
using UnityEngine;

/// <summary>
/// What the boot scene holds, as blank placeholders with the values the startup path reads.
/// Unity loads it from the scene file; here it is built by hand.
/// </summary>
public static class Boot
{
	public static GameObject Scene()
	{
		// Device answers are delivered by GameObject.Find on this exact name, so it must stay
		// "AndroidManager".
		GameObject android = new GameObject("AndroidManager");
		android.AddComponent<AndroidManager_Script>();
		android.AddComponent<GooglePlayServicesBinding>();
		android.AddComponent<AndroidDialogAndToastBinding>();
		android.AddComponent<CombinedVideoPlayer_Script>();

		// Ads_Script takes the presence of an object named "MenuGroup" to mean the menu is loaded,
		// not a level.
		GameObject menu = new GameObject("MenuGroup");
		GameObject mainScreen = Child(menu, "MainScreen");
		Child(mainScreen, "splash").AddComponent<Renderer>();
		Child(mainScreen, "Loading").AddComponent<UILabel>();

		GameObject loadingScreen = new GameObject("LoadingScreen");
		loadingScreen.AddComponent<Renderer>().material.mainTexture = new Texture { name = "loading" };
		Child(loadingScreen, "text").AddComponent<UILabel>();

		GameObject controller = new GameObject("GameController");
		GameControler_Script game = controller.AddComponent<GameControler_Script>();
		game.loadingScreenFader = Host.Prefab("LoadingScreenFader");
		game.loadingScreenFader.AddComponent<LoadingScreenFader_Script>();
		game.whiteAlphaFlash = Host.Prefab("WhiteAlphaFlash");
		controller.AddComponent<Ach_Script>();
		Localization_Script localization = controller.AddComponent<Localization_Script>();
		localization.romanFont = Font("romanFont");
		localization.cjkFont = Font("cjkFont");
		localization.romanBlackFont = Font("romanBlackFont");
		localization.cjkBlackFont = Font("cjkBlackFont");
		controller.AddComponent<AudioSource>();
		controller.AddComponent<IAP_Script>();
		controller.AddComponent<AnalyticsManager>();
		controller.AddComponent<AchCommon_Script>();
		// Music1 and Music2 are children of the controller and fill musicList in that order.
		controller.AddComponent<Music_Manager_Script>().musicList = new AudioSource[] { Child(controller, "Music1").AddComponent<AudioSource>(), Child(controller, "Music2").AddComponent<AudioSource>() };
		return controller;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static UIFont Font(string name)
	{
		return Host.Prefab(name).AddComponent<UIFont>();
	}
}
