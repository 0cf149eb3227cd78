/*
 * Hosts the mail list: it names the scroll view and row prefab, and fills or refreshes the rows
 * when Support events arrive carrying a list of RES_PostEntity.
 */
using System.Collections.Generic;

public class UI_MailScrollView : UI_ScrollView<UI_MailScrollItem, RES_PostEntity>
{
    public override void Awake()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/ETC/MailScrollItem";
        // Reaching the end of the list raises MAIL_SCROLL_END for other handlers.
        onScrollEnd = this.CreateEventScrollEnd;
        base.Awake();
    }

    public override void Start()
    {
        RegisterEvent();
        base.Start();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEVENT.Support, (int)(eSUPPORT_EVENT.MAIL_INIT_SCROLL), gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eComponentEventID.ON_EVENT, EventInitScroll, true);

        event_object = EventManager.instance.CreateEventObject((int)eEVENT.Support, (int)(eSUPPORT_EVENT.MAIL_SET_SCROLL), gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)eComponentEventID.ON_EVENT, EventSetScroll, true);
    }

    void CreateEventScrollEnd()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)eEVENT.Support, (int)(eSUPPORT_EVENT.MAIL_SCROLL_END), EventManager.eEventDisseminate.None);
    }

    /// <summary>
    /// MAIL_INIT_SCROLL replaces the rows and calls Reset. A parameter that is not a List of
    /// RES_PostEntity reaches SetListInfo as null.
    /// </summary>
    void EventInitScroll(EventManager.EventParam param_)
    {
        // 메일 데이터... 
        List<RES_PostEntity> list_param = param_.param as List<RES_PostEntity>;
        SetListInfo(list_param);
        Reset();
    }

    /// <summary>
    /// MAIL_SET_SCROLL replaces the rows but, instead of calling Reset, recomputes the bounds and
    /// pulls the view back inside them.
    /// </summary>
    void EventSetScroll(EventManager.EventParam param_)
    {
        // 메일 데이터... 
        List<RES_PostEntity> list_param = param_.param as List<RES_PostEntity>;
        SetListInfo(list_param);
        scroll_view.InvalidateBounds();
        scroll_view.RestrictWithinBounds(true);
    }
}
