/// <summary>
/// Two notification kinds; GMNotice is zero and so is the default.
/// </summary>
public enum NotifyType
{
	GMNotice = 0,
	GuildWarState = 1
}
