/// <summary>
/// Event keys named EVENT_OBJECT_ID by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EVENT_OBJECT_ID
{
    LIST_ITEM_CLICK = (int)EventManager.OutGameEvent.OE_OPEN_BIG_UI,    // as UI_NormalMakeItemListItem raises it
    ITEM_MAKE_SUCCESS = 130,    // as WorldMapLobby raises SM_MAKE_ITEM: (26, 130)
    MAKEITEM_QUANTITY = 132,    // and SM_MAKE_ITEM_LIMIT_INFO: (26, 132)
    LIST_ITEM_INFO_CLICK = (int)EventManager.OutGameEvent.OE_OPEN_DETAIL_INFO_POPUP,
}
