using UnityEngine;

/// <summary>
/// Opens the Tapjoy offer wall for screens that need coins.
/// </summary>
public class TapjoyManager : MonoBehaviour
{
	public void ShowOffers()
	{
		TapjoyPlugin.ShowOffers(OffersClosed);
	}
	
	/// <summary>
	/// An open revive menu takes taps again once the wall closes.
	/// </summary>
	private void OffersClosed()
	{
		ReviveController reviveController = FindObjectOfType<ReviveController>();
		if (reviveController != null)
		{
			reviveController.ResetProgressValue();
		}
	}
}
