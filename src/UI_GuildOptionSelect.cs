/*
 * A plus/minus stepper for one guild search option. The buttons wired in Awake change the local
 * value and post GUILD_SELECT_OPTION_CLICKED_BUTTON with the option type and the new value, but
 * they never write the label. Only EventSetOption writes the label. It runs on
 * GUILD_SELECT_OPTION_REFRESH and copies the matching GuildSearchInfo field into value, so a click
 * appears on screen only once a refresh event arrives.
 */
using UnityEngine;

public class UI_GuildOptionSelect : MonoBehaviour
{
    /// <summary>
    /// Set per instance in the Inspector. It picks which GuildSearchInfo field this stepper
    /// mirrors, and it is sent as the param of each click event.
    /// </summary>
    public UI_GuildManager.GuildOptionType guild_option_type;

    /// <summary>
    /// Starts at 0. The buttons step it locally and each refresh event overwrites it.
    /// </summary>
    private int value;
    private NGUIContainer ui_container;

    private const string BT_MINUS    = "MinusButton";
    private const string BT_PLUS     = "PlusButton";
    private const string LB_VALUE    = "LabelValue";

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);

        ui_container.GetNGUI<UIButton>(BT_MINUS).onClick.Add(new EventDelegate(CreateEventMinusButtonClick));
        ui_container.GetNGUI<UIButton>(BT_PLUS).onClick.Add(new EventDelegate(CreateEventPlusButtonClick));
        ui_container.GetNGUI<UILabel>(LB_VALUE);
    }

    private void Start()
    {
        EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_SELECT_OPTION_REFRESH
            , gameObject
        );
        // Handlers are keyed by the hash of the UI_GuildManager Type plus a sub-event number, the
        // same key form used by every panel in these files.
        int keyClass = typeof(UI_GuildManager).GetHashCode();
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_SEARCH_OPTION_SET, EventSetOption, true);
    }

    public void CreateEventMinusButtonClick()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_SELECT_OPTION_CLICKED_BUTTON
            , EventManager.eEventDisseminate.None
        );
        event_.event_param = EventManager.instance.CreateEventParam<UI_GuildManager.EventParamChangeSearchOption>();
        event_.event_param.param = guild_option_type;
        ((UI_GuildManager.EventParamChangeSearchOption)event_.event_param).value = value = value - 1 < 0 ? 0 : value - 1;
        EventManager.instance.RegisterEvent(event_);
    }

    public void CreateEventPlusButtonClick()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_SELECT_OPTION_CLICKED_BUTTON
            , EventManager.eEventDisseminate.None
        );
        event_.event_param = EventManager.instance.CreateEventParam<UI_GuildManager.EventParamChangeSearchOption>();
        event_.event_param.param = guild_option_type;
        ((UI_GuildManager.EventParamChangeSearchOption)event_.event_param).value = ++value;
        EventManager.instance.RegisterEvent(event_);
    }

    private void EventSetOption(EventManager.EventParam event_param_)
    {
        // A param of any other type leaves value and the label unchanged.
        UI_GuildManager.GuildSearchInfo data = event_param_.param as UI_GuildManager.GuildSearchInfo;
        if (data == null)
        {
            return;
        }
        // For an option type with no case here, value keeps its current number and the label is
        // still rewritten with it.
        switch (guild_option_type)
        {
            case UI_GuildManager.GuildOptionType.Rank:
                value = data.expRank;
                break;
            case UI_GuildManager.GuildOptionType.Level:
                value = data.Level;
                break;
            case UI_GuildManager.GuildOptionType.Min:
                value = data.MinMem;
                break;
            case UI_GuildManager.GuildOptionType.Max:
                value = data.MaxMem;
                break;
        }

        ui_container.GetNGUI<UILabel>(LB_VALUE).text = value.ToString();
    }
}
