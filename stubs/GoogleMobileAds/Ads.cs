// Stand-in for the Google Mobile Ads SDK: only the members the game calls. No ad is fetched or
// drawn; each call prints what the SDK would do.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		private readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.position = position;
		}

		public void LoadAd(AdRequest request) => Console.WriteLine("Banner ad loaded at " + position);

		public void Destroy() => Console.WriteLine("Banner ad destroyed");
	}

	public class InterstitialAd
	{
		private bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("Interstitial ad loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show() => Console.WriteLine("Interstitial ad shown");
	}
}
