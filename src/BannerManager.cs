/*
 * Static helpers that show or remove a StartApp banner at the bottom of the screen. CreateBanner
 * and HideAd do nothing while GameParams.BANNER_ENABLED is false.
 */
using UnityEngine;
using StartApp;

public class BannerManager : MonoBehaviour {

	/// <summary>
	/// Adds the automatic bottom banner without consulting BANNER_ENABLED.
	/// </summary>
	public static void Init ()
	{
		Debug.Log("[BannerManager] About to init banner");
				
		StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
		
		Debug.Log("[BannerManager] Banner initialized");
		
		Debug.Log("AdBanner manager started !");
	}
	
	public static void CreateBanner()
	{
		if (!GameParams.BANNER_ENABLED)
		{
			return;
		}
		
		Debug.Log("[BannerManager] About create banner");
		
		StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
		
		Debug.Log("[BannerManager] Banner created");
	}
	
	public static void HideAd(bool shouldHide)
	{
		if (!GameParams.BANNER_ENABLED)
		{
			return;
		}	
		
		// True removes the banner. False adds it again with the same type and position as Init.
		if (shouldHide)
		{
			StartAppWrapper.removeBanner();
		}
		else
		{
			StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
		}
	}
	
	
}
