/*
 * Holds the game's shared settings and runtime state as public statics: name strings, prices,
 * trophy thresholds, and values loaded or computed at startup. InitParams is the entry point. It
 * copies level, fuel and currency from PersistManager, calls SetPubParams to set the five
 * publishing flags from PUB_TYPE, and calls SetRoadMargins to build the lane geometry for the
 * current display scheme. It then loads the trophy totals. Until those methods run, the flags and
 * road fields hold false or zero, and LANE_ANCHOR_POINTS is null.
 */
using UnityEngine;

public class GameParams
{
	
	// PUB PLATFORM PARAMS
	public static PubType PUB_TYPE = PubType.GARVIVIO_ANDROID;
	
	/// <summary>
	/// These five flags start false and are set by SetPubParams. BannerManager and
	/// InterstitialManager return early when BANNER_ENABLED or INTERSTITIAL_ENABLED is false.
	/// </summary>
	public static bool FACEBOOK_ENABLED;
	public static bool RATE_US_ENABLED;
	public static bool BANNER_ENABLED;
	public static bool INTERSTITIAL_ENABLED;
	public static bool GIVE_FREE_COINS;
	
	// END OF PUB PLATFORM PARAMS
	
	public static bool TEST_NO_HERO_COLLISION = false;
	
	
	public static string ANDROID_RATE_APP_LINK =
			"market://details?id=com.example.racer";
	
	
	public static string QUATANEX_MORE_GAMES_LINK = 
			"http://list.games.example/android?language=en&tag=games";
	
	
	public static bool RES_ON_MOBILE = true;
	/// <summary>
	/// AudioController reads these two flags as the current state when the player toggles music or
	/// sound.
	/// </summary>
	public static bool MUSIC_ENABLED = false;
	public static bool SOUND_ENABLED = true;
	/// <summary>
	/// Evaluated once, when the class is first initialised. It is true only on the iPhone and
	/// Android players.
	/// </summary>
	public static bool TOUCHABLE = Application.platform == RuntimePlatform.IPhonePlayer ||
								   Application.platform == RuntimePlatform.Android;
	
	// Current trash currency of player
	public static int GLOBAL_TRASH_CURRENCY = INITIAL_GLOBAL_TRASH_CURRENCY;
	
	// OBJECT NAME CONSTANS
	public static string MAIN_CAMERA_NAME = "main_camera";
	
	public static string ROUTE_CAMERA_NAME = "route_camera";
	
	public static string MENU_CAMERA_NAME = "menu_camera";
	
	public static string TAPJOY_MANAGER_NAME = "tapjoy_manager";
	
	public static string MENU_RACE_BUTTON_NAME = "1_race_button";
	
	public static string MENU_CHESS_NAME = "chess_stripe";
	
	public static string MENU_GAME_LOGO_NAME = "game_logo";
	
	public static string MENU_RACE_BTN_PULS_NAME = "_MENU_RACE_BTN_PULS_NAME_";
	
	public static string EPISODE_EP_CAM_NAME = "episode_camera";
	
	public static string EPISODE_RACE_BTN_PULS_NAME = "_EPISODE_RACE_BTN_PULS_NAME_";
	
	public static string LAST_LEVEL_UNLOCKED_NAME = "_LAST_LEVEL_UNLOCKED_NAME_";
	
	public static string EPISODE_UNLOCKED_NOTIFIED_PREFIX = "_EPISODE_UNLOCKED_NOTIFIED_PREFIX_";
	
	public static string ENDLESS_UNLOCKED_NAME = "_ENDLESS_UNLOCKED_NAME_";
	
	public static string ENDLESS_BEST_DISTANCE_NAME = "_ENDLESS_BEST_DISTANCE_NAME_";
	
	// HOW MUCH LEVEL SHOULD BE UNLOCKED TO HAVE ENDLESS RACE
	public static int LEVEL_NUM_TO_UNLOCK_ENDLESS = 10;
	
	public static string LEVEL_STAR_NUM_PREFIX = "level_star_num_";
	
	/// <summary>
	/// Both default to 1 until InitParams replaces them; there SELECTED_LEVEL takes the last
	/// unlocked level.
	/// </summary>
	public static int LAST_UNLOCKED_LEVEL = 1;
	
	public static int SELECTED_LEVEL = 1;
	
	public static int SELECTED_CAR = 0;
	
	public static int MAX_FUEL_LEVEL = 7;
	
	/// <summary>
	/// Static initializers run in declaration order, so this reads MAX_FUEL_LEVEL as 7. Moving it
	/// above that declaration would make it 0. InitParams later replaces it with the stored fuel
	/// level.
	/// </summary>
	public static int FUEL_LEVEL = MAX_FUEL_LEVEL;
	
