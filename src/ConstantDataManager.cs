/*
 * Holds configuration set in the inspector: store links, ad unit IDs, player settings, splash
 * screen objects and the spreadsheet web service. It exposes the instance that awoke last through
 * a static field. LibraryInitialization builds its request URLs from the server fields.
 * PromotionManager overwrites the four ad IDs at runtime when a row's bundle identifier matches.
 * Instance is only set in Awake, so readers must use it from Start or later.
 */
using UnityEngine;
using LitJson;

public class ConstantDataManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; if several instances exist, the one that awakes last is the one everyone
	/// reads.
	/// </summary>
	public static ConstantDataManager Instance;

	public bool IsOffice;

	[Space(5)]
	[Header("********** Android More and Rate Links **************")]
	public string AndroidMoreLink;
	public string AndroidRateLink;
	
	[Space(5)]
	[Header("********** iOS More and Rate Links **************")]
	public string iOSMoreLink;
	public string iOSRateLink;

	[Header("*****************************************************************************************************************")]	
	//---------------------------Ads-------------------------------------
	[Header("********** Android Admob IDs **************")]
	public string AndroidBannerID;
	public string AndroidInterstitialID;

	[Space(5)]
	[Header("********** iOS Admob IDs ********************")]
	public string iOSBannerID;
	public string iOSInterstitialID;
	
	[Header("*****************************************************************************************************************")]	
	//---------------------------Building-------------------------------------
	//********For PlayerSettings***********
	[Header("********** Player Setting ********************")]
	public string GameName;
	public string CompanyName;
	public string BundleIdentifier;
	public string BundleVersion;
	public string VersionCode;
	/// <summary>
	/// Compared against "L": that value selects the landscape promotion image, and any other value
	/// selects the portrait image.
	/// </summary>
	public string Orientation;
	
	//***************************Splashscreen*******************
	[Header("******************* Splash Screens *************************")]
	[Header("*****************************************************************************************************************")]	
	public GameObject SplashScreenLandscape;
	public GameObject SplashScreenPortrait;
	
	[Header("*****************************************************************************************************************")]	
	//---------------------************ Server Credentials ********************-------------------------
	[Header("********** Server Setting ********************")]
	public string WebServiceURL;
	/// <summary>
	/// Sent as the ssid query parameter; these server values are concatenated into the URL without
	/// escaping.
	/// </summary>
	public string SpreadSheetID;
	/// <summary>
	/// Each worksheet name is sent as the sheet parameter by its matching fetch coroutine in
	/// LibraryInitialization.
	/// </summary>
	public string PromotionWorkSheetName = "GameData";
	public string MailWorkSheetName = "MailData";
	public string AllGameWorkSheetName = "AllGamesDetail";
	/// <summary>
	/// Sent as the pass parameter. If the service replies with exactly the quoted text "Incorrect
	/// Password.", the fetch stops.
	/// </summary>
	public string Password = "passcodehere";
	
	public int CurrentGameIndex;//Set the Index of Current Game here

	public int TotalNumberOfGames;
	
	JsonData[] ssObjects;

	[HideInInspector]
	public float maxWaitTime = 10.0f;

	void Awake(){

		// Set in Awake rather than Start so the static reference exists before other components'
		// Start methods read it.
		Instance = this;
	}

	// Use this for initialization
	void Start () {

	}
	
}
