/*
 * Declares the callbacks for an ad's load result, opening, closing, closed and leaving the
 * application.
 */
namespace GoogleMobileAds.Common {

	internal interface IAdListener {
		void FireAdLoaded();
		void FireAdFailedToLoad(string message);
		void FireAdOpened();
		void FireAdClosing();
		void FireAdClosed();
		void FireAdLeftApplication();
	}
}
