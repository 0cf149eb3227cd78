/// <summary>
/// Result codes in two bands, OK, SUCCESS and COMPLETE at 0 to 2 and the rest from 100 to 119; the
/// values 3 to 99 name no member.
/// </summary>
public enum ResultCode
{
	OK = 0,
	SUCCESS = 1,
	COMPLETE = 2,
	ERROR = 100,
	NOT_FOUND = 101,
	NOT_FOUND_ACCOUNT = 102,
	FULL = 103,
	TIMEOUT = 104,
	EXPIRED = 105,
	FAIL = 106,
	STAMINA_PAYMENT_FAIL = 107,
	TICKET_PAYMENT_FAIL = 108,
	TOO_FAST = 109,
	ALREADY_DEAD = 110,
	INVALID_KEY = 111,
	WRONG = 112,
	TIMEOVER = 113,
	MISSMATCH = 114,
	NEEDMORE = 115,
	NEED_COOLTIME = 116,
	MAINTAIN = 117,
	UP = 118,
	DOWN = 119
}
