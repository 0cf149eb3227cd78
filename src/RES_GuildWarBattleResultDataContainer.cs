/*
 * Result of one guild war battle: star and destroy counts cast to int, plus the reward and final
 * info objects taken straight from Receive_Guild_War_Battle_Result without conversion.
 */
using MMO;

public class RES_GuildWarBattleResultDataContainer
{
    public int star;
    public int destroy;
    public CSPACKET_GUILD_WAR_REWARD m_Rewardinfo = new CSPACKET_GUILD_WAR_REWARD();
    public CSPACKET_GUILD_WAR_REWARD m_Finalinfo = new CSPACKET_GUILD_WAR_REWARD();

    public RES_GuildWarBattleResultDataContainer(Receive_Guild_War_Battle_Result result_)
    {
        star = (int)result_.m_nStar;
        destroy = (int)result_.m_nDestroy;

        m_Rewardinfo = result_.m_rewardInfo;
        m_Finalinfo = result_.m_Finalinfo;
    }
}
