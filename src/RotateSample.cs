/*
 * Rotates its object by a quarter turn about x and back in an endless iTween loop, starting after
 * 0.4 s.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour 
{
	void Start()
	{
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
