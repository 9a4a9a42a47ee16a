/*
 * Runs a promo car offer panel that slides in from the right and plays a sound on arrival. Show
 * opens the main menu on the cars screen with the promo car flagged for the garage.
 */
using UnityEngine;

public class CarOfferController : MonoBehaviour
{
	private void Start()
	{
		base.transform.localPosition = new Vector3(GScreen.width * 3f / 2f, 0f, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0,
			"time",
			0.7f,
			"easetype",
			iTween.EaseType.easeOutQuint,
			"islocal",
			true,
			"oncomplete",
			"MenuOnScreen",
			"space",
			Space.Self
		}));
	}

	private void MenuOnScreen()
	{
		MusicManager.GetInstance().PlaySound("level_completed");
	}

	public void Show()
	{
		MainMenuController.SCREEN = MainMenuController.MenuScreen.CARS;
		GameParams.SHOW_PROMO_CAR_IN_GARAGE = true;
		LevelLoader.LoadLevel("main_menu");
	}
}
