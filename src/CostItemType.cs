/// <summary>
/// Cost item kinds; NONE comes last at 2, so the zero default is SOULSTONE.
/// </summary>
public enum CostItemType
{
	SOULSTONE = 0,
	GEM = 1,
	NONE = 2,
}
