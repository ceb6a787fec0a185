using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void InterstitialIsShownOnlyAfterItWasCached()
	{
		Scenes.NewInstall();
		Scenes.Make("MenuGroup");
		Scenes.Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -50f);
		GameObject removeAds = Layouts.RemoveAds();

		// The main screen's remove-ads button brings the popup; yes shows the interstitial
		Object.Instantiate(removeAds);
		Scenes.Tap(GameObject.Find("RemoveAds(Clone)/Yes/YesAdsButton"));
		Assert.Empty(Chartboost.shownInterstitials);

		Ads_Script.cacheInterstitial("Remove_Ads");
		Scenes.Frames(1);
		Object.Instantiate(removeAds);
		Scenes.Tap(GameObject.Find("RemoveAds(Clone)/Yes/YesAdsButton"));
		Assert.Equal(new[] { "Remove_Ads" }, Chartboost.shownInterstitials);
		Assert.False(Ads_Script.hasCachedInterstitial("Remove_Ads"));
	}

	[Fact]
	public void FinishedVideoReachesThePopupThatAskedForIt()
	{
		Scenes.NewInstall();
		GameObject hud = Layouts.Level();
		GameObject buyHints = Scenes.Under(hud, "BuyHints");
		BuyHintsPopup popup = buyHints.AddComponent<BuyHintsPopup>();
		popup.buttonTlist = new[] { Scenes.Button(buyHints, "Cancel/CancelHintsButton", 0f, 8f), Scenes.Button(buyHints, "HintAd/AdButton", 0f, 0f), Scenes.Button(buyHints, "HintIAP/IAPButton", 0f, 0f) };
		Scenes.Frames(1);

		// 2: the buy-hints popup, brought by InGame_Script.DisplayBuyHintsPopup
		popup.Init();
		Scenes.Tap(buyHints.transform.Find("HintAd/AdButton").gameObject, "HUD_Camera");
		Scenes.Frames(2);
		Assert.True(GameControler_Script.hintUsed);
		Assert.Equal(new Vector3(1000f, 1000f, 1000f), buyHints.transform.localPosition);
		Assert.Equal(-1, Host.requestedLevel);

		// 1: the skip-level popup, brought by PauseMenu_Script in Level_1_1
		WatchVideoAd_Script.levelToUnlock = InGame_Script.currentLevelNumber;
		WatchVideoAd_Script.zoneToUnlock = InGame_Script.currentZoneNumber;
		Transform skip = ((GameObject)Object.Instantiate(GameObject.Find("Main_Controller").GetComponent<InGame_Script>().watchVideoAdPrefab)).transform;
		skip.parent = hud.transform;
		skip.localPosition = new Vector3(0f, 0f, -120f);
		Scenes.Frames(1);
		Scenes.Tap(skip.Find("Yes/YesVideoButton").gameObject, "HUD_Camera");
		Assert.True(Scenes.Until(() => Host.requestedLevel == 2, 60));
		Assert.Contains("Level Skipped in Pause Menu", AndroidDevice.instance.events);

		Scenes.Restart();
		Assert.True(GameControler_Script.levelsZone1[1].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone1[2].unlockedFlag);
	}
}