	public static string FUEL_LEVEL_NAME = "_FUEL_LEVEL_NAME_";
	
	public static string CAR_GROUP_OBJECT_NAME = "cars";
	
	public static string HERO_TAG_NAME = "hero";
	
	public static string GAME_CONTROLLER_NAME = "game_manager";
	
	public static string MAIN_BACKGROUND_NAME = "main_bg";
	
	public static string GAME_LOGO_NAME = "game_logo";
	
	public static int DIAMOND_TO_COIN_CONVERTION_RATIO = 3;
	
	/// <summary>
	/// Because this is a const, the GLOBAL_TRASH_CURRENCY initializer above already gets 400 even
	/// though this line comes later. InitParams then overwrites that value with the stored amount.
	/// </summary>
	public const int INITIAL_GLOBAL_TRASH_CURRENCY = 400;
	
	public static int GOOGLES_UNIT_PRICE = 300;
	
	public static int MAGNET_UNIT_PRICE = 300;
	
	public static int ANTIRADAR_UNIT_PRICE = 300;
	
	public static int QUICK_FIX_UNIT_PRICE = 200;
	
	public static int FILL_TANK_PRICE = 500;
	
	public static int REVIVE_UNIT_PRICE = 400;
	
	/// <summary>
	/// 0.02 s is Unity's default fixed timestep, which gives 50 physics steps per second.
	/// </summary>
	public static float DEFAULT_FIXED_TIMESTAMP = 0.02f;
	
	// COMMANDS CONTROLLER
	
	public static string UPPER_LEFT_ANCHOR_NAME = "upper_left_anchor";
	
	public static string UPPER_RIGHT_ANCHOR_NAME = "upper_right_anchor";
	
	public static string MIDDLE_LEFT_ANCHOR_NAME = "middle_left_anchor";
	
	public static string LOWER_RIGHT_ANCHOR_NAME = "lower_right_anchor";
	
	public static string LOWER_LEFT_ANCHOR_NAME = "lower_left_anchor";
	
	// TUTORIAL
	
	public static string TUTORIAL_DONE_PREFIX_NAME = "_TUTORIAL_DONE_PREFIX_NAME_";
	
	public static string ARMOR_TUTORIAL_NAME = "_ARMOR_TUTORIAL_NAME_";
	
	public static string FIRST_PLAY_NAME = "_FIRST_PLAY_NAME_";
	
	public static string TUTORIAL_DISTANCE_NAME = "_TUTORIAL_DISTANCE_NAME_";
	
	public static string TUTORIAL_COINS_NAME = "_TUTORIAL_COINS_NAME_";
	
	public static string TUTORIAL_DIAMONDS_NAME = "_TUTORIAL_DIAMONDS_NAME_";
	
	public static string TUTORIAL_MAFIA_CAR_NAME = "_TUTORIAL_MAFIA_CAR_NAME_";
	
	public static string TUTORIAL_BANK_CAR_NAME = "_TUTORIAL_BANK_CAR_NAME_";
	
	public static string TROPHIES_SCROLLED_UP = "_TROPHIES_SCROLLED_UP_";
	
	public static string TROPHIES_NUM_TO_SHOW_ON_MENU = "_TROPHIES_NUM_TO_SHOW_ON_MENU_";
	
	// PERSISTENCE 
	
	public static string MUSIC_ENABLED_NAME = "music_enabled";
	
	public static string SOUND_ENABLED_NAME = "sound_enabled";
	
	public static string CAR_SELECTED_NAME = "car_selected";
	
	public static string GLOBAL_COINS_NAME = "global_coins";
	
	public static string LIKE_GIVEN_NAME = "like_given";
	
	public static string GAMEPLAY_LIKE_GIVEN_NAME = "_GAMEPLAY_LIKE_GIVEN_NAMES_";
	
	public static string LIKE_RATE_COUNTER_NAME = "_LIKE_RATE_COUNTER_NAME_";
	
	public static string LIKE_RATE_SWITCH_VALUE_NAME = "_LIKE_RATE_SWITCH_VALUE_NAME_";
	
	public static string RATE_GIVEN_NAME = "rate_given";
	
	public static string BEST_DISTANCE_NAME = "best_distance";
	
	public static string TUTORIAL_DONE_NAME = "tutorial_done";
	
	public static string FUEL_POPUP_SHOWN_NAME = "_fuel_popup_shown_";
	
	// LIKE US REWARD
	public static int LIKEUS_COIN_AWARD = 300;
	
	// NEW CAR OFFER
	public static int NEW_CAR_02_PROMO_PRIZE = 0;
	
