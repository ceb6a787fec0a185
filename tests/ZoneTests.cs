using System;
using UnityEngine;
using Xunit;

public class ZoneTests
{
	[Fact]
	public void FreshStartOpensOnlyLevel1_1WithHintsLockedAndAnOldSaveKeepsItsFlags()
	{
		Scenes.NewInstall();

		Assert.True(GameControler_Script.levelsZone1[0].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone1[1].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);
		foreach (Level[] zone in new[] { GameControler_Script.levelsZone1, GameControler_Script.levelsZone2, GameControler_Script.levelsZone3, GameControler_Script.levelsZoneHard1, GameControler_Script.levelsBedroom })
			Assert.All(zone, level => Assert.False(level.hintUnlocked));

		// Progress of an earlier start, saved as the game saves it
		GameControler_Script.levelsZone1[1].unlockedFlag = true;
		GameControler_Script.levelsZone1[1].hintUnlocked = true;
		GameControler_Script.instance.SaveData();
		Scenes.Restart();

		Assert.True(GameControler_Script.levelsZone1[1].unlockedFlag);
		Assert.True(GameControler_Script.levelsZone1[1].hintUnlocked);
		Assert.False(GameControler_Script.levelsZone1[2].unlockedFlag);
		Assert.False(GameControler_Script.levelsZone1[0].hintUnlocked);
	}

