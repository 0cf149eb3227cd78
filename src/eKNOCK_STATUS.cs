/// <summary>
/// Knock kind of a skill (Isknock), as the hit data's isKnock: 1 knock-down, 2 knock-out,
/// 3 knock into the air, 4 pull.
/// </summary>
public enum eKNOCK_STATUS
{
	KNOCK_DOWN = 1,
	KNOCK_OUT = 2,
	KNOCK_AIR = 3,
	KNOCK_PULL = 4,
}
