/// <summary>
/// Stage entry modes None, Normal and Ticket, where None is zero.
/// </summary>
public enum StageEntryType
{
	None = 0,
	Normal = 1,
	Ticket = 2
}
