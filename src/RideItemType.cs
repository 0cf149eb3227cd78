/// <summary>
/// Item type of a ride reward (CSPACKET_BOSSRAID_ITEM.itemType, read as a ProductType by the
/// reward slots): the stamp is a material item.
/// </summary>
public enum RideItemType
{
    STAMP = (int)ProductType.MaterialItem,
}
