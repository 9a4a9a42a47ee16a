/*
 * Shows a brief sliding popup, then returns to the episodes screen. Start places it 1.5 screen
 * widths to the right and slides it to x = 0 in 0.7 s. iTween then calls PopupOnScreen by name,
 * which plays a sound and waits 1.5 s before MoveAway slides it back out. PopupOutOfScreen loads
 * the "episodes" level and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class EndlessUnlockedController : MonoBehaviour {

	private GameController gameController;
	
	private void Awake() {
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
	}

	private void Start() {
		transform.localPosition = new Vector3(GScreen.width * 3.0f / 2.0f, 0, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", 0,
			"time", 0.7f,
			"easetype", iTween.EaseType.easeOutQuint,
			"islocal", true,
			"oncomplete", "PopupOnScreen",
			"space", Space.Self
		));
	}
	
	private void PopupOnScreen() {
		MusicManager.GetInstance().PlaySound("level_completed");
		StartCoroutine(PopupTimer());
	}
	
	private IEnumerator PopupTimer() {
		yield return new WaitForSeconds(1.5f);
		MoveAway();
	}
	
	private void MoveAway() {
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", GScreen.width * 3.0f / 2.0f,
			"time", 0.7f,
			"easetype", iTween.EaseType.easeInBack,
			"islocal", true,
			"oncomplete", "PopupOutOfScreen",
			"space", Space.Self
		));
	}

	private void PopupOutOfScreen() {
		LevelLoader.LoadLevel("episodes");
		Destroy(gameObject);
	}
}
