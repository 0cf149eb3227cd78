/// <summary>
/// Type of an event board reward. 0 to 3 are the ProductType numbers that GetIconSpritePath and
/// the tables behind them use (wealth, base item, material, upgrade item); MONEY and EXP have no
/// icon or table there and take numbers past ProductType.MAX.
/// </summary>
public enum RewardType
{
    GOODS = 0,
    ITEM = 1,
    MATERIAL = 2,
    UPGRADE = 3,
    MONEY = 8,
    EXP = 9,
}
