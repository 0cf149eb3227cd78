/*
 * Runs the panel that combines gems or soulstones into higher items. It shows or hides its child
 * group, sets category-specific texts, and shows either the selected item's details or an empty
 * placeholder beside the material info. On the upgrade click it checks the selection, the output
 * count, the stock of the stacked item and the gold, then sends a combine request. Child
 * references are looked up by fixed paths under this transform.
 */
using MMO;
using UnityEngine;

public class UI_PopupUpgradeCostItem : UI_PoupItemBase
{
	public UI_UpgradeMainInfo mainInfo { get; set; }

	public UI_UpgradeMaterial subInfo { get; set; }

	public bool isActivePanel { get; set; }

	private GameObject group_UpgradeCostItem;

	private GameObject noneMainInfo;

	private UILabel lb_MainDescText;

	private UILabel lb_BtnTypeText;

	private ItemCategory pageType;

	private bool isInit;

	private void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}

	/// <summary>
	/// Does nothing if the child group was not found, so isActivePanel stays unchanged in that
	/// case.
	/// </summary>
	public void OpenPopup(ItemCategory _type, CommonClass.ItemInfo _item)
	{
		if (group_UpgradeCostItem != null)
		{
			isActivePanel = true;
			group_UpgradeCostItem.SetActive(value: true);
			InitUpgradeCostItem(_type, _item);
		}
	}

	public void ClosePopup()
	{
		if (group_UpgradeCostItem != null)
		{
			isActivePanel = false;
			ClearSelect();
			group_UpgradeCostItem.SetActive(value: false);
		}
	}

	/// <summary>
	/// Categories other than GEM and STONE keep the previous texts, but pageType is still updated.
	/// </summary>
	public void InitUpgradeCostItem(ItemCategory type, CommonClass.ItemInfo _item)
	{
		if (!isInit)
		{
			InitObjectLink();
		}
		pageType = type;
		switch (type)
		{
		case ItemCategory.GEM:
			lbName.text = CommonMethod.GetLocalText("IDS_Inventory_MenuTitle_CombineGem");
			lb_MainDescText.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty1");
			lb_BtnTypeText.text = CommonMethod.GetLocalText("IDS_Inventory_Button_CombineGem");
			break;
		case ItemCategory.STONE:
			lbName.text = CommonMethod.GetLocalText("IDS_Inventory_MenuTitle_CombineSoulstone");
			lb_MainDescText.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineStoneEmpty1");
			lb_BtnTypeText.text = CommonMethod.GetLocalText("IDS_Inventory_Button_CombineSoulstone");
			break;
		}
		UpdateUpgradeCostItem(_item);
	}

	/// <summary>
	/// itemInfo, inherited from the base class, is what OnClick_UpgradeItem later dispatches on;
	/// null also resets the header to its default look.
	/// </summary>
	public void UpdateUpgradeCostItem(CommonClass.ItemInfo _item)
	{
		itemInfo = _item;
		if (_item == null)
		{
			SetInfoData_Default();
			ShowMainInfo(null);
			ShowSubInfo(pageType, null);
		}
		else
		{
			ShowMainInfo(_item);
			ShowSubInfo(pageType, _item);
		}
	}

	public void ShowMainInfo(CommonClass.ItemInfo item)
	{
		if (item != null)
		{
			if (mainInfo != null)
			{
				mainInfo.gameObject.SetActive(value: true);
				mainInfo.InitUpgradeInfo(item);
			}
			if (noneMainInfo != null)
			{
				noneMainInfo.SetActive(value: false);
			}
		}
		else
		{
			if (mainInfo != null)
			{
				mainInfo.gameObject.SetActive(value: false);
			}
			if (noneMainInfo != null)
			{
				noneMainInfo.SetActive(value: true);
			}
		}
	}

	/// <summary>
	/// The slider is cleared before the material view is rebuilt for the new item.
	/// </summary>
	public void ShowSubInfo(ItemCategory _category, CommonClass.ItemInfo item)
	{
		subInfo.ClearSlider();
		if (subInfo != null)
		{
			subInfo.InitUpgradeInfo(_category, item);
		}
	}

	/// <summary>
	/// Deselecting shows the same empty state as a null item.
	/// </summary>
	public void ChangeUpgradeCostItem(bool isSelected, CommonClass.ItemInfo selectInfo)
	{
		if (isSelected)
		{
			UpdateUpgradeCostItem(selectInfo);
		}
		else
		{
			UpdateUpgradeCostItem(null);
		}
	}

	public void ClearSelect()
	{
	}

	private void InitObjectLink()
	{
		group_UpgradeCostItem = base.transform.Find("Group_UpgradeCostItem").gameObject;
		mainInfo = base.transform.Find("Group_UpgradeCostItem/Frame/InfoGroup_Main").GetComponent<UI_UpgradeMainInfo>();
		subInfo = base.transform.Find("Group_UpgradeCostItem/Frame/InfoGroup_Upgrade").GetComponent<UI_UpgradeMaterial>();
		noneMainInfo = base.transform.Find("Group_UpgradeCostItem/Frame/NoneItemGroup").gameObject;
		lb_MainDescText = base.transform.Find("Group_UpgradeCostItem/Frame/NoneItemGroup/LB_NoneGem").GetComponent<UILabel>();
		lb_BtnTypeText = base.transform.Find("Group_UpgradeCostItem/Frame/Btn_Upgrade/Btn_Image/LB_Upgrade_Material").GetComponent<UILabel>();
	}

	/// <summary>
	/// Only GEM and STONE item kinds start a combine; any other kind, or no item, does nothing.
	/// </summary>
	public void OnClick_UpgradeItem()
	{
		if (itemInfo != null)
		{
			if (itemInfo.item_kind == ItemKind.GEM)
			{
				UpgradeGem();
			}
			else if (itemInfo.item_kind == ItemKind.STONE)
			{
				UpgradeSoulStone();
			}
		}
	}

	public void OnClick_SellCostItem()
	{
		if (UI_CharManagement.instance.SelectedItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected"));
		}
		else if (UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.OpenSellCostItem(pageType, UI_CharManagement.instance.SelectedItem);
		}
	}

	/// <summary>
	/// Multi-selection is cleared before the popup closes.
	/// </summary>
	public void OnClick_CloseSellCostItem()
	{
		UI_CharManagement.instance.ClearMultiSelectItem();
		UI_CharManagement.instance.CloseUpgradeCostItemPopup();
	}

	/// <summary>
	/// Reads the selected item from UI_CharManagement, not the stored itemInfo; each failed check
	/// shows a tooltip or returns silently and sends nothing.
	/// </summary>
	public void UpgradeGem()
	{
		CommonClass.ItemInfo selectedItem = UI_CharManagement.instance.SelectedItem;
		int makeAmount = subInfo.GetMakeAmount();
		if (selectedItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty1"));
			return;
		}
		if (selectedItem.table_id == 0)
		{
			return;
		}
		TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(selectedItem.table_id);
		if (data == null)
		{
			return;
		}
		// An upgrade_id of zero or less means there is no higher item, so the max-grade tooltip is
		// shown.
		if (data.upgrade_id <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MaxGrade"));
			return;
		}
		int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(selectedItem.unique_id);
		if (makeAmount <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MatOutputError"));
			return;
		}
		// Stock is counted for this stack's unique id; for example, making 3 with an
		// upgrade_amount of 4 needs at least 12.
		if (itemAmount_UniqueID < makeAmount * data.upgrade_amount)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MatInputError"));
			return;
		}
		WealthType type = WealthType.Gold;
		// Gold needed scales with the count: 3 outputs at an upgrade_goldcost of 1000 need 3000
		// gold.
		if (NetworkData.UserInfo.instance.GetGoods(type) < makeAmount * data.upgrade_goldcost)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
		}
		else if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_UpgradeItem_Combine(WorldMap_CM_Protocol.CM_INVEN_COUNT_UPGRADEITEM_COMBINE, selectedItem.table_id, makeAmount));
		}
	}

	/// <summary>
	/// Applies the same checks and request as UpgradeGem; only the empty-selection tooltip text and
	/// the order of the first checks differ.
	/// </summary>
	public void UpgradeSoulStone()
	{
		CommonClass.ItemInfo selectedItem = UI_CharManagement.instance.SelectedItem;
		if (selectedItem == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineStoneEmpty1"));
			return;
		}
		TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(selectedItem.table_id);
		if (data == null)
		{
			return;
		}
		if (data.upgrade_id <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MaxGrade"));
			return;
		}
		int makeAmount = subInfo.GetMakeAmount();
		if (selectedItem.table_id == 0)
		{
			return;
		}
		int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(selectedItem.unique_id);
		if (makeAmount <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MatOutputError"));
			return;
		}
		if (itemAmount_UniqueID < makeAmount * data.upgrade_amount)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MatInputError"));
			return;
		}
		WealthType type = WealthType.Gold;
		if (NetworkData.UserInfo.instance.GetGoods(type) < makeAmount * data.upgrade_goldcost)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
		}
		else if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_UpgradeItem_Combine(WorldMap_CM_Protocol.CM_INVEN_COUNT_UPGRADEITEM_COMBINE, selectedItem.table_id, makeAmount));
		}
	}
}
