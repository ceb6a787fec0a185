using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' one helper: starts the game as the player does, builds only the objects a script looks up
/// (scenes and prefabs are not written), and drives input as a player does. Pages, below, serves the web pages.
/// </summary>
public static class Scenes
{
	static string prefs;
	static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

	// The static fields of the game and its plugins as a new process has them, to give each start a new process.
	static Scenes()
	{
		foreach (Assembly a in new[] { typeof(GameControler_Script).Assembly, typeof(UILabel).Assembly })
			foreach (Type t in a.GetTypes())
				if (t.Namespace != "UnityEngine" && t != typeof(AndroidDevice) && !t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							statics[f] = Copy(f.GetValue(null));
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		if (value != null && value.GetType().Namespace == "System.Collections.Generic")
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	// A new install: no save, a new device, then the boot scene up to the menu's request.
	public static GameObject NewInstall()
	{
		prefs = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "prefs");
		AndroidDevice.instance = new AndroidDevice();
		return Restart();
	}

	// The same install started again: the engine is new, the save and the device are kept.
	// It runs the given number of frames at most, stopping when the menu is requested.
	public static GameObject Restart(int frames = 500)
	{
		Host.Reset();
		foreach (KeyValuePair<FieldInfo, object> f in statics)
			f.Key.SetValue(null, Copy(f.Value));
		PlayerPrefs.path = prefs;
		Boot.Scene();
		for (int i = 0; i < frames && Host.requestedLevel != 1; i++)
			Host.Frame();
		Host.requestedLevel = -1;
		return GameObject.Find("GameController");
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	// Runs frames until the condition holds, at most the given count; returns whether it held.
	public static bool Until(Func<bool> condition, int count = 500)
	{
		for (int i = 0; i < count && !condition(); i++)
			Host.Frame();
		return condition();
	}

	// Runs frames until the condition holds or the time is up, giving the machine's own requests time to answer.
	public static bool Wait(Func<bool> condition, int milliseconds = 5000)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition() && clock.ElapsedMilliseconds < milliseconds)
		{
			Thread.Sleep(2);
			Host.Frame();
		}
		return condition();
	}

	// The object at this path, made with the missing objects on the way; components are added to the last.
	public static GameObject Make(string path, params Type[] components)
	{
		Transform at = null;
		foreach (string name in path.Split('/'))
		{
			Transform next = at != null ? at.Find(name) : FindRoot(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = at;
			}
			at = next;
		}
		foreach (Type t in components)
			at.gameObject.AddComponent(t);
		return at.gameObject;
	}

