/// <summary>
/// Event keys named EVENT_PANEL by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EVENT_PANEL
{
    COSTUMESHOP_LISTITEM_CLICK = 559,
    COSTUMESHOP_EQUIPSLOT_CLICK = 560,
    COSTUMESHOP_BUY_SUCCESS = 561,
    COSTUMESHOP_SHOP_EVENT_ALARM = 562,
}
