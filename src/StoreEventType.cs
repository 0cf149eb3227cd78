/// <summary>
/// Event keys named StoreEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum StoreEventType
{
    INIT_STORE = 2,    // UI_StoreManager.StoreEvent.SetMenuTypeButton (its receivers take the selected category)
    SET_STORE_MISSION_PACKAGE = 4,    // StoreEvent.ClickedMissionStoreItemButton
    STORE_SELECT_BUY_MISSION_PACKAGE = 6,    // StoreEvent.ClickedBuyItem (in the mission store's state)
    STORE_SET_MENU_BUTTON = 3,    // StoreEvent.ClickedStoreItemButton
    STORE_OPEN_PACKAGE_NOTICE = 8,    // StoreEvent.OpenPackageNotice
    STORE_CLOSE_PACKAGE_NOTICE = 9,    // StoreEvent.ClosePackageNotice
    STORE_BUY_CLICK = 10,    // StoreEvent.ClickedBuyPackage
    STORE_CLICK_CLOSE_SELECT_GOODS = 15,    // StoreEvent.ClickedClosePanelSelectGoods
    STORE_COMPLETE_SELECT_GOODS = 14,    // StoreEvent.ClickedBuySelectedGoodsItem
    STORE_OPEN_SELECT_GOODS_PANEL = 11,    // StoreEvent.OpenPanelSelectGoods
    STORE_CLOSE_SELECT_GOODS_PANEL = 12,    // StoreEvent.ClosePanelSelectGoods
}
