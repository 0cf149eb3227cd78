/// <summary>
/// Raid dungeon kinds numbered 0 to 2, with None as the zero default.
/// </summary>
public enum RaidDungeonType
{
	None = 0,
	SealStone = 1,
	Event = 2
}
