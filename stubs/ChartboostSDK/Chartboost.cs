// Stand-in for the Chartboost SDK: only the members the game calls. Caching succeeds at once and
// showing prints a line; both raise the SDK's events.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;

		public static void cacheInterstitial(CBLocation location) => didCacheInterstitial?.Invoke(location);

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost interstitial shown");
			didDisplayInterstitial?.Invoke(location);
		}
	}
}
