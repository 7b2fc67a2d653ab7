/*
 * Shows one Chartboost interstitial at the default location. Start asks for caching, and each
 * cache event shows the ad until a display event sets ShowedAds. Handlers are attached in OnEnable
 * and removed in OnDisable.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartMenu : MonoBehaviour
{
	private bool ShowedAds = false;
	
	void OnEnable()
	{
		Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
    }

	void Start()
	{
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	void didCacheInterstitial(CBLocation location)
	{
		if (ShowedAds != true) {
			Chartboost.showInterstitial (CBLocation.Default);
		}
	}

	void didDisplayInterstitial(CBLocation location)
	{
		ShowedAds = true;
	}
	
	void OnDisable()
	{
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
	}
	
}
