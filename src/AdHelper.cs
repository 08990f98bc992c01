/*
 * Static helper that shows full-screen interstitial ads on Android, preferring AdMob and falling
 * back to Chartboost. RegisterEventHandlers resets the shared flags and subscribes five AdMob
 * callbacks, and DeregisterEventHandlers removes the same five, so the two calls should be paired.
 * AdmobShowInterstitial is gated by INTERSTITIAL_SHOWN, by a previous purchase and by a minimum
 * interval since the last ad. If no AdMob ad is ready, it tries Chartboost and requests a new
 * AdMob ad. INTERSTITIAL_SHOWN allows one interstitial until ReEnableInterstitals or a new
 * registration clears it.
 */
using UnityEngine;

public class AdHelper
{
	/// <summary>
	/// Set when an ad is shown or when AdMob reports presenting, leaving or dismissing; while set,
	/// no further interstitial is shown.
	/// </summary>
	static bool INTERSTITIAL_SHOWN = false;
	public static bool AllowAdmobWaterfall = false;
	/// <summary>
	/// Set when a Chartboost interstitial is shown; only ReInitAdHelper clears it here.
	/// </summary>
	public static bool ShowingChartboostAd = false;
	static string _iosAdmobInterstitialAdUnitID = "IOS_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	static string _androidAdmobInterstitialAdUnitID = "ANDROID_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	
	static void ReInitAdHelper ()
	{
		INTERSTITIAL_SHOWN = false;
		AllowAdmobWaterfall = false;
		ShowingChartboostAd = false;
	}
	
	public static void ReEnableInterstitals ()
	{
		INTERSTITIAL_SHOWN = false;
	}
	
	public static void RegisterEventHandlers ()
	{
		// Clearing all flags first means a fresh registration starts with interstitials allowed.
		ReInitAdHelper ();
		
		AdMobAndroidManager.interstitialDismissingScreenEvent += androidAdmobInterstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += androidAdmobInterstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += androidAdmobInterstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent += androidAdmobInterstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += androidAdmobInterstitialReceivedAdEvent;
	}
	
	public static void DeregisterEventHandlers ()
	{
		AdMobAndroidManager.interstitialDismissingScreenEvent -= androidAdmobInterstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= androidAdmobInterstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= androidAdmobInterstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= androidAdmobInterstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= androidAdmobInterstitialReceivedAdEvent;
	}
	
	public static bool AdmobInterstitialAvailable ()
	{
		return AdMobAndroid.isInterstitalReady ();
	}
	
	public static void AdmobCacheInterstitial ()
	{
		// No ad is requested for players who have purchased.
		if (GlobalSettings.HasPurchasedPreviously ())
			return;
		if (!AdMobAndroid.isInterstitalReady ())
			AdMobAndroid.requestInterstital (_androidAdmobInterstitialAdUnitID);
	}
	
	public static void AdmobShowInterstitial ()
	{
		if (INTERSTITIAL_SHOWN)
			return;
		if (GlobalSettings.HasPurchasedPreviously ())
			return;
		
		if (!GlobalSettings.EnoughTimePassedSinceLastAd()) {
			Debug.Log("TOO SOON SINCE LAST ADMOB AD!");
			return;
		}
		
		// On the fallback path, Chartboost is tried on this call and an AdMob ad is requested for
		// a later call.
		if (!AdMobAndroid.isInterstitalReady ()) {
			ChartboostShowInterstitial();
			AdmobCacheInterstitial ();
		} else {
			// Records the show time so that EnoughTimePassedSinceLastAd can throttle the next ad.
			GlobalSettings.interstitialHasShownOnce = true;
			GlobalSettings.lastAdLoadTime = Time.time;
			AdMobAndroid.displayInterstital ();
			INTERSTITIAL_SHOWN = true;
		}
	}
	
	public static void androidAdmobInterstitialDismissingScreenEvent ()
	{
		// Keeps the flag set after dismissal and requests the next AdMob ad right away, so one can
		// be ready once interstitials are re-enabled.
		INTERSTITIAL_SHOWN = true;
		AdmobCacheInterstitial ();
		Debug.Log ("============androidAdmobInterstitialDismissingScreenEvent");
	}

	public static void androidAdmobInterstitialFailedToReceiveAdEvent (string error)
	{
		Debug.Log ("============androidAdmobInterstitialFailedToReceiveAdEvent");
	}

	public static void androidAdmobInterstitialLeavingApplicationEvent ()
	{
		INTERSTITIAL_SHOWN = true;
		Debug.Log ("============androidAdmobInterstitialLeavingApplicationEvent");
	}

	public static void androidAdmobInterstitialPresentingScreenEvent ()
	{
		INTERSTITIAL_SHOWN = true;
		Debug.Log ("============androidAdmobInterstitialPresentingScreenEvent");
	}

	public static void androidAdmobInterstitialReceivedAdEvent ()
	{
		Debug.Log ("============androidAdmobInterstitialReceivedAdEvent");
	}
	
	static void ChartboostShowInterstitial ()
	{
		if (GlobalSettings.HasPurchasedPreviously ())
			return;
		
		if (!GlobalSettings.EnoughTimePassedSinceLastAd()) {
			Debug.Log("TOO SOON SINCE LAST CHARTBOOST AD!");
			return;
		}
		
		// If nothing is cached, this call only requests a cache and shows nothing; a later call
		// may find the ad ready.
		if (!ChartboostAndroid.hasCachedInterstitial("HomeScreen")) {
			ChartboostAndroid.cacheInterstitial("HomeScreen");
			return;
		}

		if (ChartboostAndroid.hasCachedInterstitial("HomeScreen") && !INTERSTITIAL_SHOWN) {
			ShowingChartboostAd = true;
			GlobalSettings.interstitialHasShownOnce = true;
			
			Debug.Log("SHOULD BE SHOWING CHARTBOOST HERE 1");
			GlobalSettings.lastAdLoadTime = Time.time;
			ChartboostAndroid.showInterstitial("HomeScreen");
			INTERSTITIAL_SHOWN = true;
			// Requests the next Chartboost ad right after showing, so a later fallback may have
			// one cached.
			ChartboostAndroid.cacheInterstitial ("HomeScreen");
		} else {
			Debug.Log("DIDNT HAVE CACHED INTERSTITIAL HERE 1");
			ChartboostAndroid.cacheInterstitial ("HomeScreen");
		}
	}
}
