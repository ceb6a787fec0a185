/*
 * Tests that open the shop prefab over the menu and check its price labels, its status text and
 * the paid products it records, in both the game's unlock flags and the device's event list.
 * OpenShop makes the menu group and camera only when no MenuGroup exists, so a test that reopens
 * the shop reuses them. Each test starts from Scenes.NewInstall, and the first checks through
 * Scenes.Restart that a paid unlock is kept.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// The shop opened over the menu as the zone screen's buy button opens it (automaticPurchase 0: none)
	static Transform OpenShop(int automaticPurchase)
	{
		// The lookup keeps a second OpenShop in the same test from building a second MenuGroup and
		// camera.
		if (GameObject.Find("MenuGroup") == null)
		{
			Scenes.Make("MenuGroup");
			Scenes.Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -50f);
		}
		GameObject shop = (GameObject)Object.Instantiate(Scenes.Shop());
		// Set straight after Instantiate, so the component's Start, which runs on a later frame,
		// sees the value.
		shop.GetComponent<Shop_Script>().automaticPurchase = automaticPurchase;
		// Four frames pass before returning, so the labels that the tests read at once are already
		// filled.
		Scenes.Frames(4);
		return shop.transform;
	}

	static string Busy(Transform shop)
	{
		// Returns the busy group's status label, where each purchase outcome shows its localized
		// message.
		return shop.Find("Busy_Group/text").GetComponent<UILabel>().text;
	}

	[Fact]
	public void ShopShowsTheStorePricesAndUnlocksZone2OnlyOnceItIsPaid()
	{
		Scenes.NewInstall();
		Transform shop = OpenShop(2);

		Assert.Equal("$0.99", shop.Find("Frames_Group/Frame_1/price").GetComponent<UILabel>().text);
		Assert.Equal("$3.99", shop.Find("Frames_Group/Frame_4/price").GetComponent<UILabel>().text);
		Assert.Equal("$0.99", shop.Find("ShopHints/Visual_Group/price").GetComponent<UILabel>().text);
		// With purchase 2 requested and nothing paid, the status reads as failed and zone 2 stays
		// locked.
		Assert.Equal(Localization_Script.instance.menuStrings[(int)menuKeys.ShopPurchaseFailed], Busy(shop));
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);

		// The old shop is destroyed and a frame passes before the product is marked paid, so the
		// next open tries the purchase again from a fresh shop.
		Object.Destroy(shop.gameObject);
		Scenes.Frames(1);
		AndroidDevice.instance.MarkPaid("room2unlock");
		shop = OpenShop(2);

		Assert.Equal(Localization_Script.instance.menuStrings[(int)menuKeys.ShopPurchaseSuccessful], Busy(shop));
		Assert.True(GameControler_Script.levelsZone2[0].unlockedFlag);
		Assert.Equal(0f, shop.Find("Frames_Group/Frame_1/bought").localPosition.y);
		Assert.Contains("IAP Success for Zone 2", AndroidDevice.instance.events);

		// After a relaunch, zone 2 is still unlocked and zone 3 is still locked, so the unlock is
		// saved and covers only the paid room.
		Scenes.Restart();
		Assert.True(GameControler_Script.levelsZone2[0].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone3[0].unlockedFlag);
	}

	[Fact]
	public void RestoreWithNothingBoughtSaysNothingToRestore()
	{
		Scenes.NewInstall();
		Transform shop = OpenShop(0);

		Scenes.Tap(shop.Find("ShopRestore/RestoreButton").gameObject);
		Scenes.Frames(2);

		Assert.Equal(Localization_Script.instance.menuStrings[(int)menuKeys.ShopNoPurchaseToRestore], Busy(shop));
		Assert.False(GameControler_Script.zone2Unlock);
	}

	[Fact]
	public void RemoveAdsIsOfferedOnlyWithItsInterstitialCachedAndShowsIt()
	{
		Scenes.NewInstall();
		Transform shop = OpenShop(0);
		// Without a cached interstitial, the remove-ads panel is parked at x 1000.
		Assert.Equal(1000f, shop.Find("ShopRemoveAds").localPosition.x);
		Object.Destroy(shop.gameObject);
		Scenes.Frames(1);

		// As the main screen caches it
		Ads_Script.cacheInterstitial("Remove_Ads");
		shop = OpenShop(0);
		// Saved so the test can check that the ad flow leaves the shop where it was.
		Vector3 place = shop.localPosition;
		Scenes.Tap(shop.Find("ShopRemoveAds/RemoveAdsButton").gameObject);
		Scenes.Tap(GameObject.Find("RemoveAds(Clone)/Yes/YesAdsButton"));

		Assert.Equal(new[] { "Remove_Ads" }, Chartboost.shownInterstitials);
		Assert.False(Ads_Script.hasCachedInterstitial("Remove_Ads"));
		Assert.Equal(place, shop.localPosition);
		Assert.Null(GameObject.Find("RemoveAds(Clone)"));
	}
}
