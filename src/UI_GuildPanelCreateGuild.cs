/*
 * The guild-creation panel. Awake fills the cost label from the Guild_Create_Gold_Cost system
 * variable and the notice label with a localized prompt, then registers handlers. REFRESH_VIEW
 * with FUNC_CREATE_GUILD shows or hides the panel, GUILD_CREATE_GUILD_INFO_REFRESH fills the name,
 * mark and notice from a GuildInfo, and POPUP_OPEN with INIT_POPUP clears the name input. The
 * public CreateEvent methods post events for UI callbacks, and the two input methods carry the
 * child label's text as the param.
 */
using UnityEngine;

public class UI_GuildPanelCreateGuild : MonoBehaviour
{
    private NGUIContainer ui_container;

    private const string IP_GUILD_NAME          = "GuildInfo/Input";
    private const string SPT_GUILD_MARK         = "GuildInfo/GuildMark/Icon";
    private const string LB_NOTICE              = "ButtonEditNotice/LabelContent";
    private const string IP_INPUT               = "ButtonEditNotice";
    private const string TS_SCALE               = "SpriteFrame";
    private const string LB_CREATE_BUTTON       = "CreateButton/LabelCost";

    private void Awake()
    {
        // Initialize returns early when the cost row is missing, but RegisterEvent still runs
        // because Awake calls it separately.
        Initialize();
        RegisterEvent();
    }

    private void Initialize()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIInput>(IP_GUILD_NAME);
        ui_container.GetNGUI<UISprite>(SPT_GUILD_MARK);
        ui_container.GetNGUI<UILabel>(LB_NOTICE);
        ui_container.GetNGUI<UIInput>(IP_INPUT);

        TableDataSystemVariable data = TableManager.instance.tableDataSystemVariable.GetData("Guild_Create_Gold_Cost");

        // Without the row, the cost and notice labels keep their prefab text and only a tooltip is
        // shown.
        if (data == null)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("길드 생성 소모 비용 테이블이 없습니다.(System_Variable)"));
            return;
        }

        ui_container.GetNGUI<UILabel>(LB_CREATE_BUTTON).text = data.value.ToString();
        ui_container.GetNGUI<UILabel>(LB_NOTICE).text = CommonMethod.GetLocalText("IDS_Guild_Msg_TypeNotice");
    }

    private void RegisterEvent()
    {
        EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.REFRESH_VIEW
            , gameObject
        );
        int keyClass = typeof(UI_GuildManager).GetHashCode();
        // Two handlers share this key and differ only in the last argument: the one given true
        // shows the panel, and the one given false hides it.
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_CREATE_GUILD, EventRefreshCreateGuild, true);
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_CREATE_GUILD, EventRefreshNoCreateGuild, false);

        eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_CREATE_GUILD_INFO_REFRESH
            , gameObject
        );
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_CREATE_GUILD, SetPanel, true);

        eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.POPUP_OPEN
            , gameObject
        );
        eventObj.SetEventFunc(keyClass, (int)EventManager.eSubEventType.INIT_POPUP, EventOpen, true);
    }

    private void SetActive(bool active_)
    {
        gameObject.SetActive(active_);
    }

    public void CreateEventOpenSelectGuildIcon()
    {
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_OPEN_SELECT_GUILD_ICON
            , EventManager.eEventDisseminate.None
        );
    }

    public void CreateEventClickedClose()
    {
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_CREATE_GUILD_CLICKED_CLOSE
            , EventManager.eEventDisseminate.None
        );
    }

    public void CreateEventInputGuildName()
    {
        UILabel label = ui_container.GetNGUI<UIInput>(IP_GUILD_NAME).GetComponentInChildren<UILabel>();
        if (label == null)
        {
            return;
        }

        // The limit is the label's rendered width as measured by NGUI, not a character count. A
        // name printed 162 units wide gets the tooltip and posts no event.
        if (label.printedSize.x > 150f)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_GuildNameLength"));
            return;
        }

        // The name is read from the input's child label text and stored in the returned event's
        // param after CreateEventRegister returns.
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_CREATE_GUILD_INPUT_NAME
            , EventManager.eEventDisseminate.None
        ).event_param.param = label.text;
    }

    public void CreateEventClickedCreateGuild()
    {
        EventManager.instance.CreateEventRegister(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_CREATE_GUILD_CLICKED_CREATE_GUILD
            , EventManager.eEventDisseminate.None
        );
    }

    public void CreateEventInput()
    {
        // Follows the same pattern as the name input, but the notice has no width limit.
        UILabel label = ui_container.GetNGUI<UIInput>(IP_INPUT).GetComponentInChildren<UILabel>();
        if (label == null)
        {
            return;
        }

        EventManager.instance.CreateEventRegister(
            EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_CREATE_GUILD_INPUT_NOTICE
            , EventManager.eEventDisseminate.None
        ).event_param.param = label.text;
    }

    private void SetPanel(EventManager.EventParam event_param_)
    {
        GuildData.GuildInfo data = event_param_.param as GuildData.GuildInfo;
        if (data == null)
        {
            return;
        }
        UILabel label = ui_container.GetNGUI<UIInput>(IP_GUILD_NAME).GetComponentInChildren<UILabel>();
        // Uses Unity's bool conversion, which is false for a null or destroyed label.
        if (label)
        {
            label.text = data.guild_name;
        }

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_GUILD_MARK), GuildData.GetGuildMark(data.icon));

        // The notice is set as defaultText, the hint NGUI shows while the input is empty, rather
        // than as the input's value.
        ui_container.GetNGUI<UIInput>("SpriteFrame/ButtonEditNotice").defaultText = data.notice;
    }
    
    private void EventRefreshCreateGuild(EventManager.EventParam event_param_)
    {
        SetActive(true);
    }

    private void EventRefreshNoCreateGuild(EventManager.EventParam event_param)
    {
        SetActive(false);
    }

    private void EventOpen(EventManager.EventParam event_param)
    {
        // Runs on every popup open, so a name typed earlier is not carried into the next opening.
        ui_container.GetNGUI<UIInput>(IP_GUILD_NAME).value = string.Empty;
    }

}
