/// <summary>
/// Alarm kinds with distinct power-of-two values from 2 upward, so several can be combined in one
/// integer by bitwise OR; the value 1 is not used.
/// </summary>
public enum AlarmType
{
	NONE = 0,
	ALARM1 = 2,
	ALARM2 = 4,
	ALARM3 = 8,
	ALARM4 = 16,
	ALARM5 = 32,
	ALARM6 = 64,
	ALARM7 = 128,
	ALARM8 = 256,
	ALARM9 = 512,
	ALARM10 = 1024,
	ALARM11 = 2048,
	ALARM12 = 4096,
	ALARM13 = 8192,
	NEW_MESSAGE = 16384,
	FRIEND_ADDED = 32768,
	FRIEND_APPLY = 65536,
}
