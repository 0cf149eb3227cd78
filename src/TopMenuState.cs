/// <summary>
/// Four top menu states numbered zero to three, BACK_MENU first.
/// </summary>
public enum TopMenuState : int
{
	BACK_MENU,
	INFO_MENU,
	ALL_ENABLE,
	ALL_DISABLE
}
