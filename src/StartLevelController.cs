using UnityEngine;

public class StartLevelController : MonoBehaviour
{
	/// <summary>
	/// Set when gameplay reloads as a restart after a failed level.
	/// </summary>
	public static bool AFTER_LEVEL_FAILED = false;
}
