using UnityEngine;

/// <summary>
/// Which parts of the player's flow are done, and what the current mode may show.
/// </summary>
public class PlayerFlowManager
{
	public static bool IsFlowTutorialDone(int tutorialNum)
	{
		return PlayerPrefs.GetInt(GameParams.TUTORIAL_DONE_PREFIX_NAME + tutorialNum, 0) == 1;
	}
	
	public static void SetFlowTutorialDone(int tutorialNum)
	{
		PlayerPrefs.SetInt(GameParams.TUTORIAL_DONE_PREFIX_NAME + tutorialNum, 1);
	}
	
	/// <summary>
	/// Fuel belongs to the episodes, not to the endless race.
	/// </summary>
	public static bool CanShowEnergySystem()
	{
		return GameState.GAMEPLAY == GameState.GameMode.NORMAL;
	}
}
