// Stands in for the AdMob Android plugin (AdMobAndroid, AdMobAndroidManager, AdMobAndroidAd, AdMobAdPlacement).
// No ad is ever shown: an interstitial is never ready, and a request answers with the failed-to-receive event.
using System;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroidManager
{
	// Only the failure is ever raised; the others are there for the game to subscribe to.
#pragma warning disable 67
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;
#pragma warning restore 67

	internal static void FailedToReceive(string error)
	{
		if (interstitialFailedToReceiveAdEvent != null)
			interstitialFailedToReceiveAdEvent(error);
	}
}

public static class AdMobAndroid
{
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		EngineHost.Print("AdMob createBanner " + type + " " + placement);
	}

	public static void destroyBanner()
	{
		EngineHost.Print("AdMob destroyBanner");
	}

	public static bool isInterstitalReady()
	{
		EngineHost.Print("AdMob isInterstitalReady false");
		return false;
	}

	public static void requestInterstital(string adUnitId)
	{
		EngineHost.Print("AdMob requestInterstital " + adUnitId);
		AdMobAndroidManager.FailedToReceive("No fill");
	}

	public static void displayInterstital()
	{
		EngineHost.Print("AdMob displayInterstital");
	}
}
