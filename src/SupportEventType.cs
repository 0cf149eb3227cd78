/// <summary>
/// Event keys named SupportEventType by the screens that use them.
/// As WorldMapLobby raises the same replies: the monster book's under FSMState.Inventory (21), the storage's
/// slot refresh as a main key of its own (EventTable.ID.UPDATE_INVEN_SIZE, sub 0).
/// </summary>
public enum SupportEventType
{
    COLLECTION_BOOK_POPUP_SETTING = 107,
    COLLECTION_BOOK_ATTEMPT_SETTING = 108,
    COLLECTION_BOOK_ADD_SETTING = 110,
    COLLECTION_BOOK_WEALTH_SETTING = 109,
    STORAGE_REFRESH_GET_INTEM_INFO = EventTable.ID.UPDATE_INVEN_SIZE,
}
