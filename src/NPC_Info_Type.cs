/// <summary>
/// Internal NPC info kinds, visible only within this assembly; BASE is the zero default.
/// </summary>
internal enum NPC_Info_Type
{
	BASE = 0,
	NPC = 1,
	MONSTER = 2,
	OTHER = 3
}
