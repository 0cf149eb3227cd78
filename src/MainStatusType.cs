/// <summary>
/// Four main stats with contiguous values 0 to 3; StatusIndex starts with the same four values.
/// </summary>
public enum MainStatusType
{
	STRENGTH = 0,
	DEXTERITY = 1,
	INTELLIGENCE = 2,
	VITAL = 3
}
