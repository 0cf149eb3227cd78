/*
 * Shows the upgrade-material items of one category in a scrolling list and checks a combine
 * request before sending it to the server. OpenPopup shows the group and calls
 * InitUpgradeCostItem, which refreshes listCostItemInfo from UI_CharManagement and hooks the list
 * view's callbacks to that list. UI_CharManagement.SelectedItem is the shared selection: it
 * decides which slot shows a select mark and which item the button handlers act on. Awake must run
 * before OpenPopup or ClosePopup, because both do nothing while the group object is unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelUpgradeCostItem : MonoBehaviour
{
	/// <summary>
	/// Set to true by OpenPopup and to false by ClosePopup, but only when the group object was
	/// found.
	/// </summary>
	public bool isActivePanel { get; set; }
	GameObject group_UpgradeCostItem;

	public UI_PopupUpgradeGem popup_UpgradeGem;
	public CUIListView listView;
	ItemCategory pageType;
	/// <summary>
	/// Starts as Big and is changed only through ChangeSlotSize, which InitUpgradeCostItem calls on
	/// every open.
	/// </summary>
	ItemSlotSize curSlotSize = ItemSlotSize.Big;

	/// <summary>
	/// Replaced, not edited in place, by SortListData; OnGetItemCount and OnUpdateItem both read
	/// it, so the list view sees whatever list was last sorted.
	/// </summary>
	public List<CommonClass.ItemInfo> listCostItemInfo = new List<CommonClass.ItemInfo>();
	public List<int> listItemIds = new List<int>();

	private void Awake()
	{
		InitObjectLink();
	}

	public void OpenPopup(ItemCategory _type)
	{
		if (group_UpgradeCostItem != null)
		{
			isActivePanel = true;

			group_UpgradeCostItem.SetActive(true);
			InitUpgradeCostItem(_type);
		}
	}

	public void ClosePopup()
	{
		if (group_UpgradeCostItem != null)
		{
			isActivePanel = false;

			ClearSelect();
			group_UpgradeCostItem.SetActive(false);
		}
	}

	/// <summary>
	/// The list is sorted before listView.Init, and the slot template and padding are set before
	/// it, so Init builds its slots with the current count and size.
	/// </summary>
	public void InitUpgradeCostItem(ItemCategory type)
	{
		pageType = type;
		SortListData();

		popup_UpgradeGem.InitPopup(pageType);

		if (listView != null)
		{
			ChangeSlotSize(curSlotSize);

			listView.OnUpdateItem = OnUpdateItem;
			listView.OnGetItemCount = OnGetItemCount;
			listView.Init(false);
		}
	}

	/// <summary>
	/// Re-sorts and rebuilds the whole list after one item changes, so its position and amount stay
	/// current.
	/// </summary>
	public void UpdateUpgradeCostItem(CommonClass.ItemInfo item)
	{
		SortListData();
		popup_UpgradeGem.UpdatePopup(item);
		listView.Init(false);
	}

	/// <summary>
	/// The index comes from the list view and is expected to be below the count that OnGetItemCount
	/// returned.
	/// </summary>
	public void OnUpdateItem(int index, GameObject go)
	{
		UI_ItemObjectSlot slotUI = go.GetComponent<UI_ItemObjectSlot>();

		SetSlotData(listCostItemInfo[index], slotUI);
	}

	public int OnGetItemCount()
	{
		int count = listCostItemInfo.Count;
		return count;
	}

	void SetChangeImage_SlotSizeBtn(ItemSlotSize _size)
	{
	}

	/// <summary>
	/// A slot shows the select mark only when its item is the one held as SelectedItem, compared
	/// with ==.
	/// </summary>
	public void SetSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
	{
		slot.SetSlotData(itemInfo, curSlotSize);

		if (UI_CharManagement.instance.SelectedItem == itemInfo)
		{
			slot.ShowSelectMark(true);
		}
		else
		{
			slot.ShowSelectMark(false);
		}
	}

	public void SortListData()
	{
		listCostItemInfo = UI_CharManagement.instance.SortListData((int)pageType);
	}

	/// <summary>
	/// Hides the mark only on slot objects the list view holds now; SelectedItem itself is left
	/// unchanged.
	/// </summary>
	public void ClearSelect()
	{
		LinkedList<CListViewItem> slotList = listView.GetList();
		CListViewItem listData = null;
		foreach (var item in slotList)
		{
			listData = item;

			if (listData != null)
			{
				UI_ItemObjectSlot slot = listData.m_GameObject.GetComponent<UI_ItemObjectSlot>();
				if (slot)
				{
					slot.ShowSelectMark(false);
				}
			}
		}
	}

	/// <summary>
	/// Big uses scale 1 and padding (-20, -20); any other size shrinks the shared template to 0.71
	/// and uses padding (-34, -32) so smaller slots pack tighter.
	/// </summary>
	void ChangeSlotSize(ItemSlotSize _size)
	{
		curSlotSize = _size;

		if (UI_CharManagement.instance != null)
		{
			GameObject containerInfo = UI_CharManagement.instance.GetItemSlot(curSlotSize);

			if (containerInfo != null)
			{
				if (curSlotSize == ItemSlotSize.Big)
				{
					containerInfo.transform.localScale = Vector3.one;
					listView.m_Item = containerInfo;
					listView.m_ItemPadding = new Vector2(-20, -20);

				}
				else
				{
					containerInfo.transform.localScale = new Vector3(0.71f, 0.71f, 0.71f);
					listView.m_Item = containerInfo;
					listView.m_ItemPadding = new Vector2(-34, -32);
				}
			}
		}
	}

	void InitObjectLink()
	{
		group_UpgradeCostItem = transform.Find("Group_UpgradeCostItem").gameObject;
	}

	#region ButtonEvent

	/// <summary>
	/// Checks in order: an item is selected, its table id is nonzero, an upgrade row exists,
	/// upgrade_id is positive (otherwise max grade), the make amount is positive, enough is owned,
	/// and there is enough gold. For example, a make amount of 3 with upgrade_amount 4 needs at
	/// least 12 owned. The gold check compares against upgrade_goldcost once, not multiplied by the
	/// make amount.
	/// </summary>
	public void OnClick_UpgradeGem()
	{
		CommonClass.ItemInfo itemInfo = UI_CharManagement.instance.SelectedItem;

		int makeCount = popup_UpgradeGem.subInfo.GetMakeAmount();

		if (itemInfo == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty1"));
			return;
		}

		int item_id = itemInfo.table_id;
		if (item_id == 0)
		{
			return;
		}

		TableDataUpgradeItem upgradeData = TableManager.instance.tableDataUpgradeItem.GetData(item_id);
		if (upgradeData == null)
		{
			return;
		}

		if (upgradeData.upgrade_id <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MaxGrade"));
			return;
		}

		int nHaveCount = GameItem.instance.GetItemAmount_UniqueID(itemInfo.unique_id);

		if (makeCount <= 0)
		{
			string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_MatOutputError");
			CommonMethod.CreateEventOpenTooltip(message);
			return;
		}

		if (nHaveCount < (makeCount * upgradeData.upgrade_amount))
		{
			string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_MatInputError");
			CommonMethod.CreateEventOpenTooltip(message);
			return;
		}

		WealthType goldType = WealthType.Gold;
		if (NetworkData.UserInfo.instance.GetGoods(goldType) < upgradeData.upgrade_goldcost)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
			return;
		}

		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Count_UpgradeItem_Combine(MMO.WorldMap_CM_Protocol.CM_INVEN_COUNT_UPGRADEITEM_COMBINE, item_id, makeCount));
		}
	}

	/// <summary>
	/// Runs the same checks and sends the same combine packet as OnClick_UpgradeGem, but looks up
	/// the table row before reading the make amount.
	/// </summary>
	public void OnClick_UpgradeSoulStone()
	{
		CommonClass.ItemInfo itemInfo = UI_CharManagement.instance.SelectedItem;

		if (itemInfo == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineStoneEmpty1"));
			return;
		}

		TableDataUpgradeItem upgradeData = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
		if (upgradeData == null)
		{
			return;
		}
		if (upgradeData.upgrade_id <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MaxGrade"));
			return;
		}

		int nMakeCount = popup_UpgradeGem.subInfo.GetMakeAmount();

		int item_id = itemInfo.table_id;
		if (item_id == 0)
		{
			return;
		}

		int nCount = GameItem.instance.GetItemAmount_UniqueID(itemInfo.unique_id);

		if (nMakeCount <= 0)
		{
			string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_MatOutputError");
			CommonMethod.CreateEventOpenTooltip(message);
			return;
		}

		if (nCount < (nMakeCount * upgradeData.upgrade_amount))
		{
			string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_MatInputError");
			CommonMethod.CreateEventOpenTooltip(message);
			return;
		}

		WealthType goldType = WealthType.Gold;
		if (NetworkData.UserInfo.instance.GetGoods(goldType) < upgradeData.upgrade_goldcost)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
			return;
		}

		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Count_UpgradeItem_Combine(MMO.WorldMap_CM_Protocol.CM_INVEN_COUNT_UPGRADEITEM_COMBINE, item_id, nMakeCount));
		}
	}

	/// <summary>
	/// Hands the current category and selected item to UI_CharManagement, which opens the sell
	/// flow.
	/// </summary>
	public void OnClick_SellCostItem()
	{
		if (UI_CharManagement.instance.SelectedItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected"));
			return;
		}
		if (UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.OpenSellCostItem(pageType, UI_CharManagement.instance.SelectedItem);
		}
	}
	#endregion
}
