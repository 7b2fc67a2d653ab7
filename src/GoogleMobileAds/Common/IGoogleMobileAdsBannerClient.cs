/*
 * Banner client contract: creation takes unit id, size and position; loading takes a request;
 * show, hide and destroy take nothing.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {

	internal interface IGoogleMobileAdsBannerClient {
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		void LoadAd(AdRequest request);
		void ShowBannerView();
		void HideBannerView();
		void DestroyBannerView();
	}
}
