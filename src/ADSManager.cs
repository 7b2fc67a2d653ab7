using UnityEngine;
using GoogleMobileAds.Api;

public class ADSManager : MonoBehaviour {

    private InterstitialAd interstitial;
    private static BannerView banner;

	// Use this for initialization
	void Start () {

        // Both the banner and the interstitial are requested only while scene index 0, the main
        // menu, is loaded.
        if (Application.loadedLevel == 0)
        {
			// GET READY A BannerView ADS

            // The banner of an earlier visit to the menu is destroyed, so banners do not pile up.
            if (banner != null)
            {
                banner.Destroy();
            }
            banner = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Top);

			AdRequest request = new AdRequest.Builder().Build();

            banner.LoadAd(request);
        }

        if (Application.loadedLevel == 0)
        {
            CreateInterstital();
        }
	}


		public void CreateInterstital()
		{
			interstitial = new InterstitialAd("ca-app-pub-0000000000000000/1111111111");
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}

		public void ShowInterstital()
		{
			// Show only once loading has finished; before that this call does nothing.
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
			}
		}

}
