/*
 * Test harness that asks PromotionManager to show the image popup every five seconds, starting
 * five seconds after Start. It also exposes public methods that forward to PhotonAdManager's
 * banner and interstitial calls.
 */
using UnityEngine;

public class LibraryTesting : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating ("ShowImagePopUp", 5f, 5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ShowImagePopUp() {
		PromotionManager.Instance.ShowImagePopup();
	}
	
	public void Showbanner() {
		PhotonAdManager.Instance.ShowBanner();
	}
	
	public void Hidebanner() {
		PhotonAdManager.Instance.HideBanner();
	}
	
	public void LoadInter() {
		PhotonAdManager.Instance.LoadInsterstitial();
	}
	
	public void ShowIntere() {
		PhotonAdManager.Instance.ShowInsterstitial();
	}
}
