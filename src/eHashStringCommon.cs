/// <summary>
/// Event sub keys under eHashStringTableCategory.COMMON: in-game state changes, popups and scene moves.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eHashStringCommon
{
    EVENT_IN_GAME_STATE_CHANGED = 2001,
    EVENT_IN_GAME_STATE_CHANGED_BASE = 2002,
    EVENT_IN_GAME_STATE_CHANGED_RESULT = 2003,
    EVENT_POPUP_OPEN_FINISHED = 2004,
    EVENT_POPUP_CLOSE_FINISHED = 2005,
    EVENT_POPUP_CLOSE_BY_SELF = 2006,
    EVENT_OPEN_POPUP_CONFIRM = 2007,
    EVENT_STAGE_SELECT_SCENE_GO = 2008,
    EVENT_TO_LOBBY_SCENE = 2009,
    EVENT_END_SINGLE_STAGE_GAVE_UP = 2010,
    EVENT_OPEN_TICKET_PLAY_COUNT = 2011,
    EVENT_CLOSE_TICKET_PLAY_COUNT = 2012,
    EVENT_CHANGE_STATE_HIGH_LEVEL_ITEM_TOOLTIP = 2013,
}
