/*
 * Fades its sprite out and destroys itself once more than two seconds of real time have passed.
 * Real time comes from realtimeSinceStartup, so time scale has no effect on it.
 */
using UnityEngine;

public class FanfareStarController : MonoBehaviour {

	private float liveTime;
	private float lastTime;
	private tk2dSprite sprite;
	private float alpha = 255;

	private void Start() {
		lastTime = Time.realtimeSinceStartup;
		sprite = GetComponent<tk2dSprite>();
	}
	
	private void Update() {
		float timeDelta = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		liveTime += timeDelta;
		// Alpha drops by 10 of 255 each frame, whatever time has elapsed.
		alpha -= 10;
		sprite.color = new Color(1, 1, 1, alpha / 255);
		if (liveTime > 2) {
			Destroy(gameObject);
		}
	}
}
