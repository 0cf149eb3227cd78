/// <summary>
/// Event keys named GameEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GameEvent
{
    MAIL_TAB_SELECT = 430,
    MAIL_INFO_DESCRIPT_ONOFF = 431,
    MAIL_COUNT_SETTING = 432,
    MAIL_SET_SCROLL = 433,
    MAIL_POPUP_OPEN = 434,
    MAIL_COUNT_CHANGE = 435,
    MAIL_TAB_CLICKED = 436,
    MAIL_WRITE_CLICKED = 437,
    MAIL_ALLRECEIVE_CLICKED = 438,
    MAIL_DEL_CLICKED = 439,
    MAIL_READ_OPEN = 440,
    MAIL_READ_CLOSE = 441,
    MAIL_REPLY_CLICKED = 442,
    MAIL_SEND_OPEN = 443,
    MAIL_SEND_CLOSE = 444,
}
