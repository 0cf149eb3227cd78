/// <summary>
/// Inventory slot kinds of an equipment item: TYPE_INVENTORY is an equipment item in the
/// inventory, the product type ProductType.Equip that CommonClass.ItemInfo builds an equip item
/// from.
/// </summary>
public static class C2M_InventoryEquipmentSlotInfo
{
	public const int TYPE_INVENTORY = (int)ProductType.Equip;
}
