/*
 * Drives the gameplay scene's overlay screens through the engine host. Each test starts a race
 * with Race or Playing, finds objects by name and sends them the messages their buttons would
 * send. It then advances time with Run or Step and checks the balance, game state, screen and
 * captured log. A new install starts with 400 coins, so the prices and balances below are worked
 * from that. Most timings are bracketed by two runs, one just before the expected moment and one
 * just after it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The in-race screens on the gameplay scene: the before-start shop and its tutorials, the
/// quick-fix store, pause, revive, like us, rate us, car offer and endless unlocked.
/// </summary>
public class InRaceTests : GameTest
{
	/// <summary>
	/// The shop is instantiated at runtime, hence the clone suffix; once it is destroyed this
	/// lookup finds nothing.
	/// </summary>
	private static GameObject Shop => Find("before_start_shop(Clone)");

	private static Vector3 At(GameObject g) => g.transform.localPosition;

	[Fact]
	public void PaidVisitSellsGogglesAndMarksWhatItCannotPay()
	{
		// Moves the free-visit counter off zero so this visit is paid; at zero the visit is free,
		// as the free-visit theory shows.
		PersistManager.IncreasePowerupsForFreeCounter();
		Race();
		GameObject goggles = Child(Shop, "goggle_booster"), magnet = Child(Shop, "magnet_booster");
		// Goggles cost 300 of the 400 coins, leaving 100, which is short of the magnet's price, so
		// the magnet turns red and is marked as needing coins.
		Assert.Equal("300", Text(goggles, "item_price_value").CommittedText);
		Assert.False(Shown(goggles, "item_free"));
		Assert.Equal("400", Text(Shop, "trash_currency_value").CommittedText);
		Shop.SendMessage("BuyGogglesPowerup");
		Assert.Equal(100, PersistManager.GetGlobalTrashCurrency());
		Assert.Equal("100", Text(Shop, "trash_currency_value").CommittedText);
		Assert.True(Shown(goggles, "tick"));
		Assert.True(Shown(Find("main_camera"), "goggles_icon"));
		Logged("[GA] goggle_powerup_bought_0 0");
		Assert.Equal(Color.red, Text(magnet, "item_price_value").color);
		Assert.True(Shown(magnet, "item_need_coins"));
		// Trying to buy what cannot be paid opens and closes the offer wall and leaves the magnet
		// off and the balance at 100.
		Shop.SendMessage("BuyMagnetPowerup");
		Logged("[Tapjoy] offer wall closed");
		Assert.False(GameState.MAGNET_POWERUP_ACTIVE);
		Assert.Equal(100, GameParams.GLOBAL_TRASH_CURRENCY);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(9, true)]
	public void AntiRadarIsOfferedFromLevelIndex7(int level, bool offered)
	{
		PersistManager.IncreasePowerupsForFreeCounter();
		Race(level);
		// Level 1 hides the anti-radar booster and level 9 shows it; when it is shown the goggles
		// sit at x -200 instead of -80.
		Assert.Equal(offered, Shown(Shop, "anti_radar_booster"));
		Assert.Equal(offered ? -200f : -80f, At(Child(Shop, "goggle_booster")).x);
	}

	[Theory]
	[InlineData(GameState.GameMode.NORMAL, 0, true)]
	[InlineData(GameState.GameMode.NORMAL, 10, true)]
	[InlineData(GameState.GameMode.NORMAL, 5, false)]
	[InlineData(GameState.GameMode.ENDLESS, 5, true)]
	[InlineData(GameState.GameMode.ENDLESS, 3, false)]
	public void EveryTenthVisitAndEveryFifthInEndlessIsFree(GameState.GameMode mode, int visits, bool free)
	{
		GameState.GAMEPLAY = mode;
		// The race raises the stored counter by one, so visits is the count before this visit: 0
		// or 10 make a normal visit free, and 5 makes an endless one free; 5 in normal and 3 in
		// endless are paid.
		PlayerPrefs.SetInt(GameParams.GET_POWERUPS_FOR_FREE_COUNTER_NAME, visits);
		Race(9);
		Assert.Equal(visits + 1, PersistManager.GetPowerupsForFreeCounter());
		Assert.Equal(free, Shown(Child(Shop, "anti_radar_booster"), "item_free"));
		// All three buys are tried. When the visit is free nothing is charged and the balance
		// stays 400. When it is paid only the 300 goggles go through, leaving 100, and anti-radar
		// stays off.
		Shop.SendMessage("BuyGogglesPowerup");
		Shop.SendMessage("BuyMagnetPowerup");
		Shop.SendMessage("BuyAntiRadarPowerup");
		Assert.Equal(free ? 400 : 100, GameParams.GLOBAL_TRASH_CURRENCY);
		Assert.Equal(free, GameState.ANTIRADAR_POWERUP_ACTIVE);
	}

	[Fact]
	public void ExitClosesTheShopAndTheRunStartsASecondLater()
	{
		Race();
		GameObject shop = Shop;
		shop.SendMessage("Exit");
		// The shop is gone within 0.9 s of Exit, but play starts only between 0.9 and 1.1 s.
		EngineHost.Run(0.9f);
		Assert.False(shop);
		Assert.Equal(GameState.State.GAME_STATE_BEFORE_START, GameState.CURRENT_STATE);
		EngineHost.Run(0.2f);
		Assert.Equal(GameState.State.GAME_STATE_PLAY, GameState.CURRENT_STATE);
		Assert.Equal(GameController.GameScreen.GAME, GameController.SCREEN);
	}

	[Fact]
	public void LeftAloneTheShopGoesWhenTheCountEnds()
	{
		Race();
		Assert.Equal(GameController.GameScreen.POWER_UP_MENU, GameController.SCREEN);
		// Left untouched, the shop lasts past 4.9 s and is gone by 5.1 s, which is the span
		// Playing waits.
		EngineHost.Run(4.9f);
		Assert.True(Shop);
		EngineHost.Run(0.2f);
		Assert.False(Shop);
		Assert.Equal(GameController.GameScreen.GAME, GameController.SCREEN);
	}

	[Fact]
	public void MagnetTutorialHoldsTheStartUntilItsBoostersAreTaken()
	{
		Race(2);
		GameObject shop = Shop, tutorial = Find("powerups_tutorial");
		// Level 2 runs the magnet tutorial: only the goggles are offered, for free, with no exit
		// or currency meter, and the start waits through 8 s of idling.
		Assert.False(Shown(shop, "magnet_booster") || Shown(shop, "anti_radar_booster") || Shown(shop, "exit_button") || Shown(shop, "gp_currency_meter"));
		Assert.True(Shown(Child(shop, "goggle_booster"), "item_free"));
		EngineHost.Run(8f);
		Assert.Equal(GameState.State.GAME_STATE_BEFORE_START, GameState.CURRENT_STATE);
		// Taking the goggles shows their panel and reveals the magnet; taking the magnet marks
		// flow tutorial 3 done and starts play within 1.05 s, with the balance still 400.
		shop.SendMessage("BuyGogglesPowerup");
		Assert.True(Shown(tutorial, "goggles"));
		Assert.True(Shown(shop, "magnet_booster"));
		shop.SendMessage("BuyMagnetPowerup");
		Assert.True(Shown(tutorial, "magnet"));
		Assert.True(PlayerFlowManager.IsFlowTutorialDone(3));
		EngineHost.Run(1.05f);
		Assert.False(shop);
		Assert.Equal(GameState.State.GAME_STATE_PLAY, GameState.CURRENT_STATE);
		Assert.Equal(400, GameParams.GLOBAL_TRASH_CURRENCY);
		// A second race on level 2 shows the normal shop, because the tutorial is now recorded as
		// done.
		Race(2);
		Assert.True(Shown(Shop, "exit_button") && Shown(Shop, "magnet_booster"));
	}

	[Fact]
	public void AntiRadarTutorialGivesItFree()
	{
		// Level 8 gives anti-radar for free through its tutorial, with no price and no exit;
		// taking it marks flow tutorial 4 done.
		Race(8);
		GameObject antiRadar = Child(Shop, "anti_radar_booster");
		Assert.True(Shown(antiRadar, "item_free"));
		Assert.False(Shown(antiRadar, "item_price") || Shown(Shop, "exit_button"));
		Shop.SendMessage("BuyAntiRadarPowerup");
		Assert.True(Shown(Find("powerups_tutorial"), "antiradar"));
		Assert.True(PlayerFlowManager.IsFlowTutorialDone(4));
		EngineHost.Run(1.05f);
		Assert.False(Shop);
		Assert.Equal(GameState.State.GAME_STATE_PLAY, GameState.CURRENT_STATE);
		Assert.Equal(400, GameParams.GLOBAL_TRASH_CURRENCY);
	}

	/// <summary>
	/// Opens the quick-fix store during play and checks its slide: it is still at y -1200 after 0.4
	/// s and at -800/3, about -266.67, after 0.9 s, compared to two decimal places.
	/// </summary>
	private GameObject ShowStore()
	{
		Playing();
		GameObject store = Child(Find("main_camera"), "in_game_store");
		store.GetComponent<InGameStoreController>().Show();
		EngineHost.Run(0.4f);
		Assert.Equal(-1200f, At(store).y);
		EngineHost.Run(0.5f);
		Assert.Equal(-800f / 3f, At(store).y, 2);
		return store;
	}

	[Fact]
	public void QuickFixRefillsTheArmourForItsPriceAndHidesTheStore()
	{
		GameObject store = ShowStore();
		ArmorController armor = Find("armor").GetComponent<ArmorController>();
		armor.armorValue = 0.2f;
		// The quick fix refills the lowered armour to 1 for 200 coins, taking 400 to 200, and
		// hides the store.
		store.SendMessage("BuyQuickFix");
		Assert.Equal(1f, armor.armorValue);
		Assert.Equal(200, PersistManager.GetGlobalTrashCurrency());
		Logged("[GA] quickfix_powerup_bought_0 0");
		Logged("[MusicManager] Sound armor_repair");
		Assert.False(store.activeSelf);
		// A second buy after the store has hidden leaves the balance at 200.
		store.SendMessage("BuyQuickFix");
		Assert.Equal(200, PersistManager.GetGlobalTrashCurrency());
	}

	[Fact]
	public void StoreHidesThreeSecondsAfterItIsUp()
	{
		GameObject store = ShowStore();
		// Measured from when ShowStore returns, the store is still up at 2.8 s and hidden by 3.1
		// s.
		EngineHost.Run(2.8f);
		Assert.True(store.activeSelf);
		EngineHost.Run(0.3f);
		Assert.False(store.activeSelf);
	}

	[Fact]
	public void StoreHidesWhenAnotherScreenOpens()
	{
		GameObject store = ShowStore();
		// Opening the revive menu hides the store within 0.35 s and returns it to its starting y
		// of -1200.
		Scenes.Show("revive_menu");
		EngineHost.Run(0.35f);
		Assert.False(store.activeSelf);
		Assert.Equal(-1200f, At(store).y);
	}

	[Theory]
	[InlineData(PubType.GARVIVIO_ANDROID, 1)]
	[InlineData(PubType.GARVIVIO_PREMIUM_ANDROID, 0)]
	public void PauseMenuSlidesInAndResumes(PubType pubType, int interstitials)
	{
		GameParams.PUB_TYPE = pubType;
		Playing();
		// Time is frozen first so the test can check that Resume sets it back to 1.
		Time.timeScale = 0f;
		GameObject menu = Scenes.Show("pause_menu");
		EngineHost.Run(0.8f);
		Assert.Equal(0f, At(menu).x);
		// By 0.8 s the menu has slid to x 0, with one interstitial shown for the ad publisher and
		// none for premium.
		Assert.Equal(interstitials, Count("[Chartboost] interstitial shown"));
		menu.SendMessage("Resume");
		EngineHost.Step();
		Assert.False(menu);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameState.State.GAME_STATE_PLAY, GameState.CURRENT_STATE);
	}

	[Fact]
	public void PauseMenuGoesToTheEpisodes()
	{
		Playing();
		Time.timeScale = 0f;
		// GoToMenu puts up the loading screen at once, then loads the episodes scene on the next
		// step with time unfrozen.
		Scenes.Show("pause_menu").SendMessage("GoToMenu");
		Assert.True(Find("loading(Clone)"));
		EngineHost.Step();
		Assert.Equal("episodes", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RevivePaysForOneMoreThanTheRevivesInARow()
	{
		Playing();
		// Adding 500 to the starting 400 gives 900. With one revive in a row the price is 800, so
		// reviving leaves 100, raises the count to 2 and refills the armour.
		PersistManager.AddGlobalTrashCurrency(500);
		GameState.REVIVES_IN_ROW = 1;
		ArmorController armor = Find("armor").GetComponent<ArmorController>();
		armor.armorValue = 0f;
		GameObject menu = Scenes.Show("revive_menu");
		Assert.Equal("800", Text(menu, "item_price_value").CommittedText);
		Assert.Equal(GameController.GameScreen.REVIVE_MENU, GameController.SCREEN);
		EngineHost.Run(1f);
		menu.SendMessage("Revive");
		EngineHost.Step();
		Assert.Equal(100, PersistManager.GetGlobalTrashCurrency());
		Assert.Equal(2, GameState.REVIVES_IN_ROW);
		Assert.Equal(1f, armor.armorValue);
		Assert.Equal(GameController.GameScreen.GAME, GameController.SCREEN);
		Assert.False(menu || Find("currency_meter(Clone)"));
	}

	[Fact]
	public void ShortOfCoinsReviveOpensTheOfferWallAndWorksAgainAfterIt()
	{
		Playing();
		GameState.REVIVES_IN_ROW = 1;
		// With 400 coins against a price of 800, the price turns red, and each of the two presses
		// opens the offer wall.
		GameObject menu = Scenes.Show("revive_menu");
		Assert.Equal(Color.red, Text(menu, "item_price_value").color);
		Assert.True(Shown(menu, "item_need_coins"));
		EngineHost.Run(1f);
		menu.SendMessage("Revive");
		menu.SendMessage("Revive");
		Assert.Equal(2, Count("[Tapjoy] offer wall opened"));
		EngineHost.Step();
		// The countdown bar is still almost full, and neither the balance nor the revive count has
		// changed.
		Assert.True(Child(menu, "revive_value").GetComponent<tk2dClippedSprite>().ClipRect.width > 0.99f);
		Assert.Equal(400, GameParams.GLOBAL_TRASH_CURRENCY);
		Assert.Equal(1, GameState.REVIVES_IN_ROW);
	}

	[Theory]
	[InlineData(GameState.GameMode.NORMAL, "level_failed(Clone)")]
	[InlineData(GameState.GameMode.ENDLESS, "endless_failed(Clone)")]
	public void LeftAloneTheReviveBarRunsOutIntoTheFailedMenu(GameState.GameMode mode, string failedMenu)
	{
		GameState.GAMEPLAY = mode;
		Playing();
		GameObject menu = Scenes.Show("revive_menu");
		// Left unanswered, the bar runs out between 7.2 and 7.5 s; the game mode decides which
		// failed menu follows.
		EngineHost.Run(7.2f);
		Assert.True(menu);
		EngineHost.Run(0.3f);
		Assert.False(menu);
		Assert.True(Find(failedMenu));
	}

	[Fact]
	public void LikePaysTheRewardAndPlayGoesOn()
	{
		Playing();
		Time.timeScale = 0f;
		GameObject menu = Scenes.Show("like_us");
		// The like reward is 300, so liking takes 400 to 700, opens the fan page, saves the like
		// and unfreezes time.
		Assert.Equal("300", Text(menu, "likeus_reward_value").CommittedText);
		menu.SendMessage("Like");
		EngineHost.Step();
		Logged("[Application] OpenURL " + FacebookController.FAN_PAGE);
		Logged("[GA] game_fblike_tapped");
		Assert.Equal(700, PersistManager.GetGlobalTrashCurrency());
		Assert.Equal(1, PlayerPrefs.GetInt(GameParams.GAMEPLAY_LIKE_GIVEN_NAME));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(menu);
	}

	[Theory]
	[InlineData(PubType.GARVIVIO_QUATANEX, true)]
	[InlineData(PubType.GARVIVIO_IOS, true)]
	[InlineData(PubType.GARVIVIO_ANDROID, false)]
	public void RateWorksWhereThePublisherHasRating(PubType pubType, bool rates)
	{
		// Only the QUATANEX and IOS publishers have rating on. On Android, Rate opens nothing,
		// saves nothing and leaves the prompt in place.
		GameParams.PUB_TYPE = pubType;
		Playing();
		GameObject menu = Scenes.Show("rate_us");
		menu.SendMessage("Rate");
		EngineHost.Step();
		Assert.Equal(rates, log.ToString().Contains("[Application] OpenURL " + GameParams.ANDROID_RATE_APP_LINK));
		Assert.Equal(rates, log.ToString().Contains("[GA] game_rate_tapped"));
		Assert.Equal(rates, PlayerPrefs.HasKey(GameParams.RATE_GIVEN_NAME));
		Assert.Equal(rates, !menu);
	}

	[Theory]
	[InlineData("like_us")]
	[InlineData("rate_us")]
	public void LaterOnlyClosesThePrompt(string prompt)
	{
		Playing();
		GameObject menu = Scenes.Show(prompt);
		menu.SendMessage("Later");
		EngineHost.Step();
		Assert.False(menu);
		Assert.DoesNotContain("OpenURL", log.ToString());
		Assert.Equal(400, PersistManager.GetGlobalTrashCurrency());
	}

	[Fact]
	public void CarOfferSendsToTheCarsScreenWithThePromoCar()
	{
		Playing();
		GameObject menu = Scenes.Show("car_offer");
		// The offer is in place by 0.8 s with its sound; Show then loads the main menu on the cars
		// screen with the promo car flagged.
		EngineHost.Run(0.8f);
		Assert.Equal(0f, At(menu).x);
		Logged("[MusicManager] Sound level_completed");
		menu.SendMessage("Show");
		EngineHost.Step();
		Assert.Equal(MainMenuController.MenuScreen.CARS, MainMenuController.SCREEN);
		Assert.True(GameParams.SHOW_PROMO_CAR_IN_GARAGE);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void EndlessUnlockedPopupComesAndGoesToTheEpisodes()
	{
		Playing();
		GameObject popup = Scenes.Show("endless_unlocked");
		EngineHost.Run(0.8f);
		Assert.Equal(0f, At(popup).x);
		Logged("[MusicManager] Sound level_completed");
		// The popup starts moving off by 2.4 s while gameplay is still loaded, and the episodes
		// scene is loaded by 3.1 s.
		EngineHost.Run(1.6f);
		Assert.NotEqual(0f, At(popup).x);
		Assert.Equal("gameplay", Application.loadedLevelName);
		EngineHost.Run(0.7f);
		Assert.Equal("episodes", Application.loadedLevelName);
	}
}
