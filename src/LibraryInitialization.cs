/*
 * On start, requests a probe URL and continues only if the page contains a marker text. When it
 * does, it marks the network as connected and schedules three spreadsheet fetches one second
 * apart: all-games data, then promotion data, then mail data. Each fetch builds a query from
 * ConstantDataManager's server fields, polls until the request finishes, and parses the body as a
 * LitJson array. Results go to PromotionManager or MailMarketingVer1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LibraryInitialization : MonoBehaviour
{
	
	/// <summary>
	/// Static so other scripts can read it. It stays false when the probe lacks the marker, and no
	/// retry is made.
	/// </summary>
	public static bool IsNetworkConnected = false;
	
	public string NetworkCheckURL = "https://www.google.com";
	
	JsonData[] PromotionDataObjects;
	JsonData[] AllDataObjects;
	JsonData[] MailDataObjects;
	
	bool debugMode;
	bool IsAllGameDataRecived;
	
	void Start()
	{
		NetworkStatus();
	}
	
	public IEnumerator CheckInternetConnectivity()
	{
		WWW myW = new WWW(NetworkCheckURL);
		
		yield return myW;
		
		// Checks the page content rather than an error status. Any response without this text
		// leaves IsNetworkConnected false, and none of the fetches run.
		if (myW.text.Contains("schema.org/WebPage"))
		{
			IsNetworkConnected = true;
			
			// Delays of 0, 1 and 2 seconds start the three fetches in a fixed order instead of all
			// at once.
			Invoke("InitAllGameData", 0);
			Invoke("InitPromotionData", 1);
			Invoke("InitMailData", 2);
		}
	}
	
	void NetworkStatus()
	{
		StartCoroutine(CheckInternetConnectivity());
	}
	
	void InitAllGameData()
	{
		StartCoroutine(GetAllGameData());
	}
	
	void InitPromotionData()
	{
		StartCoroutine(GetPromotionData());
	}
	
	void InitMailData()
	{
		StartCoroutine(GetMailData());
	}
	
	IEnumerator GetAllGameData()
	{
		// With the default sheet name this yields
		// WebServiceURL?ssid=<SpreadSheetID>&sheet=AllGamesDetail&pass=<Password>&action=GetData.
		string connectionString = ConstantDataManager.Instance.WebServiceURL + 
			"?ssid=" + ConstantDataManager.Instance.SpreadSheetID +
				"&sheet=" + ConstantDataManager.Instance.AllGameWorkSheetName +
				"&pass=" + ConstantDataManager.Instance.Password +
				"&action=GetData";
		
		Debug.Log("######### Connecting AllGameData " + ConstantDataManager.Instance.WebServiceURL);
		
		WWW www = new WWW(connectionString);
		
		// Polls once per frame. No timeout is applied, so a stalled request keeps this coroutine
		// waiting indefinitely.
		while (!www.isDone)
		{
			yield return null;
		}
		
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			string response = www.text;
			
			// Exact comparison including the quotation marks, so a body with any other wording
			// falls through to JSON parsing.
			if (response == "\"Incorrect Password.\"")
			{
				Debug.Log("#########  Failed To Connect AllGameData Database ##############: Incorrect Password.");
				// The ad manager still starts, using the IDs set in the inspector.
				PhotonAdManager.Instance.InitPhotonAdmanager();
				
				yield break;
			}
			
			try
			{
				// Throws if the body is not a JSON array, which sends control to the catch block.
				AllDataObjects = JsonMapper.ToObject<JsonData[]>(response);
				
				Debug.Log("#########  New Admob IDs Will be used ##############");
				
				// On success PromotionManager starts the ad manager after applying any matched
				// IDs. Together with the failure branches, ads get started whatever the outcome of
				// this fetch.
				PromotionManager.Instance.OnAllGamesDataRecevied(AllDataObjects);
				
				IsAllGameDataRecived = true;
			}
			catch
			{
				Debug.Log("#########  Default Admob IDs Will be used ##############");
				
				// The bare catch also traps exceptions thrown inside OnAllGamesDataRecevied, such
				// as a missing key.
				PhotonAdManager.Instance.InitPhotonAdmanager();

			}
		}
		else
		{
			Debug.Log("#########  Failed To Connect AllGameData Database ##############: " + www.error);
			PhotonAdManager.Instance.InitPhotonAdmanager();
		}
	}
	
	IEnumerator GetPromotionData()
	{
		string connectionString = ConstantDataManager.Instance.WebServiceURL + 
			"?ssid=" + ConstantDataManager.Instance.SpreadSheetID +
				"&sheet=" + ConstantDataManager.Instance.PromotionWorkSheetName +
				"&pass=" + ConstantDataManager.Instance.Password +
				"&action=GetData";
		
		Debug.Log("######### Connecting PromotionData " + ConstantDataManager.Instance.WebServiceURL);
		
		WWW www = new WWW(connectionString);
		
		while (!www.isDone)
		{
			yield return null;
		}
		
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			string response = www.text;
			
			if (response == "\"Incorrect Password.\"")
			{
				Debug.Log("#########  Failed To Connect Promotion Database ##############: Incorrect Password.");
				
				// Ends quietly. IsDataLoaded in PromotionManager stays false, so ShowImagePopup
				// shows nothing.
				yield break;
			}
			
			try
			{
				PromotionDataObjects = JsonMapper.ToObject<JsonData[]>(response);
				
				Debug.Log("#########  Connected Promotion Data ##############");
				
				
				PromotionManager.Instance.OnPromotionDataRecevied(PromotionDataObjects);
			}
			catch
			{
				Debug.Log("#########  Failed To Parse Promotion Data ##############");
			}
		}
		else
		{
			Debug.Log("#########  Failed To Connect Promotion Database ##############: " + www.error);
		}
	}
	
	IEnumerator GetMailData()
	{
		string connectionString = ConstantDataManager.Instance.WebServiceURL + 
			"?ssid=" + ConstantDataManager.Instance.SpreadSheetID +
				"&sheet=" + ConstantDataManager.Instance.MailWorkSheetName +
				"&pass=" + ConstantDataManager.Instance.Password +
				"&action=GetData";
		
		Debug.Log("######### Connecting Mail Database " + ConstantDataManager.Instance.WebServiceURL);
		
		WWW www = new WWW(connectionString);
		
		while (!www.isDone)
		{
			yield return null;
		}
		
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			string response = www.text;
			
			// Stored before the password check, so MailMarketingVer1 receives the raw text even
			// when the service rejects the request.
			MailMarketingVer1.Instance.CloudResponce = response;
			
			if (response == "\"Incorrect Password.\"")
			{
				Debug.Log("#########  Failed To Connect Mail Database ##############: Incorrect Password.");
				
				yield break;
			}
			
			try
			{
				MailDataObjects = JsonMapper.ToObject<JsonData[]>(response);
				
				Debug.Log("#########  Connected Mail Database  ##############");
				
				MailMarketingVer1.Instance.OnMailDataRecieved(MailDataObjects);
				
			}
			catch(System.Exception e)
			{
				Debug.Log("#########  Failed To Parse Mail Database  ############## : " + e.Message);
			}
		}
		else
		{
			Debug.Log("#########  Failed To Connect Mail Database  ##############: " + www.error);
		}
	}
}
