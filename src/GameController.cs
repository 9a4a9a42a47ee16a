/*
 * Drives one race on the gameplay scene. Start looks up the camera, tutorial and armour objects by
 * name, clears GameState's per-run values and opens the before-start shop under the middle anchor.
 * Update then counts whole seconds down, and StartRun removes the shop and sets the play state.
 * Tutorial callbacks can hold the count or cut it to one second. The menu methods instantiate
 * prefabs under the same anchor, while the static SCREEN records the current screen.
 */
using UnityEngine;

/// <summary>
/// Runs a race on the gameplay scene: resets the run, shows the before-start booster shop, counts
/// the start down and opens the in-race screens under the middle anchor.
/// </summary>
public class GameController : MonoBehaviour
{
	public enum GameScreen
	{
		GAME,
		REVIVE_MENU,
		NON_BACK_MENU,
		POWER_UP_MENU
	}
	
	/// <summary>
	/// Static, so its value outlives the scene and is not reset when gameplay reloads.
	/// </summary>
	public static GameScreen SCREEN = GameScreen.GAME;
	
	public GameObject beforeStartShopPrefab;
	
	public GameObject levelFailedMenuPrefab;
	
	public GameObject endlessFailedMenuPrefab;
	
	public GameObject loadingPrefab;
	
	private GameObject mainCamera;
	
	private Transform anchorMiddleCenter;
	
	private PowerupsTutorialController powerupsTutorialController;
	
	private ArmorController armorController;
	
	private GameObject beforeStartShop;
	
	// Whole seconds left before the run starts.
	private int startCounter = 5;
	
	/// <summary>
	/// Time gathered toward the next whole second.
	/// </summary>
	private float counterTime;
	
	public static void SetScreen(GameScreen screen)
	{
		SCREEN = screen;
	}
	
	private void Start()
	{
		mainCamera = GameObject.Find(GameParams.MAIN_CAMERA_NAME);
		anchorMiddleCenter = GameUtils.FindChild(mainCamera, "anchor_middle_center").transform;
		powerupsTutorialController = GameObject.Find("powerups_tutorial").GetComponent<PowerupsTutorialController>();
		armorController = GameObject.Find("armor").GetComponent<ArmorController>();
		
		// Per-run values are cleared before the shop opens.
		GameState.CURRENT_STATE = GameState.State.GAME_STATE_BEFORE_START;
		GameState.COINS_COLLECTED = 0;
		GameState.DIAMONDS_COLLECTED = 0;
		GameState.CURRENT_DISTANCE = 0;
		GameState.REVIVES_IN_ROW = 0;
		GameState.GOGGLES_ACTIVE = false;
		GameState.MAGNET_POWERUP_ACTIVE = false;
		GameState.ANTIRADAR_POWERUP_ACTIVE = false;
		GameState.GAME_RESULT = GameState.GameResult.NONE;
		if (GameState.GAMEPLAY == GameState.GameMode.NORMAL)
		{
			// SELECTED_LEVEL counts from 1 and the index from 0, so level 2 gives index 1. Endless
			// mode keeps the index it had.
			GameState.CURRENT_LEVEL_NUM = GameParams.SELECTED_LEVEL - 1;
		}
		beforeStartShop = ShowMenu(beforeStartShopPrefab);
	}
	
	/// <summary>
	/// Counts the start down one a second; a shop tutorial holds it until its booster is taken.
	/// </summary>
	private void Update()
	{
		// Once the count reaches zero, Update does nothing; while a tutorial waits, neither the
		// count nor the gathered time moves.
		if (startCounter <= 0 || TutorialWaiting())
		{
			return;
		}
		counterTime += Time.deltaTime;
		if (counterTime < 1f)
		{
			return;
		}
		// Subtracting keeps the overshoot: 1.03 seconds leaves 0.03, so five ticks take about five
		// seconds.
		counterTime -= 1f;
		startCounter--;
		if (startCounter == 0)
		{
			StartRun();
		}
	}
	
