/*
 * Pause menu that shows an interstitial and slides in from the right. Resume destroys the panel
 * and resumes play.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{	
	private GameController gameController;
	
	public GameObject loadingTextPrefab;

	void Awake()
	{
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
	}

	private void Start ()
	{
		InterstitialManager.ShowInterstial("gamepause");
     
		transform.localPosition = new Vector3(GScreen.width*3/2, 0, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, 
			"time", 0.7f, 
			"easetype", iTween.EaseType.easeOutQuint, 
			"islocal", true,
			"oncomplete", "MenuOnScreen",
			"ignoretimescale", true,
			"space", Space.Self));
	}

	private void MenuOnScreen()
	{
		
	}

	public void Resume()
	{
		GameObject.Destroy(gameObject);
		gameController.ResumeGame();
	}

	public void GoToMenu()
	{
		// Time settings persist across scene loads, so the normal values are restored before
		// leaving for the episodes scene.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = GameParams.DEFAULT_FIXED_TIMESTAMP;
        
		GameObject.Destroy(gameObject);
		gameController.ShowLoading();
		LevelLoader.LoadLevel("episodes");
	}
}
