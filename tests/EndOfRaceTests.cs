using UnityEngine;
using Xunit;

/// <summary>
/// The end-of-race screens: level completed, level failed and endless failed, with their fanfare.
/// </summary>
public class EndOfRaceTests : GameTest
{
	private static GameObject Meter => Child(Find("anchor_upper_right"), "currency_meter(Clone)");

	private GameObject Finish(string screen, int coins, int diamonds, int level = 1, int distance = 0)
	{
		Playing(level);
		GameState.CURRENT_DISTANCE = distance;
		GameState.COINS_COLLECTED = coins;
		GameState.DIAMONDS_COLLECTED = diamonds;
		return Scenes.Show(screen);
	}

	[Fact]
	public void LevelCompletedCountsStarsAndPaysTheFirstPass()
	{
		GameObject screen = Finish("level_completed", 40, 3, 3);
		Assert.Equal(499, PersistManager.GetGlobalTrashCurrency());
		Assert.Equal(2, PlayerPrefs.GetInt(GameParams.LEVEL_STAR_NUM_PREFIX + 3));
		Assert.Equal("400", Text(Meter, "trash_currency_value").CommittedText);
		EngineHost.Run(1.2f);
		Assert.Equal(new[] { "40", "3", "50" }, new[] { Text(screen, "coins_value").CommittedText,
			Text(screen, "diamonds_value").CommittedText, Text(screen, "reward_value").CommittedText });
		EngineHost.Run(0.4f);
		Assert.True(Shown(screen, "star_1_value"));
		Assert.False(Shown(screen, "star_2_value"));
		EngineHost.Run(1.4f);
		Assert.True(Shown(screen, "star_2_value"));
		Assert.False(Shown(screen, "star_3_value") || Shown(screen, "buttons"));
		EngineHost.Run(3f);
		Assert.Equal("99", Text(screen, "coins_value").CommittedText);
		Assert.Equal("499", Text(Meter, "trash_currency_value").CommittedText);
		Assert.True(Shown(screen, "buttons"));
		Assert.False(Shown(screen, "level_completed_reward"));
		Logged("[Chartboost] interstitial shown");
	}

	[Fact]
	public void LevelPassedBeforePaysNoReward()
	{
		PersistManager.SetStarsForLevel(1, 1);
		GameObject screen = Finish("level_completed", 40, 3);
		Assert.Equal(449, PersistManager.GetGlobalTrashCurrency());
		Assert.False(Shown(screen, "level_completed_reward"));
		Assert.Equal(3, PlayerPrefs.GetInt(GameParams.LEVEL_STAR_NUM_PREFIX + 1));
		EngineHost.Run(6f);
		Assert.True(Shown(screen, "star_3_value") && Shown(screen, "buttons"));
		Assert.Equal("449", Text(Meter, "trash_currency_value").CommittedText);
	}

	[Fact]
	public void NextLevelUnlocksItAndPlaysIt()
	{
		GameObject screen = Finish("level_completed", 40, 3, 3);
		EngineHost.Run(6f);
		screen.SendMessage("NextLevel");
		EngineHost.Run(0.1f);
		Assert.Equal(4, PersistManager.GetLastLevelUnlocked());
		Assert.Equal("gameplay", Application.loadedLevelName);
		Assert.Equal(3, GameState.CURRENT_LEVEL_NUM);
		Assert.True(Find("before_start_shop(Clone)"));
	}

	[Theory]
	[InlineData("level_completed")]
	[InlineData("level_failed")]
	[InlineData("endless_failed")]
	public void GetCoinsOpensTheOfferWall(string screen)
	{
		GameObject menu = Finish(screen, 0, 0);
		int coins = GameParams.GLOBAL_TRASH_CURRENCY;
		menu.SendMessage("GetCoins");
		Logged("[Tapjoy] offer wall opened");
		Assert.Equal(coins, GameParams.GLOBAL_TRASH_CURRENCY);
	}

	[Theory]
	[InlineData(5, GameState.GameResult.FAIL_BUSTED, "busted", 1)]
	[InlineData(4, GameState.GameResult.FAIL_DESTROY, "wrecked", 0)]
	public void LevelFailedPaysAndFliesTheGainToTheMeter(int level, GameState.GameResult result, string shown, int interstitials)
	{
		GameState.GAME_RESULT = result;
		GameObject screen = Finish("level_failed", 20, 3, level);
		GameState.GAME_RESULT = result;
		Assert.Equal(429, PersistManager.GetGlobalTrashCurrency());
		EngineHost.Run(0.1f);
		Assert.True(Shown(screen, shown));
		Assert.False(Shown(screen, shown == "busted" ? "wrecked" : "busted"));
		EngineHost.Run(4f);
		Assert.Equal("29", Text(screen, "coins_value").CommittedText);
		Assert.Equal("429", Text(Meter, "trash_currency_value").CommittedText);
		Assert.True(Shown(screen, "buttons") && Find("fuel(Clone)"));
		Logged("[MusicManager] Sound coins_scattering");
		Assert.Equal(interstitials, Count("[Chartboost] interstitial shown"));
	}

