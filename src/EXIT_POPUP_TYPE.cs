/// <summary>
/// Exit popup kinds numbered 0 to 5, with NONE placed last rather than at zero.
/// </summary>
public enum EXIT_POPUP_TYPE
{
	EXIT = 0,
	RECONNECT = 1,
	RECONECT_FAIL = 2,
	CHECK_VERSION = 3,
	UNDER_CHECKING_EXIT = 4,
	NONE = 5,
}
