/*
 * Loads the main menu or the iTween sample scene through the engine host. It checks what booting
 * sets up, how the sound and music buttons change state and icons, how the back key and pausing
 * drive the StartApp ads, and how the sample scene animates and opens its link. Results are read
 * from GameParams, the saved settings and the captured log.
 */
using StartApp;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's boot, its sound and music buttons, StartApp's back and home, the banner and the
/// iTween samples.
/// </summary>
public class MenuTests : GameTest
{
	[Theory]
	[InlineData(768, 30f)]
	[InlineData(480, 18f)]
	public void BootLoadsProgressLanesAndAds(int width, float firstLane)
	{
		// Screen width picks the lane layout: 768 gives a first anchor of 30 and 480 gives 18.
		Screen.width = width;
		PersistManager.SetNewLevelUnlocked(4);
		// The 100 added to the starting 400 shows up as 500, and saved level 4 becomes the
		// selected level as well.
		PersistManager.AddGlobalTrashCurrency(100);
		PersistManager.SetFuelLevel(5);
		PlayerPrefs.SetFloat(PersistManager.TROPHY_TOTAL_PREFIX + Trophy.TrophyType.COINS, 900f);
		EngineHost.Load("main_menu");
		Assert.Equal(firstLane, GameParams.LANE_ANCHOR_POINTS[0]);
		Assert.Equal(new[] { 4, 4, 500, 5 }, new[] { GameParams.LAST_UNLOCKED_LEVEL, GameParams.SELECTED_LEVEL, GameParams.GLOBAL_TRASH_CURRENCY, GameParams.FUEL_LEVEL });
		Assert.Equal(900f, GameParams.TROPHY_TOTAL_COINS);
		Assert.True(GameParams.BANNER_ENABLED && GameParams.INTERSTITIAL_ENABLED);
		Logged("[Chartboost] initialised");
		Assert.True(ChartboostAndroid.hasCachedInterstitial(null) && ChartboostAndroid.hasCachedMoreApps());
		Logged("[StartApp] banner added: AUTOMATIC, BOTTOM");
		Assert.True(StartAppWrapper.BannerShown);
	}

	[Fact]
	public void PremiumBootsWithoutAds()
	{
		GameParams.PUB_TYPE = PubType.GARVIVIO_PREMIUM_ANDROID;
		EngineHost.Load("main_menu");
		Assert.DoesNotContain("[Chartboost]", log.ToString());
		Assert.DoesNotContain("[StartApp] banner", log.ToString());
	}

	[Theory]
	[InlineData(PubType.GARVIVIO_ANDROID, 1)]
	[InlineData(PubType.GARVIVIO_PREMIUM_ANDROID, 0)]
	public void HideAdRemovesTheBannerAndAddsItBack(PubType pubType, int changes)
	{
		GameParams.PUB_TYPE = pubType;
		// Sets the flags for the chosen publisher. Premium has banners off, so neither hiding nor
		// showing logs a change.
		GameParams.SetPubParams();
		BannerManager.HideAd(true);
		Assert.Equal(changes, Count("[StartApp] banner removed"));
		BannerManager.HideAd(false);
		Assert.Equal(changes, Count("[StartApp] banner added: AUTOMATIC, BOTTOM"));
	}

	[Fact]
	public void SoundButtonFlipsSavesAndSwapsItsIcons()
	{
		EngineHost.Load("main_menu");
		GameObject button = Find("sound_button");
		Assert.True(Shown(button, "sound_icon_on") && !Shown(button, "sound_icon_off"));
		// Sound starts on. One press turns it off both in GameParams and in the saved settings,
		// swaps the icons and silences later sounds. A reload keeps it off.
		button.SendMessage("SetSound");
		Assert.False(GameParams.SOUND_ENABLED || PersistManager.GetSound());
		Assert.True(!Shown(button, "sound_icon_on") && Shown(button, "sound_icon_off"));
		MusicManager.GetInstance().PlaySound("whoosh_star");
		Assert.DoesNotContain("Sound whoosh_star", log.ToString());
		EngineHost.Load("main_menu");
		Assert.True(Shown(Find("sound_button"), "sound_icon_off"));
		Assert.False(GameParams.SOUND_ENABLED);
	}

