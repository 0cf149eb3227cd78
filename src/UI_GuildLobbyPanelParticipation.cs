/*
 * Lists guild lobby members so that war entrants can be chosen. It extends the generic scroll view
 * with member rows and sends a lobby event for each of its four buttons. It listens for
 * open/close, the first data setting and later updates. Both data handlers refill the rows from
 * GuildData and recompute the entered/limit label, which also decides whether the decision button
 * can be used.
 */
using UnityEngine;

public class UI_GuildLobbyPanelParticipation : UI_ScrollView<UI_GuildLobbyScrollItemParticipation, UI_GuildLobbyData.GuildLobbyMember>
{
    private const string LB_PARTICIPATION_MEMBER = "LabelTitle";
    private const string BT_ALL_SELECT = "AllSelectButton";
    private const string BT_ALL_LIFT = "AllLiftButton";
    private const string BT_CLOSE = "CloseButton";
    private const string BT_PARTICIPATION = "DecisionButton";

    /// <summary>
    /// True while the panel is open as a popup through SupportManager; it decides how a close
    /// request is carried out.
    /// </summary>
    private bool IsOpen = false;

    /// <summary>
    /// Optional overlay on the decision button, shown while the button is disabled.
    /// </summary>
    private GameObject obj_dimmed = null;

    public override void Start()
    {
        // The view name and row prefab path are assigned before base.Start is called.
        // ui_container, used below, comes from the base class.
        scroll_view_name = "ScrollView";
        scroll_item_prefab_name = "Prefabs/OutGame/GuildLobby/GuildLobbyScrollItemParticipation";

        base.Start();

        ui_container.GetNGUI<UILabel>(LB_PARTICIPATION_MEMBER);

        ui_container.GetNGUI<UIButton>(BT_ALL_SELECT).onClick.Add(new EventDelegate(CreateEventClickedAllSelectButton));
        ui_container.GetNGUI<UIButton>(BT_ALL_LIFT).onClick.Add(new EventDelegate(CreateEventClickedAllLiftButton));
        ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(CreateEventClickedCloseButton));

        ui_container.GetNGUI<UIButton>(BT_PARTICIPATION).onClick.Add(new EventDelegate(CreateEventClickedParticipationButton));

        RegisterEvent();

        Transform tr_dimmed = null;
        // The dimmed overlay is optional; if the child path is missing, obj_dimmed stays null and
        // EnableButton_Reinforce skips it.
        tr_dimmed = transform.Find("SpriteFrame/DecisionButton/dimmed_decision");
        if (tr_dimmed != null)
        {
            obj_dimmed = tr_dimmed.gameObject;
            tr_dimmed = null;
        }

    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD_LOBBY, (int)UI_Const.eGuildLobbyManagerState.ReceptionPanel, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_Const.eGuildLobbyPanelParticipation.Open, EventRefreshOpen);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), "!" + ((int)UI_Const.eGuildLobbyPanelParticipation.Open).ToString(), EventRefreshClose);

        // First setting and later updates use separate event objects, and both react to the lobby
        // data Acquired state.
        event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD_LOBBY, (int)UI_Const.eGuildLobbyPanelParticipation.DataFirstSetting, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_Const.eGuildLobbyDataState.Acquired, EventSetPanel);

        event_obj = EventManager.instance.CreateEventObject((int)GAME_FUNCTION.GUILD_LOBBY, (int)UI_Const.eGuildLobbyPanelParticipation.DataUpdated, gameObject);
        event_obj.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)UI_Const.eGuildLobbyDataState.Acquired, EventUpdatePanel);

    }

    private void CreateEventClickedAllSelectButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyPanelParticipation.AllSelectButtonClicked,
            EventManager.eEventDisseminate.None);
    }

    private void CreateEventClickedAllLiftButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyPanelParticipation.AllLiftButtonClicked,
            EventManager.eEventDisseminate.None);
    }

    private void CreateEventClickedCloseButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyPanelParticipation.CloseButtonClicked,
            EventManager.eEventDisseminate.None);
    }

    private void CreateEventClickedParticipationButton()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)GAME_FUNCTION.GUILD_LOBBY, UI_Const.eGuildLobbyPanelParticipation.ParticipationButtonClicked,
            EventManager.eEventDisseminate.None);
    }

    //
    // Event
    //
    private void EventRefreshOpen(EventManager.EventParam param_)
    {
        gameObject.SetActive(true);
        // The panel opens as a war-setting popup, with CloseEvent passed as the popup's close
        // callback.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GUILD_WAR_SETTING, new EventDelegate(CloseEvent));
        IsOpen = true;
    }

    private void EventRefreshClose(EventManager.EventParam param_)
    {
        // When the panel was opened as a popup, closing goes through SupportManager.CloseUI;
        // otherwise the object is simply hidden.
        if (IsOpen)
        {
            SupportManager.instance.CloseUI(0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the panel and clears IsOpen, so a later close request does not go through
    /// SupportManager again.
    /// </summary>
    void CloseEvent()
    {
        gameObject.SetActive(false);
        IsOpen = false;
    }

    private void EventSetPanel(EventManager.EventParam param_)
    {
        SetListInfo(GuildData.GetMembersInGuildLobby());

        // The label reads title (entered/limit). For example, 7 entered against a limit of 10
        // gives "(7/10)" and a disabled decision button, while 10 or more enables it.
        ui_container.GetNGUI<UILabel>(LB_PARTICIPATION_MEMBER).text = CommonMethod.GetLocalText("IDS_GuildWar_Main_MemberSelect") + " ("
            + GuildData.GetEnterWarMembers().Count + "/" + GuildData.GetLimitCountToEnterGuildWar().ToString() + ")";

        if (GuildData.GetEnterWarMembers().Count >= GuildData.GetLimitCountToEnterGuildWar())
        {
            EnableButton_Reinforce(true);
        }
        else
        {
            EnableButton_Reinforce(false);
        }

        // Reset runs only on first setting, after the rows are filled; EventUpdatePanel does not
        // call it.
        Reset();
    }

    private void EventUpdatePanel(EventManager.EventParam param_)
    {
        ui_container.GetNGUI<UILabel>(LB_PARTICIPATION_MEMBER).text = CommonMethod.GetLocalText("IDS_GuildWar_Main_MemberSelect") + " ("
            + GuildData.GetEnterWarMembers().Count + "/" + GuildData.GetLimitCountToEnterGuildWar().ToString() + ")";

        if (GuildData.GetEnterWarMembers().Count >= GuildData.GetLimitCountToEnterGuildWar())
        {
            EnableButton_Reinforce(true);
        }
        else
        {
            EnableButton_Reinforce(false);
        }

        // Unlike the first setting, the label and button are updated before the rows are refilled.
        SetListInfo(GuildData.GetMembersInGuildLobby());
    }

    //
    // Method
    //
    public void EnableButton_Reinforce(bool _isEnable)
    {
        // An enabled button uses the regular sprite and a disabled one the frame sprite. The
        // dimmed overlay is shown exactly when the button is disabled.
        if (_isEnable)
            ui_container.GetNGUI<UIButton>(BT_PARTICIPATION).normalSprite = "btn_regular_02";
        else
            ui_container.GetNGUI<UIButton>(BT_PARTICIPATION).normalSprite = "Btn_Frame_01";

        ui_container.GetNGUI<UIButton>(BT_PARTICIPATION).isEnabled = _isEnable;

        if (obj_dimmed != null)
        {
            obj_dimmed.SetActive(!_isEnable);
        }
    }
}
