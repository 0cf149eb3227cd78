/// <summary>
/// KillMonster starts at one, so the default zero has no member.
/// </summary>
public enum TowerOfOrdearStageType : int
{
	KillMonster = 1,
	TimeAttack
}
