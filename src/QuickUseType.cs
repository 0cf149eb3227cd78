/// <summary>
/// Quick-use slots POTION and TALISMAN; MAX (2) is their count.
/// </summary>
public enum QuickUseType
{
	POTION = 0,
	TALISMAN = 1,
	MAX = 2
}
