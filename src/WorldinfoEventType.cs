/// <summary>
/// Event keys named WorldinfoEventType by the screens that use them.
/// The mail's and the field's hero replies as WorldMapLobby raises them.
/// </summary>
public enum WorldinfoEventType
{
    POST_DELETE = 213,
    POST_LIST = 211,
    POST_READ = 212,
    POST_SEND_MESSAGE = 214,
    POST_RECEIVE = 210,
    MAIN_BLUEARROW_REFRESH = 11,    // NoticeManager's Currnet_UpgradeClass, under EventManager.eEvent.NOTICE (19)
    SHOW_CHAR_NAME_CHANGE_POPUP = (int)UI_Common.CommonEvent.NameChangeSuccess,    // 192, which UI_PopupNameChange hears
    UPDATE_BATTLE_PORWER = 33,    // under EventManager.Event.InGame (11)
}
