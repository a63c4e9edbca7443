using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartupTests
{
	const string Package = "com.example.program.android";

	[Fact]
	public void ExchangedAppShowsBlockBanner()
	{
		App.Install();
		// The exchange file names the other package, which the Download button then opens in the
		// market.
		App.Serve("glocker/exchange/" + Package, Encoding.UTF8.GetBytes("com.example.other\n"));
		Scene.Build();
		RectTransform banner = App.Find<RectTransform>("BlockBanner");
		Assert.True(App.Until(() => banner.offsetMin.Equals(Vector2.zero) && banner.offsetMax.Equals(Vector2.zero)));
		Assert.Equal("Our lessons have moved to a new app", App.Find<Text>("Message").text);
		Assert.Equal("Download", App.Find<Text>("ButtonText").text);
		Assert.Equal("Free\ndrawing\nlessons", App.Find<Text>("Folder").text);
		Example.Command("click DownloadButton");
		Assert.Equal("market://details?id=com.example.other", Application.lastOpenedURL);
	}

	[Fact]
	public void LockTurnsBlackModeOnForGood()
	{
		App.Install();
		// An empty lock file already turns black mode on.
		App.Serve("glocker/lock/" + Package, new byte[0]);
		Scene.Build();
		Assert.True(App.Until(() => Globals.CurrentStage == Globals.SCREEN_STAGE_list));
		Assert.True(Globals.IsAppBlackMode);
		Assert.Equal(1, PlayerPrefs.GetInt("BLACKMODE"));
		// Clearing only the in-memory flag shows that the next start reads it back from the saved
		// BLACKMODE pref.
		Globals.IsAppBlackMode = false;
		PlayerPrefs.SetInt("OPENCATEGORIES", 1);
		Scene.Build();
		PlayerLoop.Frame(0.02f);
		Assert.True(Globals.IsAppBlackMode);
		Assert.True(App.Find<Form>("frmCategory").open);
		Assert.False(App.Find<gProgress>("Progress").isOn);
	}

	[Fact]
	public void SilentServerKeepsWaitBoxFor8Seconds()
	{
		App.Install();
		Scene.Build();
		App.Signal("STOP");
		try {
			// With the server stopped, 16 frames of 0.5 s make 8 s with the wait box still up; the
			// next frame, at 8.5 s, moves to the list stage. CONT in finally keeps the server
			// running for later tests.
			for (int i = 0; i < 16; i++)
				PlayerLoop.Frame(0.5f);
			Assert.True(App.Find<gProgress>("Progress").isOn);
			Assert.Equal("Loading", App.Find<Text>("BarText").text);
			Assert.False(App.Find<Form>("frmCategory").open || App.Find<Form>("frmMain").open);
			PlayerLoop.Frame(0.5f);
			Assert.Equal(Globals.SCREEN_STAGE_list, Globals.CurrentStage);
		} finally {
			App.Signal("CONT");
		}
	}

	[Fact]
	public void VisibleIconsLoadThenComeFromCache()
	{
		App.Install();
		// cat_04 gets bytes that are no image and cat_05 is removed, so both end as noinet once
		// scrolled into view, while cat_06 loads.
		App.Serve("draw/category/H10D/cat_04.png", Encoding.UTF8.GetBytes("no image"));
		File.Delete(Path.Combine(App.Data, "draw/category/H10D/cat_05.png"));
		PlayerPrefs.SetInt("OPENCATEGORIES", 1);
		Scene.Build();
		Assert.True(App.Until(() => App.Icons("frmCategory") == "cat_01.png cat_02.png cat_03.png loading loading loading"));
		Assert.True(File.Exists(Application.temporaryCachePath + "/category/H10D/cat_01.png"));
		Example.Command("drag CategoryScroll 0 300");
		Assert.True(App.Until(() => App.Icons("frmCategory") == "cat_01.png cat_02.png cat_03.png noinet noinet cat_06.png"));
		// With the server's icons gone, the first three still come from the cache written earlier.
		Directory.Delete(Path.Combine(App.Data, "draw"), true);
		Scene.Build();
		Assert.True(App.Until(() => App.Icons("frmCategory") == "cat_01.png cat_02.png cat_03.png loading loading loading"));
	}

	[Fact]
	public void ParamsPreferAndroidAndContentPrefersCache()
	{
		App.Install();
		mTools.Init();
		Assert.Equal(Package, mTools.getParamsXMLValueProxy("package"));
		Assert.Equal("ca-app-pub-0000000000000000/2000000000", mTools.getParamsXMLValueProxy("key_admob2"));
		// A key that is not in the params gives an empty string.
		Assert.Equal("", mTools.getParamsXMLValueProxy("missing"));
		Assert.Contains("Animals", mTools.GetXML("storage"));
		File.WriteAllText(Application.temporaryCachePath + "/storage.xml", "<storage />");
		Assert.Equal("<storage />", mTools.GetXML("storage"));
		Directory.CreateDirectory(AppContext.BaseDirectory + "Resources/Content/app3");
		File.WriteAllText(AppContext.BaseDirectory + "Resources/Content/app3/lessons.xml", "<lessons />");
		Assert.Equal("<lessons />", mTools.GetXML("lessons", 3));
		Assert.True(File.Exists(Application.temporaryCachePath + "/app3/lessons.xml"));
		// Lesson and step are written with two digits; -1 for both gives a wildcard over the app's
		// steps.
		Assert.Equal("/app3/lesson02/step_05.png", mTools.GetContentPath(3, 2, 5));
		Assert.Equal("/app3/step_*.png", mTools.GetContentPath(3, -1, -1));
		Assert.Equal("/category/H10D/cat_07.png", mTools.GetIconCategoryPath(7));
	}

	[Fact]
	public void RateLinkOpensMarket()
	{
		App.Install();
		mTools.Init();
		mTools.RateApp();
		Assert.Equal("market://details?id=" + Package, Application.lastOpenedURL);
		Assert.True(Globals.IsAppRated);
	}

	[Fact]
	public void BannerLeavesRoomAndInterstitialUsesSecondKey()
	{
		App.Install();
		Scene.Build();
		mTools.ADS_HideBanner();
		RectTransform form = App.Find<RectTransform>("frmCategory");
		// The first call makes the form leave 100 units at the bottom; the second sets it back to
		// 0.
		Assert.True(App.Until(() => form.offsetMin.y == 100));
		mTools.ADS_HideBanner();
		Assert.Equal(0, form.offsetMin.y);
		// Console output is captured around the interstitial request and restored before the
		// assert, which expects the key_admob2 value.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		mTools.ADS_RequestInterstitial();
		Console.SetOut(console);
		Assert.Contains("Interstitial ca-app-pub-0000000000000000/2000000000", output.ToString());
	}
}
