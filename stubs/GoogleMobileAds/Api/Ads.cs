// Stand-in for the Google Mobile Ads plug-in's ad classes, an ad service that is not rebuilt here: what
// IBannerClient names and what GoogleMobileAdsDemoScript calls. Like the plug-in's own sources it is
// compiled beside src/ (src/Game.csproj), which holds AdPosition. Showing or hiding an ad prints one line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class BannerView {
		public bool shown;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
		}

		public void LoadAd (AdRequest request) => Show ();

		public void Show () {
			shown = true;
			Debug.Log ("Banner shows");
		}

		public void Hide () {
			shown = false;
			Debug.Log ("Banner hides");
		}
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd (string adUnitId) {
		}

		public void LoadAd (AdRequest request) => loaded = true;
		public bool IsLoaded () => loaded;

		public void Show () {
			loaded = false;
			Debug.Log ("Interstitial ad shows");
		}
	}
}
