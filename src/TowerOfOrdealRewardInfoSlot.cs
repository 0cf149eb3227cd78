/// <summary>
/// Two slot kinds, SCROLL as zero and INFO as one.
/// </summary>
public enum TowerOfOrdealRewardInfoSlot : int
{
	SCROLL,
	INFO
}
