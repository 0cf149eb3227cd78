/*
 * Response comparing the guild with its opponent by destroy rate, star count and win count, plus
 * the reward items, which start as an empty list.
 */
using System.Collections.Generic;

[System.Serializable]
public class RES_GUILD_WAR_RESULT : RES_BASE
{
    public RES_GUILD_WAR_RESULT()
    {
        RewardItems = new List<BaseItem>();
    }

    public string GuildName { get; set; }
    public int DestroyRate { get; set; }
    public int StarCnt { get; set; }
    public int WinCnt { get; set; }
    public string OpponentGuildName { get; set; }
    public int OpponentDestroyRate { get; set; }
    public int OpponentStarCnt { get; set; }
    public int OpponentWinCnt { get; set; }
    public List<BaseItem> RewardItems { get; set; }
}
