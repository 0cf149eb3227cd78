/// <summary>
/// Wealth ids of the PvE ranking rewards; the number in each name is the wealth's last digits
/// (WealthType: 50000001 gold, 50000002 the green ruby/jewel point, 50000010 the red ruby/gem).
/// </summary>
public enum GoodsReward_1_ItemNo
{
    Gold = (int)WealthType.Gold,
}

public enum GoodsReward_2_ItemNo
{
    JewelPoint = (int)WealthType.Crystal,
}

public enum GoodsReward_10_ItemNo
{
    Gem = (int)WealthType.Cash,
}
