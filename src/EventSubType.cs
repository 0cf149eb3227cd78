/// <summary>
/// Event sub keys named EventSubType by the store screens.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum EventSubType
{
    UI_STORE = 6,    // UI_StoreManager.StoreEvent.ClickedBuyItem
}
