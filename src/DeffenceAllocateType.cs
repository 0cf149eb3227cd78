/// <summary>
/// Two defence allocation kinds; Tower is zero and is therefore the default.
/// </summary>
public enum DeffenceAllocateType
{
	Tower = 0,
	Soldier = 1,
}
