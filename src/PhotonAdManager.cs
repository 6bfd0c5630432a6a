using UnityEngine;
using GoogleMobileAds.Api;

public class PhotonAdManager : MonoBehaviour {

	public static PhotonAdManager Instance;

	BannerView bannerView;
	InterstitialAd interstitial;
	string InterstitialID;

	void Awake(){
		Instance = this;
	}

	//Creates the banner and the interstitial with the IDs in ConstantDataManager
	public void InitPhotonAdmanager()
	{
#if UNITY_IOS
		string BannerID = ConstantDataManager.Instance.iOSBannerID;
		InterstitialID = ConstantDataManager.Instance.iOSInterstitialID;
#else
		string BannerID = ConstantDataManager.Instance.AndroidBannerID;
		InterstitialID = ConstantDataManager.Instance.AndroidInterstitialID;
#endif
		bannerView = new BannerView (BannerID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());

		LoadInsterstitial ();
	}

	public void ShowBanner()
	{
		if (bannerView != null)
			bannerView.Show ();
	}

	public void HideBanner()
	{
		if (bannerView != null)
			bannerView.Hide ();
	}

	public void LoadInsterstitial()
	{
		if (InterstitialID == null)
			return;

		interstitial = new InterstitialAd (InterstitialID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInsterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded ())
			interstitial.Show ();
	}
}
