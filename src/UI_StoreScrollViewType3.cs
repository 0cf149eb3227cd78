/*
 * Drives the single-column scroll list of popular store items. Awake configures the base scroll
 * view and subscribes to the store's InitStore and SetMenuTypeButton events, whose handlers either
 * show and fill the list or hide it. Once the list is filled, centring on a child reports that
 * child's list position as EVENT_STORE_POPULAR_SCROLLENTER. UI_StoreScrollViewType3Parent uses
 * that position to toggle its arrows.
 */
using UnityEngine;

public class UI_StoreScrollViewType3 : UI_ScrollView<UI_StoreScrollViewItemType3, StoreData.PopularItem>
{
    private const int EVENT_GROUP_STORE = 12;
    private const int EVENT_STORE_POPULAR_SCROLLENTER = 23;
    private const int EVENT_STORE_POPULAR_CENTER = 24;

    // 생성자
    public UI_StoreScrollViewType3()
    {
    }

    /// <summary>
    /// The configuration fields are assigned before base.Awake() is called, so they already hold
    /// these values when the base setup runs.
    /// </summary>
    public override void Awake()
    {
        scroll_view_name = "ScrollViewType3";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreETC/StoreScrollViewItemType3";
        not_unload = true;

        column_limit = 1;
        
        base.Awake();

        // Objects InitStore and SetMenuTypeButton in the store group get the same handlers, so the view reacts to either
        // event source.
        EventManager.EventObject event_ = EventManager.instance.CreateEventObject(EVENT_GROUP_STORE, (int)UI_StoreManager.StoreEvent.InitStore, gameObject);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP + ", " + (int)UI_POPUP_STATE._STORE, EventInitStore);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP, EventOff, false);

        event_ = EventManager.instance.CreateEventObject(EVENT_GROUP_STORE, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton, gameObject);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP + ", " + (int)UI_POPUP_STATE._STORE, EventInitStore);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP, EventOff, false);
    }


    private void EventInitStore(EventManager.EventParam param_)
    {
        // 스크롤뷰 초기화
        gameObject.SetActive(true);
        SetListInfo(StoreData.lst_popular_item);

        // UICenterOnChild is optional: without it the list still fills, but onCenter is never
        // hooked, so no position events are raised.
        var uic = GetComponent<UICenterOnChild>();
        if (uic != null)
        {
            uic.Recenter();
            uic.onCenter = OnScrollEnter;
        }


        // 추천뷰 데이터 전송
        var evt_param = EventManager.instance.CreateEventRegister(EVENT_GROUP_STORE, EVENT_STORE_POPULAR_CENTER, EventManager.eEventDisseminate.None).event_param;
        evt_param.param = 3;
    }

    void EventOff(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }

    private void OnScrollEnter(GameObject object_)
    {
        // A null object or a missing item component only logs and returns, so no position event is
        // sent for that centring.
        if (object_ == null)
        {
            LogMgr.Log(LogEnum.Default, "OnScrollEnter - object is null");
            return;
        }


        var item = object_.GetComponent<UI_StoreScrollViewItemType3>();
        if (item == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "OnScrollEnter is null");
            return;
        }

        // The position comes from matching m_nId in lst_infos. FindIndex gives -1 when no entry
        // matches, and that -1 is still sent as the event param.
        var index = lst_infos.FindIndex(x => x.m_nId == item.item.m_nId);

        var event_ = EventManager.instance.CreateEventRegister(EVENT_GROUP_STORE, EVENT_STORE_POPULAR_SCROLLENTER, EventManager.eEventDisseminate.None);
        event_.event_param.param = index;
    }
}
