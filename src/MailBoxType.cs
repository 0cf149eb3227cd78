/// <summary>
/// Mail box kinds 0 to 3, with NONE as the zero, unset default.
/// </summary>
public enum MailBoxType
{
	NONE = 0,
	REWARDBOX = 1,
	PURCHASEBOX = 2,
	RECEIVENOTEBOX = 3
}
