/*
 * Shows a like-us prompt that slides in from the right and displays the coin reward. Like opens
 * the fan page, credits the award, logs an analytics event and records the like; Later skips those
 * steps. Both tell the game controller the prompt is done and destroy the panel.
 */
using UnityEngine;

public class LikeUsController : MonoBehaviour
{	
	private GameController gameController;

	void Awake()
	{
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		
		tk2dTextMesh textMesh = GameUtils.FindChild(gameObject, "likeus_reward_value").GetComponent<tk2dTextMesh>();
		textMesh.text = string.Empty + GameParams.LIKEUS_COIN_AWARD;
		textMesh.Commit();
	}

	private void Start ()
	{
		transform.localPosition = new Vector3(GScreen.width*3/2, 0, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, 
			"time", 0.7f, 
			"easetype", iTween.EaseType.easeOutQuint, 
			"islocal", true,
			"oncomplete", "MenuOnScreen",
			"space", Space.Self));
	}

	public void Like()
	{
		Application.OpenURL(FacebookController.FAN_PAGE);
		// The award is credited as soon as the page is opened, whether or not a like follows.
		PersistManager.AddGlobalTrashCurrency(GameParams.LIKEUS_COIN_AWARD);
		GA.API.Design.NewEvent(AnalyticsParams.GAMPLAY_FB_LIKE_TAPPED);
		PersistManager.GiveGameplayLike();
		gameController.LikeRateUsDone();
		GameObject.Destroy(gameObject);
	}
	
	public void Later()
	{
		gameController.LikeRateUsDone();
		GameObject.Destroy(gameObject);
	}
}
