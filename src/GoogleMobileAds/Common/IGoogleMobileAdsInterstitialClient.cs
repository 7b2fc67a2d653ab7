/*
 * Interstitial client contract: created from a unit id, loaded with a request, queried with
 * IsLoaded, then shown and destroyed.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {

	internal interface IGoogleMobileAdsInterstitialClient {
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(AdRequest request);
		bool IsLoaded();
		void ShowInterstitial();
		void DestroyInterstitial();
	}
}
