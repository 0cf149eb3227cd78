/// <summary>
/// Six unit data kinds, with NONE as zero and so the default.
/// </summary>
public enum UnitDataType : int
{
	NONE,
	PLAYER,
	MONSTER,
	AI_PLAYER,
	BOSS,
	GUARDIAN
}
