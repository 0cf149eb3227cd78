/*
 * Lists the first store tab's items, one row per StoreItem of the selected category. Awake
 * registers handlers on three event channels. The system and game channels call EventInitStore on
 * INIT_SCROLL_VIEW, and the network channel calls EventUpdateStore. Both handlers filter the
 * category's items by level and on/off state. Only the init path resets the list, resets the view
 * on a category change and posts INIT_NOTE_OPEN.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_StoreScrollViewType1 : UI_ScrollView<UI_StoreScrollViewItemType1, StoreData.StoreItem>
{
    /// <summary>
    /// Last category opened. It starts at -1, so the first open always counts as a change.
    /// </summary>
    int selected_category = -1;

    public override void Awake()
    {
        // The scroll view name, row prefab path and not_unload are all assigned before base.Awake
        // runs.
        scroll_view_name = "ScrollViewType1";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreETC/StoreScrollViewItemType1";
        not_unload = true;

        base.Awake();

        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.IO_SYSTEM_EVENT, base.gameObject);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.INIT_SCROLL_VIEW, EventInitStore);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.INIT_SCROLL_VIEW, EventOff, false);

        event_object = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.GAME_IO_EVENT, base.gameObject);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.INIT_SCROLL_VIEW, EventInitStore);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.INIT_SCROLL_VIEW, EventOff, false);

        event_object = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.NETWORK_IO_EVENT, base.gameObject);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.INIT_SCROLL_VIEW, EventUpdateStore);
    }

    void EventInitStore(EventManager.EventParam param_)
    {
        base.gameObject.SetActive(true);

        List<StoreData.StoreItem> list_ = new List<StoreData.StoreItem>();
        // param_.param is unboxed as int, so a non-int value throws InvalidCastException.
        if (StoreData.dic_store_item.ContainsKey((int)param_.param) == true)
        {
            list_ = StoreData.dic_store_item[(int)param_.param];
        }

        // Only items the player's level allows and that are switched on are listed; an unknown
        // category lists nothing.
        var pickList = list_.FindAll(item => item.needLevel <= NetworkData.UserInfo.instance.GetLevel() && item.onOff != 0);

        ResetList();
        SetListInfo(pickList);

        // Reset runs only when the category changed; reopening the same category skips it.
        if (selected_category != (int)param_.param)
            Reset();

        selected_category = (int)param_.param;

        // During a tutorial, the view is snapped back to its start and scrolling is switched off;
        // nothing here turns it back on.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            var scrollView = GetScrollViewCom();
            if (scrollView != null)
            {
                scrollView.ResetPosition();

                scrollView.enabled = false;
            }
        }

        // 스킵 메시지 (상점 노트탭 이벤트)
        EventManager.instance.CreateEventRegister((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.PROTOCOL_EVENT,
                                          EventManager.eEventDisseminate.None).event_param.param = (int)UI_StoreManager.MSG.INIT_NOTE_OPEN;
    }

    void EventUpdateStore(EventManager.EventParam param_)
    {
        base.gameObject.SetActive(true);

        // Unlike EventInitStore, an unknown category leaves the list null, so SetListInfo receives
        // null. This path calls neither ResetList nor Reset.
        List<StoreData.StoreItem> list_ = null;
        if (StoreData.dic_store_item.ContainsKey((int)param_.param) == true)
        {
            list_ = StoreData.dic_store_item[(int)param_.param];
        }

        // Network refreshes list only items the player's level allows and that are switched on, as
        // on tab open.
        SetListInfo(list_?.FindAll(item => item.needLevel <= NetworkData.UserInfo.instance.GetLevel() && item.onOff != 0));

        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            var scrollView = GetScrollViewCom();
            if (scrollView != null)
            {
                scrollView.ResetPosition();

                scrollView.enabled = false;
            }
        }
    }

    void EventOff(EventManager.EventParam param_)
    {
        base.gameObject.SetActive(false);
    }
}
