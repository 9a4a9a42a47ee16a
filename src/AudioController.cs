/*
 * Drives the sound and music on/off icons under this object. Awake finds the four icon sprites
 * among child tk2dSprite components by object name, then shows the state stored by PersistManager.
 * SetSound and SetMusic read the current GameParams flag, store its opposite and swap the icons.
 * SetMusic also pauses or resumes playback through MusicManager's shared instance. Both toggles
 * ignore calls unless MainMenuController.SCREEN is MAIN.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	
	private GameObject soundOn;
	
	private GameObject soundOff;
	
	private GameObject musicOn;
	
	private GameObject musicOff;
	
	void Awake()
	{
		// Get the sprites 			
		
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();	
		
		// GetComponentsInChildren without arguments skips inactive objects, so an icon that is
		// inactive when Awake runs is not found and its field stays null.
		foreach(tk2dSprite s in sprites)
		{
			if (s.gameObject.name == "sound_icon_on"){
				soundOn = s.gameObject;
				continue;				
			}
			
			if (s.gameObject.name == "sound_icon_off"){
				soundOff = s.gameObject;
				continue;				
			}
			
			if (s.gameObject.name == "music_icon_on"){
				musicOn = s.gameObject;
				continue;				
			}
			
			if (s.gameObject.name == "music_icon_off"){
				musicOff = s.gameObject;
				continue;				
			}
		}
		
		
		// get sound settings and set up sprites
		if (soundOn != null)
		{
			// When sound_icon_on is found, only the sound icons are initialised and the music
			// icons keep whatever state the scene gave them.
			SetSoundIcons(PersistManager.GetSound());
		}
		else
		{
			// Reached only when no sound_icon_on sprite was found, so both music icons must exist
			// here.
			SetMusicIcons(PersistManager.GetMusic());
		}
	}
	
	/// <summary>
	/// Treats GameParams.SOUND_ENABLED as the current state and writes its opposite. For example,
	/// true leads to SetSound(false) and the off icon being shown.
	/// </summary>
	public void SetSound()
	{
		// no need to react on our raised event if we are only playing in train
		if (MainMenuController.SCREEN != MainMenuController.MenuScreen.MAIN)
		{
			return;
		}
		
		Debug.Log("[SetSound] Params.SOUND_ENABLED -> " + GameParams.SOUND_ENABLED);
		
		
		if (GameParams.SOUND_ENABLED)
		{
			PersistManager.SetSound(false);
			SetSoundIcons(false);
		}
		else
		{
			PersistManager.SetSound(true);
			SetSoundIcons(true);
		}
	}
	
	/// <summary>
	/// Same toggle rule as SetSound. Turning music off pauses the current clip, and turning it on
	/// plays the current clip again.
	/// </summary>
	public void SetMusic()
	{
		
		// no need to react on our raised event if we are only playing in train
		if (MainMenuController.SCREEN != MainMenuController.MenuScreen.MAIN)
		{
			return;
		}
		
		Debug.Log("[SetMusic] Params.MUSIC_ENABLED -> " + GameParams.MUSIC_ENABLED);
		
		if (GameParams.MUSIC_ENABLED)
		{
			PersistManager.SetMusic(false);
			SetMusicIcons(false);
			MusicManager.GetInstance().PauseMusic();
		}
		else
		{
			PersistManager.SetMusic(true);
			SetMusicIcons(true);
			MusicManager.GetInstance().PlayCurrentMusicClip();
		}
	}
	
	/// <summary>
	/// Shows exactly one of the two icons. Both fields must be non-null, so they must have been
	/// found in Awake.
	/// </summary>
	private void SetSoundIcons(bool flag)
	{
		if(flag)
		{
			soundOn.active = true;
			soundOff.active = false;
		}
		else
		{
			soundOn.active = false;
			soundOff.active = true;
		}
	}
	
	private void SetMusicIcons(bool flag)
	{
		if(flag)
		{
			musicOn.active = true;
			musicOff.active = false;
		}
		else
		{
			musicOn.active = false;
			musicOff.active = true;
		}
	}
}