	[Fact]
	public void ZoneLocksFollowStarsAndALockedRoomsBuyButtonBuysItInTheShop()
	{
		Scenes.NewInstall();
		for (int i = 0; i < 10; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;
		Transform zones = Layouts.Menu(Screens.ZoneSelectScreen).transform.Find("ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group");

		// 30 stars open room 2 only
		Assert.Equal(1000f, zones.Find("Zone2/Visual_Group/CollectEnoughStars").localPosition.y);
		Assert.Equal(0f, zones.Find("Zone3/Visual_Group/CollectEnoughStars").localPosition.y);
		Assert.Equal("30/33", zones.Find("Zone1/Stars_Group/starsCollected").GetComponent<UILabel>().text);

		AndroidDevice.instance.MarkPaid("room3unlock");
		Scenes.Tap(zones.Find("Zone3/Visual_Group/CollectEnoughStars/Shop3/ShopButton3").gameObject);

		Assert.NotNull(GameObject.Find("ShopScreen(Clone)"));
		Assert.True(Scenes.Until(() => GameControler_Script.levelsZone3[0].unlockedFlag, 20));
		Assert.Equal(1000f, zones.Find("Zone3/Visual_Group/CollectEnoughStars").localPosition.y);
		Assert.Equal(0f, zones.Find("ZoneHard/Visual_Group/CollectEnoughStars").localPosition.y);
	}

	[Fact]
	public void BedroomBuyButtonAsksTheStoreForTheBedroomProduct()
	{
		Scenes.NewInstall();
		Transform zones = Layouts.Menu(Screens.ZoneSelectScreen).transform.Find("ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group");
		AndroidDevice.instance.MarkPaid("bedroomunlock");

		Scenes.Tap(zones.Find("ZoneBedroom/Visual_Group/CollectEnoughStars/Shop5/ShopButton5").gameObject);
		Scenes.Frames(5);

		Assert.True(GameControler_Script.bedroomZoneUnlock);
		Assert.True(GameControler_Script.levelsBedroom[0].unlockedFlag);
		Assert.False(GameControler_Script.globalUnlock);
		Assert.False(GameControler_Script.levelsZone2[0].unlockedFlag);
	}

	[Fact]
	public void NotEnoughStarsPopupAsksForThirtyStarsPerRoomBeforeTheNext()
	{
		Scenes.NewInstall();
		for (int i = 0; i < 10; i++)
			GameControler_Script.levelsZone1[i].starsCollected = 3;
		GameControler_Script.levelsZone2[0].starsCollected = 1;
		GameObject popup = Layouts.NotEnoughStars();
		// As InGame_Script.Start leaves them in Level_2_1 loaded from the menu
		InGame_Script.currentZoneNumber = 2;
		InGame_Script.loadedFromMenu = true;
		Scenes.Frames(1);

		// As SuccessMenu_Script.ShowNotEnoughStarsPopup brings it for room 3
		NotEnoughStarsGroup_Script.zoneNumberToShow = 3;
		NotEnoughStarsGroup_Script.startingStatus = 10;
		Scenes.Frames(1);

		Assert.Equal(Localization_Script.instance.menuStrings[70].Replace("@@", "29"), popup.transform.Find("Text_Group/Visual").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NotEnoughStarsShopButtonAsksTheStoreForTheBedroomProduct()
	{
		Scenes.NewInstall();
		GameObject popup = Layouts.NotEnoughStars();
		// The level's sound manager, following the character that plays, for the button's click
		Scenes.LevelHud();
		CharacterMovement_Script boy = Scenes.Make("Level_Stage_Group/Boy").AddComponent<CharacterMovement_Script>();
		boy.enabled = false;
		GameObject.Find("Main_Controller").GetComponent<InGame_Script>().currentCharacterMovementScript = boy;
		AndroidDevice.instance.MarkPaid("bedroomunlock");
		Scenes.Frames(1);
		// As SuccessMenu_Script.ShowNotEnoughStarsPopup brings it for the bedroom
		NotEnoughStarsGroup_Script.zoneNumberToShow = 5;
		NotEnoughStarsGroup_Script.startingStatus = 10;
		Scenes.Frames(100);

		Scenes.Tap(popup.transform.Find("Shop/ShopStarsButton").gameObject, "Level_Stage_Group/HUD_Camera");
		Scenes.Frames(5);

		Assert.True(GameControler_Script.bedroomZoneUnlock);
		Assert.False(GameControler_Script.globalUnlock);
	}
}

/// <summary>
/// The screens and prefabs that the shop, zone, ads and offer tests need, with only the objects their
/// scripts look up (scenes and prefabs are not written). Buttons are colliders in front of the camera.
/// </summary>
static class Layouts
{

	static void Labels(GameObject root, params string[] paths)
	{
		foreach (string path in paths)
			Scenes.Under(root, path, typeof(UILabel));
	}

	// The menu scene on the given screen, on a first start (the language popup is up and then closed).
	public static GameObject Menu(Screens screen)
	{
		Scenes.Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -50f);
		MenuSelect_Script.screenToLoad = screen;
		GameObject menu = Scenes.Make("MenuGroup");
		string[] names = { "MainScreen", "ZoneSelectScreen", "LevelSelectScreen", "JigsawScreen", "HelpScreen", "CreditScreen" };
		GameObject[] list = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list[i] = Scenes.Under(menu, names[i]);
			// The menu moves up 200 a screen, so each screen faces the camera when shown
			list[i].transform.localPosition = new Vector3(0f, -200f * i, 0f);
		}
		ZoneScreen(list[1]);
		MenuSelect_Script select = menu.AddComponent<MenuSelect_Script>();
		select.menuList = list;
		select.highlighter = Host.Prefab("Highlighter");
		Scenes.Under(select.highlighter, "visual", typeof(Renderer));
		select.languageSelectPrefab = Host.Prefab("LanguageSelect");
		select.shopPrefab = Shop();
		list[1].GetComponent<ZoneSelectScreen_Script>().menuSelectScript_H = select;
		Scenes.Frames(2);
		// The language popup of a first start is closed
		MenuSelect_Script.disableAllClicks = false;
		return menu;
	}

	static void ZoneScreen(GameObject screen)
	{
		ZoneSelectScreen_Script zone = screen.AddComponent<ZoneSelectScreen_Script>();
		zone.cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		zone.buttonTlist = new[] { Scenes.Button(screen, "ZoneSelectBack/BackButton", -20f, 12f), Scenes.Button(screen, "ZoneSelectShop/ShopButton", 20f, 12f) };
		Scenes.Under(screen, "ZoneSelectSelectorGroup/Selector_Group");
		for (int i = 1; i <= 6; i++)
			Scenes.Under(screen, "ZoneSelectSelectorGroup/Dots_Group/dot" + i);
		string[] cards = { "Zone1", "Zone2", "Zone3", "ZoneHard", "ZoneBedroom" };
		zone.zoneButtonsTList = new Transform[5];
		zone.buyButtonsTList = new Transform[4];
		zone.previewButtonsTList = new Transform[4];
		for (int i = 0; i < cards.Length; i++)
		{
			GameObject card = Scenes.Under(screen, "ZoneSelectZonesGroup/Visual_Group/" + cards[i]);
			zone.zoneButtonsTList[i] = Scenes.Button(card, "ZoneButton" + (i + 1), 0f, 0f);
			card.transform.localPosition = new Vector3(21.5f * i, 0f, 0f);
			Labels(card, "Visual_Group/title", "Stars_Group/starsCollected");
			Scenes.Under(card, "Visual_Group/Visual", typeof(Renderer));
			if (i == 0)
				continue;
			zone.buyButtonsTList[i - 1] = Scenes.Button(card, "Visual_Group/CollectEnoughStars/Shop" + (i + 1) + "/ShopButton" + (i + 1), -3f, -5f);
			zone.previewButtonsTList[i - 1] = Scenes.Button(card, "Visual_Group/CollectEnoughStars/Preview" + (i + 1) + "/PreviewButton" + (i + 1), 3f, -5f);
		}
	}

	// The shop prefab: back, restore, remove ads, close and hints buttons, five product frames and the busy overlay.
	public static GameObject Shop()
	{
		GameObject shop = Host.Prefab("ShopScreen");
		shop.transform.localPosition = new Vector3(0f, 0f, -10f);
		Shop_Script script = shop.AddComponent<Shop_Script>();
		script.buttonTlist = new[] {
			Scenes.Button(shop, "ShopBack/BackButton", -20f, 10f), Scenes.Button(shop, "ShopRestore/RestoreButton", 20f, 10f),
			Scenes.Button(shop, "ShopRemoveAds/RemoveAdsButton", 20f, 0f), Scenes.Button(shop, "Busy_Group/closeButton", 0f, 0f),
			Scenes.Button(shop, "ShopHints/HintsButton", 20f, -10f) };
		script.buyButtonsTList = new Transform[5];
		for (int i = 1; i <= 5; i++)
		{
			string frame = "Frames_Group/Frame_" + i;
			script.buyButtonsTList[i - 1] = Scenes.Button(shop, frame + "/buybutton" + i, -10f, 15f - 5f * i);
			Labels(shop, frame + "/price", frame + "/title", frame + "/desc");
			Scenes.Under(shop, frame + "/bought");
		}
		Labels(shop, "Busy_Group/text", "ShopHints/Visual_Group/price", "ShopRemoveAds/Visual_Group/Visual/text1", "ShopRemoveAds/Visual_Group/Visual/text2", "ShopRemoveAds/Visual_Group/Visual/text3");
		Scenes.Under(shop, "Busy_Group/icon");
		script.removeAdsPrefab = RemoveAds();
		return shop;
	}

	// The remove-ads popup prefab: cancel and yes.
	public static GameObject RemoveAds()
	{
		GameObject popup = Host.Prefab("RemoveAds");
		popup.AddComponent<RemoveAds_Script>().buttonTlist = new[] { Scenes.Button(popup, "Cancel/CancelAdsButton", -5f, -3f), Scenes.Button(popup, "Yes/YesAdsButton", 5f, -3f) };
		Labels(popup, "Text");
		return popup;
	}

	// The level's HUD camera and HUD group, with the controller's prefabs for the shop and the skip-level popup.
	public static GameObject Level()
	{
		Scenes.Make("Level_Stage_Group/HUD_Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -200f);
		InGame_Script game = Scenes.Make("Level_Stage_Group/Main_Controller", typeof(InGame_Script)).GetComponent<InGame_Script>();
		// Its own start needs a whole level; here only its prefabs and its hint video are used
		game.enabled = false;
		game.shopPrefab = Shop();
		game.watchVideoAdPrefab = Host.Prefab("WatchVideoAd");
		game.watchVideoAdPrefab.AddComponent<WatchVideoAd_Script>().buttonTlist = new[] { Scenes.Button(game.watchVideoAdPrefab, "Cancel/CancelVideoButton", -5f, -3f), Scenes.Button(game.watchVideoAdPrefab, "Yes/YesVideoButton", 5f, -3f) };
		Labels(game.watchVideoAdPrefab, "Text");
		Scenes.Make("HintVideoGroup");
		Scenes.Make("Level_Stage_Group/HUD_Main_Group/HUD_Group/Hint_Group/HintArrow_Group");
		return Scenes.Make("Level_Stage_Group/HUD_Main_Group");
	}

	// The success menu's not-enough-stars popup in the level's HUD.
	public static GameObject NotEnoughStars()
	{
		GameObject hud = Level();
		Labels(hud, "HUD_Group/Success_Title_Group/Title", "HUD_Group/PauseScreen/Title", "HUD_Group/SuccessMenu/LevelNumber/Visual", "HUD_Group/SuccessMenu/NotEnoughStars/Text_Group/Visual");
		for (int i = 1; i <= 3; i++)
			Scenes.Under(hud, "HUD_Group/SuccessMenu/Stars_Group/Star_Group_" + i + "/filled", typeof(Renderer));
		GameObject popup = Scenes.Under(hud, "HUD_Group/SuccessMenu/NotEnoughStars");
		Scenes.Under(popup, "UnlockedZone_Group/UnlockedZone", typeof(Renderer));
		Scenes.Under(popup, "BG", typeof(Renderer));
		NotEnoughStarsGroup_Script script = popup.AddComponent<NotEnoughStarsGroup_Script>();
		script.buttonTlist = new[] { Scenes.Button(popup, "LevelSelect/LevelSelectButton", -5f, -5f), Scenes.Button(popup, "Shop/ShopStarsButton", 5f, -5f), Scenes.Button(popup, "Cancel/CancelStarsButton", 8f, 5f) };
		script.zoneMaterials = new[] { new Material(), new Material(), new Material(), new Material() };
		script.easeInOutElastic = script.sinCurve = script.scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		return popup;
	}
}
