/// <summary>
/// Three ready steps numbered 1 to 3, so the default 0 names none of them.
/// </summary>
public enum PVE_READY_STATE
{
	PVE_RANKING = 1,
	PVE_CHALLENGE_TIER_UP = 2,
	PVE_BATTLE_READY = 3
}
