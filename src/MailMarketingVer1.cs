/*
 * Awake publishes the component as Instance, and OnMailDataRecieved keeps the received rows and
 * logs how many arrived.
 */
using UnityEngine;
using LitJson;

public class MailMarketingVer1 : MonoBehaviour {

	public static MailMarketingVer1 Instance;

	public string CloudResponce;

	public JsonData[] MailDataObjects;

	void Awake(){
		Instance = this;
	}

	public void OnMailDataRecieved(JsonData[] MailData)
	{
		MailDataObjects = MailData;

		Debug.Log("#########  Mail Data Recieved ##############: " + MailData.Length + " rows");
	}
}
