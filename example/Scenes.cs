// The scenes and prefabs that the Unity editor would hold, built with the engine stand-in's own
// API: the objects and children that the scripts look up, and the prefab fields that an inspector
// would set. Art is left out: a sprite is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Maps a screen name to its prefab, filled by Prefab during BuildPrefabs. Show and Gameplay
	/// look prefabs up here, and an unknown name throws.
	/// </summary>
	public static readonly Dictionary<string, GameObject> Screens = new Dictionary<string, GameObject>();

	/// <summary>
	/// Colour of the price labels.
	/// </summary>
	private static readonly Color green = new Color(0.2f, 0.8f, 0.2f);

	/// <summary>
	/// Inner prefabs, made once in BuildPrefabs and handed to controllers' prefab fields. They are
	/// not listed in Screens, so show cannot open them.
	/// </summary>
	private static GameObject currencyMeter, coin, fanfareStar, fuel, loading;

	public static void Register()
	{
		// Prefabs are built first, since the gameplay builder reads Screens and the loading
		// prefab.
		BuildPrefabs();
		EngineHost.RegisterScene("main_menu", MainMenu);
		EngineHost.RegisterScene("gameplay", Gameplay);
		// Episodes loads as an empty scene.
		EngineHost.RegisterScene("episodes", () => { });
		EngineHost.RegisterScene("itween_sample", ITweenSample);
	}

	/// <summary>Instantiates a screen's prefab under the middle anchor, named after the screen.</summary>
	public static GameObject Show(string screen)
	{
		// The clone is placed under anchor_middle_center when the loaded scene has one, and
		// otherwise stays a root; the renaming drops the "(Clone)" suffix.
		GameObject menu = (GameObject)Object.Instantiate(Screens[screen]);
		GameObject anchor = GameObject.Find("anchor_middle_center");
		if (anchor != null) menu.transform.parent = anchor.transform;
		menu.name = screen;
		return menu;
	}

	private static void MainMenu()
	{
		new GameObject("main_menu").AddComponent<MainMenuController>();
		foreach (string kind in new[] { "sound", "music" })
		{
			// Sound sits at x -60 and music at x 60, both at y -300. The icons are children made
			// before AudioController is added.
			GameObject button = Node(null, kind + "_button", kind == "sound" ? -60 : 60, -300);
			Node(button, kind + "_icon_on").AddComponent<tk2dSprite>();
			Node(button, kind + "_icon_off").AddComponent<tk2dSprite>();
			button.AddComponent<AudioController>();
		}
		new GameObject("startapp").AddComponent<StartAppBackAndHomePlugin>();
		new GameObject(GameParams.TAPJOY_MANAGER_NAME).AddComponent<TapjoyManager>();
	}

	private static void Gameplay()
	{
		GameObject camera = Node(null, GameParams.MAIN_CAMERA_NAME);
		GameObject middle = Node(camera, "anchor_middle_center");
		// The upper-right anchor sits half a screen right and up, e.g. (400, 240) on an 800 by 480
		// screen.
		Node(camera, "anchor_upper_right", Screen.width / 2f, Screen.height / 2f);
		string[] icons = { "goggles_icon", "magnet_icon", "antiradar_icon" };
		for (int i = 0; i < icons.Length; i++)
		{
			// Icons run left to right, 60 apart, starting 40 in from the top-left corner: on an
			// 800 by 480 screen x is -360, -300 and -240, and y is 200. They start hidden.
			Node(camera, icons[i], -Screen.width / 2f + 40 + i * 60, Screen.height / 2f - 40).SetActive(false);
		}
		new GameObject(GameParams.TAPJOY_MANAGER_NAME).AddComponent<TapjoyManager>();
		GameObject armor = Node(null, "armor");
		// ArmorController's Awake looks up armor_bar among its children, so the bar is made first.
		Node(armor, "armor_bar").AddComponent<tk2dClippedSprite>();
		armor.AddComponent<ArmorController>();
		GameObject tutorial = Node(null, "powerups_tutorial");
		Text(tutorial, "goggles", "Goggles show the police ahead");
		Text(tutorial, "magnet", "The magnet pulls in the coins");
		Text(tutorial, "antiradar", "The anti-radar hides you from the police");
		tutorial.AddComponent<PowerupsTutorialController>();
		GameObject store = Node(middle, "in_game_store");
		// One and a half screen heights below the middle anchor, e.g. y -720 on a 480-high screen,
		// at the in-game menu depth.
		store.transform.localPosition = new Vector3(0, -Screen.height * 3f / 2f, SpawnParams.Z_INGAME_MENU);
		Text(Node(store, "quick_fix_item"), "item_price_value", "");
		store.SetActive(false);
		store.AddComponent<InGameStoreController>();
		// GameController's Start finds the camera, powerups_tutorial and armor objects by name,
		// all made above. Its prefab fields are filled here, before it instantiates the shop.
		GameObject manager = new GameObject(GameParams.GAME_CONTROLLER_NAME);
		manager.AddComponent<SpawnController>();
		GameController controller = manager.AddComponent<GameController>();
		controller.beforeStartShopPrefab = Screens["before_start_shop"];
		controller.levelFailedMenuPrefab = Screens["level_failed"];
		controller.endlessFailedMenuPrefab = Screens["endless_failed"];
		controller.loadingPrefab = loading;
	}

	private static void ITweenSample()
	{
		Node(null, "move_sample", -2, 0).AddComponent<MoveSample>();
		Node(null, "rotate_sample", 2, 0).AddComponent<RotateSample>();
		new GameObject("sample_info").AddComponent<SampleInfo>();
	}

	private static void BuildPrefabs()
	{
		currencyMeter = EngineHost.Prefab("currency_meter");
		Text(currencyMeter, "trash_currency_value", "");
		coin = EngineHost.Prefab("coin");
		coin.AddComponent<tk2dSprite>();
		coin.AddComponent<FanfareCoinController>();
		fanfareStar = EngineHost.Prefab("fanfare_star");
		fanfareStar.AddComponent<tk2dSprite>();
		fanfareStar.AddComponent<FanfareStarController>();
		fuel = EngineHost.Prefab("fuel");
		Text(fuel, "fuel_value", "");
		fuel.AddComponent<FuelController>();
		loading = EngineHost.Prefab("loading");
		Text(loading, "loading_text", "Loading...");

		// Prefab also records each of these screens under its name in Screens.
		GameObject shop = Prefab("before_start_shop");
		// Three boosters, at x -200, 0 and 200.
		Booster(shop, "goggle_booster", -200);
		Booster(shop, "magnet_booster", 0);
		Booster(shop, "anti_radar_booster", 200);
		Text(Node(shop, "gp_currency_meter", 0, 200), "trash_currency_value", "");
		Text(shop, "exit_button", "Exit", 0, -250);
		shop.AddComponent<BeforeStartShopController>();

		GameObject pause = Prefab("pause_menu");
		Text(pause, "resume_button", "Resume", 0, 50);
		Text(pause, "menu_button", "Menu", 0, -50);
		pause.AddComponent<PauseMenuController>().loadingTextPrefab = loading;

		GameObject revive = Prefab("revive_menu");
		Node(revive, "revive_value", 0, 100).AddComponent<tk2dClippedSprite>();
		Text(Node(revive, "revive_button"), "item_price_value", "").color = green;
		Text(revive, "item_need_coins", "Need coins!", 0, -60);
		Text(revive, "exit_button", "No thanks", 0, -200);
		revive.AddComponent<ReviveController>().currencyMeterPrefab = currencyMeter;

		GameObject completed = Prefab("level_completed");
		Text(completed, "level_num_value", "", 0, 300);
		// Three stars, at i times 100 minus 200: x -100, 0 and 100.
		for (int i = 1; i <= 3; i++) Node(completed, "star_" + i + "_value", i * 100 - 200, 200).AddComponent<tk2dSprite>();
		Counter(completed, "level_completed_reward", "reward_value", 200);
		LevelCompletedController completedController = EndScreen(completed, "Next", "Get coins").AddComponent<LevelCompletedController>();
		completedController.fanfareStarPrefab = fanfareStar;
		completedController.currencyMeterPrefab = currencyMeter;
		completedController.coinPrefab = coin;

		// The level failed screen also gets the fuel prefab, which the endless one does not.
		LevelFailedController failedController = EndScreen(Failed(Prefab("level_failed")), "Restart", "Menu", "Get coins").AddComponent<LevelFailedController>();
		failedController.fanfareStarPrefab = fanfareStar;
		failedController.currencyMeterPrefab = currencyMeter;
		failedController.coinPrefab = coin;
		failedController.fuelPrefab = fuel;

		GameObject endless = Prefab("endless_failed");
		// The best badge sits 40 above the distance counter.
		GameObject distance = Counter(endless, "distance", "distance_value", 0, 150);
		Text(distance, "best_distance_badge", "Best!", 0, 40);
		EndlessFailedController endlessController = EndScreen(Failed(endless), "Restart", "Menu", "Get coins").AddComponent<EndlessFailedController>();
		endlessController.fanfareStarPrefab = fanfareStar;
		endlessController.currencyMeterPrefab = currencyMeter;
		endlessController.coinPrefab = coin;

		GameObject like = Prefab("like_us");
		Text(like, "likeus_reward_value", "");
		like.AddComponent<LikeUsController>();
		Prefab("rate_us").AddComponent<RateUsController>();
		Prefab("car_offer").AddComponent<CarOfferController>();
		Prefab("endless_unlocked").AddComponent<EndlessUnlockedController>();
	}

	/// <summary>
	/// Stores the new prefab, then returns it; a repeated name replaces the earlier entry.
	/// </summary>
	private static GameObject Prefab(string screen) => Screens[screen] = EngineHost.Prefab(screen);

	private static GameObject Failed(GameObject screen)
	{
		// Both labels share one spot, at y 300.
		Text(screen, "wrecked", "Wrecked!", 0, 300);
		Text(screen, "busted", "Busted!", 0, 300);
		return screen;
	}

	/// <summary>The counters and buttons that the three end-of-race screens share.</summary>
	private static GameObject EndScreen(GameObject screen, params string[] buttonLabels)
	{
		// The coins counter sits at x -200 with its icon 40 to its left, diamonds sit at x 0, and
		// the buttons form a row at y -250.
		Node(Counter(screen, "coins", "coins_value", -200), "coins_icon", -40, 0).AddComponent<tk2dSprite>();
		Counter(screen, "diamonds", "diamonds_value", 0);
		GameObject buttons = Node(screen, "buttons", 0, -250);
		for (int i = 0; i < buttonLabels.Length; i++)
		{
			// Button names come from the labels, lower-cased with spaces turned to underscores:
			// "Get coins" gives get_coins_button. Buttons sit 150 apart starting at x -150, so
			// three labels land at -150, 0 and 150.
			Text(buttons, buttonLabels[i].ToLowerInvariant().Replace(' ', '_') + "_button", buttonLabels[i], i * 150 - 150, 0);
		}
		return screen;
	}

	/// <summary>
	/// A node holding an empty text child, which is named after the value.
	/// </summary>
	private static GameObject Counter(GameObject screen, string name, string value, float x, float y = 0)
	{
		GameObject field = Node(screen, name, x, y);
		Text(field, value, "");
		return field;
	}

	private static void Booster(GameObject shop, string name, float x)
	{
		GameObject booster = Node(shop, name, x, 0);
		// The price and Free labels overlap at y -60, with the need-coins label below at -90.
		Text(Node(booster, "item_price", 0, -60), "item_price_value", "").color = green;
		Text(booster, "item_free", "Free", 0, -60);
		Text(booster, "item_need_coins", "Need coins!", 0, -90);
		Node(booster, "tick", 40, 40).AddComponent<tk2dSprite>();
	}

	private static GameObject Node(GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject node = new GameObject(name);
		// Parenting comes before the position, so x and y are local to the parent; z is always 0.
		if (parent != null) node.transform.parent = parent.transform;
		node.transform.localPosition = new Vector3(x, y, 0);
		return node;
	}

	private static tk2dTextMesh Text(GameObject parent, string name, string text, float x = 0, float y = 0)
	{
		tk2dTextMesh mesh = Node(parent, name, x, y).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		// Committed so the text takes effect; Program.Print shows the committed text.
		mesh.Commit();
		return mesh;
	}
}
