/// <summary>
/// The in-game events (InGameManager.InGameEvent) under the names the result, pause and play count
/// popups use. A state change is the stage's start (its initialize); the handlers then read its states.
/// </summary>
public enum eHashStringCommon
{
    EVENT_IN_GAME_STATE_CHANGED = 1,    // InGameManager.InGameEvent.GameInitialize (the stage's start, when the other views hide on INIT too)
    EVENT_IN_GAME_STATE_CHANGED_RESULT = 54,    // InGameManager.InGameEvent.OpenDecisionExit (the pause's give-up panel, its one listener)
    EVENT_IN_GAME_STATE_CHANGED_BASE = 55,    // InGameManager.InGameEvent.CloseDecisionExit
    EVENT_POPUP_OPEN_FINISHED = 48,    // InGameManager.InGameEvent.OpenStageResultUI (the stage result opened: its result info)
    EVENT_POPUP_CLOSE_FINISHED = 49,    // InGameManager.InGameEvent.CloseStageResultUI
    EVENT_CHANGE_STATE_HIGH_LEVEL_ITEM_TOOLTIP = 33,    // InGameManager.InGameEvent.ChangeToHighLevelItem
    EVENT_OPEN_TICKET_PLAY_COUNT = 59,    // InGameManager.InGameEvent.OpenPlayCountUI
    EVENT_CLOSE_TICKET_PLAY_COUNT = 60,    // InGameManager.InGameEvent.ClosePlayCountUI
    EVENT_END_SINGLE_STAGE_GAVE_UP = 35,    // InGameManager.InGameEvent.ClickedButtonGiveUp
    EVENT_STAGE_SELECT_SCENE_GO = 38,    // InGameManager.InGameEvent.ClickedButtonExit
    EVENT_TO_LOBBY_SCENE = 39,    // InGameManager.InGameEvent.ClickedButtonLobby
    EVENT_OPEN_POPUP_CONFIRM = 42,    // InGameManager.InGameEvent.ClickedButtonPause
    EVENT_POPUP_CLOSE_BY_SELF = 43,    // InGameManager.InGameEvent.ClickedButtonContinue
}