	[Fact]
	public void SmallGainShowsAtOnce()
	{
		GameObject screen = Finish("level_failed", 4, 2, 6);
		EngineHost.Run(3f);
		Assert.Equal("410", Text(Meter, "trash_currency_value").CommittedText);
		Assert.True(Shown(screen, "buttons"));
		Assert.DoesNotContain("coins_scattering", log.ToString());
		Assert.Equal(0, Count("[Chartboost] interstitial shown"));
	}

	[Theory]
	[InlineData(GameState.GameMode.NORMAL, 7, 6, true)]
	[InlineData(GameState.GameMode.NORMAL, 0, 0, false)]
	[InlineData(GameState.GameMode.ENDLESS, 7, 7, true)]
	public void RestartAfterAFailureUsesFuel(GameState.GameMode mode, int fuel, int fuelLeft, bool afterFailure)
	{
		GameState.GAMEPLAY = mode;
		PersistManager.SetFuelLevel(fuel);
		GameObject screen = Finish("level_failed", 0, 0);
		GameObject manager = Find("game_manager");
		EngineHost.Run(3f);
		Assert.Equal(mode == GameState.GameMode.NORMAL, (bool)Find("fuel(Clone)"));
		if (mode == GameState.GameMode.NORMAL) Assert.Equal(fuel.ToString(), Text(Find("fuel(Clone)"), "fuel_value").CommittedText);
		screen.SendMessage("Restart");
		Assert.True(Find("loading(Clone)"));
		EngineHost.Step();
		Assert.False(manager);
		Assert.Equal("gameplay", Application.loadedLevelName);
		Assert.Equal(fuelLeft, PersistManager.GetFuelLevel());
		Assert.Equal(afterFailure, StartLevelController.AFTER_LEVEL_FAILED);
	}

	[Theory]
	[InlineData("level_failed", "episodes")]
	[InlineData("endless_failed", "main_menu")]
	public void GoToMenuLeavesTheRace(string screen, string scene)
	{
		Finish(screen, 0, 0).SendMessage("GoToMenu");
		EngineHost.Step();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void EndlessRestartReloadsGameplay()
	{
		GameState.GAMEPLAY = GameState.GameMode.ENDLESS;
		GameObject screen = Finish("endless_failed", 0, 0);
		GameObject manager = Find("game_manager");
		screen.SendMessage("Restart");
		EngineHost.Step();
		Assert.False(manager);
		Assert.Equal("gameplay", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1200, true)]
	[InlineData(1000, false)]
	public void EndlessFailedSavesOnlyABetterDistance(int distance, bool record)
	{
		GameState.GAMEPLAY = GameState.GameMode.ENDLESS;
		PersistManager.SetEndlessBestDistance(1000f);
		GameObject screen = Finish("endless_failed", 20, 3, 1, distance);
		Assert.Equal(429, PersistManager.GetGlobalTrashCurrency());
		EngineHost.Run(5f);
		Assert.Equal(new[] { "29", "" + distance, "429" }, new[] { Text(screen, "coins_value").CommittedText,
			Text(screen, "distance_value").CommittedText, Text(Meter, "trash_currency_value").CommittedText });
		Assert.Equal(record ? distance : 1000f, PersistManager.GetEndlessBestDistance());
		Assert.Equal(record, Shown(screen, "best_distance_badge"));
		Assert.Equal(record ? 1 : 0, PlayerPrefs.GetInt(GameParams.TROPHIES_NUM_TO_SHOW_ON_MENU));
	}

	[Theory]
	[InlineData("level_completed")]
	[InlineData("level_failed")]
	[InlineData("endless_failed")]
	public void FanfareCoinsLandOnTheMeterAndStarsFadeAway(string screen)
	{
		Finish(screen, 40, 0, 3);
		GameObject coin = null;
		for (int i = 0; i < 600 && !coin; i++)
		{
			EngineHost.Step();
			coin = GameObject.Find("coin(Clone)");
		}
		Assert.Equal(Find("anchor_middle_center").transform, coin.transform.parent);
		EngineHost.Run(29 / 60f);
		Vector3 at = coin.transform.localPosition;
		Assert.True(System.Math.Abs(at.x - 140f) < 15f && System.Math.Abs(at.y - 360f) < 15f, "coin at " + at);
		GameObject star = GameObject.Find("fanfare_star(Clone)");
		Assert.Equal(Find("anchor_upper_right").transform, star.transform.parent);
		EngineHost.Step();
		Assert.False(coin);
		Assert.True(star.GetComponent<tk2dSprite>().color.a < 1f);
		EngineHost.Run(1.9f);
		Assert.False(star);
	}
}
