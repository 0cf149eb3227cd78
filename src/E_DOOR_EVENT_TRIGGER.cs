/// <summary>
/// Ten door triggers, each with a value one less than its door number.
/// </summary>
public enum E_DOOR_EVENT_TRIGGER
{
	DOOR_1 = 0,
	DOOR_2 = 1,
	DOOR_3 = 2,
	DOOR_4 = 3,
	DOOR_5 = 4,
	DOOR_6 = 5,
	DOOR_7 = 6,
	DOOR_8 = 7,
	DOOR_9 = 8,
	DOOR_10 = 9,
}
