using UnityEngine;

/// <summary>
/// The one music and sound player, made on first use and kept across scenes. Sounds play only while
/// SOUND_ENABLED, music only while MUSIC_ENABLED.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public enum MusicType
	{
		MENU_THEME
	}
	
	private static MusicManager instance;
	
	private bool hasMusic;
	
	private MusicType currentMusic;
	
	public static MusicManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("music_manager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<MusicManager>();
		}
		return instance;
	}
	
	public void PlaySound(string soundName)
	{
		if (GameParams.SOUND_ENABLED)
		{
			Debug.Log("[MusicManager] Sound " + soundName);
		}
	}
	
	public void PlayMusic(MusicType musicType)
	{
		currentMusic = musicType;
		hasMusic = true;
		PlayCurrentMusicClip();
	}
	
	public void PlayCurrentMusicClip()
	{
		if (hasMusic && GameParams.MUSIC_ENABLED)
		{
			Debug.Log("[MusicManager] Music " + currentMusic + " playing");
		}
	}
	
	public void PauseMusic()
	{
		if (hasMusic)
		{
			Debug.Log("[MusicManager] Music " + currentMusic + " paused");
		}
	}
}
