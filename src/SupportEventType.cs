/// <summary>
/// Event keys named SupportEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum SupportEventType
{
    COLLECTION_BOOK_POPUP_SETTING = 535,
    COLLECTION_BOOK_ATTEMPT_SETTING = 536,
    COLLECTION_BOOK_ADD_SETTING = 537,
    COLLECTION_BOOK_WEALTH_SETTING = 538,
    STORAGE_REFRESH_GET_INTEM_INFO = 539,
}
