/*
 * Shows the guild war banner in the lobby and its into-war button. Start builds the widgets and a
 * click handler, then subscribes to the banner's open event and its '!'-keyed close. Opening
 * activates the object and restyles the text, colour, sprites and button label from GuildData's
 * current war state.
 */
using UnityEngine;

public class UI_GuildLobbyWarNotice : MonoBehaviour
{
    private NGUIContainer ui_container = null;

    private const string LB_NOTICE = "LabelNotice";
    private const string SPT_NOTICE1 = "SpriteLabelEffect";
    private const string SPT_NOTICE2 = "SpriteLabelEffect/Sprite";
    private const string BT_INTO_WAR = "IntoWarButton";
    private const string LB_INTO_WAR = "IntoWarButton/Label";

    // Use this for initialization
    void Start()
    {
        ui_container = new NGUIContainer(this.transform);
        ui_container.GetNGUI<UILabel>(LB_NOTICE);
        ui_container.GetNGUI<UISprite>(SPT_NOTICE1);
        ui_container.GetNGUI<UISprite>(SPT_NOTICE2);
        // While waiting, the click sends a cancel event; during battle or maintenance it sends an
        // into-war event. In any other state it sends nothing.
        ui_container.GetNGUI<UIButton>(BT_INTO_WAR).onClick.Add(new EventDelegate(()=> {
            if (GuildData.GuildWarState() == GuildWarState.WAITING)
            {
                EventManager.instance.CreateEventRegister(
                    (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyWarNotice.IntoWarCanceledClicked,
                    EventManager.eEventDisseminate.None);
            }
            else if(GuildData.GuildWarState() == GuildWarState.BATTLE || GuildData.GuildWarState() == GuildWarState.MAINTENANCE)
            {
                EventManager.instance.CreateEventRegister(
                    (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyWarNotice.IntoWarClicked,
                    EventManager.eEventDisseminate.None);
            }
            
        }));
        ui_container.GetNGUI<UILabel>(LB_INTO_WAR);

        RegisterEvent();

        
    }

    private void SetNGUI()
    {
        // These defaults apply to any state the switch does not handle: empty texts and sprite
        // name, and white text.
        string LB_NOTICE_STR = string.Empty;
        string SPT_NOTICE_STR = string.Empty;
        string LB_INTO_WAR_STR = string.Empty;
        Color COLOR_STR = Color.white;

        // Waiting shows the request notice with a cancel-request button. Maintenance and battle
        // share the to-battlefield button label but differ in notice text, line sprite and tint.
        switch (GuildData.GuildWarState())
        {
            case GuildWarState.WAITING:
                LB_NOTICE_STR = CommonMethod.GetLocalText("IDS_GuildWar_Notice_Request");
                SPT_NOTICE_STR = "line_07";
                COLOR_STR = new Color(168 / 255F, 255 / 255F, 208 / 255F);
                LB_INTO_WAR_STR = CommonMethod.GetLocalText("IDS_Guild_Main_RequestCancel");
                break;

            case GuildWarState.MAINTENANCE:
                LB_NOTICE_STR = CommonMethod.GetLocalText("IDS_GuildWar_Notice_Prepare");
                SPT_NOTICE_STR = "line_05";
                COLOR_STR = new Color(255 / 255F, 240 / 255F, 170 / 255F);
                LB_INTO_WAR_STR = CommonMethod.GetLocalText("IDS_GuildWar_Notice_ToBattlefield");
                break;

            case GuildWarState.BATTLE:
                LB_NOTICE_STR = CommonMethod.GetLocalText("IDS_GuildWar_Notice_War");
                SPT_NOTICE_STR = "line_08";
                COLOR_STR = new Color(255 / 255F, 152 / 255F, 136 / 255F);
                LB_INTO_WAR_STR = CommonMethod.GetLocalText("IDS_GuildWar_Notice_ToBattlefield");
                break;
        }

        ui_container.GetNGUI<UILabel>(LB_NOTICE).text = LB_NOTICE_STR;
        ui_container.GetNGUI<UILabel>(LB_NOTICE).color = COLOR_STR;
        // Both notice sprites get the same line sprite name.
        ui_container.GetNGUI<UISprite>(SPT_NOTICE1).spriteName = SPT_NOTICE_STR;
        ui_container.GetNGUI<UISprite>(SPT_NOTICE2).spriteName = SPT_NOTICE_STR;
        ui_container.GetNGUI<UILabel>(LB_INTO_WAR).text = LB_INTO_WAR_STR;

        // While waiting, the button appears only for members with authority; in every other state
        // it is shown to everyone. For example, a member without authority sees it during battle
        // but not while waiting.
        ui_container.GetNGUI<UIButton>(BT_INTO_WAR).gameObject.SetActive(GuildData.HasAuthority() || GuildData.GuildWarState() != GuildWarState.WAITING);
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD_LOBBY, (int)UI_Const.eGuildLobbyManagerState.ReceptionPanel, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_Const.eGuildLobbyWarNotice.Open, EventRefreshOpen);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), "!" + ((int)UI_Const.eGuildLobbyWarNotice.Open).ToString(), EventRefreshClose);
    }

    //
    // Method
    //
    private void EventRefreshOpen(EventManager.EventParam param_)
    {
        // Activation comes before SetNGUI, so the banner reflects the war state at the moment it
        // opens.
        gameObject.SetActive(true);

        SetNGUI();
    }

    private void EventRefreshClose(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }
}
