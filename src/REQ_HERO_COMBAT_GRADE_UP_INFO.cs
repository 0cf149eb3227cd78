/// <summary>
/// Request with no payload beyond the HERO_COMBAT_GRADE_UP_INFO command.
/// </summary>
public class REQ_HERO_COMBAT_GRADE_UP_INFO : REQ_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public REQ_HERO_COMBAT_GRADE_UP_INFO()
    {
        cmd = WebCmd.HERO_COMBAT_GRADE_UP_INFO;
    }
}
