/*
 * A guild's detail panel with header info, buttons and a pooled list of member rows. Awake loads
 * the member-row prefab, and Start disables the buttons and registers handlers. REFRESH_VIEW with
 * FUNC_DETAIL_INFO shows or hides the panel. GUILD_SET_PANEL_FOR_TYPE has four string-keyed
 * handlers, one per source list and join state; each calls SetPanel with a
 * RES_GuildOpponentInfoDataContainer and then SetRegisterEnjoyAndApplyJoin. SetPanel fills the
 * labels and, through EventSetScroll, reuses or adds rows before laying them out.
 * COMMON_UPDATE_RENDER_VIEW only re-lays out the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildPanelDetailInfo : MonoBehaviour
{
    private NGUIContainer ui_container;

    private const string LB_LEVEL_NAME      = "GuildInfo/LabelGuildNameLevel";
    private const string SPT_GUILDMARK      = "GuildInfo/GuildMark/Icon";
    private const string PB_GUILD_EXP       = "GuildInfo/Info/GuildExp";
    private const string LB_RANK            = "GuildInfo/Info/GuildRank/LabelValue";
    private const string LB_MASTER          = "GuildInfo/Info/GuildMaster/LabelValue";
    private const string LB_GUILD_POINT     = "GuildInfo/Info/GuildPoint/LabelValue";
    private const string LB_GUILD_NOTICE    = "GuildNotice/LabelContent";
    private const string BT_SEND_MSG_TO_EVERYONE = "GuildInfo/Buttons/AllNoteButton";
    private const string BT_OPEN_GUILD_MANAGEMENT= "GuildInfo/Buttons/GuildManagementButton";
    private const string LB_REGISTER_ENJOY  = "RegisterEnjoySearchButton/Label";
    private const string BT_JOIN_GUILD      = "ApplyJoinButton";
    private const string LB_JOIN_GUILD      = "ApplyJoinButton/Label";
    private const string SV_SCROLL_VIEW     = "Scroll View";
    /// <summary>
    /// Same path as SV_SCROLL_VIEW: the table and the scroll view are components on one object, and
    /// rows are added as children of that object.
    /// </summary>
    private const string TB_TABLE           = "Scroll View";

    /// <summary>
    /// Row pool indexed like the member list. Rows are hidden and reused, and no code in this class
    /// removes them.
    /// </summary>
    private List<GameObject>    lst_scroll_item;
    private GameObject          scroll_item_prefab;

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UILabel>       (LB_LEVEL_NAME);
        ui_container.GetNGUI<UISprite>      (SPT_GUILDMARK);
        ui_container.GetNGUI<UI_ProgressBar>(PB_GUILD_EXP);
        ui_container.GetNGUI<UILabel>       (LB_RANK);
        ui_container.GetNGUI<UILabel>       (LB_MASTER);
        ui_container.GetNGUI<UILabel>       (LB_GUILD_POINT);
        ui_container.GetNGUI<UILabel>       (LB_GUILD_NOTICE);
        ui_container.GetNGUI<UIButton>      (BT_SEND_MSG_TO_EVERYONE);
        ui_container.GetNGUI<UIButton>      (BT_OPEN_GUILD_MANAGEMENT);
        ui_container.GetNGUI<UILabel>       (LB_REGISTER_ENJOY);
        ui_container.GetNGUI<UIButton>      (BT_JOIN_GUILD);
        ui_container.GetNGUI<UIScrollView>  (SV_SCROLL_VIEW);
        ui_container.GetNGUI<UITable>       (TB_TABLE);

        lst_scroll_item = new List<GameObject>();
        // If the load does not yield a GameObject, this stays null and EventSetScroll returns
        // without building rows.
        scroll_item_prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/GuildScrollItemGuildMember", false, false) as GameObject;
    }

    private void Start()
    {
        Initialize();
        RegisterEvent();
    }

    private void Initialize()
    {
        // The send-to-all button is both disabled and hidden, while the management button is
        // disabled but stays visible. Nothing in this class re-enables either one.
        ui_container.GetNGUI<UIButton>(BT_SEND_MSG_TO_EVERYONE).isEnabled = false;
        ui_container.GetNGUI<UIButton>(BT_SEND_MSG_TO_EVERYONE).gameObject.SetActive(false);
        ui_container.GetNGUI<UIButton>(BT_OPEN_GUILD_MANAGEMENT).isEnabled = false;
    }

    private void RegisterEvent()
    {
        EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.REFRESH_VIEW
            , gameObject
        );
        int keyClass = typeof(UI_GuildManager).GetHashCode();
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO, EventRefreshGuildDetailInfo, true);
        // Two handlers share one key and are told apart by the last argument: true shows the
        // panel, false hides it.
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO, EventRefresNoGuildDetailInfo, false);

        eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_SET_PANEL_FOR_TYPE
            , gameObject
        );
        // Each key is a string joining three sub-event numbers with commas: detail info, then the
        // source list (search or enjoy search), then the join state. Each of the four combinations
        // has its own handler.
        eventObj.SetEventFunc(keyClass, ((int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.FUNC_SEARCH).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.DETIAL_SET_JOIN).ToString(), EventSetPanelInSearchPanelAndJoined);
        eventObj.SetEventFunc(keyClass, ((int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO).ToString() + ',' +((int) UI_GuildManager.eSubEventType.FUNC_SEARCH).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.DETIAL_SET_NO_JOIN).ToString(), EventSetPanelInSearchPanelAndNoJoined);
        eventObj.SetEventFunc(keyClass, ((int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.FUNC_ENJOY_SEARCH).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.DETIAL_SET_JOIN).ToString(), EventSetPanelInEnjoySearchAndJoindPanel);
        eventObj.SetEventFunc(keyClass, ((int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.FUNC_ENJOY_SEARCH).ToString() + ',' + ((int)UI_GuildManager.eSubEventType.DETIAL_SET_NO_JOIN).ToString(), EventSetPanelInEnjoySearchAndNoJoindPanel);

        eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.COMMON_UPDATE_RENDER_VIEW
            , gameObject
        );
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_DETAIL_INFO, EventUpdateScrollView, true);
    }

    private void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    private void SetRegisterEnjoyAndApplyJoin(bool register_, bool apply_join_)
    {
        // Handlers keyed with FUNC_SEARCH pass true and get the bookmark text. Handlers keyed with
        // FUNC_ENJOY_SEARCH pass false and get the unmark text.
        ui_container.GetNGUI<UILabel>(LB_REGISTER_ENJOY).text = register_ ? CommonMethod.GetLocalText("IDS_Guild_Search_Bookmark") : CommonMethod.GetLocalText("IDS_Guild_Search_Unmark");

        // When joining is not allowed, the button is disabled and both its disabled tint and its
        // label turn gray. When joining is allowed, both are white.
        ui_container.GetNGUI<UIButton>(BT_JOIN_GUILD).isEnabled = apply_join_;
        ui_container.GetNGUI<UIButton>(BT_JOIN_GUILD).disabledColor = apply_join_ ? Color.white : Color.gray;
        ui_container.GetNGUI<UILabel>(LB_JOIN_GUILD).color = apply_join_ ? Color.white : Color.gray;
    }

    private void UpdateScrollView()
    {
        // The panel is switched on only for the layout calls and switched back off afterward. An
        // inactive panel therefore still gets its rows laid out without becoming visible.
        bool IsDetailPanelActive = gameObject.activeSelf;
        if (IsDetailPanelActive == false)
        {
            gameObject.SetActive(true);
        }
        
        ui_container.GetNGUI<UITable>(TB_TABLE).Reposition();
        ui_container.GetNGUI<UIScrollView>(SV_SCROLL_VIEW).ResetPosition();
        for (var i = 0; i < lst_scroll_item.Count; i++)
        {
            // After Reposition, each row's x is forced to 0 while y and z are kept, so all rows
            // sit in one column at local x 0.
            lst_scroll_item[i].transform.localPosition = new Vector3(0f, lst_scroll_item[i].transform.localPosition.y, lst_scroll_item[i].transform.localPosition.z);
        }

        if (IsDetailPanelActive == false)
        {
            gameObject.SetActive(false);
        }
    }

    private void UpdateTable()
    {
        // Does the same layout as UpdateScrollView but without activating the panel or calling
        // ResetPosition, so this method leaves the scroll offset alone.
        ui_container.GetNGUI<UITable>(TB_TABLE).Reposition();
        for (var i = 0; i < lst_scroll_item.Count; i++)
        {
            lst_scroll_item[i].transform.localPosition = new Vector3(0f, lst_scroll_item[i].transform.localPosition.y, lst_scroll_item[i].transform.localPosition.z);
        }
    }

    private void SetPanel(EventManager.EventParam event_param_)
    {
        RES_GuildOpponentInfoDataContainer data = event_param_.param as RES_GuildOpponentInfoDataContainer;
        if (data == null)
        {
            return;
        }

        // Example: level 5 and the name Alpha give "LV.5 Alpha".
        ui_container.GetNGUI<UILabel>       (LB_LEVEL_NAME     ).text = "LV." + data.guildEntity.level + " " + data.guildEntity.name;
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_GUILDMARK), GuildData.GetGuildMark(data.guildEntity.markId));
        // The bar's maximum is the exp value from the table row for the guild's current level.
        // With no row, the bar is set to 0 of 0.
        TableDataGuildLevel tableDataGuildLevel = TableManager.instance.tableDataGuildLevel.GetData(data.guildEntity.level);
        if (tableDataGuildLevel != null)
        {
            ui_container.GetNGUI<UI_ProgressBar>(PB_GUILD_EXP).SetValue((int)data.guildEntity.exp, tableDataGuildLevel.exp);
        }
        else
        {
            ui_container.GetNGUI<UI_ProgressBar>(PB_GUILD_EXP).SetValue(0, 0);
        }
        // A rank of 0 shows "-" and any other rank shows its number, each followed by the rank
        // unit text: 0 gives "-", and 12 gives "12".
        ui_container.GetNGUI<UILabel>       (LB_RANK           ).text = (data.guildEntity.expRank == 0 ? "-" : data.guildEntity.expRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
        ui_container.GetNGUI<UILabel>       (LB_MASTER         ).text = data.guildEntity.masterUserNickname;
        // The guild point label shows warRank, using the same rule that turns 0 into a dash.
        ui_container.GetNGUI<UILabel>       (LB_GUILD_POINT    ).text = (data.guildEntity.warRank == 0 ? "-" : data.guildEntity.warRank.ToString()) + CommonMethod.GetLocalText("IDS_Guild_Main_RankUnit");
        ui_container.GetNGUI<UILabel>       (LB_GUILD_NOTICE   ).text = data.guildEntity.notice;

        // Passes the same param on, and EventSetScroll casts it again.
        EventSetScroll(event_param_);
    }

    public void CreateEventClickedClose()
    {
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_DETAIL_INFO_CLICKED_CLOSE
            , EventManager.eEventDisseminate.None
        );
    }

    public void CreateEventClickedRegisterEnjoySearch()
    {
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_DETAIL_INFO_CLICKED_REGISTER_ENJOY_SEARCH
            , EventManager.eEventDisseminate.None
        );
    }

    public void CreateEventClickedApplyJoin()
    {
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_DETAIL_INFO_CLICKED_APPLY_JOIN
            , EventManager.eEventDisseminate.None
        );
    }

    private void EventRefreshGuildDetailInfo(EventManager.EventParam event_param_)
    {
        SetActive(true);
    }

    private void EventRefresNoGuildDetailInfo(EventManager.EventParam event_param_)
    {
        SetActive(false);
    }

    private void EventSetPanelInSearchPanelAndJoined(EventManager.EventParam event_param_)
    {
        SetPanel(event_param_);
        SetRegisterEnjoyAndApplyJoin(true, false);
    }

    private void EventSetPanelInSearchPanelAndNoJoined(EventManager.EventParam event_param_)
    {
        SetPanel(event_param_);
        SetRegisterEnjoyAndApplyJoin(true, true);
    }

    private void EventSetPanelInEnjoySearchAndJoindPanel(EventManager.EventParam event_param_)
    {
        SetPanel(event_param_);
        SetRegisterEnjoyAndApplyJoin(false, false);
    }

    private void EventSetPanelInEnjoySearchAndNoJoindPanel(EventManager.EventParam event_param_)
    {
        SetPanel(event_param_);
        SetRegisterEnjoyAndApplyJoin(false, true);
    }

    private void EventSetScroll(EventManager.EventParam event_param_)
    {
        RES_GuildOpponentInfoDataContainer data = event_param_.param as RES_GuildOpponentInfoDataContainer;
        // There is no null check on data here. This relies on SetPanel, its caller in this class,
        // having already returned when the cast failed.
        List<RES_GuildMemberEntity> lst_data = data.guildMemberList;

        // A missing prefab, pool, member list or layout component leaves the existing rows
        // untouched and skips layout.
        if (scroll_item_prefab == null || lst_scroll_item == null || lst_data == null || ui_container.GetNGUI<UIScrollView>(SV_SCROLL_VIEW) == null || ui_container.GetNGUI<UITable>(TB_TABLE) == null)
        {
            return;
        }

        // All pooled rows are hidden first, so rows beyond the new member count stay hidden.
        for (int i = 0; i < lst_scroll_item.Count; i++)
        {
            lst_scroll_item[i].gameObject.SetActive(false);
        }

        GameObject go;
        // Row i is reused when the pool has one; otherwise a row is created under the scroll view
        // and appended. With 3 pooled rows and 5 members, rows 0 to 2 are reused and 2 are added.
        // With 5 pooled rows and 2 members, rows 2 to 4 stay hidden.
        for (int i = 0; i < lst_data.Count; i++)
        {
            if (lst_scroll_item.Count > i)
            {
                go = lst_scroll_item[i];
            }
            else
            {
                go = NGUITools.AddChild(ui_container.GetNGUI<UIScrollView>(SV_SCROLL_VIEW).gameObject, scroll_item_prefab);
                lst_scroll_item.Add(go);
            }

            // A row without UI_GuildScrollItemGuildMember is neither activated nor filled, but it
            // stays in the pool at its index.
            if (go.GetComponent<UI_GuildScrollItemGuildMember>())
            {
                go.SetActive(true);
                go.GetComponent<UI_GuildScrollItemGuildMember>().SetInfoInDetailInfo(lst_data[i]);
                go.GetComponent<UI_GuildScrollItemGuildMember>().InitTween();
            }
        }
        // Lays the rows out after all of them are set, even while the panel is inactive.
        UpdateScrollView();
    }

    private void EventUpdateScrollView(EventManager.EventParam event_param_)
    {
        // Re-lays out the existing rows only. The list contents are not changed here.
        UpdateTable();
    }
}
