/// <summary>
/// Event keys named StorageEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum StorageEvent
{
    PACKT_COUNTITEM_QTY_CHANGED = 460,
    PACKT_SLOT_BUY = 461,
    PACKT_GOLD_KEEP = 462,
    PACKT_GOLD_TAKE = 463,
    PACKT_EQUIP_KEEP = 464,
    PACKT_EQUIP_TAKE = 465,
    PACKT_COUNT_KEEP = 466,
    PACKT_COUNT_TAKE = 467,
    PACKT_SKILLBOOK_KEEP = 468,
    PACKT_SKILLBOOK_TAKE = 469,
}
