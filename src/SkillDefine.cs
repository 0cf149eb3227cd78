/// <summary>
/// Fixed skill numbers. ID.NONE 0 is an empty skill slot (a slot with no selected skill keeps
/// skill id 0).
/// </summary>
public static class SkillDefine
{
    public enum ID
    {
        NONE = 0,
    }
}
