/*
 * Calls GameParams, PersistManager and InterstitialManager directly without loading a scene,
 * starting from empty saved progress with the interstitial counters at -5 and 10. Results are
 * checked in the static fields, the saved values and the log.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Rules that need no scene: publisher flags, lane anchors, the boot's loading of saved progress,
/// the interstitial counters and the saved progress itself.
/// </summary>
public class RulesTests : GameTest
{
	[Theory]
	[InlineData(PubType.GARVIVIO_QUATANEX, true, true)]
	[InlineData(PubType.GARVIVIO_ANDROID, true, false)]
	[InlineData(PubType.GARVIVIO_IOS, true, true)]
	[InlineData(PubType.GARVIVIO_PREMIUM_ANDROID, false, false)]
	public void PublisherSetsItsFlags(PubType pubType, bool ads, bool rate)
	{
		// Facebook, banner, interstitial and free coins all follow whether the publisher has ads,
		// which premium lacks; rating is on for QUATANEX and IOS only.
		GameParams.PUB_TYPE = pubType;
		GameParams.SetPubParams();
		Assert.Equal(new[] { ads, rate, ads, ads, ads }, new[] { GameParams.FACEBOOK_ENABLED, GameParams.RATE_US_ENABLED,
			GameParams.BANNER_ENABLED, GameParams.INTERSTITIAL_ENABLED, GameParams.GIVE_FREE_COINS });
		Logged("[SetPubParams] PUB_TYPE -> " + pubType);
	}

	[Theory]
	[InlineData(768, 52, 30, 85, 740)]
	[InlineData(480, 32, 18, 50, 444)]
	public void LaneAnchorsFollowTheScreen(int width, float laneWidth, float first, float second, float last)
	{
		// At 768 the lanes are 52 wide with anchors 30, 85 and last 740; at 480 they are 32 wide
		// with anchors 18, 50 and 444.
		Screen.width = width;
		GameParams.SetRoadMargins();
		Assert.Equal(laneWidth, GameParams.ROAD_LANE_WIDTH);
		Assert.Equal(14, GameParams.LANE_ANCHOR_POINTS.Length);
		Assert.Equal(new[] { first, second, last }, new[] { GameParams.LANE_ANCHOR_POINTS[0], GameParams.LANE_ANCHOR_POINTS[1], GameParams.LANE_ANCHOR_POINTS[13] });
	}

	[Fact]
	public void InitParamsLoadsSavedProgress()
	{
		PersistManager.SetNewLevelUnlocked(6);
		PersistManager.AddGlobalTrashCurrency(250);
		PersistManager.SetFuelLevel(3);
		PlayerPrefs.SetFloat(PersistManager.TROPHY_TOTAL_PREFIX + Trophy.TrophyType.ACCEL, 290f);
		// The fields are zeroed so that every value must come from the saved data: 6 for the level
		// and the selection, fuel 3, and 400 plus 250 giving 650.
		GameParams.LAST_UNLOCKED_LEVEL = GameParams.SELECTED_LEVEL = GameParams.FUEL_LEVEL = GameParams.GLOBAL_TRASH_CURRENCY = 0;
		GameParams.InitParams();
		Assert.Equal(new[] { 6, 6, 3, 650 }, new[] { GameParams.LAST_UNLOCKED_LEVEL, GameParams.SELECTED_LEVEL, GameParams.FUEL_LEVEL, GameParams.GLOBAL_TRASH_CURRENCY });
		// The ACCEL total loads into the max-speed field; distance was never saved, so it is 0.
		Assert.Equal(290f, GameParams.TROPHY_TOTAL_MAX_SPEED);
		Assert.Equal(0f, GameParams.TROPHY_TOTAL_DIST);
	}

	[Fact]
	public void NewGameStartsWithDefaults()
	{
		GameParams.InitParams();
		Assert.Equal(new[] { 1, 7, 400 }, new[] { GameParams.LAST_UNLOCKED_LEVEL, GameParams.FUEL_LEVEL, GameParams.GLOBAL_TRASH_CURRENCY });
		Assert.True(PersistManager.GetSound());
		Assert.False(PersistManager.GetMusic());
	}

	[Fact]
	public void GameplayInterstitialShowsOnThe25thCallThenEvery20th()
	{
		GameParams.INTERSTITIAL_ENABLED = true;
		InterstitialManager.Init();
		// The first 24 calls show nothing and the 25th shows one. The next 19 show nothing, and
		// the 20th after that shows the second.
		for (int i = 0; i < 24; i++) InterstitialManager.ShowInterstialSometimes("game");
		Assert.Equal(0, Count("[Chartboost] interstitial shown"));
		InterstitialManager.ShowInterstialSometimes("game");
		Assert.Equal(1, Count("[Chartboost] interstitial shown"));
		Assert.True(ChartboostAndroid.hasCachedInterstitial(null));
		for (int i = 0; i < 19; i++) InterstitialManager.ShowInterstialSometimes("game");
		Assert.Equal(1, Count("[Chartboost] interstitial shown"));
		InterstitialManager.ShowInterstialSometimes("game");
		Assert.Equal(2, Count("[Chartboost] interstitial shown"));
	}

	[Fact]
	public void MenuInterstitialShowsFirstThenEveryThird()
	{
		GameParams.INTERSTITIAL_ENABLED = true;
		InterstitialManager.Init();
		// The menu counter shows on the first call, skips the next two and shows again on the
		// fourth.
		InterstitialManager.ShowInterstialSometimesForMenu("menu");
		Assert.Equal(1, Count("[Chartboost] interstitial shown"));
		InterstitialManager.ShowInterstialSometimesForMenu("menu");
		InterstitialManager.ShowInterstialSometimesForMenu("menu");
		Assert.Equal(1, Count("[Chartboost] interstitial shown"));
		InterstitialManager.ShowInterstialSometimesForMenu("menu");
		Assert.Equal(2, Count("[Chartboost] interstitial shown"));
	}

	[Fact]
	public void InterstitialsOffNeitherCountNorShow()
	{
		GameParams.INTERSTITIAL_ENABLED = false;
		// With interstitials off, 30 rounds plus a direct show leave both counters unchanged and
		// log nothing.
		for (int i = 0; i < 30; i++)
		{
			InterstitialManager.ShowInterstialSometimes("game");
			InterstitialManager.ShowInterstialSometimesForMenu("menu");
		}
		InterstitialManager.ShowInterstial("pause");
		Assert.Equal(new[] { -5, 10 }, new[] { InterstitialManager.CB_COUNTER, InterstitialManager.CB_COUNTER_FOR_MENU });
		Assert.DoesNotContain("interstitial", log.ToString());
	}

	[Fact]
	public void MoreAppsShowsAndCachesAnother()
	{
		InterstitialManager.Init();
		InterstitialManager.ShowMoreApps();
		Logged("[Chartboost] more apps shown");
		Assert.True(ChartboostAndroid.hasCachedMoreApps());
		// Showing more apps caches another one, giving two cache lines in all.
		Assert.Equal(2, Count("[Chartboost] more apps cached"));
	}

	[Fact]
	public void LevelUnlockNeverLowers()
	{
		PersistManager.SetNewLevelUnlocked(5);
		// A lower level does not replace 5, either in the saved data or in GameParams.
		PersistManager.SetNewLevelUnlocked(3);
		Assert.Equal(5, PersistManager.GetLastLevelUnlocked());
		Assert.Equal(5, GameParams.LAST_UNLOCKED_LEVEL);
	}

	[Fact]
	public void CoinsAddToTheSavedBalanceAndTheScreensValue()
	{
		// GameParams is zeroed yet ends at 100, the new saved total of 400 minus 300, so the field
		// gets the saved total rather than the change added to 0.
		GameParams.GLOBAL_TRASH_CURRENCY = 0;
		PersistManager.AddGlobalTrashCurrency(-300);
		Assert.Equal(100, PersistManager.GetGlobalTrashCurrency());
		Assert.Equal(100, GameParams.GLOBAL_TRASH_CURRENCY);
	}
}
