/// <summary>
/// Actions an NPC offers, numbered 0 to 4, with NONE as the zero default.
/// </summary>
public enum NPC_REACTION
{
	NONE = 0,
	MAKEITEM = 1,
	TALK = 2,
	BOSSINFO = 3,
	STORAGE = 4
}
