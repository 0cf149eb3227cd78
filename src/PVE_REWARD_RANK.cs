/// <summary>
/// PvE ranking reward period: the reward type sent with CM_GAME_REWARD_COMBAT and received as
/// nRewardType, and the id of its TableDataResultRank row. Numbers of PeriodType.
/// </summary>
public enum PVE_REWARD_RANK
{
    DAY = (int)PeriodType.DAILY,
    SEASON = (int)PeriodType.SEASON,
}
