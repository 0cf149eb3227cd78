/// <summary>
/// Event sub keys of the mail list, under eEVENT.Support.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eSUPPORT_EVENT
{
    MAIL_INIT_SCROLL = EventID.UI_Mail_InitScroll,    // the keys UI_Mail sends and hears
    MAIL_SET_SCROLL = EventID.UI_Mail_SetScroll,
    MAIL_SCROLL_END = EventID.UI_Mail_ScrollEnd,
    MAIL_RECEIVE_CLICKED = EventID.UI_Mail_ClickedReceiveButton,
    MAIL_READ_CLICKED = EventID.UI_Mail_ClickedScrollItem,
    MAIL_DELETE_CLICKED = EventID.UI_Mail_ClickedDeleteButton,
}
