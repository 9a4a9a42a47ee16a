/// <summary>
/// Depths of spawned objects; in-game menus draw in front of the road.
/// </summary>
public class SpawnParams
{
	public static float Z_INGAME_MENU = -10f;
}
