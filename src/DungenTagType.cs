/// <summary>
/// Dungeon tag kinds; MAX_TAG_TYPES, at 2, equals the number of values before it.
/// </summary>
public enum DungenTagType
{
	NONE = 0,
	HOT = 1,
	MAX_TAG_TYPES = 2,
}
