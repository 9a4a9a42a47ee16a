/*
 * Rate-us prompt that slides in from the right. Rate opens the store link, records the rating and
 * an analytics event, then closes. Later only closes.
 */
using UnityEngine;

public class RateUsController : MonoBehaviour
{	
	private GameController gameController;

	void Awake()
	{
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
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

	public void Rate()
	{
		// While rating is disabled, the tap does nothing and the prompt stays open.
		if(!GameParams.RATE_US_ENABLED) {return;}
		
		Application.OpenURL(GameParams.ANDROID_RATE_APP_LINK);
		
		PersistManager.GiveRate();
		GA.API.Design.NewEvent(AnalyticsParams.GAMPLAY_RATE_TAPPED);
		gameController.LikeRateUsDone();
		GameObject.Destroy(gameObject);
	}
	
	public void Later()
	{
		gameController.LikeRateUsDone();
		GameObject.Destroy(gameObject);
	}
}
