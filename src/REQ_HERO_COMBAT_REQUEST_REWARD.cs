/// <summary>
/// Claims a duel reward for the period given in RewardType.
/// </summary>
public class REQ_HERO_COMBAT_REQUEST_REWARD : REQ_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public REQ_HERO_COMBAT_REQUEST_REWARD()
    {
        cmd = WebCmd.HERO_COMBAT_REQUEST_REWARD;
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 보상을 요청할 콤뱃 보상 구분 타입
    /// </summary>
    public PeriodType RewardType { get; set; }
    #endregion
}
