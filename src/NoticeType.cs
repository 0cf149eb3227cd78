/// <summary>
/// Notice categories run 0–13; NONE is 99, not zero, so default is ITEM.
/// </summary>
public enum NoticeType
{
	ITEM = 0,
	SKILL = 1,
	ACHIEVEMENT = 2,
	EVENT_USER_ROLL = 3,
	DRAGONBALL = 4,
	CALL_TITLE = 5,
	GUILDMANAGER_MYGUILD = 6,
	COLLECTION_BOOK = 7,
	UPGRADE_CLASS = 8,
	EVENT = 9,
	FRIENDS = 10,
	DUNGEON_SINGLE = 11,
	POSTBOX = 12,
	NORMALMAKE = 13,
	QUEST_ACHIEVE = 7,    // as a notice key: NoticeManager.eNoticeEvent.Received_Achievement
	COLLECTION = 19,    // as a notice key: EventManager.eEvent.NOTICE
	NONE = 99
}
