/// <summary>
/// Mailbox of a post entry (RES_PostEntity.postType), the box number the post list request
/// carries: 3 is the player mail box (MailBoxType.RECEIVENOTEBOX), the one UI_MailScrollItem
/// lays out wide, and the two reward boxes carry item rewards.
/// </summary>
public enum eMAIL_BOX_TYPE
{
	GuildMail = 1,
	WorldMail = 2,
	Mail = 3,
}
