// Stand-in for the Chartboost SDK, an ad service that is not rebuilt here: the one interstitial call
// that GameplayScript.pausebuttonclicked makes. It prints one line.
namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost {
		public static void showInterstitial (CBLocation location) => UnityEngine.Debug.Log ("Chartboost interstitial shows");
	}
}
