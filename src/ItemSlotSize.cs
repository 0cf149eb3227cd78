/// <summary>
/// Two slot sizes; Small is zero, so default(ItemSlotSize) is Small.
/// </summary>
public enum ItemSlotSize
{
	Small = 0,
	Big = 1
}
