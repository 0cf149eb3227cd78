/*
 * Drives the soul stone part of the combine panel. One cost slot shows the stone an item needs to
 * level up, three material slots show added items, and a button makes the needed stone from the
 * grade below. InitObjectLink builds the slots once. InitInfoData must run before
 * OnClick_MakeSoulStone, because it stores the stone id and count that the click reads. The click
 * checks stock and gold locally, records the cost item on UI_CharManagement, and sends a combine
 * request.
 */
using MMO;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_CombineItemInfo : MonoBehaviour
{
	private UI_ItemObjectSlot cost_slot;

	private UI_ItemObjectSlot[] item_slot;

	public UIButton btn_make_stone;

	public UISprite icon_possible_make;

	/// <summary>
	/// The stone table id and count are set by InitInfoData. They stay zero until then, which makes
	/// OnClick_MakeSoulStone return at once.
	/// </summary>
	private int need_cost_item_id;

	private int need_cost_item_value;

	private bool isInit;

	private void Awake()
	{
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
	}

	/// <summary>
	/// Creates the slots in code and parents them under the named children. It resets local
	/// position, rotation and scale so each slot sits at its parent's origin at normal size. An
	/// existing cost slot is kept.
	/// </summary>
	private void InitObjectLink()
	{
		GameObject itemParent = base.transform.Find("Materia_SoulStone/Item_Parent").gameObject;
		if (this.cost_slot == null)
		{
			this.cost_slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			this.cost_slot.gameObject.SetActive(true);
			if (itemParent != null)
			{
				this.cost_slot.gameObject.transform.parent = itemParent.transform;
			}
			this.cost_slot.gameObject.transform.localPosition = Vector3.zero;
			this.cost_slot.gameObject.transform.localRotation = Quaternion.identity;
			this.cost_slot.gameObject.transform.localScale = Vector3.one;
		}
		this.item_slot = new UI_ItemObjectSlot[3];
		for (int i = 0; i < 3; i++)
		{
			itemParent = null;
			itemParent = base.transform.Find("MaterialInfo_AddItem/Group_AddItem_" + i.ToString() + "/Item_Parent").gameObject;
			if (this.item_slot[i] == null)
			{
				this.item_slot[i] = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
				this.item_slot[i].gameObject.SetActive(true);
				if (itemParent != null)
				{
					this.item_slot[i].gameObject.transform.parent = itemParent.transform;
				}
				this.item_slot[i].gameObject.transform.localPosition = Vector3.zero;
				this.item_slot[i].gameObject.transform.localRotation = Quaternion.identity;
				this.item_slot[i].gameObject.transform.localScale = Vector3.one;
			}
		}
		this.isInit = true;
	}

	public void InitInfoData(CommonClass.ItemInfo item)
	{
		if (this.cost_slot != null)
		{
			// The item's level-up entry names the stone type, id and count it needs. With no
			// entry, the method stops before touching any slot.
			TableDataItemLevelUpInfo data = TableManager.instance.tableDataItemLevelUpInfo.GetData(item.table_id);
			if (data == null)
			{
				return;
			}
			BaseItem baseItem = new BaseItem(data.upgrade_stone_type, data.upgrade_stone_id, data.upgrade_stone_value);
			this.need_cost_item_id = data.upgrade_stone_id;
			this.need_cost_item_value = data.upgrade_stone_value;
			CommonClass.ItemInfo costItem = new CommonClass.ItemInfo(baseItem);
			// Button state depends on stock. Owning any of the needed stone hides both the icon
			// and the button. Owning none shows the button, enabled only when the stone can be
			// made.
			int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(costItem.unique_id);
			if (itemAmount_UniqueID <= 0)
			{
				TableDataUpgradeItem upgradeData = TableManager.instance.tableDataUpgradeItem.GetData(data.upgrade_stone_id);
				if (upgradeData == null)
				{
					return;
				}
				// Only stones above grade 1 are checked against the lower grade. Example: if
				// upgrade_amount is 5 and 5 of the lower grade are owned, the icon and an enabled
				// button appear; with 4, the button shows but is disabled.
				if (upgradeData.grade > 1)
				{
					int lowTableItemGradeID = GameItem.instance.GetLowTableItemGradeID(this.need_cost_item_id);
					int lowGradeAmount = GameItem.instance.GetItemAmount_UniqueID(lowTableItemGradeID);
					if (lowGradeAmount >= upgradeData.upgrade_amount)
					{
						if (this.icon_possible_make != null)
						{
							this.icon_possible_make.gameObject.SetActive(true);
						}
						if (this.btn_make_stone != null)
						{
							this.btn_make_stone.gameObject.SetActive(true);
							this.btn_make_stone.isEnabled = true;
						}
					}
					else
					{
						if (this.icon_possible_make != null)
						{
							this.icon_possible_make.gameObject.SetActive(false);
						}
						if (this.btn_make_stone != null)
						{
							this.btn_make_stone.gameObject.SetActive(true);
							this.btn_make_stone.isEnabled = false;
						}
					}
				}
				else
				{
					if (this.icon_possible_make != null)
					{
						this.icon_possible_make.gameObject.SetActive(false);
					}
					if (this.btn_make_stone != null)
					{
						this.btn_make_stone.gameObject.SetActive(true);
						this.btn_make_stone.isEnabled = false;
					}
				}
			}
			else
			{
				if (this.icon_possible_make != null)
				{
					this.icon_possible_make.gameObject.SetActive(false);
				}
				if (this.btn_make_stone != null)
				{
					this.btn_make_stone.gameObject.SetActive(false);
				}
			}
			// The slot shows the required id and count, not the owned amount.
			costItem.table_id = this.need_cost_item_id;
			costItem.item_amount = this.need_cost_item_value;
			this.cost_slot.SetSlotData(costItem, ItemSlotSize.Small);
			this.cost_slot.SettingSlot(CHAR_MANAGEMENT_TAB.COMBINE);
			this.cost_slot.SetViewOnly(true);
		}
		// Material slots are cleared on each call that gets this far, so earlier additions
		// disappear.
		for (int i = 0; i < this.item_slot.Length; i++)
		{
			if (!(this.item_slot[i] == null))
			{
				this.item_slot[i].SetEmptySlot();
				this.item_slot[i].SetViewOnly(true);
			}
		}
	}

	/// <summary>
	/// Shows the given item in place of the cost, and hides the make button and icon.
	/// </summary>
	public void SetMaterialSoulStone(CommonClass.ItemInfo _info)
	{
		if (this.cost_slot != null)
		{
			this.cost_slot.SetSlotData(_info, ItemSlotSize.Small);
			this.cost_slot.SettingSlot(CHAR_MANAGEMENT_TAB.COMBINE);
			this.cost_slot.SetViewOnly(true);
			if (this.icon_possible_make != null)
			{
				this.icon_possible_make.gameObject.SetActive(false);
			}
			if (this.btn_make_stone != null)
			{
				this.btn_make_stone.gameObject.SetActive(false);
			}
		}
	}

	public void SetAddMaterialItem(List<CommonClass.ItemInfo> _list)
	{
		// Slot 0 is kept for the first UPGRADE_SUB_STONE in the list and stays empty if there is
		// none. Equip items then fill slots from 1 upward in list order.
		for (int i = 0; i < this.item_slot.Length; i++)
		{
			this.item_slot[i].SetEmptySlot();
		}
		int slotIndex = 0;
		for (int j = 0; j < _list.Count; j++)
		{
			if (_list[j] != null)
			{
				if (_list[j].item_kind == ItemKind.UPGRADE_SUB_STONE)
				{
					this.item_slot[slotIndex].SetSlotData(_list[j], ItemSlotSize.Small);
					this.item_slot[slotIndex].SetViewOnly(true);
					break;
				}
			}
		}
		slotIndex++;
		for (int k = 0; k < _list.Count; k++)
		{
			if (_list[k] != null)
			{
				if (_list[k].item_type == ProductType.Equip)
				{
					this.item_slot[slotIndex].SetSlotData(_list[k], ItemSlotSize.Small);
					this.item_slot[slotIndex].SetViewOnly(true);
					slotIndex++;
				}
			}
		}
	}

	public void OnClick_MakeSoulStone()
	{
		if (this.need_cost_item_id <= 0)
		{
			return;
		}
		if (UI_CharManagement.instance == null)
		{
			return;
		}
		// makeCount is how many of the needed stone to make, so the lower-grade cost scales with
		// it. Example: needing 2 stones whose lower grade has upgrade_amount 3 requires 6 owned;
		// owning 5 shows the input error tooltip.
		int makeCount = this.need_cost_item_value;
		int lowTableItemGradeID = GameItem.instance.GetLowTableItemGradeID(this.need_cost_item_id);
		int itemAmount_UniqueID = GameItem.instance.GetItemAmount_UniqueID(lowTableItemGradeID);
		if (makeCount <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MatOutputError"));
			return;
		}
		TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(lowTableItemGradeID);
		if (data == null)
		{
			return;
		}
		// A lower grade whose upgrade_id is zero or less shows the max grade tooltip instead of
		// sending a request.
		if (data.upgrade_id <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MaxGrade"));
			return;
		}
		if (itemAmount_UniqueID < makeCount * data.upgrade_amount)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_MatInputError"));
			return;
		}
		WealthType goldID = WealthType.Gold;
		// Gold is compared with the lower grade's upgrade_goldcost as listed, not multiplied by
		// makeCount.
		if (NetworkData.UserInfo.instance.GetGoods(goldID) < data.upgrade_goldcost)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
			return;
		}
		// The lower-grade stock is stored on UI_CharManagement as the selected cost item before
		// the request is sent.
		if (UI_CharManagement.instance != null)
		{
			BaseItem baseItem = new BaseItem();
			baseItem.ID = lowTableItemGradeID;
			baseItem.Type = 3;
			baseItem.Value = itemAmount_UniqueID;
			UI_CharManagement.instance.SelectedCostItem = new CommonClass.ItemInfo(baseItem);
		}
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_UpgradeItem_Combine(WorldMap_CM_Protocol.CM_INVEN_COUNT_UPGRADEITEM_COMBINE, lowTableItemGradeID, makeCount));
		}
	}
}
