using UnityEngine;
using StartApp;

public class StartAppBackAndHomePlugin : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key; GetKeyUp fires once per release, so one ad per press.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			showAdAndExit();
		}
	}
	
	/// <summary>
	/// Reports the home press when paused and loads a fresh ad on resume.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus){
			StartAppWrapper.doHome();
		}else{
			StartAppWrapper.loadAd();
		}
	}
	
	void showAdAndExit()
	{
		StartAppWrapper.showAd(true);
	}
	
	
}
