// Stand-ins for the ad, offer-wall and analytics services (StartApp, Chartboost, Tapjoy,
// GameAnalytics). None is rebuilt: each logs what it is asked and keeps the little state that its
// callers rely on. No ad is ever paid for and the offer wall earns nothing.
using System;
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }

		public enum BannerPosition { BOTTOM }

		public static bool BannerShown { get; private set; }

		public static bool AdLoaded { get; private set; }

		public static void addBanner(BannerType type, BannerPosition position)
		{
			BannerShown = true;
			Debug.Log("[StartApp] banner added: " + type + ", " + position);
		}

		public static void removeBanner()
		{
			BannerShown = false;
			Debug.Log("[StartApp] banner removed");
		}

		public static void loadAd()
		{
			AdLoaded = true;
			Debug.Log("[StartApp] ad loaded");
		}

		/// <summary>Shows the loaded ad, if any, which uses it up.</summary>
		public static void showAd(bool exitOnClose)
		{
			Debug.Log(AdLoaded ? "[StartApp] ad shown" : "[StartApp] no ad loaded");
			AdLoaded = false;
		}

		public static void doHome()
		{
			Debug.Log("[StartApp] home pressed");
		}
	}
}

public static class ChartboostAndroid
{
	private static bool interstitialCached, moreAppsCached;

	public static void init(string appId, string appSignature, bool startSession)
	{
		Debug.Log("[Chartboost] initialised");
	}

	public static void cacheInterstitial(string location)
	{
		interstitialCached = true;
		Debug.Log("[Chartboost] interstitial cached");
	}

	public static bool hasCachedInterstitial(string location) => interstitialCached;

	/// <summary>Shows the cached ad, which uses it up.</summary>
	public static void showInterstitial(string location)
	{
		Debug.Log(interstitialCached ? "[Chartboost] interstitial shown" : "[Chartboost] no interstitial cached");
		interstitialCached = false;
	}

	public static void cacheMoreApps()
	{
		moreAppsCached = true;
		Debug.Log("[Chartboost] more apps cached");
	}

	public static bool hasCachedMoreApps() => moreAppsCached;

	public static void showMoreApps()
	{
		Debug.Log(moreAppsCached ? "[Chartboost] more apps shown" : "[Chartboost] no more apps cached");
		moreAppsCached = false;
	}
}

public static class TapjoyPlugin
{
	/// <summary>Opens the offer wall; it earns nothing, closes at once and tells the listener.</summary>
	public static void ShowOffers(Action closed)
	{
		Debug.Log("[Tapjoy] offer wall opened");
		Debug.Log("[Tapjoy] offer wall closed");
		closed();
	}
}

public class GA
{
	public static readonly GA API = new GA();

	public readonly DesignEvents Design = new DesignEvents();

	public class DesignEvents
	{
		public void NewEvent(string eventName) => Debug.Log("[GA] " + eventName);

		public void NewEvent(string eventName, float value) => Debug.Log("[GA] " + eventName + " " + value);
	}
}
