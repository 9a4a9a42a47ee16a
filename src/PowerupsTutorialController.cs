/*
 * Controls three power-up tutorial panels. Awake hides all three, and ShowTutorialParts then sets
 * each panel's visibility from its own flag. It relies on the children Awake found, so Awake must
 * run first.
 */
using UnityEngine;

public class PowerupsTutorialController : MonoBehaviour
{
	private GameObject goggles;
	private GameObject magnet;
	private GameObject antiRadar;
	

	void Awake()
	{
		goggles = GameUtils.FindChild(gameObject, "goggles");
		magnet = GameUtils.FindChild(gameObject, "magnet");
		antiRadar = GameUtils.FindChild(gameObject, "antiradar");
		
		goggles.SetActive(false);
		magnet.SetActive(false);
		antiRadar.SetActive(false);
	}
	
	public void ShowTutorialParts(bool showGoggles, bool showMagnet, bool showAntiRadar)
	{
		goggles.SetActive(showGoggles);
		magnet.SetActive(showMagnet);
		antiRadar.SetActive(showAntiRadar);
	}
	
	
}
