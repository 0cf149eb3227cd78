/// <summary>
/// Stage effect kinds 0 to 2, with StageReward as the zero default.
/// </summary>
public enum SealedMemoryEffect
{
	StageReward = 0,
	StageOpen = 1,
	StageClear = 2
}
