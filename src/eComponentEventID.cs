/// <summary>
/// State index of a handler on UI_Common's state object; ON_EVENT is its default state 0.
/// </summary>
public enum eComponentEventID
{
	ON_EVENT = 0,
}