	public static string NEW_CAR_OFFER_SHOWN = "_NEW_CAR_OFFER_SHOWN_";
	
	public static int OFFER_CAR_ID = 0;
	
	public static bool SHOW_PROMO_CAR_IN_GARAGE = false;
	
	// GET POWERUPS FOR FREE COUNTER
	public static string GET_POWERUPS_FOR_FREE_COUNTER_NAME = "_GET_POWERUPS_FOR_FREE_COUNTER_NAME_";
	
	// TROPHY PARAMS
	public static float TROPHY_DIST_1 = 50000;
	/// <summary>
	/// Each trophy kind has three thresholds rising from tier 1 to tier 3. For distance they are
	/// 50000, 100000 and 200000.
	/// </summary>
	public static float TROPHY_DIST_2 = 100000;
	public static float TROPHY_DIST_3 = 200000;
	
	public static float TROPHY_COINS_1 = 4000;
	public static float TROPHY_COINS_2 = 10000;
	public static float TROPHY_COINS_3 = 20000;
	
	public static float TROPHY_OPO_1 = 2000;
	public static float TROPHY_OPO_2 = 4000;
	public static float TROPHY_OPO_3 = 7000;
	
	public static float TROPHY_KILL_1 = 100;
	public static float TROPHY_KILL_2 = 250;
	public static float TROPHY_KILL_3 = 500;
	
	public static float TROPHY_MAX_SPEED_1 = 280;
	public static float TROPHY_MAX_SPEED_2 = 310;
	public static float TROPHY_MAX_SPEED_3 = 350;
	
	public static float TROPHY_GOGGLES_1 = 5;
	public static float TROPHY_GOGGLES_2 = 20;
	public static float TROPHY_GOGGLES_3 = 100;
	
	public static float TROPHY_DIAMONDS_1 = 200;
	public static float TROPHY_DIAMONDS_2 = 500;
	public static float TROPHY_DIAMONDS_3 = 1000;
	
	public static float TROPHY_TOTAL_DIST;
	/// <summary>
	/// The totals hold zero until InitParams loads them, one PersistManager call per
	/// Trophy.TrophyType.
	/// </summary>
	public static float TROPHY_TOTAL_COINS;
	public static float TROPHY_TOTAL_OPO;
	public static float TROPHY_TOTAL_KILL;
	/// <summary>
	/// Loaded from the ACCEL trophy type in InitParams.
	/// </summary>
	public static float TROPHY_TOTAL_MAX_SPEED;
	public static float TROPHY_TOTAL_GOGGLES;
	public static float TROPHY_TOTAL_DIAMONDS;
	
	// ROAD PARAMS
	
	public static float ROAD_LEFT_MARGIN;
	/// <summary>
	/// These stay zero until SetRoadMargins runs.
	/// </summary>
	public static float ROAD_RIGHT_MARGIN;
	public static float ROAD_LANE_WIDTH;
	public static int ROAD_LANE_NUM;
	
	// Lanes anchor points
	public static float[] LANE_ANCHOR_POINTS;
	
	/// <summary>
	/// Premium Android turns off all ads, social links and free coins; the other listed types
	/// enable all five, except rate-us on GARVIVIO_ANDROID.
	/// </summary>
	public static void SetPubParams()
	{
		// A PUB_TYPE matching none of the four branches leaves every flag at its previous value,
		// which is false on the first call.
		if (PUB_TYPE == PubType.GARVIVIO_QUATANEX)
		{
			FACEBOOK_ENABLED		  = true;
			RATE_US_ENABLED		      = true;
			BANNER_ENABLED			  = true;
			INTERSTITIAL_ENABLED	  = true;
			GIVE_FREE_COINS 		  = true;
		}
		else if (PUB_TYPE == PubType.GARVIVIO_ANDROID)
		{
			FACEBOOK_ENABLED		  = true;
			RATE_US_ENABLED		      = false;
			BANNER_ENABLED			  = true;
			INTERSTITIAL_ENABLED	  = true;
			GIVE_FREE_COINS 		  = true;
		}
		else if (PUB_TYPE == PubType.GARVIVIO_IOS)
		{
			FACEBOOK_ENABLED		  = true;
			RATE_US_ENABLED		      = true;
			BANNER_ENABLED			  = true;
			INTERSTITIAL_ENABLED	  = true;
			GIVE_FREE_COINS 		  = true;
		}
		else if (PUB_TYPE == PubType.GARVIVIO_PREMIUM_ANDROID)
		{
			FACEBOOK_ENABLED		  = false;
			RATE_US_ENABLED		      = false;
			BANNER_ENABLED			  = false;
			INTERSTITIAL_ENABLED	  = false;
			GIVE_FREE_COINS 		  = false;
		}
		
		// Logs the type and the five resulting flags so a build's configuration can be read from
		// the device log.
		Debug.Log ( "[SetPubParams] PUB_TYPE -> " + PUB_TYPE );	
		
		Debug.Log ( "[SetPubParams] FACEBOOK_ENABLED -> " + FACEBOOK_ENABLED );
		Debug.Log ( "[SetPubParams] RATE_US_ENABLED -> " + RATE_US_ENABLED  );
		Debug.Log ( "[SetPubParams] BANNER_ENABLED -> " + BANNER_ENABLED	 );
		Debug.Log ( "[SetPubParams] INTERSTITIAL_ENABLED -> " + INTERSTITIAL_ENABLED );
		Debug.Log ( "[SetPubParams] GIVE_FREE_COINS -> " + GIVE_FREE_COINS );
	}
	
