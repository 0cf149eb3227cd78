/// <summary>
/// Single dungeon kinds with gaps, so the values 6 to 8 and 12 to 14 name no member.
/// </summary>
public enum SingleDungeonType
{
	NONE = 0,
	STORY = 1,
	TRIALTOWER = 2,
	SEALSTONE = 3,
	HEROCOMBAT = 4,
	DAYDUNGEON = 5,
	TUTORIAL = 9,
	MINE = 10,
	PVP = 11,
	CASTLE_AUCTION = 15
}
