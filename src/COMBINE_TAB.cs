/// <summary>
/// Two combine tabs; SOULSTONE is zero and is therefore the default.
/// </summary>
public enum COMBINE_TAB
{
	SOULSTONE = 0,
	ITEM = 1,
}
