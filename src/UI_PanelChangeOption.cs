/*
 * Runs a popup that rerolls an equipment item's random options. The player locks the options to
 * keep; each locked option raises the price. OpenChangeOption stores the item ids and the currency
 * from the item table, fills the slots through InitChangeOption, then prices the reroll with
 * CalculateCost. Each slot component gets this panel in InitSlot. OnTouch_Confirm checks funds and
 * lock states, then sends the indices of the unlocked, visible slots in a change request.
 * UpdateOptionData redraws the slots from a new option list and keeps their lock flags.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;

public class UI_PanelChangeOption : MonoBehaviour
{
	private GameObject popup_changeOption;
	private UISprite icon_wealth;
	private UILabel lb_wealth_value;

	private long itemId;
	private int tableItemId;
	eITEM_POPUP_TYPE popupType;

	/// <summary>
	/// Filled in Awake from children named Slot_ChangeOption_0 upward. A missing child is skipped,
	/// so later slots move down in the list.
	/// </summary>
	private List<UI_SlotItemChangeOption> listSlots = new List<UI_SlotItemChangeOption>();
	/// <summary>
	/// Keeps the previous list when OpenChangeOption receives null. OnTouch_Confirm refuses to send
	/// when this list is empty.
	/// </summary>
	private List<RStatV> listOptionData = new List<RStatV>();

	private int slot_max_count = 7;

	/// <summary>
	/// Currency comes from the item table's rand_wealth_type. need_cost holds the last price from
	/// CalculateCost, and confirm checks funds against it.
	/// </summary>
	private int wealth_type_id = 0;
	private int need_cost = 0;

	private void Awake ( ) { InitObjectLink(); }

	public void OpenChangeOption(long _id, int _itemTableId, List<RStatV> _listData, eITEM_POPUP_TYPE _popupType)
	{
		itemId = _id;
		tableItemId = _itemTableId;
		if(_listData != null)
		{
			listOptionData = _listData;
		}
		popupType = _popupType;
		TableDataBaseItem table_item = TableManager.instance.tableBaseItemInfo.GetData(tableItemId);
		if(table_item != null)
		{
			wealth_type_id = table_item.rand_wealth_type;
		}

		if(popup_changeOption != null)
		{
			popup_changeOption.SetActive(true);

			// Slots are set up before pricing because InitChangeOption clears every lock flag, and
			// CalculateCost reads those flags.
			InitChangeOption(_listData);
			CalculateCost();
		}

		// The close callback is registered even when the popup object was not found.
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.OPTION_CHANGE, new EventDelegate(CloseChangeOption));
	}

	public void CloseChangeOption()
	{
		if(popup_changeOption != null)
		{
			popup_changeOption.SetActive(false);
		}
	}

	/// <summary>
	/// Price is the item's base randoption_cost plus add_randoption_cost for each locked slot with
	/// a nonzero option id. Example: base 100 with two locked options adding 50 and 30 gives 180.
	/// It must run again after any lock change, or the confirm check uses a stale price.
	/// </summary>
	public void CalculateCost()
	{
		TableDataBaseItem tableItem = TableManager.instance.tableBaseItemInfo.GetData(tableItemId);
		if(tableItem != null)
		{
			SetCostIcon(wealth_type_id);
			need_cost = tableItem.randoption_cost;

			for(int i = 0; i < listSlots.Count; i++ )
			{
				if(listSlots[i].optionId != 0)
				{
					if(listSlots[i].isLock == true)
					{
						TableDataRandomOption table_option = TableManager.instance.tableDataRandomOption.GetData(listSlots[i].optionId);
						need_cost += table_option.add_randoption_cost;
					}
				}
			}

			SetCostText(need_cost);
		}
	}

	/// <summary>
	/// Hides every slot, then shows a slot for each entry whose ID is above 0, placed by its
	/// position in the list. Lock flags are left as they were.
	/// </summary>
	public void UpdateOptionData(List<RStatV> _listData)
	{
		for( int i=0; i<listSlots.Count; i++)
		{
			if(listSlots[i] != null)
			{
				listSlots[i].gameObject.SetActive(false);
				listSlots[i].isUseSlot = false;
			}
		}

		for( int i=0; i<_listData.Count; i++)
		{
			if(_listData[i].ID > 0)
			{
				int extraIndex = (int)(_listData[i].Extra);
				extraIndex = i;
				if(extraIndex >= 0 && extraIndex < _listData.Count)
				{
					if(listSlots[extraIndex] != null)
					{
						if(listSlots[i].gameObject.activeSelf == false)
						{
							listSlots[i].gameObject.SetActive(true);
							listSlots[i].isUseSlot = true;
						}
						listSlots[extraIndex].InitSlot(extraIndex, _listData[i].ID, _listData[i].Value, this);
					}
				}
			}
		}
	}

	private void InitObjectLink()
	{
		popup_changeOption = transform.Find("Popup_ChangeOption").gameObject;
		for( int i=0; i< slot_max_count; i++)
		{
			Transform slot = transform.Find("Popup_ChangeOption/Frame/Group_ChangeOptionSlot/Slot_ChangeOption_" + i.ToString());
			if(slot != null)
			{
				UI_SlotItemChangeOption obj_slot = slot.gameObject.GetComponent<UI_SlotItemChangeOption>();
				if(obj_slot != null)
				{
					listSlots.Add(obj_slot);
				}
			}
		}
		icon_wealth = transform.Find("Popup_ChangeOption/Frame/ConfirmButton/SpriteIcon").GetComponent<UISprite>();
		lb_wealth_value = transform.Find("Popup_ChangeOption/Frame/ConfirmButton/LabelCost").GetComponent<UILabel>();
	}

	/// <summary>
	/// Clears visibility, use and lock on every slot, then shows one slot per list entry in list
	/// order, including entries whose ID is 0.
	/// </summary>
	private void InitChangeOption(List<RStatV> _listData)
	{
		for (int i = 0 ; i < listSlots.Count ; i++)
		{
			if (listSlots[i] != null) {
				listSlots[i].gameObject.SetActive (false);
				listSlots[i].isUseSlot = false;
				listSlots[i].isLock = false;
			}
		}
		for (int i = 0 ; i < _listData.Count ; i++) {
			int extraIndex = (int)(_listData [i].Extra);
			extraIndex = i;
			if (extraIndex > i) {
				continue;
			}
			if (listSlots [extraIndex] != null) {
				listSlots [extraIndex].gameObject.SetActive (true);
				listSlots [extraIndex].isUseSlot = true;
				listSlots [extraIndex].InitSlot (extraIndex, _listData [i].ID, _listData [i].Value, this);

			}
		}
	}
	/// <summary>
	/// Returns slot indices only for slots that are active, in use and unlocked, as longs for the
	/// request packet.
	/// </summary>
	private List<long> GetChangeOptionIndex()
	{
		List<long> returnData = new List<long>();
		for( int i=0; i<listSlots.Count; i++)
		{
			if(listSlots[i].gameObject.activeSelf == false)
				continue;
			if(listSlots[i].isUseSlot == false)
				continue;
			if(listSlots[i].isLock == true)
				continue;
			returnData.Add((long)listSlots[i].slotIndex);
		}
		return returnData;
	}


	private void SetCostIcon( int _type)
	{
		TableDataWealth wealthTable = TableManager.instance.tableDataWealth.GetData(_type);
		if(wealthTable != null)
		{
			if(icon_wealth)
			{
				CommonMethod.SetSprite(icon_wealth, wealthTable.IconImage);
			}
		}
	}

	private void SetCostText(int _cost)
	{
		if(lb_wealth_value != null)
		{
			lb_wealth_value.text = CommonMethod.GetCommaText(_cost);
		}
	}

	public void OnTouch_Confirm ( )
	{
		// Funds are checked against need_cost from the last CalculateCost.
		long nowGoods = NetworkData.UserInfo.instance.GetGoods((WealthType)wealth_type_id);
		if(need_cost > nowGoods)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
			return;
		}

		List<int> change_option = new List<int>();

		// This first count includes hidden and unused slots. The stricter GetChangeOptionIndex
		// result is checked again before sending.
		for( int i=0; i<listSlots.Count; i++)
		{
			if(listSlots[i].isLock == false)
			{
				change_option.Add(listSlots[i].slotIndex);
			}
		}

		if(change_option.Count <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_ChangeOptionAllLocked"));
			return;
		}

		if (listOptionData == null || listOptionData.Count <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_NoRandomOptions"));
			return;
		}

		// The popup type and send type are recorded on UI_CharManagement before the request is
		// sent.
		if(UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.detailPopupState = popupType;
			UI_CharManagement.instance.sendType = eINVEN_PACKET_SEND_TYPE.CHANGE_RANDOMOPTION;
		}

		// With the network disabled nothing is sent and no message is shown.
		if(NetworkManager.instance.UseNetwork == false)
		{

		}
		else
		{
			List<long> listChangeIndex = new List<long>();
			listChangeIndex = GetChangeOptionIndex();
			if(listChangeIndex.Count <= 0)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_ChangeOptionAllLocked"));
				return;
			}
			int targetSlot_index = UI_CharManagement.instance.select_quick_equip;
			if(WorldMap_PacketManager.instance != null)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_Option_Change(WorldMap_CM_Protocol.CM_INVEN_EQUIP_OPTION_CHANGE, itemId, listChangeIndex));
			}
		}
	}

	public void OnTouch_Cancel ( )
	{
		SupportManager.instance.CloseUI();
	}
}
