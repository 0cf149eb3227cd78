/// <summary>
/// Three improvement kinds numbered from 1, so the default value 0 names no member.
/// </summary>
public enum ItemType
{
	ExperienceImprove = 1,
	StatusImprove = 2,
	SkillImprove = 3
}
