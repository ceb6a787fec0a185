using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	const string VersionPage = "/LT_Data/LT_Version_Android_GooglePlay.html";
	const string LanguagesPage = "/LT_Data/LT_Version_Android_GooglePlay_Languages.html";
	const string StorePage = "http://store.test/details?id=game";

	[Fact]
	public void VersionPageSetsTheAdsAndANewerVersionsDialogOpensTheStorePage()
	{
		using (Pages pages = new Pages())
		{
			pages.Serve(VersionPage, Page("1.2.0", "A"));
			pages.Serve(LanguagesPage, "\n\n\n\n\nFaster levels##New room\nNiveaux plus rapides\n");
			Scenes.NewInstall();
			AndroidDialogAndToastBinding dialog = AndroidDialogAndToastBinding.instance;

			Assert.True(Wait(() => GameControler_Script.onlineFileRead));
			Assert.Equal("A", GameControler_Script.categoryNumber);
			Assert.Equal(6, PauseMenu_Script.maxNumRetriesBeforeDisplayingAd);
			Assert.Equal(7, SuccessMenu_Script.adWaitTime);
			Assert.Equal(1, Ads_Script.levelsAdsPref);
			Assert.Equal(2, Ads_Script.removeAdsPref);
			Assert.Equal(3, Ads_Script.videoAdsPref);

			// The prompt waits for the menu.
			Assert.False(Wait(() => dialog.dialogShown, 200));
			Scenes.Make("insideMenu");
			Assert.True(Wait(() => dialog.dialogShown));
			Assert.Equal("Faster levels\nNew room", dialog.message);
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
			Assert.True(Wait(() => GameControler_Script.onlineFileRead));

			pages.Serve(VersionPage, Page("1.1.4", "B"));
			Scenes.Restart();
			Scenes.Make("insideMenu");
			Assert.True(Wait(() => GameControler_Script.onlineFileRead));
			Wait(() => false, 100);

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
			Assert.True(Wait(() => pages.requests == 1));
			Wait(() => false, 100);
			AssertUnchanged();

			pages.Serve(VersionPage, Page("1.2.0", "A").Replace("robin_the_greatest_ever", "<html>"));
			Scenes.Restart();
			Scenes.Make("insideMenu");
			Assert.True(Wait(() => pages.served == 1));
			Wait(() => false, 100);
			AssertUnchanged();
		}
	}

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

	// Runs frames until the condition holds or the time is up, giving the page's answer time to come.
	static bool Wait(Func<bool> condition, int milliseconds = 5000)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition() && clock.ElapsedMilliseconds < milliseconds)
		{
			Thread.Sleep(2);
			Host.Frame();
		}
		return condition();
	}

	// Pages served on this machine at a free port, where WWW goes while it lives.
	sealed class Pages : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, string> pages = new Dictionary<string, string>();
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

		public void Serve(string path, string text)
		{
			lock (pages)
				pages[path] = text;
		}

		void Answer()
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext context = listener.GetContext();
					string text;
					lock (pages)
						pages.TryGetValue(context.Request.Url.AbsolutePath, out text);
					byte[] body = Encoding.UTF8.GetBytes(text ?? string.Empty);
					context.Response.StatusCode = text != null ? 200 : 404;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
					if (text != null)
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
}
