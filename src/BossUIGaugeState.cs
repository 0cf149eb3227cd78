/// <summary>
/// Boss gauge states; NONE is zero, followed by the mission and shield gauges.
/// </summary>
public enum BossUIGaugeState
{
	NONE = 0,
	ADD_MISSION = 1,
	SHIELD_GAUGE = 2,
}
