/// <summary>
/// Job steps (unitData.jobStep): 1 the first job, which has no wing; from the second the wing
/// effects follow one per step.
/// </summary>
public enum JobStepType
{
    WARRIOR_1 = 1,
    WARRIOR_2 = 2,
}
