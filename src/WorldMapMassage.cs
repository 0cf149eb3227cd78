/// <summary>
/// Two map message kinds, Gold_Shortage as zero and WayPointCheck as one.
/// </summary>
public enum WorldMapMassage : int
{
	Gold_Shortage,
	WayPointCheck
}
