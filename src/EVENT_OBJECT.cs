/// <summary>
/// Event keys named EVENT_OBJECT by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EVENT_OBJECT
{
    public const int UI_NORMALMAKEITEM = EventManager.EventType.ET_OUTGAME;    // as WorldMapLobby raises the make-item replies: (26, 130/132)

    public enum TYPE
    {
        UI_IO_EVENT = 12,    // the store's events: EventManager.UIType.Store; the subs below are UI_StoreManager.StoreEvent's
        SYSTEM_EVENT = 6,    // ClickedBuyItem
        STORE_EVENT = 7,    // ClickedBuyPopularItem
        IO_SYSTEM_EVENT = 0,    // InitStore
        GAME_IO_EVENT = 2,    // SetMenuTypeButton
        NETWORK_IO_EVENT = 1,    // UpdateStore
        PROTOCOL_EVENT = 24,    // ShopEventSetting
    }
}
