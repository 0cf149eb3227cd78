/// <summary>
/// One bead bag slot, holding its index, its open or closed state and an item ID.
/// </summary>
public struct BeadBagSlotData
{
	public int index;

	public E_BeadSlotState slotState;

	public int itemID;
}
