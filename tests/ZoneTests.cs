/*
 * Tests that open the menu on the room cards and check each room's lock overlay, its star count
 * and its buy buttons, then build the not-enough-stars popup by hand on level 2_1's HUD. A lock
 * overlay at y 1000 is moved out of view and one at y 0 is shown. The store's paid list is set
 * before a buy button is tapped, so that the purchase goes through within a few frames, and the
 * tests then check which unlock flags changed.
 */
using UnityEngine;
using Xunit;

public class ZoneTests
{
	[Fact]
	public void ZoneLocksFollowStarsAndALockedRoomsBuyButtonBuysItInTheShop()
	{
		Scenes.NewInstall();
		// The zone-1 stars are written after the relaunch, into the live level data that Rooms
		// then reads when it builds the cards.
		Scenes.Restart();
		for (int i = 0; i < 10; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;
		Transform zones = Rooms();

		// 30 stars open room 2 only
		Assert.Equal(1000f, zones.Find("Zone2/Visual_Group/CollectEnoughStars").localPosition.y);
		Assert.Equal(0f, zones.Find("Zone3/Visual_Group/CollectEnoughStars").localPosition.y);
		Assert.Equal("30/33", zones.Find("Zone1/Stars_Group/starsCollected").GetComponent<UILabel>().text);

		// The product is marked paid before the tap, so the shop that opens completes the
		// purchase.
		AndroidDevice.instance.MarkPaid("room3unlock");
		Scenes.Tap(zones.Find("Zone3/Visual_Group/CollectEnoughStars/Shop3/ShopButton3").gameObject);

		Assert.NotNull(GameObject.Find("ShopScreen(Clone)"));
		Assert.True(Scenes.Until(() => GameControler_Script.levelsZone3[0].unlockedFlag, 20));
		Assert.Equal(1000f, zones.Find("Zone3/Visual_Group/CollectEnoughStars").localPosition.y);
		// Buying room 3 opens only room 3; the hard zone's lock stays shown.
		Assert.Equal(0f, zones.Find("ZoneHard/Visual_Group/CollectEnoughStars").localPosition.y);
	}

	[Fact]
	public void BedroomBuyButtonAsksTheStoreForTheBedroomProduct()
	{
		Scenes.NewInstall();
		Scenes.Restart();
		Transform zones = Rooms();
		AndroidDevice.instance.MarkPaid("bedroomunlock");

		Scenes.Tap(zones.Find("ZoneBedroom/Visual_Group/CollectEnoughStars/Shop5/ShopButton5").gameObject);
		Scenes.Frames(5);

		Assert.True(GameControler_Script.bedroomZoneUnlock);
		Assert.True(GameControler_Script.levelsBedroom[0].unlockedFlag);
		// The bedroom purchase leaves the global unlock and zone 2 untouched.
		Assert.False(GameControler_Script.globalUnlock);
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);
	}

	[Fact]
	public void NotEnoughStarsPopupAsksForThirtyStarsPerRoomBeforeTheNext()
	{
		Scenes.NewInstall();
		for (int i = 0; i < 10; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;
		// That gives 31 stars in total; room 3 needs 30 for each of the two rooms before it, so 60
		// − 31 = 29 goes in place of "@@".
		GameControler_Script.levelsZone2[0].starsCollected = 1;
		GameObject popup = NotEnoughStars();

		// As SuccessMenu_Script.ShowNotEnoughStarsPopup brings it for room 3
		NotEnoughStarsGroup_Script.zoneNumberToShow = 3;
		NotEnoughStarsGroup_Script.startingStatus = 10;
		Scenes.Frames(1);

		Assert.Equal(Localization_Script.instance.menuStrings[(int)menuKeys.NeedMoreStars].Replace("@@", "29"), popup.transform.Find("Text_Group/Visual").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NotEnoughStarsShopButtonAsksTheStoreForTheBedroomProduct()
	{
		Scenes.NewInstall();
		GameObject popup = NotEnoughStars();
		AndroidDevice.instance.MarkPaid("bedroomunlock");
		// As SuccessMenu_Script.ShowNotEnoughStarsPopup brings it for the bedroom
		NotEnoughStarsGroup_Script.zoneNumberToShow = 5;
		NotEnoughStarsGroup_Script.startingStatus = 10;
		Scenes.Frames(100);

		// The tap goes through the HUD camera, because the popup sits under the level's HUD and
		// not under the menu.
		Scenes.Tap(popup.transform.Find("Shop/ShopStarsButton").gameObject, "Level_Stage_Group/HUD_Camera");
		Scenes.Frames(5);

		Assert.True(GameControler_Script.bedroomZoneUnlock);
		Assert.False(GameControler_Script.globalUnlock);
	}

	// The menu opened on the rooms, as a level's exit opens it; the cards' group.
	static Transform Rooms()
	{
		// Set before Scenes.Menu, so the menu opens on the zone select screen.
		MenuSelect_Script.screenToLoad = Screens.ZoneSelectScreen;
		Scenes.Menu();
		Scenes.Frames(2);
		return GameObject.Find("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group").transform;
	}

	// Level_2_1 from the menu with its success screen's not-enough-stars popup, after the level's first frame.
	static GameObject NotEnoughStars()
	{
		Scenes.Level(2, 1);
		GameObject popup = Scenes.Make("HUD_Main_Group/SuccessScreen/NotEnoughStarsGroup");
		Scenes.Under(popup, "UnlockedZone_Group/UnlockedZone", typeof(Renderer));
		Scenes.Under(popup, "BG", typeof(Renderer));
		// The script's fields are filled by hand before it runs a frame: three buttons, four zone
		// materials and one straight 0-to-1 curve shared by all three of its curve fields.
		NotEnoughStarsGroup_Script script = popup.AddComponent<NotEnoughStarsGroup_Script>();
		script.buttonTlist = new[] { Scenes.Button(popup, "LevelSelect/LevelSelectButton", -5f, -5f), Scenes.Button(popup, "Shop/ShopStarsButton", 5f, -5f), Scenes.Button(popup, "Cancel/CancelStarsButton", 8f, 5f) };
		script.zoneMaterials = new[] { new Material(), new Material(), new Material(), new Material() };
		script.easeInOutElastic = script.sinCurve = script.scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		Scenes.Frames(1);
		return popup;
	}
}
