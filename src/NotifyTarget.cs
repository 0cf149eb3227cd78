/// <summary>
/// Notification recipients from Me (0) to All (3); Me is the default.
/// </summary>
public enum NotifyTarget
{
	Me = 0,
	Friend = 1,
	Channel = 2,
	All = 3
}
