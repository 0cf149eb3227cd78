/// <summary>
/// Event keys named EVENT_PANEL by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EVENT_PANEL
{
    COSTUMESHOP_LISTITEM_CLICK = 179,    // under EVENT_GROUP.PANEL, in order before the buy reply
    COSTUMESHOP_EQUIPSLOT_CLICK = 180,
    COSTUMESHOP_BUY_SUCCESS = 181,    // WorldMapLobby's (29, 181)
    COSTUMESHOP_SHOP_EVENT_ALARM = 182,
}
