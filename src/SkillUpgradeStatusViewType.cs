/// <summary>
/// Two views, CURRENT and NEXT_LEVEL; Max (2) is their count.
/// </summary>
public enum SkillUpgradeStatusViewType
{
	CURRENT = 0,
	NEXT_LEVEL = 1,
	Max = 2
}
