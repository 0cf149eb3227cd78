/// <summary>
/// Knock-down state parameter of the field monster animator: start, loop and end of knock-down,
/// float-air and knock-out; NONE when the monster is not knocked.
/// </summary>
public enum e_MonsterSubMotion_KnockDown
{
	NONE = 0,
	KNOCKDOWN_START = 1,
	KNOCKDOWN_HITLOOP = 2,
	KNOCKDOWN_END = 3,
	FLOATAIR_LOOP = 5,
	FLOATAIR_END = 6,
	KNOCKOUT_START = 7,
	KNOCKOUT_LOOP = 8,
	KNOCKOUT_END = 9,
}
