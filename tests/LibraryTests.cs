/*
 * Runs the example end to end against the loopback sheet service, which the static constructor
 * starts once, and checks the printed log and the library's static instances. Each test sends
 * Console output to its own writer, starts both scenes with field settings and runs frames for a
 * set time; Type then feeds one line and returns only the output it caused. Tests run one at a
 * time because Engine, Console.Out and the Instance fields are shared statics.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the example's scenes on the sample data, served by the web service replacement run in this process.
public class LibraryTests {

	static LibraryTests () {
		string folder = AppContext.BaseDirectory;
		// Walks up from the test binaries until it reaches a folder that holds stubs, wherever the
		// build output sits.
		while (!Directory.Exists (Path.Combine (folder, "stubs")))
			folder = Path.GetDirectoryName (folder);
		string[] args = { "--contentRoot", Path.Combine (folder, "stubs", "SheetService") };
		// Runs the service's top-level program on a background thread, since app.Run blocks;
		// --contentRoot points it at its data and wwwroot folders.
		new Thread (() => Assembly.Load ("SheetService").EntryPoint.Invoke (null, new object[] { args })) { IsBackground = true }.Start ();
		using HttpClient client = new HttpClient ();
		// Polls up to 100 times, 100 ms apart; ContinueWith turns a refused connection into false
		// instead of an exception.
		for (int tries = 0; tries < 100 && !client.GetAsync ("http://127.0.0.1:5080/").ContinueWith (t => t.IsCompletedSuccessfully).Result; tries++)
			Thread.Sleep (100);
	}

	readonly StringWriter output = new StringWriter ();

	string Start (float seconds, params string[] args) {
		Console.SetOut (output);
		Example.Start (args);
		Engine.Run (seconds);
		return output.ToString ();
	}

	// What the typed line led to.
	string Type (string line) {
		// Taking the length first lets Substring return only what this line caused.
		int from = output.GetStringBuilder ().Length;
		Engine.Type (line);
		Engine.Run (0.1f);
		return output.ToString ().Substring (from);
	}

	static int Count (string text, string part) {
		return text.Split (part).Length - 1;
	}

	[Fact]
	public void StartUpHidesThePopupKeepsTheLibraryAndLoadsTheMainScene () {
		// Scene 1 must not have loaded within the first 0.9 s, and typing A must show nothing
		// then, but a further 0.3 s must load it.
		Assert.DoesNotContain ("Loaded scene 1", Start (0.9f));
		Assert.DoesNotContain ("Shown", Type ("A"));
		Engine.Run (0.3f);

		Assert.Contains ("Loaded scene 1", output.ToString ());
		foreach (string name in new[] { "PromotionManager", "ImageBGLandscape", "ImageBGPortrait", "BGTransperent", "CloseButton", "Main" })
			Assert.Contains (Engine.objects, o => o.name == name);
		Assert.Equal (4, Count (output.ToString (), "Hidden "));
	}

	[Theory]
	[InlineData ("http://127.0.0.1:5080/", true)]
	[InlineData ("http://127.0.0.1:9/", false)]
	public void NetworkCheckReadsTheSheetsOnlyWhenItsPageAnswers (string address, bool connected) {
		// The flag is static and outlives earlier tests, so it is reset here. The second case
		// points the check at a port the service does not listen on.
		LibraryInitialization.IsNetworkConnected = false;
		string log = Start (3f, "NetworkCheckURL=" + address);

		Assert.Equal (connected, LibraryInitialization.IsNetworkConnected);
		Assert.Equal (connected ? 3 : 0, Count (log, "######### Connecting"));
	}

	[Theory]
	[InlineData ("http://127.0.0.1:5080/exec", "ca-app-pub-example/banner", "ca-app-pub-example/ios-interstitial")]
	[InlineData ("http://127.0.0.1:5080/", "ca-app-pub-default/banner", null)]
	[InlineData ("http://127.0.0.1:9/exec", "ca-app-pub-default/banner", null)]
	public void AdsStartWithThisGamesIDsOrTheDefaultOnes (string webService, string banner, string iOSInterstitial) {
		string log = Start (0.9f, "WebServiceURL=" + webService);

		Assert.Contains ("Banner loaded " + banner, log);
		// The interstitial ID is expected to follow the banner's by text, so
		// ca-app-pub-default/banner gives ca-app-pub-default/interstitial.
		Assert.Contains ("Interstitial loaded " + banner.Replace ("banner", "interstitial"), log);
		Assert.Equal (iOSInterstitial, ConstantDataManager.Instance.iOSInterstitialID);
	}

	[Fact]
	public void BannerHidesAndShowsAndAnInterstitialShowsOncePerLoad () {
		Start (1.3f);

		Assert.Contains ("Banner hidden ca-app-pub-example/banner", Type ("LibraryTesting.Hidebanner"));
		Assert.Contains ("Banner shown ca-app-pub-example/banner", Type ("LibraryTesting.Showbanner"));
		Type ("LibraryTesting.LoadInter");
		Assert.Contains ("Interstitial shown ca-app-pub-example/interstitial", Type ("D"));
		// Expected to show nothing, because showing uses up the loaded interstitial until
		// LoadInter loads another.
		Assert.DoesNotContain ("Interstitial shown", Type ("LibraryTesting.ShowIntere"));
		Type ("LibraryTesting.LoadInter");
		Assert.Contains ("Interstitial shown ca-app-pub-example/interstitial", Type ("LibraryTesting.ShowIntere"));
	}

	[Theory]
	[InlineData ("L", "ImageBGLandscape 64x32")]
	[InlineData ("P", "ImageBGPortrait 32x64")]
	public void PopupShowsTheOtherGamesScreenshotAndItsClickOpensThatGame (string orientation, string image) {
		Start (3f, "Orientation=" + orientation);

		Assert.Contains ("Shown " + image + "\nShown BGTransperent\nShown CloseButton\n", Type ("A"));
		string click = Type ("PromotionManager.OnClickImagePopup");
		Assert.Contains ("Opening market://details?id=com.ggm.racing\n", click);
		Assert.Contains ("Hidden " + image, click);

		PromotionManager.Instance.FetchedGameData[0] = "Deactivated";
		Assert.DoesNotContain ("Shown", Type ("ShowImagePopups.ShowImagePopup"));
	}

	[Fact]
	public void MailDataKeepsTheReplyAndItsRows () {
		Start (3f);

		Assert.StartsWith ("[", MailMarketingVer1.Instance.CloudResponce);
		Assert.Equal (2, MailMarketingVer1.Instance.MailDataObjects.Length);
	}

	[Fact]
	public void WrongPasswordIsLoggedAndNoDataIsTaken () {
		string log = Start (3f, "Password=wrong");

		Assert.Equal (3, Count (log, "Incorrect Password."));
		// The service answers a wrong password with a JSON string, which is kept raw with its
		// quotes, and the ads fall back to the defaults.
		Assert.Equal ("\"Incorrect Password.\"", MailMarketingVer1.Instance.CloudResponce);
		Assert.Null (MailMarketingVer1.Instance.MailDataObjects);
		Assert.False (PromotionManager.Instance.IsDataLoaded);
		Assert.Contains ("Banner loaded ca-app-pub-default/banner", log);
	}

	[Fact]
	public void MoreGamesAndRateOpenTheirLinks () {
		Start (0.1f);

		Assert.Equal ("Opening " + ConstantDataManager.Instance.AndroidMoreLink + "\n", Type ("PromotionManager.GoToMoreGames"));
		Assert.Equal ("Opening " + ConstantDataManager.Instance.AndroidRateLink + "\n", Type ("PromotionManager.RateThisGame"));
	}
}
