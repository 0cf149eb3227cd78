/// <summary>
/// Event keys named EVENT_OBJECT_ID by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EVENT_OBJECT_ID
{
    LIST_ITEM_CLICK = 586,
    ITEM_MAKE_SUCCESS = 587,
    MAKEITEM_QUANTITY = 588,
    LIST_ITEM_INFO_CLICK = 589,
}
