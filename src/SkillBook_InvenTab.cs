/// <summary>
/// Skill book window tabs INVEN and SELL; INVEN is 0 and so is the default.
/// </summary>
public enum SkillBook_InvenTab
{
	INVEN = 0,
	SELL = 1
}
