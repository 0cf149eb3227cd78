/// <summary>
/// Index into a guild war member's values (dic_member / dic_oppenent_member:
/// { charType, charLevel, battlePower }).
/// </summary>
public enum GUildWarMember
{
    CHARACTER = 0,
    LEVEL = 1,
    COMBAT_POWER = 2,
}
