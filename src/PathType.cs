/// <summary>
/// Path target kinds; the values jump from 6 to 10, so 7 to 9 name no member.
/// </summary>
public enum PathType
{
	NONE = 0,
	NPC = 1,
	PORTAL = 2,
	WARPGATE = 3,
	POSITION = 4,
	PORTAL_FIELD_RAID = 5,
	PORTAL_FIELD_DUNGEON = 6,
	SINGLE_DUNGEON = 10,
	WAYPOINT = 11,
	ISLAND = 12,
	SQUARE_WARP = 13,
	QUEST_NPC = 14,
	QUEST_BOSS = 15,
	OBJ_PORTAL = 16,
	OBJ_TREASURE = 17,
	OBJ_NPC = 18,
	OBJ_ETC = 19
}
