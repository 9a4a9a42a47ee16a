using UnityEngine;

/// <summary>
/// Spawns the race's traffic and pickups; the race itself is not part of these scripts.
/// </summary>
public class SpawnController : MonoBehaviour
{
}
