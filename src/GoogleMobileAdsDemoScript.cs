using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads the bottom banner and an interstitial when the level starts; ShowInterstitial shows the loaded
/// interstitial and loads the next.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static BannerView bannerView;
	public string bannerAdUnitId;
	public string interstitialAdUnitId;
	InterstitialAd interstitial;

	void Start () {
		bannerView = new BannerView (bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
		RequestInterstitial ();
	}

	void RequestInterstitial () {
		interstitial = new InterstitialAd (interstitialAdUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		RequestInterstitial ();
	}
}
