/// <summary>
/// Item kinds of the quest rewards (RewardInfo.type, the ProductType numbers). Default is the
/// base item (equipment) whose id GlobalUtil.Convert_BaseInfoItem turns into the leader's class.
/// </summary>
public enum GameItemsEnum
{
    Default = (int)ProductType.Equip,
}
