/*
 * Shows the goods inside a store package in a scroll view that two store events open and close.
 * Opening rebuilds the row list from the package's parallel goods arrays and recycles ScrollInfo
 * objects. The previous rows are pushed into a queue, and new ones are allocated only when that
 * queue is empty. Closing only deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_PackageScollView : UI_ScrollView<UI_PackageScollItem, UI_PackageScollItem.ScrollInfo>
{
	/// <summary>
	/// Pool of spare ScrollInfo objects; its size never drops below the largest row count shown so
	/// far minus the rows currently in use.
	/// </summary>
	Queue<UI_PackageScollItem.ScrollInfo> qeue_scroll_item_info = new Queue<UI_PackageScollItem.ScrollInfo>();
	/// <summary>
	/// The current rows; the same list instance is handed to SetListInfo on every opening.
	/// </summary>
	List<UI_PackageScollItem.ScrollInfo> lst_scroll_item_info = new List<UI_PackageScollItem.ScrollInfo>();

	public override void Awake()
	{
		scroll_view_name = "Scroll View";
		scroll_item_prefab_name = "Prefabs/OutGame/Store/StoreETC/PackageScollItem";

		not_unload = true;

		base.Awake();

		EventManager.EventObject ev = null;

		ev = EventManager.instance.CreateEventObject((int)EventManager.eInGame.STORE, (int)inGameStore.OpenLookInPackageScollView, gameObject);
		ev.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 0, EventOpen, true);

		ev = EventManager.instance.CreateEventObject((int)EventManager.eInGame.STORE, (int)inGameStore.CloseLookInPackageScollView, gameObject);
		ev.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 0, EventClose, true);
	}

	void EventOpen(EventManager.EventParam param_)
	{
		// A param that is not a StoreItem is ignored, and the view is not activated.
		StoreData.StoreItem info = param_.param as StoreData.StoreItem;
		if (info == null)
			return;

		gameObject.SetActive(true);

		// Every old row goes into the queue before the list is cleared, so the loop below can
		// reuse them.
		for (int i = 0; i < lst_scroll_item_info.Count; i++)
			qeue_scroll_item_info.Enqueue(lst_scroll_item_info[i]);
		lst_scroll_item_info.Clear();

		UI_PackageScollItem.ScrollInfo scroll_info_instance = null;

		for (int i = 0; i < StoreData.PACKAGE_GOODS_COUNT; i++)
		{
			// A slot is skipped when its type is -1 or its value or count is 0. For example, three
			// valid slots out of PACKAGE_GOODS_COUNT produce three rows.
			if (info.goodsType[i] == -1 || info.goodsValue[i] == 0 || info.goodsCount[i] == 0)
				continue;

			scroll_info_instance = null;
			if (qeue_scroll_item_info.Count > 0)
				scroll_info_instance = qeue_scroll_item_info.Dequeue();
			else
				scroll_info_instance = new UI_PackageScollItem.ScrollInfo();

			scroll_info_instance.name = GameItem.instance.GetItemName((ProductType)info.goodsType[i], info.goodsValue[i]);
			scroll_info_instance.sprite_path = GameItem.instance.GetItemIconPath((ProductType)info.goodsType[i], info.goodsValue[i], CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
			scroll_info_instance.value = info.goodsCount[i];

			lst_scroll_item_info.Add(scroll_info_instance);
		}

		SetListInfo(lst_scroll_item_info);

		Reset();
	}

	void EventClose(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}
}
