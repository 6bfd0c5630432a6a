using UnityEngine;

public class ShowImagePopups : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs PhotonAdManager.Instance to exist before this Start runs.
		ShowFullAd ();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ShowImagePopup() {
		PromotionManager.Instance.ShowImagePopup();
	}
	
	public void ShowFullAd() {
		PhotonAdManager.Instance.ShowInsterstitial();
	}
}
