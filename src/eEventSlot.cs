/// <summary>
/// State index of a handler on UI_Common's state object; NONE is its default state 0.
/// </summary>
public enum eEventSlot
{
	NONE = 0,
}