	/// <summary>
	/// Chooses HD or SD geometry from PortingHelper.SCHEME_HD at the time of the call, so that flag
	/// must already hold its final value. Each call builds a new anchor array; both schemes use 14
	/// lanes.
	/// </summary>
	public static void SetRoadMargins()
	{
		if (PortingHelper.SCHEME_HD) {
			ROAD_LANE_WIDTH 		= 52;
			ROAD_LEFT_MARGIN  		= 4;
			ROAD_RIGHT_MARGIN 		= 765;
			ROAD_LANE_NUM 	  		= 14;
			
			// The array length comes from ROAD_LANE_NUM, but indices 0 to 13 are written one by
			// one. Changing the lane count therefore needs matching assignment lines.
			LANE_ANCHOR_POINTS 		= new float[ROAD_LANE_NUM];
			
			// Each anchor adds half the lane width to a per-lane offset. Lane 0 uses the left
			// margin: 4 + 52/2 = 30. Lane 13 gives 714 + 26 = 740. ROAD_RIGHT_MARGIN is not used
			// here.
			LANE_ANCHOR_POINTS[0]	= ROAD_LEFT_MARGIN     + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[1]	= 59  + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[2]	= 109 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[3]	= 167 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[4]	= 219 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[5]	= 274 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[6]	= 329 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[7]	= 384 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[8]	= 439 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[9]	= 494 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[10]  = 549 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[11]  = 604 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[12]  = 659 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[13]  = 714 + ROAD_LANE_WIDTH/2;
		}
		else { // SD
			ROAD_LANE_WIDTH 		= 32;
			ROAD_LEFT_MARGIN  		= 2;
			ROAD_RIGHT_MARGIN 		= 459;
			ROAD_LANE_NUM 	  		= 14;
			
			LANE_ANCHOR_POINTS 		= new float[ROAD_LANE_NUM];
			
			// Same rule at SD size: lane 0 is 2 + 32/2 = 18 and lane 13 is 428 + 16 = 444.
			LANE_ANCHOR_POINTS[0]	= ROAD_LEFT_MARGIN     + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[1]	= 34  + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[2]	= 68  + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[3]	= 102 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[4]	= 132 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[5]	= 164 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[6]	= 197 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[7]	= 230 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[8]	= 263 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[9]	= 296 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[10]  = 329 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[11]  = 362 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[12]  = 395 + ROAD_LANE_WIDTH/2;
			LANE_ANCHOR_POINTS[13]  = 428 + ROAD_LANE_WIDTH/2;
		}
	}
	
	/// <summary>
	/// SetRoadMargins is called from here, so PortingHelper.SCHEME_HD must be set before this runs.
	/// </summary>
	public static void InitParams()
	{
		LAST_UNLOCKED_LEVEL  	 = PersistManager.GetLastLevelUnlocked();
		
		// Copies the value loaded just above, so this line must stay after it. Level selection
		// starts at the newest unlocked level.
		SELECTED_LEVEL		 	 = LAST_UNLOCKED_LEVEL;
		
		FUEL_LEVEL				 = PersistManager.GetFuelLevel();
		
		GLOBAL_TRASH_CURRENCY    = PersistManager.GetGlobalTrashCurrency();
		
		SetPubParams();
		
		SetRoadMargins();
		
		TROPHY_TOTAL_DIST = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.DIST);
		TROPHY_TOTAL_COINS = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.COINS);
		TROPHY_TOTAL_OPO = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.OPO);
		TROPHY_TOTAL_KILL = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.KILL);
		TROPHY_TOTAL_MAX_SPEED = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.ACCEL);
		TROPHY_TOTAL_GOGGLES = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.GOGGLES);
		TROPHY_TOTAL_DIAMONDS = PersistManager.GetTrophyTotalValue(Trophy.TrophyType.DIAMONDS);
	}
}
