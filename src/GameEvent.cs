/// <summary>
/// Event keys named GameEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GameEvent
{
    MAIL_TAB_SELECT = EventID.UI_Mail_SetTab,    // the keys UI_Mail sends and hears
    MAIL_INFO_DESCRIPT_ONOFF = EventID.UI_Mail_DescriptState,
    MAIL_COUNT_SETTING = EventID.UI_Mail_MailCountSetting,
    MAIL_SET_SCROLL = EventID.UI_Mail_SetScroll,
    MAIL_POPUP_OPEN = EventID.UI_Mail_MailSubPopupOn,
    MAIL_COUNT_CHANGE = EventID.UI_Mail_MailCountChange,
    MAIL_TAB_CLICKED = EventID.UI_Mail_ClickedTab,
    MAIL_WRITE_CLICKED = EventID.UI_Mail_ClickedWriteMail,
    MAIL_ALLRECEIVE_CLICKED = EventID.UI_Mail_ClickedReceiveAll,
    MAIL_DEL_CLICKED = EventID.UI_Mail_ClickedDeleteButton,
    MAIL_READ_OPEN = EventID.UI_Mail_OpenReadMail,
    MAIL_READ_CLOSE = EventID.UI_Mail_CloseReadMail,
    MAIL_REPLY_CLICKED = EventID.UI_Mail_ClickedReplyButton,
    MAIL_SEND_OPEN = (int)UI_Common.EventTooltip.OPEN_POPUP_SENDMAIL,    // CommonMethod.CreateEventOpenSendMail
    MAIL_SEND_CLOSE = (int)UI_Common.EventTooltip.CLOSE_POPUP_SENDMAIL,
}
