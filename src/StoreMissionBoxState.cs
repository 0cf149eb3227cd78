/// <summary>
/// Reward box state of a package mission (nIsComplete): 0 until the reward is taken; OpenBox and
/// any state above it mean the reward was received.
/// </summary>
public enum StoreMissionBoxState
{
    StoreMissionBoxState_OpenBox = 1,
}
