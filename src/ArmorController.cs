using UnityEngine;

/// <summary>
/// The car's armour, from 0 to 1, and its bar on the HUD.
/// </summary>
public class ArmorController : MonoBehaviour
{
	public float armorValue = 1f;
	
	private tk2dClippedSprite armorBar;
	
	private void Awake()
	{
		armorBar = GameUtils.FindChild(gameObject, "armor_bar").GetComponent<tk2dClippedSprite>();
	}
	
	public void FillupArmor()
	{
		armorValue = 1f;
		armorBar.ClipRect = new Rect(0, 0, armorValue, 1);
	}
}