	[Fact]
	public void MusicButtonPlaysAndPausesTheMusic()
	{
		EngineHost.Load("main_menu");
		GameObject button = Find("music_button");
		Assert.True(Shown(button, "music_icon_off"));
		Assert.DoesNotContain("MENU_THEME", log.ToString());
		// Music starts off with no theme playing; presses alternate between playing and pausing
		// the menu theme.
		button.SendMessage("SetMusic");
		Assert.True(GameParams.MUSIC_ENABLED && PersistManager.GetMusic() && Shown(button, "music_icon_on"));
		Logged("[MusicManager] Music MENU_THEME playing");
		button.SendMessage("SetMusic");
		Assert.False(GameParams.MUSIC_ENABLED);
		Logged("[MusicManager] Music MENU_THEME paused");
	}

	[Fact]
	public void OffTheMainScreenTheButtonsDoNothing()
	{
		EngineHost.Load("main_menu");
		// Off the main screen both presses are ignored.
		MainMenuController.SCREEN = MainMenuController.MenuScreen.CARS;
		Find("sound_button").SendMessage("SetSound");
		Find("music_button").SendMessage("SetMusic");
		Assert.True(GameParams.SOUND_ENABLED && !GameParams.MUSIC_ENABLED);
		Assert.True(Shown(Find("sound_button"), "sound_icon_on"));
	}

	[Fact]
	public void BackKeyShowsTheAdAndHomeLoadsANewOne()
	{
		EngineHost.Load("main_menu");
		// The ad is loaded after one step. Releasing Escape shows it on the next step, and a
		// further step does not show it again.
		EngineHost.Step();
		Assert.True(StartAppWrapper.AdLoaded);
		EngineHost.ReleaseKey(KeyCode.Escape);
		EngineHost.Step();
		Logged("[StartApp] ad shown");
		EngineHost.Step();
		Assert.Equal(1, Count("[StartApp] ad shown"));
		// Pausing reports a home press, and resuming loads a second ad.
		EngineHost.Pause(true);
		Logged("[StartApp] home pressed");
		EngineHost.Pause(false);
		Assert.Equal(2, Count("[StartApp] ad loaded"));
	}

	[Fact]
	public void ITweenSamplesMoveAndTurnAndComeBack()
	{
		EngineHost.Load("itween_sample");
		Transform move = Find("move_sample").transform, rotate = Find("rotate_sample").transform;
		// The move is near 0 at 1.15 s and near -2 by 2.15 s; the rotation is near 90 degrees at
		// 1.45 s and back near 0 by 2.45 s.
		EngineHost.Run(1.15f);
		Assert.InRange(move.localPosition.x, -0.1f, 0f);
		EngineHost.Run(0.3f);
		Assert.InRange(rotate.localEulerAngles.x, 85f, 100f);
		EngineHost.Run(0.7f);
		Assert.InRange(move.localPosition.x, -2f, -1.9f);
		EngineHost.Run(0.3f);
		Assert.InRange(rotate.localEulerAngles.x, -10f, 5f);
	}

	[Fact]
	public void SampleInfoShowsItsLabelsAndOpensItsAddress()
	{
		EngineHost.Load("itween_sample");
		EngineHost.Step();
		// The scene draws three GUI labels, one of them its bracketed address. Clicking it opens
		// the address once, two steps later.
		Assert.Equal(3, EngineHost.GuiLines.Count);
		Assert.Contains("[http://itween.pixelplacement.com]", EngineHost.GuiLines);
		EngineHost.Click("http://itween.pixelplacement.com");
		EngineHost.Step();
		EngineHost.Step();
		Assert.Equal(1, Count("[Application] OpenURL http://itween.pixelplacement.com"));
	}
}
