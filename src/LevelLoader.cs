/*
 * Logs each scene name, then loads that scene by name.
 */
using UnityEngine;

public class LevelLoader
{
	public static void LoadLevel(string levelName)
	{
		Debug.Log("[LevelLoader] Loading " + levelName);
		Application.LoadLevel(levelName);
	}
}
