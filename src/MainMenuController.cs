using UnityEngine;

/// <summary>
/// Boots the game each time the main menu loads: saved progress and settings, the menu music,
/// publisher flags and the ads.
/// </summary>
public class MainMenuController : MonoBehaviour
{
	public enum MenuScreen
	{
		MAIN,
		CARS
	}
	
	public static MenuScreen SCREEN = MenuScreen.MAIN;
	
	private void Awake()
	{
		GameParams.InitParams();
		GameParams.SOUND_ENABLED = PersistManager.GetSound();
		GameParams.MUSIC_ENABLED = PersistManager.GetMusic();
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MENU_THEME);
		if (GameParams.INTERSTITIAL_ENABLED)
		{
			InterstitialManager.Init();
		}
		BannerManager.CreateBanner();
	}
}
