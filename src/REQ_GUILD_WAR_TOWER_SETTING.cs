/*
 * Request under GUILD_WAR_TOWER_SETTING carrying a GuildWarCmd plus int-keyed maps for towers,
 * boss mercenaries and mercenary lists. The constructor creates none of these maps, so each one
 * stays null until it is assigned.
 */
using System.Collections.Generic;
public class REQ_GUILD_WAR_TOWER_SETTING : REQ_BASE
{
    public REQ_GUILD_WAR_TOWER_SETTING()
    {
        cmd = WebCmd.GUILD_WAR_TOWER_SETTING;
    }

    public GuildWarCmd GuildCmd { get; set; }
    public Dictionary<int, int> TowerInfos { get; set; }
    public Dictionary<int, int> BossMercenary { get; set; }
    public Dictionary<int, List<int>> Mercenary { get; set; }

}
