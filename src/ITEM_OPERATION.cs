/// <summary>
/// Item option operations by status table id (TableDataStatusID, the numbers of StatusOptionType).
/// The skill description shows a skill's extra damage (adddmg_per per hit on top of 10000) as an
/// attack damage rate.
/// </summary>
public enum ITEM_OPERATION
{
    SKILL_PHYSICAL_ATTACK_INCREASE = (int)StatusOptionType.ATK_DMG_RATE,
}
