using UnityEngine;

/// <summary>
/// Fuel for the episodes: a restart after a failed level uses one unit.
/// </summary>
public class FuelController : MonoBehaviour
{
	public delegate void FuelEvent();
	
	public FuelEvent fuelUsedComplete;
	
	public FuelEvent noFuelComplete;
	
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
