/// <summary>
/// Mail alarm flags handed to SupportManager.AlarmDataStting: 0x4000 a new mail in the post box
/// (lights the post dot).
/// </summary>
public enum MailUnreadInfo
{
    UNREAD_NEW_USER_MAIL = 0x4000,
}
