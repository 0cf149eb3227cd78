/*
 * Shows an item with its count in a cost slot: a gem grade badge at small size, a unit word at big
 * size. The slot can be switched between clickable and view only. SettingSlot stores which
 * management tab the slot serves, and OnClick uses it to decide what a click does. Only the
 * EQUIPGEM tab acts, toggling selection and reporting the item to UI_CharManagement and its equip
 * gem panel. ShowSelectMark sets the selection flag and its check mark together.
 */
using UnityEngine;

public class UI_CostItemSlot : UI_ItemSlotBase
{
	public UILabel lb_Conut;

	public CommonClass.ItemInfo slot_item_info;

	private CHAR_MANAGEMENT_TAB tabType;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitSlot(CommonClass.ItemInfo info, ItemSlotSize _size = ItemSlotSize.Small)
	{
		// A null item, or one with a table id of zero or less, shows the dimmed empty look and
		// keeps the previous slot_item_info.
		if (info == null || info.table_id <= 0)
		{
			this.SetEmptySlot(true);
			return;
		}
		this.slot_item_info = info;
		this.slotItemSize = _size;
		base.SetSlotData_CostItem(info);
		if (_size == ItemSlotSize.Big)
		{
			this.gemInfo.gameObject.SetActive(false);
			if (this.lb_Conut)
			{
				this.lb_Conut.text = this.slot_item_info.item_amount.ToString() + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit");
			}
		}
		else
		{
			this.SetGemViewSlot(info);
			if (this.lb_Conut)
			{
				this.lb_Conut.text = this.slot_item_info.item_amount.ToString();
			}
		}
		if (base.IsSelected)
		{
			LogMgr.LogWarning(LogEnum.Default, "IsSelected true {0}", new object[]
			{
				this.slot_item_info.table_id
			});
		}
		// The check mark is refreshed from IsSelected only while the inventory view has a selected
		// item.
		if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory && UI_CharManagement.instance.SelectedItem != null)
		{
			int table_id = UI_CharManagement.instance.SelectedItem.table_id;
			this.ShowSelectMark(base.IsSelected);
		}
	}

	public void InitSlot_ViewResult(CommonClass.ItemInfo info, ItemSlotSize _size = ItemSlotSize.Small)
	{
		if (info == null || info.table_id <= 0)
		{
			this.SetEmptySlot(true);
			return;
		}
		this.slot_item_info = info;
		this.slotItemSize = _size;
		base.SetSlotData_CostItem(this.slot_item_info);
		if (_size == ItemSlotSize.Big)
		{
			this.gemInfo.gameObject.SetActive(false);
			if (this.lb_Conut)
			{
				this.lb_Conut.text = this.slot_item_info.item_amount.ToString() + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit");
			}
		}
		else
		{
			this.SetGemViewSlot(info);
			if (this.lb_Conut)
			{
				this.lb_Conut.text = this.slot_item_info.item_amount.ToString();
			}
		}
		if (base.IsSelected)
		{
			LogMgr.LogWarning(LogEnum.Default, "IsSelected true {0}", new object[]
			{
				this.slot_item_info.table_id
			});
		}
		// Ends by making the slot clickable again and clearing its check mark.
		this.SetViewOnly(false);
	}

	public void SetViewOnly(bool isView)
	{
		this.ShowSelectMark(false);
		// Needs a BoxCollider and a UIButton on the same object; disabling them stops NGUI clicks
		// from reaching OnClick.
		base.gameObject.GetComponent<BoxCollider>().enabled = !isView;
		base.gameObject.GetComponent<UIButton>().enabled = !isView;
		// isDontTouch follows isView, so OnClick returns early only while the slot is view only.
		base.isDontTouch = isView;
	}

	public void UpdateSlot()
	{
		this.ShowSelectMark(base.IsSelected);
		if (this.lb_Conut)
		{
			this.lb_Conut.text = this.slot_item_info.item_amount.ToString();
		}
	}

	public void SettingSlot(CHAR_MANAGEMENT_TAB tab, bool isShowCheck = true)
	{
		this.tabType = tab;
		this.IsShowTouchImage = isShowCheck;
	}

	public void SetGemViewSlot(CommonClass.ItemInfo info)
	{
		if (info == null || info.table_id <= 0)
		{
			return;
		}
		// Table type 13 turns on the gem badge with the grade number, type 12 hides the gem info,
		// and other types leave it as it was.
		TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(info.table_id);
		if (data.type == 13)
		{
			this.icon_GemOn.gameObject.SetActive(true);
			this.lb_GemCnt.text = data.grade.ToString();
		}
		else if (data.type == 12)
		{
			this.gemInfo.gameObject.SetActive(false);
		}
	}

	public void ShowSelectMark(bool isShow)
	{
		base.IsSelected = isShow;
		this.SelectCheck.SetActive(isShow);
	}

	public void SetMaterialView(bool isView)
	{
		this.lb_Conut.gameObject.SetActive(!isView);
		this.gemInfo.SetActive(!isView);
		this.IsShowTouchImage = false;
		this.ShowSelectMark(false);
		base.gameObject.GetComponent<BoxCollider>().enabled = !isView;
		base.gameObject.GetComponent<UIButton>().enabled = !isView;
	}

	public void SetEmptySlot(bool isEmpty)
	{
		this.lb_Conut.gameObject.SetActive(!isEmpty);
		this.gemInfo.SetActive(!isEmpty);
		if (this.lb_grade != null)
		{
			this.lb_grade.gameObject.SetActive(!isEmpty);
		}
		// Empty resets the grade background and dims the icon. Refilling restores full alpha but
		// leaves the background sprite unchanged.
		if (isEmpty)
		{
			this.bgGrade.spriteName = "item_bg_grade_01";
			this.imgIcon.alpha = 0.3137255f;
		}
		else
		{
			this.imgIcon.alpha = 1f;
		}
	}

	public void SetCountView(int getAmount)
	{
		this.lb_Conut.gameObject.SetActive(true);
		this.lb_Conut.text = getAmount.ToString();
		this.gemInfo.SetActive(false);
		this.IsShowTouchImage = false;
		this.ShowSelectMark(false);
		base.gameObject.GetComponent<BoxCollider>().enabled = false;
		base.gameObject.GetComponent<UIButton>().enabled = false;
	}

	public void ShowIcon(bool isShow)
	{
		if (this.imgIcon != null)
		{
			this.imgIcon.gameObject.SetActive(isShow);
		}
	}

	private void TouchItem()
	{
		// With touch images off, a click always clears the selection; otherwise it toggles it.
		if (!this.IsShowTouchImage)
		{
			this.ShowSelectMark(false);
			return;
		}
		this.IsSelected = !this.IsSelected;
		this.ShowSelectMark(this.IsSelected);
	}

	public void OnClick()
	{
		if (this.isDontTouch)
		{
			return;
		}
		this.SetSingleSelectItem();
	}

	private void SetClickMathod(CHAR_MANAGEMENT_TAB type)
	{
		switch (type)
		{
		case CHAR_MANAGEMENT_TAB.EQUIPGEM:
			// func is static on UI_ItemSlotBase, so the last call sets the handler for every slot.
			UI_ItemSlotBase.func = new UI_ItemSlotBase.ClickSlotEventFunc(this.SetSingleSelectItem);
			break;
		case CHAR_MANAGEMENT_TAB.COMBINE:
			UI_ItemSlotBase.func = null;
			break;
		default:
			UI_ItemSlotBase.func = null;
			break;
		}
	}

	private void SetSingleSelectItem()
	{
		switch (this.tabType)
		{
		case CHAR_MANAGEMENT_TAB.EQUIPGEM:
			this.SelectEquipGem();
			break;
		case CHAR_MANAGEMENT_TAB.COMBINE:
			break;
		default:
			break;
		}
	}

	private void SelectEquipGem()
	{
		// Clearing before the toggle leaves this slot as the only selection when it is picked.
		// When it is already selected, the toggle just turns it off.
		if (!this.IsSelected)
		{
			UI_CharManagement.instance.ClearMultiSelectItem();
		}
		this.TouchItem();
		// SelectedItem is set even when the click deselects, and the panel receives the new
		// selection state with it.
		UI_CharManagement.instance.SelectedItem = this.slot_item_info;
		UI_CharManagement.instance.equipGemPanel.ChangeEquipGemInfo(this.IsSelected, this.slot_item_info);
	}

	private void SelectCombineSoulstone()
	{
		if (!this.IsSelected)
		{
			UI_CharManagement.instance.ClearMultiSelectItem();
		}
		this.TouchItem();
		UI_CharManagement.instance.SelectedItem = this.slot_item_info;
	}

	private void SelectUpgradeCostItem()
	{
		if (!this.IsSelected)
		{
			UI_CharManagement.instance.ClearMultiSelectItem();
		}
		this.TouchItem();
		// Unlike the other handlers, deselecting here sets SelectedItem to null before the popup
		// is told.
		if (this.IsSelected)
		{
			UI_CharManagement.instance.SelectedItem = this.slot_item_info;
		}
		else
		{
			UI_CharManagement.instance.SelectedItem = null;
		}
		UI_CharManagement.instance.upgradeCostItemPopup.ChangeUpgradeCostItem(this.IsSelected, UI_CharManagement.instance.SelectedItem);
	}
}
