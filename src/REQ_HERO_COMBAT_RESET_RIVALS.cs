/// <summary>
/// Rerolls the rivals for the given combat type.
/// </summary>
public class REQ_HERO_COMBAT_RESET_RIVALS : REQ_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public REQ_HERO_COMBAT_RESET_RIVALS()
    {
        cmd = WebCmd.HERO_COMBAT_RESET_RIVALS;
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 콤뱃 타입
    /// 일반 콤뱃 : 1
    /// 등급 업 : 2
    /// </summary>
    public int CombatType { get; set; }
    #endregion
}
