/// <summary>
/// The in-game events (InGameManager.InGameEvent) under the names the result, pause and play count
/// popups use. A state change is the refresh InGameManager sends; the handlers then read its states.
/// </summary>
public enum eHashStringCommon
{
    EVENT_IN_GAME_STATE_CHANGED = (int)InGameManager.InGameEvent.GameRefresh,
    EVENT_IN_GAME_STATE_CHANGED_RESULT = (int)InGameManager.InGameEvent.OpenStageResultUI,
    EVENT_IN_GAME_STATE_CHANGED_BASE = (int)InGameManager.InGameEvent.CloseStageResultUI,
    EVENT_POPUP_OPEN_FINISHED = (int)InGameManager.InGameEvent.OpenResultPanel,
    EVENT_POPUP_CLOSE_FINISHED = (int)InGameManager.InGameEvent.CloseResultPanel,
    EVENT_CHANGE_STATE_HIGH_LEVEL_ITEM_TOOLTIP = (int)InGameManager.InGameEvent.ChangeToHighLevelItem,
    EVENT_OPEN_TICKET_PLAY_COUNT = (int)InGameManager.InGameEvent.OpenPlayCountUI,
    EVENT_CLOSE_TICKET_PLAY_COUNT = (int)InGameManager.InGameEvent.ClosePlayCountUI,
    EVENT_END_SINGLE_STAGE_GAVE_UP = (int)InGameManager.InGameEvent.ClickedButtonGiveUp,
    EVENT_STAGE_SELECT_SCENE_GO = (int)InGameManager.InGameEvent.ClickedButtonExit,
    EVENT_TO_LOBBY_SCENE = (int)InGameManager.InGameEvent.ClickedButtonLobby,
    EVENT_OPEN_POPUP_CONFIRM = (int)InGameManager.InGameEvent.ClickedButtonPause,
    EVENT_POPUP_CLOSE_BY_SELF = (int)InGameManager.InGameEvent.ClickedButtonContinue,
}
