/*
 * Holds the fan page address as a static string other code reads.
 */
using UnityEngine;

public class FacebookController : MonoBehaviour
{
	public static string FAN_PAGE = "http://fanpage.example/racer";
}
