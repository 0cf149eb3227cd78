/// <summary>
/// Request under HERO_COMBAT_START naming the combat type, the target nickname and the entry type.
/// </summary>
public class REQ_HERO_COMBAT_START : REQ_BASE
{
    public REQ_HERO_COMBAT_START()
    {
        cmd = WebCmd.HERO_COMBAT_START;
    }

    public int CombatType { get; set; }
    public string TargetNickname { get; set; }
    public int EnterType { get; set; }
}
