/// <summary>
/// Event sub keys of the area name popup, under EventManager.eEventType.AREA_NAME_POPUP_OPEN.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum AreaNamePopup
{
    DungeonOption = 2062,
}
