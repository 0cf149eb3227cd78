/// <summary>
/// Enchant outcomes in order, used by the cheat previews as the enchant level of the item before
/// and after (success NONE to NORMAL_SUCCESS, perfect success NORMAL_SUCCESS to PERFECT_GUARD,
/// failure GUARD to FAIL).
/// </summary>
public enum ITEM_ENCHANT_ENUM
{
    NONE = 0,
    NORMAL_SUCCESS = 1,
    GUARD = 2,
    PERFECT_GUARD = 3,
    FAIL = 4,
}
