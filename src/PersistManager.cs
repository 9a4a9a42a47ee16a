/*
 * Reads and writes saved progress and settings through PlayerPrefs, and each getter supplies its
 * own default when its key is absent. The unlocked-level, currency, sound and music setters also
 * copy the stored value into the matching GameParams field. The other setters only write to
 * PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs under GameParams' key names.
/// </summary>
public class PersistManager
{
	/// <summary>
	/// A trophy's key is this prefix followed by the trophy type's enum name.
	/// </summary>
	public static string TROPHY_TOTAL_PREFIX = "_TROPHY_TOTAL_PREFIX_";
	
	public static int GetLastLevelUnlocked()
	{
		// Defaults to 1, so the first level is open when nothing is saved.
		return PlayerPrefs.GetInt(GameParams.LAST_LEVEL_UNLOCKED_NAME, 1);
	}
	
	/// <summary>
	/// Never lowers the saved level.
	/// </summary>
	public static void SetNewLevelUnlocked(int level)
	{
		// With 5 saved, asking for 3 keeps 5; GameParams is refreshed from the saved value either
		// way.
		if (level > GetLastLevelUnlocked())
		{
			PlayerPrefs.SetInt(GameParams.LAST_LEVEL_UNLOCKED_NAME, level);
		}
		GameParams.LAST_UNLOCKED_LEVEL = GetLastLevelUnlocked();
	}
	
	public static int GetFuelLevel()
	{
		// A missing key reads as a full tank, MAX_FUEL_LEVEL.
		return PlayerPrefs.GetInt(GameParams.FUEL_LEVEL_NAME, GameParams.MAX_FUEL_LEVEL);
	}
	
	public static void SetFuelLevel(int fuelLevel)
	{
		PlayerPrefs.SetInt(GameParams.FUEL_LEVEL_NAME, fuelLevel);
	}
	
	public static int GetGlobalTrashCurrency()
	{
		return PlayerPrefs.GetInt(GameParams.GLOBAL_COINS_NAME, GameParams.INITIAL_GLOBAL_TRASH_CURRENCY);
	}
	
	/// <summary>
	/// Adds to the saved balance (a negative amount spends) and sets GLOBAL_TRASH_CURRENCY to it.
	/// </summary>
	public static void AddGlobalTrashCurrency(int amount)
	{
		// There is no floor: a balance of 30 plus -50 stores -20.
		int balance = GetGlobalTrashCurrency() + amount;
		PlayerPrefs.SetInt(GameParams.GLOBAL_COINS_NAME, balance);
		GameParams.GLOBAL_TRASH_CURRENCY = balance;
	}
	
	public static float GetTrophyTotalValue(Trophy.TrophyType trophyType)
	{
		return PlayerPrefs.GetFloat(TROPHY_TOTAL_PREFIX + trophyType, 0);
	}
	
	public static bool GetSound()
	{
		// Sound is on when nothing is saved, and only a stored 1 counts as on.
		return PlayerPrefs.GetInt(GameParams.SOUND_ENABLED_NAME, 1) == 1;
	}
	
	public static void SetSound(bool enabled)
	{
		PlayerPrefs.SetInt(GameParams.SOUND_ENABLED_NAME, enabled ? 1 : 0);
		GameParams.SOUND_ENABLED = enabled;
	}
	
	public static bool GetMusic()
	{
		// Music is off when nothing is saved.
		return PlayerPrefs.GetInt(GameParams.MUSIC_ENABLED_NAME, 0) == 1;
	}
	
	public static void SetMusic(bool enabled)
	{
		PlayerPrefs.SetInt(GameParams.MUSIC_ENABLED_NAME, enabled ? 1 : 0);
		GameParams.MUSIC_ENABLED = enabled;
	}
	
	public static void GiveRate()
	{
		PlayerPrefs.SetInt(GameParams.RATE_GIVEN_NAME, 1);
	}
	
	public static void GiveGameplayLike()
	{
		PlayerPrefs.SetInt(GameParams.GAMEPLAY_LIKE_GIVEN_NAME, 1);
	}
	
	/// <summary>
	/// Levels count from 1 here.
	/// </summary>
	public static void SetStarsForLevel(int level, int stars)
	{
		PlayerPrefs.SetInt(GameParams.LEVEL_STAR_NUM_PREFIX + level, stars);
	}
	
	/// <summary>
	/// The current level was passed before: it already has stars saved.
	/// </summary>
	public static bool RewardConsumed()
	{
		// The level index is zero-based and star keys are one-based, so index 0 checks the key for
		// level 1. Any saved value counts, zero stars included.
		return PlayerPrefs.HasKey(GameParams.LEVEL_STAR_NUM_PREFIX + (GameState.CURRENT_LEVEL_NUM + 1));
	}
	
	public static int GetPowerupsForFreeCounter()
	{
		return PlayerPrefs.GetInt(GameParams.GET_POWERUPS_FOR_FREE_COUNTER_NAME, 0);
	}
	
	public static void IncreasePowerupsForFreeCounter()
	{
		// Reads the count, then writes it back plus one.
		PlayerPrefs.SetInt(GameParams.GET_POWERUPS_FOR_FREE_COUNTER_NAME, GetPowerupsForFreeCounter() + 1);
	}
	
	public static float GetEndlessBestDistance()
	{
		return PlayerPrefs.GetFloat(GameParams.ENDLESS_BEST_DISTANCE_NAME, 0);
	}
	
	public static void SetEndlessBestDistance(float distance)
	{
		PlayerPrefs.SetFloat(GameParams.ENDLESS_BEST_DISTANCE_NAME, distance);
	}
	
	public static void AddTrophyToShowOnMenu()
	{
		// Adds one to the saved count, starting from 0.
		PlayerPrefs.SetInt(GameParams.TROPHIES_NUM_TO_SHOW_ON_MENU, PlayerPrefs.GetInt(GameParams.TROPHIES_NUM_TO_SHOW_ON_MENU, 0) + 1);
	}
}
