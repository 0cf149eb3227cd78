/*
 * Records the result of one guild war: the opponent guild, score, destroy, win and star counts for
 * both sides, and the reward. Data arrives through Initialize, which the packet constructor calls
 * and which can also refill an existing instance from a new CSPACKET_Guild_War_History packet. The
 * parameterless constructor sets empty values, including WealthType.None.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildWarHistoryEntity
{
    public RES_GuildWarHistoryEntity()
    {
        opponentGuildIdx = 0;
        opponentName = string.Empty;
        opponentMarkId = 0;
        opponentMasterNick = string.Empty;
        opponentCharType = 0;
        opponentCharLevel = 0;

        score = 0;
        destroy = 0;
        winCnt = 0;
        starCnt = 0;

        opponentScore = 0;
        opponentDestroy = 0;
        opponentWinCnt = 0;
        opponentStarCnt = 0;

        wealthType = WealthType.None;
        amount = 0;
        exp = 0;
        guild_gold = 0;
        guild_seal = 0;
    }

    /// <summary>
    /// Delegates to Initialize, so productType, wealthType and amount are not set and keep their
    /// type defaults.
    /// </summary>
    public RES_GuildWarHistoryEntity(MMO.CSPACKET_Guild_War_History mmo_guild_war_history_)
    {
        Initialize(mmo_guild_war_history_);
    }
    
    public long opponentGuildIdx { get; set; }
    public string opponentName { get; set; }
    public int opponentMarkId { get; set; }
    public string opponentMasterNick { get; set; }
    public int opponentCharType { get; set; }
    public int opponentCharLevel { get; set; }
    
    public int score { get; set; }
    public int destroy { get; set; }
    public int winCnt { get; set; }
    /// <summary>
    /// Star counts are floats while the other counts are ints; Initialize converts the packet
    /// values with float casts.
    /// </summary>
    public float starCnt { get; set; }
    
    public int opponentScore { get; set; }
    public int opponentDestroy { get; set; }
    public int opponentWinCnt { get; set; }
    public float opponentStarCnt { get; set; }
    
	public ProductType productType { get; set; }
	public WealthType wealthType { get; set; }
	public int amount { get; set; }
	public UInt64 exp { get; set; }
	public UInt64 guild_gold { get; set; }
	public UInt64 guild_seal { get; set; }

    /// <summary>
    /// Overwrites the opponent, score and reward fields but leaves productType, wealthType and
    /// amount unchanged, so a reused instance keeps whatever those held before. exp, guild_gold and
    /// guild_seal go into UInt64 properties without a cast.
    /// </summary>
    public void Initialize(MMO.CSPACKET_Guild_War_History mmo_guild_war_history_)
    {
        opponentGuildIdx = (long)mmo_guild_war_history_.opponentGuildIdx;
        opponentName = mmo_guild_war_history_.opponentName;
        opponentMarkId = (int)mmo_guild_war_history_.opponentMarkId;
        opponentMasterNick = mmo_guild_war_history_.opponentMasterNick;
        opponentCharType = (int)mmo_guild_war_history_.opponentCharType;
        opponentCharLevel = (int)mmo_guild_war_history_.opponentCharLevel;

        score = (int)mmo_guild_war_history_.score;
        destroy = (int)mmo_guild_war_history_.destroy;
        winCnt = (int)mmo_guild_war_history_.winCnt;
        starCnt = (float)mmo_guild_war_history_.starCnt;

        opponentScore = (int)mmo_guild_war_history_.opponentScore;
        opponentDestroy = (int)mmo_guild_war_history_.opponentDestroy;
        opponentWinCnt = (int)mmo_guild_war_history_.opponentWinCnt;
        opponentStarCnt = (float)mmo_guild_war_history_.opponentStarCnt;
        
        exp = mmo_guild_war_history_.exp;
        guild_gold = mmo_guild_war_history_.guild_gold;
        guild_seal = mmo_guild_war_history_.guild_seal;
    }

    /// <summary>
    /// Clears the same properties as the parameterless constructor. Neither of them resets
    /// productType.
    /// </summary>
    ~RES_GuildWarHistoryEntity()
    {
        opponentGuildIdx = 0;
        opponentName = string.Empty;
        opponentMarkId = 0;
        opponentMasterNick = string.Empty;
        opponentCharType = 0;
        opponentCharLevel = 0;

        score = 0;
        destroy = 0;
        winCnt = 0;
        starCnt = 0;

        opponentScore = 0;
        opponentDestroy = 0;
        opponentWinCnt = 0;
        opponentStarCnt = 0;
        
        wealthType = WealthType.None;
        amount = 0;
        exp = 0;
        guild_gold = 0;
        guild_seal = 0;
    }
}