	// The object at this path under root (a scene object or a prefab), made with the missing objects on the way,
	// each at its parent's place; components are added to the last.
	public static GameObject Under(GameObject root, string path, params Type[] components)
	{
		Transform at = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform next = at.Find(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = at;
				next.localPosition = Vector3.zero;
			}
			at = next;
		}
		foreach (Type t in components)
			at.gameObject.AddComponent(t);
		return at.gameObject;
	}

	// A button: its collider at path, its group placed at x, y and the Visual_Group beside the collider.
	public static Transform Button(GameObject root, string path, float x, float y)
	{
		Transform button = Under(root, path, typeof(BoxCollider)).transform;
		button.parent.localPosition = new Vector3(x, y, button.parent.localPosition.z);
		Under(button.parent.gameObject, "Visual_Group");
		return button;
	}

	// "Level_<zone>_<level>" loaded from the menu, before its first frame, with the objects that its controller, HUD input, sounds,
	// parts, characters, objects, star, final gate, portal, camera, pause, success and hint popups look up, made in an order
	// their Starts can run in. Three parts of the 2x2 grid, the gap at the bottom right, every wall profile matching: the girl
	// in the top-left part before the portal's entry; the boy in the top-right part, then a star, the final gate and the
	// portal's exit; a crate by the left wall of the bottom-left part. At the gate, the girl stands by the boy and the gate by both.
	public static void Level(int zone = 1, int level = 1, bool atGate = false)
	{
		const string Stage = "Level_Stage_Group/", Hud = "HUD_Main_Group/";
		List<string> names = new List<string> { "Boot", "Menu" };
		for (int z = 1; z <= 5; z++)
			for (int l = 1; l <= 11; l++)
				names.Add("Level_" + z + "_" + l);
		Host.levelNames = names.ToArray();
		Application.LoadLevel("Level_" + zone + "_" + level);
		Host.Frame();
		Host.requestedLevel = -1;

		InGame_Script game = Make(Stage + "Main_Controller", typeof(InGame_Script), typeof(Input_Script)).GetComponent<InGame_Script>();
		game.highlighter = Host.Prefab("Highlighter");
		game.starOffMaterial = new Material();
		game.starOnMaterial = new Material();
		game.wormHoleParticles = Host.Prefab("WormHoleParticles");
		game.successFlare = Host.Prefab("SuccessFlare");
		game.successFlare.AddComponent<LensFlare>();
		game.loadingTexture = new Texture { name = "loading" };
		game.shopPrefab = Shop();
		game.watchVideoAdPrefab = Host.Prefab("WatchVideoAd");
		game.watchVideoAdPrefab.AddComponent<WatchVideoAd_Script>().buttonTlist = new[] { Button(game.watchVideoAdPrefab, "Cancel/CancelVideoButton", -5f, -3f), Button(game.watchVideoAdPrefab, "Yes/YesVideoButton", 5f, -3f) };
		Under(game.watchVideoAdPrefab, "Text", typeof(UILabel));
		Make(Stage + "HUD_Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -300);
		LevelHud();
		// No help slides: it unpauses the game once the controller has started
		Make(Hud + "Help_Group", typeof(Help_Script));

		Shuffle_Script shuffle = Make(Stage + "Level_Parts_Group", typeof(Shuffle_Script)).GetComponent<Shuffle_Script>();
		shuffle.forceFieldOnMaterial = new Material();
		shuffle.glowMaterial = new Material();
		GameObject walls = Under(Host.Prefab("common"), "walls");
		foreach (string side in new[] { "left", "right", "top", "bottom" })
		{
			GameObject wall = Under(walls, side + "Wall");
			Under(wall, side + "_LightsOff", typeof(Renderer));
			Under(wall, "glow_group");
		}
		shuffle.CommonElements = walls.transform.parent;
		for (int i = 1; i <= 3; i++)
		{
			Part_Script part = Make(Stage + "Level_Parts_Group/Part_" + i, typeof(Part_Script)).GetComponent<Part_Script>();
			part.leftWall = new int[Shuffle_Script.numPartsY];
			part.rightWall = new int[Shuffle_Script.numPartsY];
			part.topWall = new int[Shuffle_Script.numPartsX];
			part.bottomWall = new int[Shuffle_Script.numPartsX];
			GameObject ground = Make(Stage + "Level_Parts_Group/Part_" + i + "/ground", typeof(BoxCollider));
			ground.layer = 8;
			ground.transform.localPosition = new Vector3(0, -8, 0);
			ground.transform.localScale = new Vector3(Shuffle_Script.partWidth, 1, 4);
		}

		foreach (string who in new[] { "Boy", "Girl" })
		{
			GameObject character = Make(Stage + who, typeof(CharacterController), typeof(CharacterMovement_Script));
			character.layer = 18;	// left out of its start ray, which puts it on the ground
			Make(Stage + who + "/centerPosition").transform.localPosition = new Vector3(0, 1, 0);
			Make(Stage + who + "/" + who.ToLower() + "_anim/" + (who == "Boy" ? "Box03" : "girl"), typeof(Renderer)).transform.parent.gameObject.AddComponent<Animation>();
			character.transform.position = who == "Boy" ? new Vector3(8.5f, 3, 0) : new Vector3(atGate ? 10.5f : -20, 3, 0);
			Make(Stage + who + "_Collider/char_glow_group").transform.parent.gameObject.AddComponent<BoxCollider>();
			Make(Stage + "ShadowPlane" + who, typeof(Renderer));
		}

		Make(Stage + "Objects_Group", typeof(Objects_Script));
		Make(Stage + "Objects_Group/Crate", typeof(Rigidbody), typeof(BoxCollider), typeof(Crate_Script)).transform.position = new Vector3(-31.5f, -17, 0);

		Star_Script star = Make(Stage + "Star_1/Star").transform.parent.gameObject.AddComponent<Star_Script>();
		star.transform.position = new Vector3(10.5f, 3.6f, 0);
		star.starsInsideParticlesGameObject = Host.Prefab("StarsInsideParticles");
		star.starsCollectionParticlesGameObject = Host.Prefab("StarsCollectionParticles");

		Final_Gate_Script gate = Make(Stage + "Final_Gate_Group", typeof(Final_Gate_Script)).GetComponent<Final_Gate_Script>();
		gate.transform.position = new Vector3(atGate ? 9.5f : 12, 2.6f, 1);
		gate.successConfettiParticles = Host.Prefab("SuccessConfettiParticles");
		foreach (string head in new[] { "boylHead", "girlHead", "main" })
			Make(Stage + "Final_Gate_Group/Finalgate/FinalGate_" + head, typeof(Animation));
		Make(Stage + "Final_Gate_Group/centerPosition").transform.localPosition = new Vector3(0, 1, 0);
		Make(Stage + "Final_Gate_Group/centerPositionForBoy").transform.localPosition = new Vector3(-1, 1, 0);
		Make(Stage + "Final_Gate_Group/centerPositionForGirl").transform.localPosition = new Vector3(1, 1, 0);

		foreach (string end in new[] { "One", "Two" })
		{
			Make(Stage + "Portal/Gate" + end + "/Gate" + end + "Visual");
			GameObject collider = Make(Stage + "Portal/Gate" + end + "/Gate" + end + "Collider", typeof(BoxCollider), end == "One" ? typeof(GateOne_Script) : typeof(GateTwo_Script));
			collider.GetComponent<BoxCollider>().size = new Vector3(2, 4, 2);
			collider.transform.parent.position = end == "One" ? new Vector3(-18, 3, 0) : new Vector3(13, 2.6f, 0);
		}

		Camera_Script view = Make(Stage + "Camera", typeof(Camera), typeof(Camera_Script)).GetComponent<Camera_Script>();
		view.materialsListToDarken = new Material[0];
		view.materialsListToDarkenWithAlpha = new Material[0];
		view.imageMaterial = new Material();

		GameObject hud = Make("HUD_Main_Group");
		PauseMenu_Script pause = Make(Hud + "PauseScreen", typeof(PauseMenu_Script)).GetComponent<PauseMenu_Script>();
		pause.buttonTlist = new[] { Button(hud, "PauseScreen/Resume/ResumeButton", 0, 0), Button(hud, "PauseScreen/Retry/RetryButton", 0, 0), Button(hud, "PauseScreen/Exit/ExitButton", 100, -60),
			Button(hud, "PauseScreen/Mute/MuteButton", -100, 60), Button(hud, "PauseScreen/Shop/ShopButton", -100, -60), Button(hud, "PauseScreen/SkipLevel/SkipLevelButton", 0, 0) };
		Make(Hud + "PauseScreen/Mute/VisualOn", typeof(Renderer));
		Make(Hud + "PauseScreen/Mute/VisualOff", typeof(Renderer));

		SuccessMenu_Script success = Make(Hud + "SuccessScreen", typeof(SuccessMenu_Script)).GetComponent<SuccessMenu_Script>();
		success.buttonTlist = Array.ConvertAll(new[] { "Next", "Retry", "Exit", "GCLB", "Shop" }, b => Button(hud, "SuccessScreen/" + b + "/" + b + "Button", 0, 0));
		success.successStarParticles = Host.Prefab("SuccessStarParticles");
		success.successStarMaterial = new Material();
		Make(Hud + "SuccessScreen/GCLB/Visual", typeof(MeshRenderer));
		for (int i = 1; i <= 3; i++)
			foreach (string part in new[] { "filled", "empty", "glow" })
				Make(Hud + "SuccessScreen/Stars_Group/Star_Group_" + i + "/" + part, typeof(Renderer));
		Make(Hud + "LoadingScreen", typeof(Renderer)).GetComponent<Renderer>().material.mainTexture = game.loadingTexture;

		WatchHintConfirmationPopup watch = Make(Hud + "WatchHintConfirmation", typeof(WatchHintConfirmationPopup)).GetComponent<WatchHintConfirmationPopup>();
		watch.buttonTlist = new[] { Button(hud, "WatchHintConfirmation/Cancel/CancelButton", 0, 0), Button(hud, "WatchHintConfirmation/Yes/YesButton", 30, -30) };
		BuyHintsPopup buy = Make(Hud + "BuyHints", typeof(BuyHintsPopup)).GetComponent<BuyHintsPopup>();
		buy.buttonTlist = Array.ConvertAll(new[] { "BuyCancel", "HintAd", "HintIAP" }, b => Button(hud, "BuyHints/" + b + "/" + b + "Button", 0, 0));
		Make(Hud + "HintVideoGroup").transform.localPosition = new Vector3(0, 1000, 0);
		// Moved once their children are in place, as a made child keeps its place in the world
		pause.transform.localPosition = success.transform.localPosition = new Vector3(-400, 0, 20);
		watch.transform.localPosition = buy.transform.localPosition = new Vector3(1000, 1000, 1000);
	}

	// A level's sound manager and the HUD objects that its controller, input and language set-up look up.
	static void LevelHud()
	{
		GameObject sounds = Make("Level_Stage_Group/Sound_Manager");
		AudioSource[] sources = new AudioSource[Enum.GetValues(typeof(soundsList)).Length];
		for (int i = 0; i < sources.Length; i++)
			sources[i] = sounds.AddComponent<AudioSource>();
		sounds.AddComponent<Sound_Manager_Script>().soundAudioSources = sources;
		foreach (string path in new[] { "RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group/Boy_Char", "RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Visual_Group/Girl_Char",
			"LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_1", "LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_2", "LeftSide_HUD_Group/HUD_Stars_Group/HUD_Star_3", "Hint_Group/Hint_Visual_Group/replay" })
			Make("HUD_Main_Group/HUD_Group/" + path, typeof(Renderer));
		foreach (string path in new[] { "LeftSide_HUD_Group/HUD_Image_Group", "LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Visual_Group", "LeftSide_HUD_Group/LeftRight_Group/Left_Group/Left_Button",
			"LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Visual_Group", "LeftSide_HUD_Group/LeftRight_Group/Right_Group/Right_Button", "LeftSide_HUD_Group/Zoom_Group/Zoom_Visual_Group",
			"LeftSide_HUD_Group/Zoom_Group/Zoom_Button", "RightSide_HUD_Group/Jump_Group/Jump_Visual_Group", "RightSide_HUD_Group/Jump_Group/Jump_Button", "RightSide_HUD_Group/CharSwitch_Group/CharSwitch_Button",
			"RightSide_HUD_Group/Refresh_Group/Refresh_Visual_Group", "RightSide_HUD_Group/Refresh_Group/Refresh_Button", "Pause_Group/Pause_Button", "Hint_Group/Hint_Button", "Hint_Group/HintArrow_Group/HintArrow" })
			Make("HUD_Main_Group/HUD_Group/" + path);
		foreach (string path in new[] { "HUD_Group/Hint_Group/Hint_Visual_Group/number", "PauseScreen/Title", "PauseScreen/LevelNumber/Visual", "PauseScreen/SkipLevel/Visual/text", "PauseScreen/Resume/Visual/text",
			"PauseScreen/Retry/Visual/text", "SuccessScreen/Retry/Visual/text", "SuccessScreen/Next/Visual/text", "SuccessScreen/LevelNumber/Visual", "Success_Title_Group/Title",
			"SuccessScreen/GoingToNextZoneGroup/Text_Group/Visual", "SuccessScreen/NotEnoughStarsGroup/Text_Group/Visual", "SuccessScreen/NotEnoughStarsGroup/LevelSelect/Visual_Group/Text",
			"SuccessScreen/NotEnoughStarsGroup/Shop/Visual_Group/Text", "SuccessScreen/ZoneUnlockedGroup/Text_Group/Visual", "SuccessScreen/ZoneUnlockedGroup/Play/Visual_Group/text",
			"LoadingScreen/text", "ImageCollection_Group/scaleGroup/text", "WatchHintConfirmation/Text", "BuyHints/HintAd/Visual_Group/text" })
			Make("HUD_Main_Group/" + path, typeof(UILabel));
	}

	// The menu scene, with the objects that its screens, popups and labels look up; buttons are colliders in front of
	// the camera. The menu moves up 200 a screen, so each screen faces the camera when shown. Nothing has run yet.
	public static MenuSelect_Script Menu()
	{
		Camera cam = Make("Main Camera", typeof(Camera)).GetComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -50f);
		Make("LoadingScreen", typeof(Renderer)).GetComponent<Renderer>().material.mainTexture = new Texture { name = "loading" };
		Make("LoadingScreen/text", typeof(UILabel));
		MenuSelect_Script menu = Make("MenuGroup", typeof(MenuSelect_Script)).GetComponent<MenuSelect_Script>();
		menu.highlighter = Host.Prefab("Highlighter");
		Under(menu.highlighter, "visual", typeof(MeshRenderer));
		menu.languageSelectPrefab = LanguagePopup();
		menu.settingsScreen = SettingsPopup();
		menu.shopPrefab = Shop();
		menu.batchOfferPrefab = Host.Prefab("BatchOffer");
		Under(menu.batchOfferPrefab, "Title", typeof(UILabel));
		Under(menu.batchOfferPrefab, "Text", typeof(UILabel));
		menu.batchOfferPrefab.AddComponent<BatchOfferGroup_Script>().buttonTlist = new[] { Button(menu.batchOfferPrefab, "Ok/OkButton", 0f, -3f) };
		menu.menuList = new[] { MainScreen(menu, cam), ZoneScreen(menu, cam), LevelScreen(menu, cam), Make("MenuGroup/JigsawScreen"), HelpScreen(menu, cam), CreditScreen(menu, cam) };
		for (int i = 0; i < 5; i++)
			menu.menuList[i].transform.localPosition = new Vector3(0f, -200f * i, 0f);
		foreach (string label in new[] { "helpFG/text_group/title", "helpFG/text_group/text", "CollectAllText", "SolveText", "Busy_Group/text" })
			Make("MenuGroup/JigsawScreen/" + label, typeof(UILabel));
		Make("MenuGroup/JigsawScreen/CollectAllText/bg");
		return menu;
	}

	static GameObject MainScreen(MenuSelect_Script menu, Camera cam)
	{
		MainScreen_Script main = Make("MenuGroup/MainScreen", typeof(MainScreen_Script)).GetComponent<MainScreen_Script>();
		GameObject s = main.gameObject;
		main.cam = cam;
		main.menuSelectScript_H = menu;
		main.buttonTlist = new[] { Button(s, "MainStart/StartButton", 0f, 0f), Button(s, "MainCredits/CreditsButton", 0f, 0f), Button(s, "MainMute/MuteButton", 0f, 0f),
			Button(s, "MainHelp/HelpButton", 0f, 0f), Button(s, "MainShop/ShopButton", 10f, 6f), Button(s, "MainGC/GCButton", 0f, 0f), Button(s, "MainDocs/DocsButton", -10f, -6f),
			Button(s, "MainMoreApps/MoreAppsButton", 10f, -6f) };
		foreach (string part in new[] { "MainMute/Visual_Group/Visual/VisualOff", "MainMute/Visual_Group/Visual/VisualOn", "MainMute/Visual_Group/Visual/Options", "MainGC/Visual_Group/Visual",
			"MainHelp/Visual_Group/shadow", "MainMute/Visual_Group/shadow", "MainCredits/Visual_Group/shadow", "docs_bg_hor_group/bg", "docs_bg_vert_group/bg" })
			Under(s, part, typeof(MeshRenderer));
		foreach (string group in new[] { "MainExit", "MainGPGS", "MainGCLB" })
			Under(s, group);
		foreach (string label in new[] { "MainMoreApps/Visual_Group/Visual/text", "MainRemoveAds/Visual_Group/Visual/text1", "MainRemoveAds/Visual_Group/Visual/text2", "MainRemoveAds/Visual_Group/Visual/text3" })
			Under(s, label, typeof(UILabel));
		main.exitGamePrefab = Host.Prefab("ExitGame");
		Under(main.exitGamePrefab, "Text", typeof(UILabel));
		main.exitGamePrefab.AddComponent<ExitGame_Script>().buttonTlist = new[] { Button(main.exitGamePrefab, "No/NoButton", -3f, -3f), Button(main.exitGamePrefab, "Yes/YesButton", 3f, -3f) };
		return s;
	}

	// The five room cards side by side, each with its button; the locked rooms' cards with their buy and preview buttons.
	static GameObject ZoneScreen(MenuSelect_Script menu, Camera cam)
	{
		ZoneSelectScreen_Script zones = Make("MenuGroup/ZoneSelectScreen", typeof(ZoneSelectScreen_Script)).GetComponent<ZoneSelectScreen_Script>();
		GameObject s = zones.gameObject;
		zones.cam = cam;
		zones.menuSelectScript_H = menu;
		zones.buttonTlist = new[] { Button(s, "ZoneSelectBack/BackButton", -20f, 12f), Button(s, "ZoneSelectShop/ShopButton", 20f, 12f) };
		Under(s, "ZoneSelectSelectorGroup/Selector_Group");
		for (int i = 1; i <= 6; i++)
			Under(s, "ZoneSelectSelectorGroup/Dots_Group/dot" + i);
		Under(s, "ZoneSelectZonesGroup/Visual_Group/MoreLevels/Visual_Group/Visual/text", typeof(UILabel));
		string[] cards = { "Zone1", "Zone2", "Zone3", "ZoneHard", "ZoneBedroom" };
		zones.zoneButtonsTList = new Transform[5];
		zones.buyButtonsTList = new Transform[4];
		zones.previewButtonsTList = new Transform[4];
		for (int i = 0; i < cards.Length; i++)
		{
			GameObject card = Under(s, "ZoneSelectZonesGroup/Visual_Group/" + cards[i]);
			zones.zoneButtonsTList[i] = Button(card, "ZoneButton" + (i + 1), 0f, 0f);
			card.transform.localPosition = new Vector3(21.5f * i, 0f, 0f);
			Under(card, "Visual_Group/title", typeof(UILabel));
			Under(card, "Stars_Group/starsCollected", typeof(UILabel));
			Under(card, "Visual_Group/Visual", typeof(MeshRenderer));
			if (i == 0)
				continue;
			zones.buyButtonsTList[i - 1] = Button(card, "Visual_Group/CollectEnoughStars/Shop" + (i + 1) + "/ShopButton" + (i + 1), -3f, -5f);
			zones.previewButtonsTList[i - 1] = Button(card, "Visual_Group/CollectEnoughStars/Preview" + (i + 1) + "/PreviewButton" + (i + 1), 3f, -5f);
			Under(card, "Visual_Group/CollectEnoughStars/Preview" + (i + 1) + "/Visual_Group/Visual/text", typeof(UILabel));
			Under(card, "Visual_Group/CollectEnoughStars/starsCollected", typeof(UILabel));
			Under(card, "Visual_Group/CollectEnoughStars/star");
		}
		return s;
	}

	static GameObject LevelScreen(MenuSelect_Script menu, Camera cam)
	{
		LevelSelectScreen_Script levels = Make("MenuGroup/LevelSelectScreen", typeof(LevelSelectScreen_Script)).GetComponent<LevelSelectScreen_Script>();
		GameObject s = levels.gameObject;
		levels.cam = cam;
		levels.menuSelectScript_H = menu;
		levels.buttonTlist = new Transform[0];
		levels.levelSelectBG = Under(s, "LevelSelectBG", typeof(MeshRenderer)).transform;
		levels.zoneMatList = new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
		Under(s, "LevelSelectBack");
		Under(s, "LevelSelectShop");
		Under(s, "LevelSelectJigsaw/Visual_Group/Visual/text", typeof(UILabel));
		Under(s, "LevelSelectStarsCollectedGroup/text", typeof(TextMesh), typeof(MeshRenderer));
		levels.levelsgroup = Under(s, "LevelSelectLevelsGroup").transform;
		for (int i = 0; i < GameControler_Script.numberOfLevelsZone1; i++)
		{
			GameObject level = Button(levels.levelsgroup.gameObject, "Level" + (i + 1) + "/LevelButton", -7.5f + 3f * (i % 6), i < 6 ? 2f : -2f).parent.gameObject;
			foreach (string part in new[] { "BG", "Stars_Empty/star1", "Stars_Empty/star2", "Stars_Empty/star3", "Stars/star1", "Stars/star2", "Stars/star3",
				"Image_Group/imageempty", "Image_Group/imagefull", "SkipLevel", "Lock" })
				Under(level, "Visual_Group/Visual/" + part, typeof(MeshRenderer));
		}
		return s;
	}

	static GameObject HelpScreen(MenuSelect_Script menu, Camera cam)
	{
		HelpScreen_Script help = Make("MenuGroup/HelpScreen", typeof(HelpScreen_Script)).GetComponent<HelpScreen_Script>();
		GameObject s = help.gameObject;
		help.cam = cam;
		help.menuSelectScript_H = menu;
		help.buttonTlist = new[] { Button(s, "HelpBack/HelpBackButton", -10f, 8f), Button(s, "HelpLeft/HelpLeftButton", -12f, 0f), Button(s, "HelpRight/HelpRightButton", 12f, 0f) };
		foreach (string page in new[] { "help_1", "help_2", "help_2MAC", "help_3", "help_4", "help_5", "help_6", "help_7", "help_8" })
			foreach (string text in page.StartsWith("help_2") ? new[] { "title", "text1", "text2", "text3", "text4", "text5" } : new[] { "title", "text" })
				Under(s, "Help_Group/" + page + "/text_group/" + text, typeof(UILabel));
		return s;
	}

	static GameObject CreditScreen(MenuSelect_Script menu, Camera cam)
	{
		CreditScreen_Script credits = Make("MenuGroup/CreditScreen", typeof(CreditScreen_Script)).GetComponent<CreditScreen_Script>();
		GameObject s = credits.gameObject;
		credits.cam = cam;
		credits.menuSelectScript_H = menu;
		credits.buttonTlist = new[] { Button(s, "CreditBack/CreditBackButton", -10f, 8f) };
		Under(s, "CreditText/Visual_Group/Visual/title1", typeof(UILabel));
		Under(s, "CreditText/Visual_Group/Visual/title2", typeof(UILabel));
		return s;
	}

	// The language popup prefab: a button a language, in two rows.
	static GameObject LanguagePopup()
	{
		GameObject popup = Host.Prefab("LanguageSelect");
		string[] names = Enum.GetNames(typeof(language));
		popup.AddComponent<LanguageSelect_Script>().buttonTlist = Array.ConvertAll(names, name => Button(popup, name + "/" + name + "Button", 2f * (Array.IndexOf(names, name) % 4) - 3f, Array.IndexOf(names, name) < 4 ? 1.5f : -1.5f));
		return popup;
	}

	// The settings popup prefab: back, music, sound, the three qualities and language in a row, with their ticks and texts.
	public static GameObject SettingsPopup()
	{
		GameObject popup = Host.Prefab("SettingsScreen");
		string[] buttons = { "Back", "Music", "Sound", "QualityLow", "QualityMedium", "QualityHigh", "Language" };
		SettingsScreen_Script settings = popup.AddComponent<SettingsScreen_Script>();
		settings.buttonTlist = Array.ConvertAll(buttons, b => Button(popup, b + "/" + b + "Button", 2f * Array.IndexOf(buttons, b) - 6f, 0f));
		for (int i = 1; i < buttons.Length; i++)
			Under(popup, buttons[i] + "/Visual_Group/" + (i == 6 ? "icon" : "Tick"), typeof(Renderer));
		Under(popup, "Title", typeof(UILabel));
		foreach (string text in new[] { "LanguageText", "MusicText", "SoundText", "QualityText", "QualityLowText", "QualityMedText", "QualityHighText" })
			Under(popup, "Texts/" + text, typeof(UILabel));
		settings.flagTextures = Array.ConvertAll(Enum.GetNames(typeof(language)), name => new Texture2D(64, 64) { name = name });
		return popup;
	}

	// The shop prefab: back, restore, remove ads, close and hints buttons, five product frames and the busy overlay.
	public static GameObject Shop()
	{
		GameObject shop = Host.Prefab("ShopScreen");
		shop.transform.localPosition = new Vector3(0f, 0f, -10f);
		Shop_Script script = shop.AddComponent<Shop_Script>();
		script.buttonTlist = new[] {
			Button(shop, "ShopBack/BackButton", -20f, 10f), Button(shop, "ShopRestore/RestoreButton", 20f, 10f),
			Button(shop, "ShopRemoveAds/RemoveAdsButton", 20f, 0f), Button(shop, "Busy_Group/closeButton", 0f, 0f),
			Button(shop, "ShopHints/HintsButton", 20f, -10f) };
		script.buyButtonsTList = new Transform[5];
		for (int i = 1; i <= 5; i++)
		{
			string frame = "Frames_Group/Frame_" + i;
			script.buyButtonsTList[i - 1] = Button(shop, frame + "/buybutton" + i, -10f, 15f - 5f * i);
			foreach (string label in new[] { "/price", "/title", "/desc" })
				Under(shop, frame + label, typeof(UILabel));
			Under(shop, frame + "/bought");
		}
		foreach (string label in new[] { "Busy_Group/text", "ShopHints/Visual_Group/price", "ShopRemoveAds/Visual_Group/Visual/text1", "ShopRemoveAds/Visual_Group/Visual/text2", "ShopRemoveAds/Visual_Group/Visual/text3" })
			Under(shop, label, typeof(UILabel));
		Under(shop, "Busy_Group/icon");
		// The remove-ads popup prefab: cancel and yes.
		script.removeAdsPrefab = Host.Prefab("RemoveAds");
		script.removeAdsPrefab.AddComponent<RemoveAds_Script>().buttonTlist = new[] { Button(script.removeAdsPrefab, "Cancel/CancelAdsButton", -5f, -3f), Button(script.removeAdsPrefab, "Yes/YesAdsButton", 5f, -3f) };
		Under(script.removeAdsPrefab, "Text", typeof(UILabel));
		return shop;
	}

	static Transform FindRoot(string name)
	{
		GameObject go = GameObject.Find("/" + name);
		return go != null ? go.transform : null;
	}

	// A key pressed for one frame and let go on the next.
	public static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
		Host.Frame();
	}

	// A tap on the object's collider, seen through the camera: down on one frame, up on the next.
	public static void Tap(GameObject target, string camera = "Main Camera")
	{
		if (target.GetComponent<Collider>() == null)
			target.AddComponent<BoxCollider>();
		Vector3 p = GameObject.Find(camera).GetComponent<Camera>().WorldToViewportPoint(target.GetComponent<Collider>().bounds.center);
		Input.mousePosition = new Vector3(p.x * Screen.width, p.y * Screen.height, 0f);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}
}

