/// <summary>
/// Trophy kinds; PersistManager keeps a running total for each.
/// </summary>
public class Trophy
{
	public enum TrophyType
	{
		DIST,
		COINS,
		OPO,
		KILL,
		ACCEL,
		GOGGLES,
		DIAMONDS
	}
}
