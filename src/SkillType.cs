/// <summary>
/// Skill kinds 0 to 3, with NONE as the zero default.
/// </summary>
public enum SkillType
{
	NONE = 0,
	ACTIVE = 1,
	PASSIVE = 2,
	TRANSFORM = 3
}
