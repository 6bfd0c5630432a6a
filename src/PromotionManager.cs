using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PromotionManager : MonoBehaviour {
	
	public Image ImageBGLandscape;
	public Image ImageBGPortrait;
	
	public static PromotionManager Instance;

	//0 - Activate status
	//1 - Game title
	//2 - Click URL
	//3 - iTunes URL
	//4 - Landscape image URL
	//5 - Portrait image URL
	public string[] FetchedGameData;

	public GameObject BGTransperent;
	public GameObject CloseButton;

	[HideInInspector]
	public string WebServiceResponse;

	public bool IsDataLoaded;

	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {

		DontDestroyOnLoad (gameObject);
		
		HideImagePopup();

		IsDataLoaded = false;

		Invoke ("LoadMainScene", 1.05f);
	}

	void LoadMainScene(){
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}

	void CheckCurrentGameID(){

		for (int Counter = 0; Counter < FetchedGameData.Length / 2; Counter++) {
		
			if (FetchedGameData[Counter].Contains(ConstantDataManager.Instance.BundleIdentifier)) { 
				for(int i=0 ; i< FetchedGameData.Length/2; i++)
				{
					FetchedGameData[i] = FetchedGameData[i + (FetchedGameData.Length / 2)];
				}
				return;
			}
		}
	}

	//Load Image Into Promotion Popup
	IEnumerator LoadTexture() {

		if (ConstantDataManager.Instance.Orientation == "L") {

			WWW www = new WWW (FetchedGameData [4]);
			yield return www;

			IsDataLoaded = true;
			ImageBGLandscape.sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f));
		
		} else {

			WWW www = new WWW (FetchedGameData [5]);
			yield return www;

			IsDataLoaded = true;
			ImageBGPortrait.sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0.5f, 0.5f));

		}
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp (KeyCode.A)) {
			ShowImagePopup ();
		
		
		}


		if (Input.GetKeyUp(KeyCode.S))
        {
	    }

	}

	//Promotion
	public void ShowImagePopup()
	{
		//If Image is Loaded and Activated by Server
		if (IsDataLoaded && FetchedGameData[0] == "Activated") { 

			if( ConstantDataManager.Instance.Orientation == "L")
				ImageBGLandscape.gameObject.SetActive(true);
			else
				ImageBGPortrait.gameObject.SetActive(true);

			BGTransperent.SetActive(true);
			CloseButton.SetActive(true); 
		}
		
	}
	
	public void OnClickImagePopup()
	{
#if UNITY_IOS
		Application.OpenURL(FetchedGameData[3]);
#else
		Application.OpenURL(FetchedGameData[2]);
#endif
		HideImagePopup();
	}
	
	public void HideImagePopup()
	{
		ImageBGLandscape.gameObject.SetActive(false);
		ImageBGPortrait.gameObject.SetActive(false);

		CloseButton.SetActive(false);
		BGTransperent.SetActive(false);
	}

	public void OnPromotionDataRecevied(LitJson.JsonData[] PromotionDataObject)
	{
		WebServiceResponse = string.Empty;
		
		for (int Counter = 0; Counter < PromotionDataObject.Length; Counter++) { 
		
			WebServiceResponse += PromotionDataObject[Counter]["Status"].ToString() + 
				PromotionDataObject[Counter]["GameName"].ToString() +
					PromotionDataObject[Counter]["GoogleLink"].ToString() +
					PromotionDataObject[Counter]["iTuneLink"].ToString() +
					PromotionDataObject[Counter]["LandscapeScreenshot"].ToString() +
					PromotionDataObject[Counter]["PortraitScreenshot"].ToString();
		}
		
		FetchedGameData = WebServiceResponse.Split(new char[]{'#'});

		CheckCurrentGameID ();
		StartCoroutine (LoadTexture ());
	}
		
	//Admob
	public void OnAllGamesDataRecevied(LitJson.JsonData[] AllGamesDataObjects)
	{		
		for (int Counter = 0; Counter < AllGamesDataObjects.Length; Counter++) { 
			{
				if(AllGamesDataObjects[Counter].Keys.Contains("Bundle_Identifier"))
				{
					if(ConstantDataManager.Instance.BundleIdentifier.Contains(AllGamesDataObjects[Counter]["Bundle_Identifier"].ToString()))
					{
						ConstantDataManager.Instance.AndroidBannerID        = AllGamesDataObjects[Counter]["Android_Banner"].ToString();
						ConstantDataManager.Instance.AndroidInterstitialID  = AllGamesDataObjects[Counter]["Android_Interstitials"].ToString();
						
						ConstantDataManager.Instance.iOSBannerID            = AllGamesDataObjects[Counter]["iOS_Banner"].ToString();
						ConstantDataManager.Instance.iOSInterstitialID      = AllGamesDataObjects[Counter]["iOS_Interstitial"].ToString();
					}
				}
			}
		}

		PhotonAdManager.Instance.InitPhotonAdmanager();
	}
	
	public void GoToMoreGames()
	{
#if UNITY_IOS
		Application.OpenURL (ConstantDataManager.Instance.iOSMoreLink);
#else
		Application.OpenURL (ConstantDataManager.Instance.AndroidMoreLink);
#endif
	}

	public void RateThisGame()
	{
#if UNITY_IOS
		Application.OpenURL (ConstantDataManager.Instance.iOSRateLink);
#else
		Application.OpenURL (ConstantDataManager.Instance.AndroidRateLink);
#endif
	}
	
}
