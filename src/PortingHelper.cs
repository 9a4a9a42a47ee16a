using UnityEngine;

/// <summary>
/// Layout differences between screen sizes. The camera anchors sit at the screen's edges, so the
/// upper-right anchor is half a screen right of and above the middle-centre one.
/// </summary>
public class PortingHelper
{
	/// <summary>
	/// Wide screens take the HD layout.
	/// </summary>
	public static bool SCHEME_HD
	{
		get { return GScreen.width >= 720; }
	}
	
	public static Vector3 GetPosForCurrencyMeterUpperRight(GameObject currencyMeter)
	{
		if (SCHEME_HD)
		{
			return new Vector3(-150f, -60f, currencyMeter.transform.localPosition.z);
		}
		return new Vector3(-100f, -40f, currencyMeter.transform.localPosition.z);
	}
	
	/// <summary>
	/// The meter's place under the upper-right anchor, seen from the middle-centre anchor.
	/// </summary>
	public static Vector2 GetFlyingCoinsPointUpperRight(GameObject currencyMeter)
	{
		Vector3 pos = currencyMeter.transform.localPosition;
		return new Vector2(pos.x + GScreen.width / 2f, pos.y + GScreen.height / 2f);
	}
}
