/// <summary>
/// Event keys named StoreEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum StoreEventType
{
    INIT_STORE = 480,
    SET_STORE_MISSION_PACKAGE = 481,
    STORE_SELECT_BUY_MISSION_PACKAGE = 482,
    STORE_SET_MENU_BUTTON = 483,
    STORE_OPEN_PACKAGE_NOTICE = 484,
    STORE_CLOSE_PACKAGE_NOTICE = 485,
    STORE_BUY_CLICK = 486,
    STORE_CLICK_CLOSE_SELECT_GOODS = 487,
    STORE_COMPLETE_SELECT_GOODS = 488,
    STORE_OPEN_SELECT_GOODS_PANEL = 489,
    STORE_CLOSE_SELECT_GOODS_PANEL = 490,
}
