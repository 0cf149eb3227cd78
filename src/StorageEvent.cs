/// <summary>
/// Event keys named StorageEvent by the screens that use them.
/// Main keys of their own, sub 0: the storage's replies as UI_Storage hears them (EventTable.ID.RECV_*).
/// </summary>
public enum StorageEvent
{
    PACKT_COUNTITEM_QTY_CHANGED = EventTable.ID.RECV_ITEM_CONSUME,
    PACKT_SLOT_BUY = EventTable.ID.RECV_SLOT_BUY,
    PACKT_GOLD_KEEP = EventTable.ID.RECV_GOLD_KEEP,
    PACKT_GOLD_TAKE = EventTable.ID.RECV_GOLD_TAKE,
    PACKT_EQUIP_KEEP = EventTable.ID.RECV_EQUIP_KEEP,
    PACKT_EQUIP_TAKE = EventTable.ID.RECV_EQUIP_TAKE,
    PACKT_COUNT_KEEP = EventTable.ID.RECV_ITEM_KEEP,
    PACKT_COUNT_TAKE = EventTable.ID.RECV_ITEM_TAKE,
    PACKT_SKILLBOOK_KEEP = EventTable.ID.RECV_SKILLBOOK_KEEP,
    PACKT_SKILLBOOK_TAKE = EventTable.ID.RECV_SKILLBOOK_TAKE,
}
