/*
 * Request under HERO_COMBAT_RESULT that reports the combat type, the stage outcome, a request
 * timestamp and a PauserTime value.
 */
using System;

public class REQ_HERO_COMBAT_RESULT : REQ_BASE
{
    public REQ_HERO_COMBAT_RESULT()
    {
        cmd = WebCmd.HERO_COMBAT_RESULT;
    }

    public int CombatType { get; set; }
    public StageResult IsSuccess { get; set; }
    public DateTime ReqTime { get; set; }
    public int PauserTime { get; set; }
}
