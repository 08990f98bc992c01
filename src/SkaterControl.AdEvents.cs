/*
 * Subscribes the skater's ad callbacks while the component is enabled and unsubscribes them when
 * disabled. The interstitial callbacks log each event, and two of them also clear
 * AdHelper.ShowingChartboostAd.
 */
using UnityEngine;
using System.Collections;

public partial class SkaterControl : MonoBehaviour {
	
	void OnEnable() {
		
		AdHelper.RegisterEventHandlers();

		//Upsight Manager
		UpsightManager.contentDidDisplayEvent += upsightContentShown;
        UpsightManager.contentDismissedEvent += upsightContentDismissed;
        UpsightManager.contentRequestFailedEvent += upsightContentError;
		
	}
	
	void OnDisable() {
		
		// Removes exactly the three handlers added in OnEnable, so a disabled component is no
		// longer called by the static UpsightManager events.
		AdHelper.DeregisterEventHandlers();

		//Upsight Manager
		UpsightManager.contentDidDisplayEvent -= upsightContentShown;
        UpsightManager.contentDismissedEvent -= upsightContentDismissed;
        UpsightManager.contentRequestFailedEvent -= upsightContentError;
	}
	
	//---------
	//Callbacks
	//---------
	
	void didCacheInterstitialEvent(string location) {
		Debug.Log("ChartboostAndroid.didCacheInterstitialEvent: " + location);
	}
	void didFinishInterstitialEvent(string location) {
		// Finishing and clicking both reset ShowingChartboostAd, while the cache, fail and show
		// callbacks only log.
		AdHelper.ShowingChartboostAd = false;
		Debug.Log("ChartboostAndroid.didFinishInterstitialEvent: " + location);
	}
	
	void didFailToLoadInterstitialEvent(string location) {
		Debug.Log("ChartboostAndroid.didFailToLoadInterstitialEvent: " + location);
	}
	
	void didShowInterstitialEvent(string location) {
		Debug.Log("ChartboostAndroid.didShowInterstitialEvent: " + location);
	}
	
	void didClickInterstitialEvent(string location) {
		Debug.Log("didClickInterstitialEvent: " + location);
		AdHelper.ShowingChartboostAd = false;
	}
	
    /// <summary>
    /// Unboxes each element by index, so the result keeps the list's length and order. A
    /// non-Vector2 element throws InvalidCastException.
    /// </summary>
    private Vector2[] ArrayListToVector2(ArrayList targetList) {
        Vector2[] results = new Vector2[targetList.Count];
        for (int i=0; i<targetList.Count; ++i) {
            results[i] = (Vector2)targetList[i];
        }

        return results;
    }
}
