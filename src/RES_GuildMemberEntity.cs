/*
 * Describes one guild member, or one applicant awaiting approval, with character, grade, match
 * counts, war entry flags, status, dates and contribution. The member-info constructor copies a
 * CSPACKET_Guild_Member_Info packet and turns its epoch-second fields into DateTime values. The
 * approval-info constructor takes only identity, character fields and regDate from a
 * CSPACKET_Guild_Approval_Info packet and zeroes the rest.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildMemberEntity
{
    /// <summary>
    /// memberGrade is an int, not this enum, so compare through a cast: (Grade)memberGrade ==
    /// Grade.Master holds when memberGrade is 2. A value of 1 casts to an unnamed Grade.
    /// </summary>
    public enum Grade { Member = 0, Master = 2 }  // memberGrade: 0 member, 1 sub leader, 2 leader (GuildPosion)

    public RES_GuildMemberEntity()
    {
        guildIdx = 0;
        userIdx = 0;
        nickName = string.Empty;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        memberGrade = 0;
        playCnt = 0;
        winCnt = 0;
        loseCnt = 0;
        drawCnt = 0;
        visitDate = DateTime.MinValue;
        lastPlayDate = DateTime.MinValue;
        isEntryWar = 0;
        isEntryWarForce = false;
        joinWarCnt = 0;
        memberStatus = 0;
        regDate = DateTime.MinValue;
        guild_contribution = 0;
    }
	public RES_GuildMemberEntity(MMO.CSPACKET_Guild_Member_Info guild_member_info_)
    {
        guildIdx = (long)guild_member_info_.guildIdx;
        userIdx = (long)guild_member_info_.userIdx;
        nickName = guild_member_info_.nickName;
        charType = (int)guild_member_info_.charType;
        charLevel = (int)guild_member_info_.charLevel;
        battlePower = (int)guild_member_info_.battlePower;
        memberGrade = (int)guild_member_info_.memberGrade;
        playCnt = (int)guild_member_info_.playCnt;
        winCnt = (int)guild_member_info_.winCnt;
        loseCnt = (int)guild_member_info_.loseCnt;
        drawCnt = (int)guild_member_info_.drawCnt;
        // The packet stores seconds since the Unix epoch. Adding them to a DateTime of unspecified
        // Kind gives a value not marked as UTC or local. For example, 90061 seconds becomes 1 day,
        // 1 hour, 1 minute and 1 second after the epoch. A stored 0 yields the epoch itself, not
        // DateTime.MinValue.
        visitDate = new DateTime(1970, 1, 1).AddSeconds((long)guild_member_info_.visitDate);
        lastPlayDate = new DateTime(1970, 1, 1).AddSeconds((long)guild_member_info_.lastPlayDate);
        isEntryWar = (short)guild_member_info_.isEntryWar;
        // isEntryWarForce is false only when selectedEntryWar equals the byte 0; any other value
        // sets it to true.
        if(guild_member_info_.selectedEntryWar.Equals((byte)0))
        {
            isEntryWarForce = false;
        }
        else
        {
            isEntryWarForce = true;
        }   
        joinWarCnt = (int)guild_member_info_.joinWarCnt;
        memberStatus = (short)guild_member_info_.memberStatus;
        regDate = new DateTime(1970, 1, 1).AddSeconds((long)guild_member_info_.regDate);
        // Copied into a UInt64 without a cast.
        guild_contribution = guild_member_info_.guild_contribution;
    }

    public RES_GuildMemberEntity(MMO.CSPACKET_Guild_Approval_Info guild_member_info_)
    {
        guildIdx = 0;
        userIdx = (long)guild_member_info_.userIdx;
        nickName = guild_member_info_.nickName;
        charType = (int)guild_member_info_.charType;
        charLevel = (int)guild_member_info_.charLevel;
        battlePower = (int)guild_member_info_.battlePower;
        memberGrade = 0;
        playCnt = 0;
        winCnt = 0;
        loseCnt = 0;
        drawCnt = 0;
        visitDate = DateTime.MinValue;
        lastPlayDate = DateTime.MinValue;
        isEntryWar = 0;
        isEntryWarForce = false;
        joinWarCnt = 0;
        memberStatus = 0;
        // regDate uses the same epoch-seconds conversion as the member constructor, while
        // visitDate and lastPlayDate get DateTime.MinValue. Here, 0 seconds means the epoch and
        // MinValue means the value was not provided.
        regDate = new DateTime(1970, 1, 1).AddSeconds((long)guild_member_info_.regDate);
        guild_contribution = 0;
    }

    /// <summary>
    /// Resets the same properties as the parameterless constructor, except isEntryWarForce.
    /// </summary>
    ~RES_GuildMemberEntity()
    {
        guildIdx = 0;
        userIdx = 0;
        nickName = string.Empty;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        memberGrade = 0;
        playCnt = 0;
        winCnt = 0;
        loseCnt = 0;
        drawCnt = 0;
        visitDate = DateTime.MinValue;
        lastPlayDate = DateTime.MinValue;
        isEntryWar = 0;
        joinWarCnt = 0;
        memberStatus = 0;
        regDate = DateTime.MinValue;
        guild_contribution = 0;
    }
    
    public long guildIdx { get; set; }                                      // 길드 고유 번호
    public long userIdx { get; set; }                                       // USER 고유 번호
    public string nickName { get; set; }                                    // 닉네임
    public int charType { get; set; }                
    public int charLevel { get; set; }                
    public int battlePower { get; set; }
    public int memberGrade { get; set; }
    public int playCnt { get; set; }
	public int winCnt { get; set; }
	public int loseCnt { get; set; }
	public int drawCnt { get; set; }
	public DateTime visitDate { get; set; }
	public DateTime lastPlayDate { get; set; }
	public short isEntryWar { get; set; }
	public bool isEntryWarForce { get; set; }
	public int joinWarCnt { get; set; }                                     // 길드전 참가 횟수
	public short memberStatus { get; set; }                                 // 길드원 상태
	public DateTime regDate { get; set; }
    public UInt64 guild_contribution { get; set; }                          // 유니언
}
