/// <summary>
/// Quest title codes with sparse explicit values from 0 to 603; the values between them, such as
/// 17, name no member, so casting an arbitrary int can yield an unnamed value.
/// </summary>
public enum QuestTitleType
{
	NONE = 0,
	BATTLE = 1,
	MONSTER = 2,
	ITEM = 3,
	AMITY = 4,
	MEET = 5,
	COMMON = 6,
	CHAMPION = 7,
	BASIC = 8,
	DAILY_QUEST = 9,
	ASK = 10,
	ADVENTURE = 11,
	PERFORM = 12,
	INFERNO = 13,
	STONE = 14,
	MUTU = 15,
	CRAFT_ITEM = 16,
	RAID_TRY = 18,
	SEALSTONE_PEACE = 19,
	SERVER = 20,
	LEVELUP = 30,
	MAKEITEM = 50,
	TUTORIAL_TALK = 111,
	TUTORIAL_CLOSE = 112,
	ScrollQuestUse = 203,
	ScrollQuestComplete = 204,
	GATHERING = 241,
	WAYPOINT_REGIST = 276,
	GRADE_CLEAR = 305,
	CONDITION_QUEST_COMPLETE = 603
}
