/*
 * Fills the guild summary of the joined-guild panel: experience bar, experience rank, master
 * nickname and war rank. Awake resolves the four widgets by child path, and Start subscribes to
 * the tab-button event. Each event rereads the current guild entity from GuildData.
 */
using UnityEngine;

public class UI_GuildInfoInJoinedPanel : MonoBehaviour
{
    private NGUIContainer ui_container = null;
    private const string PB_GUILD_EXP = "GuildExp";
    private const string LB_RANK = "GuildRank/LabelValue";
    private const string LB_MASTER = "GuildMaster/LabelValue";
    private const string LB_POINT = "GuildPoint/LabelValue";

    private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);
        ui_container.GetNGUI<UI_ProgressBar>(PB_GUILD_EXP);
        ui_container.GetNGUI<UILabel>(LB_RANK);
        ui_container.GetNGUI<UILabel>(LB_MASTER);
        ui_container.GetNGUI<UILabel>(LB_POINT);
    }

    private void Start()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD, (int)UI_Const.eGuildState.GuildData, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_Const.eGuildTab.TabButtonClicked, EventSetInfo);
    }

    void EventSetInfo(EventManager.EventParam event_param_)
    {
        // Level data is looked up by the guild's current level. It supplies the experience total
        // that the guild's exp is measured against on the progress bar.
        var guild_lvl_data = TableManager.instance.tableDataGuildLevel.GetData(GuildData.GetGuildEntity().level);
        if (guild_lvl_data != null)
        {
            // 길드 경험치.
            ui_container.GetNGUI<UI_ProgressBar>(PB_GUILD_EXP).SetValue((int)GuildData.GetGuildEntity().exp, guild_lvl_data.exp);
        }
        else
        {
            // Without level data for this level, the bar is set to 0 of 0.
            ui_container.GetNGUI<UI_ProgressBar>(PB_GUILD_EXP).SetValue(0, 0);
        }


        // A rank of 0 is shown as "-". For example, expRank 0 gives "-" plus the localized rank
        // unit, while 12 gives "12" plus the unit. The point label treats warRank the same way.
        ui_container.GetNGUI<UILabel>(LB_RANK).text = (
            GuildData.GetGuildEntity().expRank == 0 ?
            "-" : GuildData.GetGuildEntity().expRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
        ui_container.GetNGUI<UILabel>(LB_MASTER).text = GuildData.GetGuildEntity().masterUserNickname;
        ui_container.GetNGUI<UILabel>(LB_POINT).text = (
            GuildData.GetGuildEntity().warRank == 0 ?
            "-" : GuildData.GetGuildEntity().warRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
    }
}
