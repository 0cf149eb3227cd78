/*
 * Lists the second store tab with UI_StoreScrollViewItemType2 rows and column_limit set to 2.
 * Awake binds EventInitStore on the system and game channels and EventUpdateStore on the network
 * channel. Each is keyed by two message numbers, and EventOff is bound alongside them.
 * EventInitStore fills the list through EventUpdateStore, resets the view on a category change and
 * posts INIT_SKIN_OPEN. Every item in the category is listed, with no level or on/off filter.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_StoreScrollViewType2 : UI_ScrollView<UI_StoreScrollViewItemType2, StoreData.StoreItem>
{
    int selected_category = -1;

    public override void Awake()
    {
        scroll_view_name = "ScrollViewType2";
        scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreETC/StoreScrollViewItemType2";
        not_unload = true;
        column_limit = 2;

        base.Awake();

        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.IO_SYSTEM_EVENT, base.gameObject);
        // The message key is a string: the UPDATE_SCROLL_VIEW and INIT_NOTE_OPEN numbers joined by
        // a comma and a space.
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.UPDATE_SCROLL_VIEW + ", " + (int)UI_StoreManager.MSG.INIT_NOTE_OPEN, EventInitStore);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.UPDATE_SCROLL_VIEW, EventOff, false);

        event_object = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.GAME_IO_EVENT, base.gameObject);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.UPDATE_SCROLL_VIEW + ", " + (int)UI_StoreManager.MSG.INIT_NOTE_OPEN, EventInitStore);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.UPDATE_SCROLL_VIEW, EventOff, false);

        event_object = EventManager.instance.CreateEventObject((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.NETWORK_IO_EVENT, base.gameObject);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.UPDATE_SCROLL_VIEW + ", " + (int)UI_StoreManager.MSG.INIT_NOTE_OPEN, EventUpdateStore);
        event_object.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_StoreManager.MSG.UPDATE_SCROLL_VIEW, EventOff, false);
    }

    void EventInitStore(EventManager.EventParam param_)
    {
        // The list is rebuilt first, and Reset then runs only if the category changed.
        // selected_category starts at -1, so the first call always resets.
        EventUpdateStore(param_);
        if (selected_category != (int)param_.param)
            Reset();

        selected_category = (int)param_.param;

        // 스킵 메시지 (상점 스킨 탭 이벤트)
        EventManager.instance.CreateEventRegister((int)EVENT_OBJECT.TYPE.UI_IO_EVENT, (int)EVENT_OBJECT.TYPE.PROTOCOL_EVENT,
                                          EventManager.eEventDisseminate.None).event_param.param = (int)UI_StoreManager.MSG.INIT_SKIN_OPEN;
    }

    void EventUpdateStore(EventManager.EventParam param_)
    {
        // A null parameter returns before the view is shown.
        if (param_ == null)
            return;

        base.gameObject.SetActive(true);

        List<StoreData.StoreItem> list_ = new List<StoreData.StoreItem>();
        if (StoreData.dic_store_item.ContainsKey((int)param_.param) == true)
        {
            list_ = StoreData.dic_store_item[(int)param_.param];
        }

        // For the DECO category, every item's icon_bg is overwritten with the product's big
        // background icon path. list_ is the same list held in StoreData.dic_store_item, so the
        // new paths stay on those StoreItem objects. ConvertAll is used only for this side effect,
        // and its result is dropped.
        if ((int)param_.param == (int)StoreData.ShopCategoryType.DECO)
        {
            list_.ConvertAll(item => item.icon_bg = GameItem.instance.GetItemIconPath(GameItem.instance.GetItemType_ProductType(item.product_id), item.product_id,
                                                                                      CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Big));
        }

        SetListInfo(list_);

        // As in the first tab, a tutorial snaps the view to its start and disables scrolling.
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