/// <summary>
/// Pages served on this machine at a free port, where WWW goes while they live; a request is answered with the page
/// whose name its path ends with, or 404.
/// </summary>
public sealed class Pages : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, byte[]> pages = new Dictionary<string, byte[]>();
	readonly string host = WWW.host;
	public int requests;
	public int served;

	public Pages()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		WWW.host = url;
		Task.Run(Answer);
	}

	public void Serve(string name, string text)
	{
		Serve(name, Encoding.UTF8.GetBytes(text));
	}

	public void Serve(string name, byte[] body)
	{
		lock (pages)
			pages[name] = body;
	}

	void Answer()
	{
		while (listener.IsListening)
		{
			try
			{
				HttpListenerContext context = listener.GetContext();
				byte[] body = null;
				lock (pages)
					foreach (KeyValuePair<string, byte[]> page in pages)
						if (context.Request.Url.AbsolutePath.EndsWith(page.Key))
							body = page.Value;
				context.Response.StatusCode = body != null ? 200 : 404;
				context.Response.OutputStream.Write(body ?? new byte[0], 0, body != null ? body.Length : 0);
				context.Response.Close();
				if (body != null)
					served++;
				requests++;
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
			{
			}
		}
	}

	public void Dispose()
	{
		listener.Close();
		WWW.host = host;
	}
}
