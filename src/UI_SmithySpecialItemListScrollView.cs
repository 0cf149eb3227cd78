/*
 * Lists the special production items in a scroll view with a column limit of 5. It rebuilds the
 * list from UI_SmithyData whenever the smithy open or close animation ends.
 */
using UnityEngine;

public class UI_SmithySpecialItemListScrollView : UI_ScrollView<UI_SmithyItemListScrollItem, UI_SmithyData.ProductionItem>
{
	public override void Awake()
	{
		scroll_view_name = "Scroll View";
		scroll_item_prefab_name = "Prefabs/OutGame/Smithy/UI_SmithyItemListScrollItem";
		column_limit = 5;

		EventManager.EventObject event_object;

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.OpenAnimationEnd, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventInitialize, true);

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.CloseAnimationEnd, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventRefresh, true);
	}

	public override void Start()
	{
		base.Start();
	}
	
	void EventInitialize(EventManager.EventParam param_)
	{
		UI_SmithyData smithy_data;
		smithy_data = param_.param as UI_SmithyData;
		if (smithy_data == null)
			return;
		
		// Both handlers do the same work: they set the special items for the selected item types
		// as the list, then call Reset after SetListInfo.
		SetListInfo(smithy_data.GetSpecialProductionItemList(smithy_data.GetSelectedItemTypeList()));
		Reset();
	}

	void EventRefresh(EventManager.EventParam param_)
	{
		UI_SmithyData smithy_data;
		smithy_data = param_.param as UI_SmithyData;
		if (smithy_data == null)
			return;

		SetListInfo(smithy_data.GetSpecialProductionItemList(smithy_data.GetSelectedItemTypeList()));
		Reset();
	}
}
