/*
 * Holds a summary of one guild member with identity, character, grade, reward gold, two attack
 * results, a fight count and a defence flag. Each attack result is a nickname, stars and a destroy
 * value. The parameterless constructor zeroes it, and the other copies a
 * CSPACKET_Guild_Member_Summary packet. Unlike most entities alongside it, it carries no
 * [Serializable] attribute.
 */
using Newtonsoft.Json;



public class RES_GuildMemberSummaryEntity
{
    /// <summary>
    /// attack1Destroy and attack2Destroy are not set here and start at 0.
    /// </summary>
    public RES_GuildMemberSummaryEntity()
    {
        userIdx = 0;
        nickName = string.Empty;
        charIdx = 0;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        memberGrade = 0;
        rewardGold = 0;
        attack1Nick = string.Empty;
        attack1Star = 0;
        attack2Nick = string.Empty;
        attack2Star = 0;

        fightCount = 0;
        isDefence = 0;
    }

    /// <summary>
    /// Copies every property. Stars and isDefence are narrowed to short and the rest to int or
    /// long, and out-of-range values wrap in an unchecked build.
    /// </summary>
    public RES_GuildMemberSummaryEntity(MMO.CSPACKET_Guild_Member_Summary info_)
    {
        userIdx = (long)info_.userIdx;
        nickName = info_.nickName;
        charIdx = (long)info_.charIdx;
        charType = (int)info_.charType;
        charLevel = (int)info_.charLevel;
        battlePower = (int)info_.battlePower;
        memberGrade = (int)info_.memberGrade;
        rewardGold = (int)info_.rewardGold;
        attack1Nick = info_.attack1Nick;
        attack1Star = (short)info_.attack1Star;
        attack1Destroy = (int)info_.attack1Destroy;
        attack2Nick = info_.attack2Nick;
        attack2Star = (short)info_.attack2Star;
        attack2Destroy = (int)info_.attack2Destroy;

        fightCount = (int)info_.fightCount;
        isDefence = (short)info_.isDefence;
    }

    /// <summary>
    /// Resets the same properties as the parameterless constructor and leaves the two destroy
    /// values as they are.
    /// </summary>
    ~RES_GuildMemberSummaryEntity()
    {
        userIdx = 0;
        nickName = string.Empty;
        charIdx = 0;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        memberGrade = 0;
        rewardGold = 0;
        attack1Nick = string.Empty;
        attack1Star = 0;
        attack2Nick = string.Empty;
        attack2Star = 0;

        fightCount = 0;
        isDefence = 0;
    }
    
    public long userIdx { get; set; }
	public string nickName { get; set; }
	public long charIdx { get; set; }
	public int charType { get; set; }
	public int charLevel { get; set; }
	public int battlePower { get; set; }
	public int memberGrade { get; set; }
	public int rewardGold { get; set; }
    public string attack1Nick { get; set; }
    public short attack1Star { get; set; }
    public int attack1Destroy { get; set; }
    public string attack2Nick { get; set; }
    public short attack2Star { get; set; }
    public int attack2Destroy { get; set; }

    public int fightCount { get; set; }
    public short isDefence { get; set; }
}
