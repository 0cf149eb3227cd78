/// <summary>
/// Option positions 0 to 2, in the order PERCENT, LIFE_TIME, VALUE.
/// </summary>
public enum SkillBookOption_Index
{
	PERCENT = 0,
	LIFE_TIME = 1,
	VALUE = 2
}
