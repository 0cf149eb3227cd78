/// <summary>
/// Fixed numbers of the costume shop: class ids (E_CHARACTER values, compared with the current
/// character's ID), the preview equip slot order, and the item type/kind values routed to those slots.
/// </summary>
public static class GameDefine
{
    public enum CHARACTER_TYPE_ID
    {
        warrior = (int)E_CHARACTER.LONG_SWARD,
        macho = (int)E_CHARACTER.Macho,
        archer = (int)E_CHARACTER.BOW,
        sorcerer = (int)E_CHARACTER.SORCERER,
    }

    // EquipSlot / equip_item_tid index; max is the count
    public enum itemEquipSlotIndex
    {
        weapon,
        armor,
        ring,
        necklace,
        max,
    }

    // TableDataBaseItem.item_type values (ItemKind numbers)
    public enum ItemSlotIndex
    {
        CommonArmor = (int)global::ItemKind.ARMOR,
        Weapon = (int)global::ItemKind.WEAPON,
        CommonRing = (int)global::ItemKind.RING,
        CommonNecklace = (int)global::ItemKind.NECKACE,
    }

    // Equip slot click parameter (logged as ItemKind)
    public enum ItemKind
    {
        armor = (int)global::ItemKind.ARMOR,
        weapon = (int)global::ItemKind.WEAPON,
        ring = (int)global::ItemKind.RING,
        necklace = (int)global::ItemKind.NECKACE,
    }
}
