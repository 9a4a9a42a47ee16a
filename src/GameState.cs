/// <summary>
/// State of the current run, shared across scenes. GameController resets the per-run values when a
/// run starts.
/// </summary>
public class GameState
{
	public enum State
	{
		GAME_STATE_BEFORE_START,
		GAME_STATE_PLAY
	}
	
	public enum GameResult
	{
		NONE,
		FAIL_DESTROY,
		FAIL_BUSTED
	}
	
	public enum GameMode
	{
		NORMAL,
		ENDLESS
	}
	
	public static State CURRENT_STATE = State.GAME_STATE_BEFORE_START;
	
	/// <summary>
	/// Zero-based level index.
	/// </summary>
	public static int CURRENT_LEVEL_NUM = 0;
	
	public static int REVIVES_IN_ROW = 0;
	
	public static int COINS_COLLECTED = 0;
	
	public static int DIAMONDS_COLLECTED = 0;
	
	public static int CURRENT_DISTANCE = 0;
	
	public static GameResult GAME_RESULT = GameResult.NONE;
	
	public static GameMode GAMEPLAY = GameMode.NORMAL;
	
	public static bool GOGGLES_ACTIVE = false;
	
	public static bool MAGNET_POWERUP_ACTIVE = false;
	
	public static bool ANTIRADAR_POWERUP_ACTIVE = false;
}
