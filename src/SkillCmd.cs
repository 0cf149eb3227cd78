/// <summary>
/// Skill command codes 0 to 6, with NONE as the zero default.
/// </summary>
public enum SkillCmd
{
	NONE = 0,
	BUYPOINT = 1,
	SELECTSKILLS = 2,
	IMPROVESKILL = 3,
	IMPROVERUNE = 4,
	RESETSKILL = 5,
	RESETALLSKILL = 6
}
