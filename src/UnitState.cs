/// <summary>
/// Four unit states, with NONE as zero and so the default.
/// </summary>
public enum UnitState : int
{
	NONE,
	BATTLE,
	PATROL,
	KNOCKDOWN
}
