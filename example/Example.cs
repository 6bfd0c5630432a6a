// The host's part: builds the two scenes that the library expects, as the Unity editor would, and runs them on the console.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

	public static void Main (string[] args) {
		Start (args);
		// ReadConsole must start before Run so that typed lines reach the frame loop; with
		// float.MaxValue the loop ends only when quit is typed or the input runs out.
		Engine.ReadConsole ();
		Engine.Run (float.MaxValue);
	}

	// Each argument Name=Value sets that public field, as the Inspector would.
	public static void Start (params string[] args) {
		// Scenes are indexed in this order: 0 builds the library and 1 the main scene. The lambda
		// carries args into scene 0.
		Engine.Start (() => BuildLibraryScene (args), BuildMainScene);
	}

	//Scene 0: the library object and its popup
	static void BuildLibraryScene (string[] args) {
		GameObject library = new GameObject ("PromotionManager");

		ConstantDataManager constants = library.AddComponent<ConstantDataManager> ();
		constants.AndroidMoreLink = "market://search?q=pub:Games+graphics+and+media";
		constants.AndroidRateLink = "market://details?id=com.ggm.example";
		constants.AndroidBannerID = "ca-app-pub-default/banner";
		constants.AndroidInterstitialID = "ca-app-pub-default/interstitial";
		constants.BundleIdentifier = "com.ggm.example";
		constants.Orientation = "L";
		constants.WebServiceURL = "http://127.0.0.1:5080/exec";
		constants.SpreadSheetID = "sample";
		constants.Password = "ggm-sheets";

		LibraryInitialization initialization = library.AddComponent<LibraryInitialization> ();
		initialization.NetworkCheckURL = "http://127.0.0.1:5080/";

		PromotionManager promotion = library.AddComponent<PromotionManager> ();
		// Giving library as parent keeps these children across scene loads whenever library is
		// kept, because IsKept follows the parent chain.
		promotion.ImageBGLandscape = new GameObject ("ImageBGLandscape", library).AddComponent<Image> ();
		promotion.ImageBGPortrait = new GameObject ("ImageBGPortrait", library).AddComponent<Image> ();
		promotion.BGTransperent = new GameObject ("BGTransperent", library);
		promotion.CloseButton = new GameObject ("CloseButton", library);

		// Only these five components take settings, and a name found on several of them sets each
		// one.
		object[] inspected = { constants, initialization, promotion, library.AddComponent<MailMarketingVer1> (), library.AddComponent<PhotonAdManager> () };
		foreach (string arg in args) {
			// The limit of 2 keeps any later '=' in the value, so Password=a=b gives the name
			// Password and the value a=b.
			string[] setting = arg.Split (new[] { '=' }, 2);
			foreach (object component in inspected) {
				FieldInfo field = component.GetType ().GetField (setting[0]);
				// Convert.ChangeType parses the text into the field's type. A name that no
				// component has is skipped.
				if (field != null)
					field.SetValue (component, Convert.ChangeType (setting[1], field.FieldType));
			}
		}
	}

	//Scene 1: the main scene
	static void BuildMainScene () {
		GameObject main = new GameObject ("Main");
		main.AddComponent<LibraryTesting> ();
		main.AddComponent<SceneChecking> ();
		main.AddComponent<ShowImagePopups> ();
	}
}
