namespace MMO
{
    /// <summary>
    /// Reward type of CM_CASTLE_REWARD (Request_CastleReward takes an int and sends one byte).
    /// CRT_DAILY is the daily reward, numbered as PeriodType.DAILY.
    /// </summary>
    public static class CASTLE_REWARD_TYPE
    {
        public const int CRT_DAILY = (int)global::PeriodType.DAILY;
    }
}
