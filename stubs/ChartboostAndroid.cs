// Stands in for the Chartboost Android plugin (ChartboostAndroid). No interstitial is ever cached or shown.
using UnityEngine;

public static class ChartboostAndroid
{
	public static bool hasCachedInterstitial(string location)
	{
		EngineHost.Print("Chartboost hasCachedInterstitial " + location + " false");
		return false;
	}

	public static void cacheInterstitial(string location)
	{
		EngineHost.Print("Chartboost cacheInterstitial " + location);
	}

	public static void showInterstitial(string location)
	{
		EngineHost.Print("Chartboost showInterstitial " + location);
	}
}
