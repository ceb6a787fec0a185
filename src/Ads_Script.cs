using UnityEngine;
using ChartboostSDK;

/// <summary>
/// The game's ad wrapper. Interstitials and more apps go to Chartboost by location name, rewarded
/// videos to AdColony by zone id; a finished video is handed to the popup that asked for it.
/// </summary>
public static class Ads_Script {

	// Read from the online settings page.
	public static int levelsAdsPref;
	public static int removeAdsPref;
	public static int videoAdsPref;

	// 1 is the unlock-a-level popup (WatchVideoAd_Script), 2 the buy-hints popup (BuyHintsPopup).
	private static int videoRequester;

	public static void init() {
		AdColony.OnVideoFinished = VideoFinished;
	}

	public static void cacheInterstitial(string location) {
		Chartboost.cacheInterstitial(location);
	}

	public static bool hasCachedInterstitial(string location) {
		return Chartboost.hasInterstitial(location);
	}

	public static void showInterstitial(string location) {
		Chartboost.showInterstitial(location);
	}

	public static void cacheMoreApps(string location) {
		Chartboost.cacheMoreApps(location);
	}

	public static bool hasCachedMoreApps(string location) {
		return Chartboost.hasMoreApps(location);
	}

	public static void showMoreApps(string location) {
		Chartboost.showMoreApps(location);
	}

	public static bool IsVideoAvailable(string zoneId) {
		return AdColony.IsVideoAvailable(zoneId);
	}

	public static void ShowVideoAd(string zoneId, int requester) {
		videoRequester = requester;
		AdColony.ShowVideoAd(zoneId);
	}

	static void VideoFinished(bool ad_was_shown) {
		if(videoRequester == 1) {
			// The unlock popup is a clone of the menu's or the level's watchVideoAdPrefab.
			GameObject prefab;
			if(GameObject.Find("MenuGroup"))
				prefab = GameObject.Find("MenuGroup").GetComponent<MenuSelect_Script>().watchVideoAdPrefab;
			else
				prefab = GameObject.Find("Level_Stage_Group/Main_Controller").GetComponent<InGame_Script>().watchVideoAdPrefab;
			GameObject.Find(prefab.name + "(Clone)").GetComponent<WatchVideoAd_Script>().VideoAdFinished(ad_was_shown);
		}
		else if(videoRequester == 2) {
			GameObject.Find("HUD_Main_Group/BuyHints").GetComponent<BuyHintsPopup>().VideoAdFinished(ad_was_shown);
		}
	}
}
