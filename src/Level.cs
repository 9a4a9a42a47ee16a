/// <summary>
/// The episode's levels, by zero-based index: the reward paid the first time a level is passed and
/// the criteria its stars are counted by.
/// </summary>
public class Level
{
	public enum LevelType
	{
		COINS,
		DISTANCE
	}
	
	/// <summary>
	/// Thirty entries that alternate by index: even indices are COINS levels with only a coin
	/// criterion, and odd ones are DISTANCE levels with only a distance criterion. The reward rises
	/// by 25 every three entries, from 50 to 275. The coin criterion rises by 10 per coins level,
	/// from 40 to 180, and the distance by 250 per distance level, from 1000 to 4500.
	/// </summary>
	public static Level[] LEVELS = new Level[]
	{
		new Level(50, LevelType.COINS, 40, 0),
		new Level(50, LevelType.DISTANCE, 0, 1000),
		new Level(50, LevelType.COINS, 50, 0),
		new Level(75, LevelType.DISTANCE, 0, 1250),
		new Level(75, LevelType.COINS, 60, 0),
		new Level(75, LevelType.DISTANCE, 0, 1500),
		new Level(100, LevelType.COINS, 70, 0),
		new Level(100, LevelType.DISTANCE, 0, 1750),
		new Level(100, LevelType.COINS, 80, 0),
		new Level(125, LevelType.DISTANCE, 0, 2000),
		new Level(125, LevelType.COINS, 90, 0),
		new Level(125, LevelType.DISTANCE, 0, 2250),
		new Level(150, LevelType.COINS, 100, 0),
		new Level(150, LevelType.DISTANCE, 0, 2500),
		new Level(150, LevelType.COINS, 110, 0),
		new Level(175, LevelType.DISTANCE, 0, 2750),
		new Level(175, LevelType.COINS, 120, 0),
		new Level(175, LevelType.DISTANCE, 0, 3000),
		new Level(200, LevelType.COINS, 130, 0),
		new Level(200, LevelType.DISTANCE, 0, 3250),
		new Level(200, LevelType.COINS, 140, 0),
		new Level(225, LevelType.DISTANCE, 0, 3500),
		new Level(225, LevelType.COINS, 150, 0),
		new Level(225, LevelType.DISTANCE, 0, 3750),
		new Level(250, LevelType.COINS, 160, 0),
		new Level(250, LevelType.DISTANCE, 0, 4000),
		new Level(250, LevelType.COINS, 170, 0),
		new Level(275, LevelType.DISTANCE, 0, 4250),
		new Level(275, LevelType.COINS, 180, 0),
		new Level(275, LevelType.DISTANCE, 0, 4500)
	};
	
	public int Reward;
	
	public LevelType LevelTypeValue;
	
	/// <summary>
	/// Zero on DISTANCE levels.
	/// </summary>
	public int CriteriumMaxCoins;
	
	/// <summary>
	/// Zero on COINS levels.
	/// </summary>
	public int CriteriumMinDistance;
	
	public Level(int reward, LevelType levelType, int criteriumMaxCoins, int criteriumMinDistance)
	{
		Reward = reward;
		LevelTypeValue = levelType;
		CriteriumMaxCoins = criteriumMaxCoins;
		CriteriumMinDistance = criteriumMinDistance;
	}
}
