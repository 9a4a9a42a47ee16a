using UnityEngine;

/// <summary>
/// Fuel for the episodes: shows the fuel left, and a restart after a failed level uses one unit.
/// </summary>
public class FuelController : MonoBehaviour
{
	public delegate void FuelEvent();
	
	public FuelEvent fuelUsedComplete;
	
	public FuelEvent noFuelComplete;
	
	private void Start()
	{
		tk2dTextMesh fuelValue = GameUtils.FindChild(gameObject, "fuel_value").GetComponent<tk2dTextMesh>();
		fuelValue.text = GameParams.FUEL_LEVEL.ToString();
		fuelValue.Commit();
	}
	
	public void UseFuel()
	{
		if (GameParams.FUEL_LEVEL > 0)
		{
			GameParams.FUEL_LEVEL--;
			PersistManager.SetFuelLevel(GameParams.FUEL_LEVEL);
			fuelUsedComplete();
		}
		else
		{
			noFuelComplete();
		}
	}
}
