using UnityEngine;

/// <summary>
/// The screen size in pixels, which is also the size of the in-game menus' coordinate space.
/// </summary>
public class GScreen
{
	public static int width
	{
		get { return Screen.width; }
	}
	
	public static int height
	{
		get { return Screen.height; }
	}
}
