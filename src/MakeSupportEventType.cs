/// <summary>
/// Event keys named MakeSupportEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum MakeSupportEventType
{
    PACKET_LIMIT_INFO = (int)EVENT_OBJECT_ID.MAKEITEM_QUANTITY,
    PACKET_MAKE_ITEM = (int)EVENT_OBJECT_ID.ITEM_MAKE_SUCCESS,
}
