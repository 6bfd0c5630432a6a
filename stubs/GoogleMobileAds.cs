// Stand-in for the AdMob plug-in, an ad service that is not rebuilt: it prints what the device would show.
using System;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class BannerView {
		readonly string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			Console.WriteLine ("Banner loaded " + adUnitId);
		}

		public void Show () {
			Console.WriteLine ("Banner shown " + adUnitId);
		}

		public void Hide () {
			Console.WriteLine ("Banner hidden " + adUnitId);
		}
	}

	// Shown once per load.
	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			// The ad is marked loaded at once, with no request; the AdMob plug-in loads over the
			// network, so IsLoaded stays false until an ad arrives.
			loaded = true;
			Console.WriteLine ("Interstitial loaded " + adUnitId);
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (loaded)
				Console.WriteLine ("Interstitial shown " + adUnitId);
			loaded = false;
		}
	}
}