	private bool TutorialWaiting()
	{
		// Index 1 holds until tutorial 3 is marked done, and index 7 until tutorial 4 is.
		return GameState.GAMEPLAY == GameState.GameMode.NORMAL &&
			((GameState.CURRENT_LEVEL_NUM == 1 && !PlayerFlowManager.IsFlowTutorialDone(3)) ||
			 (GameState.CURRENT_LEVEL_NUM == 7 && !PlayerFlowManager.IsFlowTutorialDone(4)));
	}
	
	private void StartRun()
	{
		if (beforeStartShop != null)
		{
			Destroy(beforeStartShop);
		}
		SetScreen(GameScreen.GAME);
		GameState.CURRENT_STATE = GameState.State.GAME_STATE_PLAY;
		Debug.Log("[GameController] Run started");
	}
	
	public void SetCounterValueForFasterExit(int value)
	{
		startCounter = value;
		// Zeroed so the new count starts a full second from now.
		counterTime = 0f;
	}
	
	private GameObject ShowMenu(GameObject prefab)
	{
		GameObject menu = (GameObject)Instantiate(prefab);
		menu.transform.parent = anchorMiddleCenter;
		return menu;
	}
	
	public void TutorialGogglesTaken()
	{
		// Goggles marks no tutorial done, so the hold stays.
		powerupsTutorialController.ShowTutorialParts(true, false, false);
	}
	
	public void TutorialMagnetTaken()
	{
		powerupsTutorialController.ShowTutorialParts(false, true, false);
		TutorialDone(3);
	}
	
	public void TutorialAntiRadarTaken()
	{
		powerupsTutorialController.ShowTutorialParts(false, false, true);
		TutorialDone(4);
	}
	
	/// <summary>
	/// The run starts a second later, when the shop has gone.
	/// </summary>
	private void TutorialDone(int tutorialNum)
	{
		// Marking the tutorial done ends TutorialWaiting's hold, and a count of 1 starts the run a
		// second later.
		PlayerFlowManager.SetFlowTutorialDone(tutorialNum);
		SetCounterValueForFasterExit(1);
	}
	
	public void ShowGogglesIcon(bool show)
	{
		GameUtils.FindChild(mainCamera, "goggles_icon").SetActive(show);
	}
	
	public void ShowMagnetPowerupIcon(bool show)
	{
		GameUtils.FindChild(mainCamera, "magnet_icon").SetActive(show);
	}
	
	public void ShowAntiRadarPowerupIcon(bool show)
	{
		GameUtils.FindChild(mainCamera, "antiradar_icon").SetActive(show);
	}
	
	public void ResumeGame()
	{
		// Restores normal time and the default physics step.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = GameParams.DEFAULT_FIXED_TIMESTAMP;
		SetScreen(GameScreen.GAME);
		GameState.CURRENT_STATE = GameState.State.GAME_STATE_PLAY;
	}
	
	public void ReviveGame()
	{
		// The armour is full again before play resumes.
		armorController.FillupArmor();
		SetScreen(GameScreen.GAME);
		GameState.CURRENT_STATE = GameState.State.GAME_STATE_PLAY;
	}
	
	public void LikeRateUsDone()
	{
		ResumeGame();
	}
	
	public void ShowLevelFailedMenu()
	{
		// Endless runs get their own failed screen.
		if (GameState.GAMEPLAY == GameState.GameMode.ENDLESS)
		{
			ShowMenu(endlessFailedMenuPrefab);
		}
		else
		{
			ShowMenu(levelFailedMenuPrefab);
		}
	}
	
	public void ShowLoading()
	{
		ShowMenu(loadingPrefab);
	}
	
	public void NextLevel()
	{
		// Gameplay's Start turns SELECTED_LEVEL back into the level index; the loading screen is
		// opened before the scene load.
		GameParams.SELECTED_LEVEL = GameState.CURRENT_LEVEL_NUM + 1;
		ShowLoading();
		LevelLoader.LoadLevel("gameplay");
	}
}
