using UnityEngine;

public class SceneChecking : MonoBehaviour {

	public int SceneIndex;

	// Use this for initialization
	void Start () {
		// Interstitial 6 seconds after start; pressing D repeats it.
		Invoke ("ShowFullAddTest", 6f);
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyUp(KeyCode.D))
		{
			ShowFullAddTest();
		}
	}

	void ShowFullAddTest(){
		PhotonAdManager.Instance.ShowInsterstitial();
	}
	
}
