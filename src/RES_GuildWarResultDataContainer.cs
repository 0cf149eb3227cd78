/*
 * Guild war result response; its history entity is created empty and then filled from the packet's
 * m_GuildWarResult.
 */
using MMO;

public class RES_GuildWarResultDataContainer : RES_BASEEntity
{
    public RES_GuildWarHistoryEntity guildWarHistoryEntity = new RES_GuildWarHistoryEntity();

    public RES_GuildWarResultDataContainer(Receive_Guild_War_Result mmo_result_)
    {
        guildWarHistoryEntity.Initialize(mmo_result_.m_GuildWarResult);
    }
}
