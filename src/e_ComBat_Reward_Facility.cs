/// <summary>
/// Reward type of a hero combat reward reply (nRewardType), numbered as PVE_REWARD_RANK: daily
/// and season.
/// </summary>
public enum e_ComBat_Reward_Facility
{
	FACILITY_DAILY_REWARD = (int)PVE_REWARD_RANK.DAY,
	FACILITY_SEASON_REWARD = (int)PVE_REWARD_RANK.SEASON,
}
