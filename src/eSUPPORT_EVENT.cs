/// <summary>
/// Event sub keys of the mail list, under eEVENT.Support.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eSUPPORT_EVENT
{
    MAIL_INIT_SCROLL = 2033,
    MAIL_SET_SCROLL = 433,
    MAIL_SCROLL_END = 2034,
    MAIL_RECEIVE_CLICKED = 2035,
    MAIL_READ_CLICKED = 2036,
    MAIL_DELETE_CLICKED = 2037,
}
