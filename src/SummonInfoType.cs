/// <summary>
/// Summon kinds where NONE is zero and so the default.
/// </summary>
public enum SummonInfoType : int
{
	NONE,
	ENEMY,
	ITEM
}
