/*
 * Request for a DB reset carrying a token, and a response returning a success flag along with
 * level, experience, stage, team and character data.
 */
using System.Collections.Generic;

public class REQ_DB_RESET : REQ_BASE
{
    public REQ_DB_RESET()
    {
        cmd = WebCmd.DB_RESET;
    }

    public string token { get; set; }
}
public class RES_DB_RESET : RES_BASE
{
    public RES_DB_RESET()
    {
    }

    /// <summary>
    /// Only success is a property; the remaining members are public fields, and both kinds carry
    /// data.
    /// </summary>
    public bool success { get; set; }
    public int UserLevel;
    public long Exp;
    public long NextLevelExp;
    public int CurrentStage;
    public int PlayStage;
    public List<StageInfo> Stage;
    public int LeaderCharater;
    public List<CharacterStatus> Team;
    public List<CharacterStatus> Character;
}
