/*
 * Shows Chartboost interstitials and the more-apps page through static methods. Init sets up the
 * SDK and caches both ad kinds. ShowInterstial shows one and re-caches when none remains. The two
 * Sometimes methods gate ShowInterstial behind separate counters. Every method except Init and
 * ShowMoreApps returns at once while GameParams.INTERSTITIAL_ENABLED is false.
 */
using UnityEngine;
using StartApp;

public class InterstitialManager : MonoBehaviour {
	
	private const string CHARTBOOST_APP_ID = "YOUR_CHARTBOOST_APP_ID";
	private const string CHARTBOOST_APP_SIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	/// <summary>
	/// Starting at -5 means the first interstitial through ShowInterstialSometimes comes on the
	/// 25th call, when the counter reaches 20. After the reset to 0, one shows on every 20th call.
	/// </summary>
	public static int CB_COUNTER = -5;
	
	public static int SHOW_CB_THRESHOLD = 20;
	
	/// <summary>
	/// Starting at 10, already above its threshold of 3, makes the first menu call show an
	/// interstitial. Later ones show on every 3rd call.
	/// </summary>
	public static int CB_COUNTER_FOR_MENU = 10;
	
	public static int SHOW_CB_THRESHOLD_FOR_MENU = 3;
	
	void Start () {
	
	}
	
	public static void Init(){
		Debug.Log("[InterstitialManager] About to init chartboost");
	
		ChartboostAndroid.init(CHARTBOOST_APP_ID, CHARTBOOST_APP_SIGNATURE, true);
		
		ChartboostAndroid.cacheInterstitial(null);
		
		ChartboostAndroid.cacheMoreApps();
		
		Debug.Log("[InterstitialManager] Chartboost initialized");
	}
	
	public static void ShowInterstial(string key){
		
		if (!GameParams.INTERSTITIAL_ENABLED)
		{
			return;
		}
				
		Debug.Log("[InterstitialManager] About to show interstitial");		
		
		ChartboostAndroid.showInterstitial(null);
		
		Debug.Log("[InterstitialManager] Interstitial shown.");
		
		// Requests a new interstitial only when the SDK reports none cached.
		if (!ChartboostAndroid.hasCachedInterstitial(null))
		{
			ChartboostAndroid.cacheInterstitial(null);
		}		
	}
	
	// Only show the ad for every (SHOW_CB_THRESHOLD)th time this method is
	// called. This allows us to show an interstitial once for every (SHOW_CB_THRESHOLD)
	// number of times the user has played a game, for example
	
	public static void ShowInterstialSometimes(string key){
		
		if (!GameParams.INTERSTITIAL_ENABLED)
		{       
			return;
		}
		
		// The counter moves only while interstitials are enabled, so disabled calls do not count
		// toward the threshold.
		CB_COUNTER++;
		
		if (CB_COUNTER >= SHOW_CB_THRESHOLD)
		{
			ShowInterstial(key);
			
			CB_COUNTER = 0;
		}
	}
	
	public static void ShowInterstialSometimesForMenu(string key){
		
		if (!GameParams.INTERSTITIAL_ENABLED)
		{
			return;
		}
		
		CB_COUNTER_FOR_MENU++;
		
		if (CB_COUNTER_FOR_MENU >= SHOW_CB_THRESHOLD_FOR_MENU)
		{
			ShowInterstial(key);
			
			CB_COUNTER_FOR_MENU = 0;
		}
	}
	
	public static void ShowMoreApps(){
		Debug.Log("[InterstitialManager] About to show MoreApps");		
		
		ChartboostAndroid.showMoreApps();
		
		Debug.Log("[InterstitialManager] MoreApps shown.");
		
		if (!ChartboostAndroid.hasCachedMoreApps())
		{
			ChartboostAndroid.cacheMoreApps();
		}
	}
}
