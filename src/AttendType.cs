/// <summary>
/// Attendance categories numbered 0 to 4, with NONE as the zero default.
/// </summary>
public enum AttendType
{
	NONE = 0,
	NEW_USER = 1,
	NORMAL_USER = 2,
	COMBACK_USER = 3,
	EVENT = 4,
}
