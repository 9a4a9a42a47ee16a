/*
 * Destroys its own game object when FanfareCoinDone is called, such as by a tween's oncomplete.
 */
using UnityEngine;

public class FanfareCoinController : MonoBehaviour {

	public void FanfareCoinDone() {
		Destroy(this.gameObject);
	}
}
