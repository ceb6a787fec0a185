/*
 * Checks how the game reads its online version page at start-up, served by Pages from a local
 * listener that WWW points at while the using block lasts. Each test serves pages, starts an
 * install through Scenes, then runs frames with Scenes.Wait until the request has been answered.
 * The page's settings land in static fields of the ad, pause and success scripts.
 */
using UnityEngine;
using Xunit;

public class OnlineTests
{
	const string VersionPage = "_GooglePlay.html";
	const string LanguagesPage = "_GooglePlay_Languages.html";
	const string StorePage = "http://store.test/details?id=game";

	[Fact]
	public void VersionPageSetsTheAdsAndANewerVersionsDialogOpensTheStorePage()
	{
		using (Pages pages = new Pages())
		{
			pages.Serve(VersionPage, Page("1.2.0", "A"));
			// The dialog checked below shows "Faster levels\nNew room", so the ## in this page
			// becomes a line break.
			pages.Serve(LanguagesPage, "\n\n\n\n\nFaster levels##New room\nNiveaux plus rapides\n");
			Scenes.NewInstall();
			AndroidDialogAndToastBinding dialog = AndroidDialogAndToastBinding.instance;

			Assert.True(Scenes.Wait(() => GameControler_Script.onlineFileRead));
			Assert.Equal("A", GameControler_Script.categoryNumber);
			// Per the layout in Page, category A takes the second retry count, 6, and not the 4
			// before it.
			Assert.Equal(6, PauseMenu_Script.maxNumRetriesBeforeDisplayingAd);
			Assert.Equal(7, SuccessMenu_Script.adWaitTime);
			Assert.Equal(1, Ads_Script.levelsAdsPref);
			Assert.Equal(2, Ads_Script.removeAdsPref);
			Assert.Equal(3, Ads_Script.videoAdsPref);

			// The prompt waits for the menu.
			Assert.False(Scenes.Wait(() => dialog.dialogShown, 200));
			// The dialog shows up only once an object named insideMenu exists; the 200 ms of
			// frames before this showed none.
			Scenes.Make("insideMenu");
			Assert.True(Scenes.Wait(() => dialog.dialogShown));
			Assert.Equal("Faster levels\nNew room", dialog.message);
			// The third dialog string is the button that opens the store URL read from the version
			// page.
			dialog.Press(Localization_Script.instance.dialogBoxStrings[2]);

			Assert.Equal(new[] { StorePage }, Application.openedURLs);
		}
	}

	[Fact]
	public void CategoryIsTakenFromTheFirstPageOnlyAndTheSameVersionPromptsNothing()
	{
		using (Pages pages = new Pages())
		{
			pages.Serve(VersionPage, Page("1.1.4", "A"));
			Scenes.NewInstall();
			Assert.True(Scenes.Wait(() => GameControler_Script.onlineFileRead));

			pages.Serve(VersionPage, Page("1.1.4", "B"));
			Scenes.Restart();
			Scenes.Make("insideMenu");
			Assert.True(Scenes.Wait(() => GameControler_Script.onlineFileRead));
			// Runs 100 ms of frames so that a late dialog or settings change has time to appear
			// before the checks.
			Scenes.Wait(() => false, 100);

			Assert.Equal("A", GameControler_Script.categoryNumber);
			Assert.Equal(6, PauseMenu_Script.maxNumRetriesBeforeDisplayingAd);
			Assert.False(AndroidDialogAndToastBinding.instance.dialogShown);
			Assert.Equal(2, pages.requests);
		}
	}

	[Fact]
	public void AMissingOrUnmarkedVersionPageLeavesTheGameAsItWas()
	{
		using (Pages pages = new Pages())
		{
			Scenes.NewInstall();
			Scenes.Make("insideMenu");
			Assert.True(Scenes.Wait(() => pages.requests == 1));
			Scenes.Wait(() => false, 100);
			AssertUnchanged();

			// With the marker line gone, the page is served but ignored as a whole.
			pages.Serve(VersionPage, Page("1.2.0", "A").Replace("robin_the_greatest_ever", "<html>"));
			Scenes.Restart();
			Scenes.Make("insideMenu");
			Assert.True(Scenes.Wait(() => pages.served == 1));
			Scenes.Wait(() => false, 100);
			AssertUnchanged();
		}
	}

	/// <summary>
	/// What a new install holds when no version page was accepted: category B, 3 retries and levels
	/// ads setting 0.
	/// </summary>
	static void AssertUnchanged()
	{
		Assert.False(GameControler_Script.onlineFileRead);
		Assert.Equal("B", GameControler_Script.categoryNumber);
		Assert.Equal(3, PauseMenu_Script.maxNumRetriesBeforeDisplayingAd);
		Assert.Equal(0, Ads_Script.levelsAdsPref);
		Assert.False(AndroidDialogAndToastBinding.instance.dialogShown);
	}

	// The version page: the version at htmlPading, then the store page, the category, the marker,
	// the retries before an ad (category B, then A), the wait between ads, and the three ad settings.
	static string Page(string version, string category)
	{
		return "<html>\n<body>\n\n\n\n" + version + "\n\n" + StorePage + "\n" + category + "\nrobin_the_greatest_ever\n4\n6\n7\n1\n2\n3\n</body>";
	}
}
