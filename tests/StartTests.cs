/*
 * Tests that boot a new install and check what the boot step leaves behind: the loaded level, the
 * managers that remain, the saved prefs file and the first-launch flag and event. A second test
 * saves each language in turn and relaunches, then compares the table sizes and the start label
 * against that language's loading entry.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootSceneRequestsTheMenuAfterItsWaitAndKeepsTheManagers()
	{
		GameObject controller = Scenes.NewInstall();

		// After boot, level 1 is loaded and at least half a second of game time has passed.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Time.time >= 0.5f);
		Assert.True(GameControler_Script.firsttimeGameOpened);
		Assert.True(File.Exists(PlayerPrefs.path));
		Assert.Equal("Loading...", Localization_Script.instance.menuStrings[(int)menuKeys.Loading] + "...");
		Assert.NotNull(controller);
		Assert.NotNull(GameObject.Find("AndroidManager"));
		Assert.Null(GameObject.Find("MenuGroup"));
		Assert.Null(GameObject.Find("LoadingScreen"));
		Assert.Contains("First Time Game Opened", AndroidDevice.instance.events);

		Scenes.Restart();

		// The first-launch flag is cleared by the next launch.
		Assert.False(GameControler_Script.firsttimeGameOpened);
	}

	[Fact]
	public void StartScreenLabelReadsEachLanguagesLoadingEntry()
	{
		Scenes.NewInstall();
		foreach (language lang in System.Enum.GetValues(typeof(language)))
		{
			GameControler_Script.currentLanugage = lang;
			GameControler_Script.instance.SaveLanguage();
			Scenes.Restart(1);

			Localization_Script localization = Localization_Script.instance;
			// Every language must give tables of the same sizes: 90 menu, 25 tutorial and 14
			// dialog entries.
			Assert.Equal(90, localization.menuStrings.Length);
			Assert.Equal(25, localization.tutStrings.Length);
			Assert.Equal(14, localization.dialogBoxStrings.Length);
			Assert.Equal(localization.menuStrings[(int)menuKeys.Loading] + "...", GameObject.Find("MenuGroup/MainScreen/Loading").GetComponent<UILabel>().text);
			Assert.Equal(lang, GameControler_Script.currentLanugage);
		}
	}
}
