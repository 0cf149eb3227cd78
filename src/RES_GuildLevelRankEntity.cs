/*
 * Holds one row of a guild ranking: identity, master nickname, size, experience, level, points,
 * rank position and war counts. There is no packet constructor, so callers create an empty
 * instance and assign the properties themselves.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildLevelRankEntity
{

    /// <summary>
    /// guildPoint and Score are not set here and start at 0 and 0f.
    /// </summary>
    public RES_GuildLevelRankEntity()
    {
        guildIdx = 0;
        nick = string.Empty;
        masterNick = string.Empty;
        markId = 0;
        memberCnt = 0;
        memberMaxCnt = 0;
        exp = 0;
        guildLevel = 0;
        rankNum = 0;

        warCnt = 0;
        warWinCnt = 0;
        warLoseCnt = 0;
    }

	public long guildIdx { get; set; }             //index
	public string nick { get; set; }               // 길드 이름
	public string masterNick { get; set; }
	public int markId { get; set; }
	public int memberCnt { get; set; }
	public int memberMaxCnt { get; set; }
	public long exp { get; set; }                  // exp
	public int guildLevel { get; set; }
	public long guildPoint { get; set; }
	public long rankNum { get; set; }              // 순위

    /// <summary>
    /// The war counts are UInt16, so each is limited to the range 0 to 65535.
    /// </summary>
    public UInt16 warCnt { get; set; }             // 전투 횟수
    public UInt16 warWinCnt { get; set; }          // 승리 횟수
    public UInt16 warLoseCnt { get; set; }         // 패배 횟수

    public float Score{get;set;}


    ~RES_GuildLevelRankEntity()
    {
        guildIdx = 0;
        nick = string.Empty;
        masterNick = string.Empty;
        markId = 0;
        memberCnt = 0;
        memberMaxCnt = 0;
        exp = 0;
        guildLevel = 0;
        rankNum = 0;
        
		warCnt = 0;
		warWinCnt = 0;
		warLoseCnt = 0;
        
    }
}
