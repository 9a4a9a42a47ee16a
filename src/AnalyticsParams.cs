/*
 * Each event name is a public static string, grouped into home-episode, menu and general flows.
 * The class only holds the names and never reads or sends them. The fields are not readonly, so
 * any caller can reassign them at runtime.
 */
using UnityEngine;

public class AnalyticsParams{
	
	// HOME EPISODE FLOW
	
	public static string LEVEL_PASSED_PREFIX = "level_passed_";
	
	/// <summary>
	/// The prefix fields and the four powerup fields below end with an underscore. The fixed event
	/// names in the later groups do not.
	/// </summary>
	public static string LEVEL_FAILED_PREFIX = "level_failed_";
	
	public static string LEVEL_REVIVE_USED_PREFIX = "level_revive_used_";
	
	public static string LEVEL_PAID_GOGGLE_POWERUP_USED = "goggle_powerup_bought_";
	
	public static string LEVEL_PAID_MAGNET_POWERUP_USED = "magnet_powerup_bought_";
	
	public static string LEVEL_PAID_ANTIRADAR_POWERUP_USED = "antiradar_powerup_bought_";
	
	public static string LEVEL_PAID_QUICKFIX_POWERUP_USED = "quickfix_powerup_bought_";
	
	
	// MENU FLOW
	
	public static string GETCOINS_TAPJOY_COINS_EARNED = "getcoins_tapjoy_coins_earned";
	
	public static string GAMEPLAY_POWERUP_TAPJOY_COINS_EARNED = "game_powerup_tapjoy_coins_earned";
	
	public static string GAMEPLAY_REVIVE_TAPJOY_COINS_EARNED = "game_revive_tapjoy_coins_earned";
	
	public static string GAMEPLAY_AFTER_GAME_TAPJOY_COINS_EARNED = "game_after_game_tapjoy_coins_earned";
	
	public static string GETCOINS_FB_LIKE_TAPPED = "getcoins_fblike_tapped";
	
	public static string GAMPLAY_FB_LIKE_TAPPED = "game_fblike_tapped";
	
	public static string GAMPLAY_RATE_TAPPED = "game_rate_tapped";
	
	public static string ENDLESS_PLAY_DONE = "endless_play_done";
	
	public static string CAR_BOUGHT = "car_bought";
	
	
	// General
	public static string TROPHY_SCREEN_ENTERED = "trophy_screen_entered";
	/// <summary>
	/// The string logged for this field is "endless_game_started", so reports show that text rather
	/// than anything matching the field name.
	/// </summary>
	public static string ENDLESS_SCREEN_ENTERED = "endless_game_started";
	public static string CARS_SCREEN_ENTERED = "cars_screen_entered";
	
}
