/*
 * A scroll view of candidate main materials with a column limit of six, filled only on the
 * MainMaterialScrollViewSet event. When the selected material type is MainMaterial, it shows
 * itself if there are candidates, loads the candidate list and calls Reset; for any other type it
 * only hides itself.
 */
using UnityEngine;

public class UI_SmithyMainMaterialScrollView : UI_ScrollView<UI_SmithyMainMaterialScrollItem, UI_SmithyData.ItemSlotParam>
{
    public override void Awake() 
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "Prefabs/OutGame/Smithy/UI_SmithyMainMaterialScrollItem";
        column_limit = 6;

        base.Awake();

        EventManager.EventObject event_object;
        // スクロールビューのセット
        event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.MainMaterialScrollViewSet, this.gameObject);
        event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventSetScrollView, true);
    }

    void EventSetScrollView(EventManager.EventParam param_)
    {
        UI_SmithyData smithy = param_.param as UI_SmithyData;
        if (smithy == null)
        {
            return;
        }

        if (smithy.GetSelectedMaterialType() == UI_SmithyData.MaterialType.MainMaterial)
        {
            // Visibility follows the count: zero candidates hide the view, and one or more show
            // it. The list is passed to SetListInfo in either case.
            gameObject.SetActive(smithy.GetSelectedProductionMainMaterial().Count > 0);
            SetListInfo(smithy.GetSelectedProductionMainMaterial());
            Reset();
        }
        else
        {
            // The list is left as it was, because only the view is hidden.
            gameObject.SetActive(false);
        }
    }
}
