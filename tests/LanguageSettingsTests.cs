using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LanguageSettingsTests
{
	static readonly string[] settingsButtons = { "Back", "Music", "Sound", "QualityLow", "QualityMedium", "QualityHigh", "Language" };


	// A popup's button: the button under its group, beside the group's Visual_Group, placed in a row in front of the camera.
	static Transform Button(GameObject popup, string group, Vector3 position)
	{
		Scenes.Under(popup, group).transform.localPosition = position;
		Scenes.Under(popup, group + "/Visual_Group");
		return Scenes.Under(popup, group + "/" + group + "Button").transform;
	}

	static GameObject LanguagePopup()
	{
		GameObject popup = Host.Prefab("LanguageSelect");
		string[] names = Enum.GetNames(typeof(language));
		Transform[] buttons = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
			buttons[i] = Button(popup, names[i], new Vector3(2f * (i % 4) - 3f, i < 4 ? 1.5f : -1.5f, 0f));
		popup.AddComponent<LanguageSelect_Script>().buttonTlist = buttons;
		return popup;
	}

	static GameObject SettingsPopup()
	{
		GameObject popup = Host.Prefab("SettingsScreen");
		Transform[] buttons = new Transform[settingsButtons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = Button(popup, settingsButtons[i], new Vector3(2f * i - 6f, 0f, 0f));
			if (i > 0)
				Scenes.Under(popup, settingsButtons[i] + "/Visual_Group/" + (i == 6 ? "icon" : "Tick"), typeof(Renderer));
		}
		Scenes.Under(popup, "Title", typeof(UILabel));
		foreach (string text in new[] { "LanguageText", "MusicText", "SoundText", "QualityText", "QualityLowText", "QualityMedText", "QualityHighText" })
			Scenes.Under(popup, "Texts/" + text, typeof(UILabel));
		SettingsScreen_Script settings = popup.AddComponent<SettingsScreen_Script>();
		settings.buttonTlist = buttons;
		settings.flagTextures = Array.ConvertAll(Enum.GetNames(typeof(language)), name => new Texture2D(64, 64) { name = name });
		return popup;
	}

	// The menu scene as MenuSelect_Script, MainScreen_Script and Localization_Script look it up:
	// the six screens, the main screen's buttons and the labels translated on each screen.
	static MenuSelect_Script Menu()
	{
		Scenes.Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -20f);
		Scenes.Make("LoadingScreen/text", typeof(UILabel));
		MenuSelect_Script menu = Scenes.Make("MenuGroup", typeof(MenuSelect_Script)).GetComponent<MenuSelect_Script>();
		menu.highlighter = Host.Prefab("Highlighter");
		Scenes.Under(menu.highlighter, "visual", typeof(Renderer));
		menu.languageSelectPrefab = LanguagePopup();
		menu.settingsScreen = SettingsPopup();
		menu.menuList = Array.ConvertAll(new[] { "MainScreen", "ZoneSelectScreen", "LevelSelectScreen", "JigsawScreen", "HelpScreen", "CreditScreen" }, s => Scenes.Make("MenuGroup/" + s));

		string m = "MenuGroup/MainScreen/";
		foreach (string part in new[] { "MainExit", "MainDocs", "MainMoreApps/Visual_Group/Visual/text", "MainGPGS", "MainShop", "MainGCLB", "MainTap/Visual_Group" })
			Scenes.Make(m + part);
		foreach (string part in new[] { "MainGC/Visual_Group/Visual", "MainHelp/Visual_Group/shadow", "MainCredits/Visual_Group/shadow", "MainMute/Visual_Group/shadow", "docs_bg_hor_group/bg", "docs_bg_vert_group/bg",
			"MainMute/Visual_Group/Visual/VisualOff", "MainMute/Visual_Group/Visual/VisualOn", "MainMute/Visual_Group/Visual/Options" })
			Scenes.Make(m + part, typeof(Renderer));
		MainScreen_Script main = menu.menuList[0].AddComponent<MainScreen_Script>();
		main.menuSelectScript_H = menu;
		main.cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		main.buttonTlist = new[] { Scenes.Make(m + "MainTap/TapButton").transform, Scenes.Make(m + "MainCredits/CreditsButton").transform, Scenes.Make(m + "MainMute/MuteButton").transform };

		foreach (string label in new[] { "MainMoreApps/Visual_Group/Visual/text", "MainRemoveAds/Visual_Group/Visual/text1", "MainRemoveAds/Visual_Group/Visual/text2", "MainRemoveAds/Visual_Group/Visual/text3" })
			Scenes.Make(m + label, typeof(UILabel));
		foreach (string help in new[] { "help_1", "help_2", "help_2MAC", "help_3", "help_4", "help_5", "help_6", "help_7", "help_8" })
			foreach (string text in help.StartsWith("help_2") ? new[] { "title", "text1", "text2", "text3", "text4", "text5" } : new[] { "title", "text" })
				Scenes.Make("MenuGroup/HelpScreen/Help_Group/" + help + "/text_group/" + text, typeof(UILabel));
		foreach (string label in new[] { "helpFG/text_group/title", "helpFG/text_group/text", "CollectAllText", "SolveText", "Busy_Group/text" })
			Scenes.Make("MenuGroup/JigsawScreen/" + label, typeof(UILabel));
		Scenes.Make("MenuGroup/JigsawScreen/CollectAllText/bg");
		string zones = "MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/";
		Scenes.Make(zones + "Zone1/Visual_Group/title", typeof(UILabel));
		Scenes.Make(zones + "MoreLevels/Visual_Group/Visual/text", typeof(UILabel));
		string[] locked = { "Zone2", "Zone3", "ZoneHard", "ZoneBedroom" };
		for (int i = 0; i < locked.Length; i++)
		{
			string zone = zones + locked[i] + "/Visual_Group/";
			Scenes.Make(zone + "title", typeof(UILabel));
			Scenes.Make(zone + "CollectEnoughStars/Preview" + (i + 2) + "/Visual_Group/Visual/text", typeof(UILabel));
			Scenes.Make(zone + "CollectEnoughStars/starsCollected", typeof(UILabel));
			if (i < 3)
				Scenes.Make(zone + "CollectEnoughStars/star");
		}
		Scenes.Make("MenuGroup/LevelSelectScreen/LevelSelectJigsaw/Visual_Group/Visual/text", typeof(UILabel));
		Scenes.Make("MenuGroup/CreditScreen/CreditText/Visual_Group/Visual/title1", typeof(UILabel));
		Scenes.Make("MenuGroup/CreditScreen/CreditText/Visual_Group/Visual/title2", typeof(UILabel));
		return menu;
	}

	static string[] MenuLines(string suffix)
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", suffix, "MenuStrings_" + suffix + ".txt")).Split('\n');
	}

	// A label's text, also on a screen that is switched off.
	static string Label(string path)
	{
		int slash = path.IndexOf('/');
		return GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).GetComponent<UILabel>().text;
	}

	static bool Tick(GameObject settings, string button)
	{
		return settings.transform.Find(button + "/Visual_Group/Tick").GetComponent<Renderer>().enabled;
	}

	static void Tap(GameObject popup, string button)
	{
		Scenes.Tap(popup.transform.Find(button + "/" + button + "Button").gameObject);
	}

	[Fact]
	public void FrenchChosenInTheFirstStartsPopupLabelsTheMenuAndIsTheNextStartsLanguage()
	{
		Scenes.NewInstall();
		Menu();
		Scenes.Frames(2);
		GameObject popup = GameObject.Find("LanguageSelect(Clone)");
		Assert.True(MenuSelect_Script.disableAllClicks);

		Tap(popup, "French");

		string[] french = MenuLines("FR");
		Assert.NotEqual(MenuLines("EN")[2], french[2]);
		Assert.Equal(language.French, GameControler_Script.currentLanugage);
		Assert.Equal(french[2], Label("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text"));
		Assert.Equal(french[42], Label("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title"));
		Assert.Equal(french[1], Label("LoadingScreen/text"));
		Assert.Null(GameObject.Find("MenuGroup/HelpScreen"));
		Assert.Null(GameObject.Find("LanguageSelect(Clone)"));
		Assert.False(MenuSelect_Script.disableAllClicks);

		Scenes.Restart();

		Assert.Equal(language.French, GameControler_Script.currentLanugage);
		Assert.Equal(french[1], Localization_Script.instance.menuStrings[1]);
	}

	[Fact]
	public void TheSettingsLanguageButtonsChoiceRelabelsTheSettingsAndTheMenu()
	{
		Scenes.NewInstall();
		// a later start, where the menu opens without the language popup
		Scenes.Restart();
		MenuSelect_Script menu = Menu();
		Scenes.Frames(1);
		// as the main screen's settings button opens it
		GameObject settings = (GameObject)UnityEngine.Object.Instantiate(menu.settingsScreen);
		Scenes.Frames(1);
		string[] german = MenuLines("DE");
		Assert.Equal(MenuLines("EN")[4], settings.transform.Find("Title").GetComponent<UILabel>().text);

		Tap(settings, "Language");
		Assert.True(SettingsScreen_Script.disableAllClicks);
		Scenes.Frames(1);
		Tap(GameObject.Find("LanguageSelect(Clone)"), "German");

		Assert.Equal(german[4], settings.transform.Find("Title").GetComponent<UILabel>().text);
		Assert.Equal(german[5], settings.transform.Find("Texts/MusicText").GetComponent<UILabel>().text);
		Assert.Equal("German", settings.transform.Find("Language/Visual_Group/icon").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(german[2], Label("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text"));
		Assert.False(SettingsScreen_Script.disableAllClicks);
		Assert.NotNull(GameObject.Find("SettingsScreen(Clone)"));
		Assert.Null(GameObject.Find("LanguageSelect(Clone)"));
	}

	[Fact]
	public void MusicAndSoundSwitchesAndQualityButtonsAreFollowedAndKeptForTheNextStart()
	{
		GameObject controller = Scenes.NewInstall();
		AudioSource[] music = controller.GetComponent<Music_Manager_Script>().musicList;
		AudioSource tapSound = controller.GetComponent<AudioSource>();
		Scenes.Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -20f);
		Scenes.Make("MenuGroup");
		// as the main screen's settings button opens it
		GameObject settings = (GameObject)UnityEngine.Object.Instantiate(SettingsPopup());
		Scenes.Frames(1);
		// the device's own quality is Good
		Assert.True(Tick(settings, "Music") && Tick(settings, "Sound") && Tick(settings, "QualityHigh"));

		Tap(settings, "Music");
		Scenes.Frames(1);
		Assert.False(GameControler_Script.musicEnabled || Tick(settings, "Music"));
		Assert.Equal(0f, music[0].volume + music[1].volume);

		Tap(settings, "Music");
		Scenes.Frames(1);
		Assert.True(GameControler_Script.musicEnabled && Tick(settings, "Music"));
		Assert.True(music[0].isPlaying);
		Assert.Equal(0.5f, music[0].volume);

		tapSound.Stop();
		Tap(settings, "Sound");
		Assert.True(tapSound.isPlaying);
		tapSound.Stop();
		Assert.False(GameControler_Script.soundEnabled || Tick(settings, "Sound"));

		string[] quality = { "QualityLow", "QualityMedium", "QualityHigh" };
		foreach (int q in new[] { 2, 1, 0 })
		{
			Tap(settings, quality[q]);
			Assert.Equal((int)Quality.Low + q, GameControler_Script.qualitySetting);
			Assert.True(Tick(settings, quality[q]));
			Assert.Single(Array.FindAll(quality, b => Tick(settings, b)));
		}
		Assert.False(tapSound.isPlaying);

		controller = Scenes.Restart();

		Assert.True(GameControler_Script.musicEnabled);
		Assert.False(GameControler_Script.soundEnabled);
		Assert.Equal((int)Quality.Low, GameControler_Script.qualitySetting);
		Assert.Equal(0.5f, controller.GetComponent<Music_Manager_Script>().musicList[0].volume);
		Sound_Manager_Script sounds = Scenes.Make("Sound_Manager", typeof(Sound_Manager_Script)).GetComponent<Sound_Manager_Script>();
		sounds.soundAudioSources = Array.ConvertAll(Enum.GetNames(typeof(soundsList)), name => Scenes.Make("Sound_Manager/" + name, typeof(AudioSource)).GetComponent<AudioSource>());
		// as Star_Script does when a star is collected
		sounds.PlaySound(soundsList.starCollection);
		Assert.False(sounds.soundAudioSources[(int)soundsList.starCollection].isPlaying);
	}
}
