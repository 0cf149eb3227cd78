/*
 * A scroll view of producible items, with UI_SmithyItemListScrollItem cells and a column limit of
 * five. The Start and ItemUpdate events each rebuild the list for the item type currently selected
 * in UI_SmithyData and then call Reset; EventInitialize and EventRefresh do the same work.
 */
using UnityEngine;

public class UI_SmithyItemListScrollView : UI_ScrollView<UI_SmithyItemListScrollItem, UI_SmithyData.ProductionItem>
{
    public override void Awake() 
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Smithy/UI_SmithyItemListScrollItem";
        column_limit = 5;

        base.Awake();

        EventManager.EventObject event_object;
        // 初期設定
        event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.Start, this.gameObject);
        event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventInitialize, true);

        // アイテムの更新
        event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemUpdate, this.gameObject);
        event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventRefresh, true);
    }

    public override void Start() 
    {
        base.Start();

    }

    void EventInitialize(EventManager.EventParam param_)
    {
        UI_SmithyData smithy = param_.param as UI_SmithyData;
        if (smithy == null)
        {
            return;
        }
        // GetSelectedItemTypeList yields the selected item type (UI_SmithyItemSelectType compares
        // it with an ItemType), and that type filters the production list.
        SetListInfo(smithy.GetProductionItemList(smithy.GetSelectedItemTypeList()));
        Reset();
    }

    void EventRefresh(EventManager.EventParam param_)
    {
        UI_SmithyData smithy = param_.param as UI_SmithyData;
        if (smithy == null)
        {
            return;
        }
        SetListInfo(smithy.GetProductionItemList(smithy.GetSelectedItemTypeList()));
        Reset();
    }
}
