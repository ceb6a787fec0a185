/*
 * These tests cover choosing a language, in the first start's popup and from the settings popup,
 * and the settings' music, sound and quality switches. Expected texts are read from
 * Resources/<code>/MenuStrings_<code>.txt, one line per menuKeys value. Labels are reached by
 * path, Tick reads whether a button's tick renders, and Tap presses a popup's named button. After
 * Scenes.Restart the tests check that the choices were kept.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LanguageSettingsTests
{
	static string[] MenuLines(string suffix)
	{
		// The file is split on '\n', so line i holds the text for the menuKeys value i.
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", suffix, "MenuStrings_" + suffix + ".txt")).Split('\n');
	}

	// A label, also on a screen that is switched off.
	static UILabel At(string path)
	{
		int slash = path.IndexOf('/');
		// Only the root object is looked up with GameObject.Find. Transform.Find then reaches
		// children whether or not they are active.
		return GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).GetComponent<UILabel>();
	}

	static string Label(string path)
	{
		return At(path).text;
	}

	/// <summary>
	/// This path ends in a slash, so child names are appended directly.
	/// </summary>
	const string Bedroom = "MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/ZoneBedroom/Visual_Group/CollectEnoughStars/";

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
		Scenes.Menu();
		// Two frames let the first start's language popup appear.
		Scenes.Frames(2);
		GameObject popup = GameObject.Find("LanguageSelect(Clone)");
		Assert.True(MenuSelect_Script.disableAllClicks);

		Tap(popup, "French");

		string[] french = MenuLines("FR");
		// French and English must differ here, or the label checks below would also pass if the
		// menu stayed in English.
		Assert.NotEqual(MenuLines("EN")[(int)menuKeys.MoreGames], french[(int)menuKeys.MoreGames]);
		Assert.Equal(language.French, GameControler_Script.currentLanugage);
		Assert.Equal(french[(int)menuKeys.MoreGames], Label("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text"));
		Assert.Equal(french[(int)menuKeys.Room1], Label("MenuGroup/ZoneSelectScreen/ZoneSelectZonesGroup/Visual_Group/Zone1/Visual_Group/title"));
		Assert.Equal(french[(int)menuKeys.Loading], Label("LoadingScreen/text"));
		// French text on the bedroom preview uses the roman font.
		Assert.Same(Localization_Script.instance.romanFont, At(Bedroom + "Preview5/Visual_Group/Visual/text").font);
		Assert.Null(GameObject.Find("MenuGroup/HelpScreen"));
		Assert.Null(GameObject.Find("LanguageSelect(Clone)"));
		// Choosing a language closes the popup and re-enables clicks.
		Assert.False(MenuSelect_Script.disableAllClicks);

		Scenes.Restart();

		Assert.Equal(language.French, GameControler_Script.currentLanugage);
		// After the restart, the menu strings themselves are loaded in French.
		Assert.Equal(french[(int)menuKeys.Loading], Localization_Script.instance.menuStrings[(int)menuKeys.Loading]);
	}

	[Fact]
	public void ChineseGivesTheBedroomCardsPreviewAndStarCountTheCjkFont()
	{
		Scenes.NewInstall();
		Scenes.Menu();
		Scenes.Frames(2);

		Tap(GameObject.Find("LanguageSelect(Clone)"), "Chinese");

		Assert.Equal(language.Chinese, GameControler_Script.currentLanugage);
		Assert.Same(Localization_Script.instance.cjkFont, At(Bedroom + "Preview5/Visual_Group/Visual/text").font);
		Assert.Same(Localization_Script.instance.cjkFont, At(Bedroom + "starsCollected").font);
	}

	[Fact]
	public void TheSettingsLanguageButtonsChoiceRelabelsTheSettingsAndTheMenu()
	{
		Scenes.NewInstall();
		// a later start, where the menu opens without the language popup
		Scenes.Restart();
		MenuSelect_Script menu = Scenes.Menu();
		Scenes.Frames(1);
		// as the main screen's settings button opens it
		GameObject settings = (GameObject)UnityEngine.Object.Instantiate(menu.settingsScreen);
		Scenes.Frames(1);
		string[] german = MenuLines("DE");
		// The settings title still reads in English before the language change.
		Assert.Equal(MenuLines("EN")[(int)menuKeys.Settings], settings.transform.Find("Title").GetComponent<UILabel>().text);

		Tap(settings, "Language");
		Assert.True(SettingsScreen_Script.disableAllClicks);
		// One frame lets the language popup opened by the settings appear before it is tapped.
		Scenes.Frames(1);
		Tap(GameObject.Find("LanguageSelect(Clone)"), "German");

		Assert.Equal(german[(int)menuKeys.Settings], settings.transform.Find("Title").GetComponent<UILabel>().text);
		Assert.Equal(german[(int)menuKeys.Music], settings.transform.Find("Texts/MusicText").GetComponent<UILabel>().text);
		// The language button's icon switches to the texture named German.
		Assert.Equal("German", settings.transform.Find("Language/Visual_Group/icon").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(german[(int)menuKeys.MoreGames], Label("MenuGroup/MainScreen/MainMoreApps/Visual_Group/Visual/text"));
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
		GameObject settings = (GameObject)UnityEngine.Object.Instantiate(Scenes.SettingsPopup());
		Scenes.Frames(1);
		// the device's own quality is Good
		Assert.True(Tick(settings, "Music") && Tick(settings, "Sound") && Tick(settings, "QualityHigh"));

		Tap(settings, "Music");
		Scenes.Frames(1);
		Assert.False(GameControler_Script.musicEnabled || Tick(settings, "Music"));
		// With music off, both music sources are silenced.
		Assert.Equal(0f, music[0].volume + music[1].volume);

		Tap(settings, "Music");
		Scenes.Frames(1);
		Assert.True(GameControler_Script.musicEnabled && Tick(settings, "Music"));
		Assert.True(music[0].isPlaying);
		Assert.Equal(0.5f, music[0].volume);

		// The tap sound is stopped first, so isPlaying shows afterwards that the Sound tap itself
		// played it while sound was still on.
		tapSound.Stop();
		Tap(settings, "Sound");
		Assert.True(tapSound.isPlaying);
		tapSound.Stop();
		Assert.False(GameControler_Script.soundEnabled || Tick(settings, "Sound"));

		string[] quality = { "QualityLow", "QualityMedium", "QualityHigh" };
		// This taps High, then Medium, then Low. qualitySetting is Quality.Low + q, so q=0 means
		// Low.
		foreach (int q in new[] { 2, 1, 0 })
		{
			Tap(settings, quality[q]);
			Assert.Equal((int)Quality.Low + q, GameControler_Script.qualitySetting);
			Assert.True(Tick(settings, quality[q]));
			// Exactly one quality tick shows after each tap.
			Assert.Single(Array.FindAll(quality, b => Tick(settings, b)));
		}
		// With sound off, the quality taps play no tap sound.
		Assert.False(tapSound.isPlaying);

		controller = Scenes.Restart();

		Assert.True(GameControler_Script.musicEnabled);
		Assert.False(GameControler_Script.soundEnabled);
		Assert.Equal((int)Quality.Low, GameControler_Script.qualitySetting);
		Assert.Equal(0.5f, controller.GetComponent<Music_Manager_Script>().musicList[0].volume);
		Scenes.Level();
		Host.Frame();
		// as Star_Script does when a star is collected
		Sound_Manager_Script.instance.PlaySound(soundsList.starCollection);
		// With sound kept off, a star collection plays nothing in the next level.
		Assert.False(Sound_Manager_Script.instance.soundAudioSources[(int)soundsList.starCollection].isPlaying);
	}
}
