/*
 * Runs a popup where the player picks how many inventory or storage slots to buy, using a slider
 * or plus and minus buttons, and sees the running price before confirming. SetInventory or
 * SetStorage must be called before OpenPopup, because they set the mode flag and titles that
 * OpenPopup reads. OpenPopup loads the current size, the limit from the leader character's table
 * row and a cost group, then resets the selection to one. While open, Update polls the slider, and
 * every change goes through SetAmount, which redraws the count and the cost from GetCostValue. The
 * buy button checks amount, limit and funds, opens a confirmation, and the confirmation sends the
 * purchase packet.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;

public class UI_PanelBuyInvenBag : MonoBehaviour {
	GameObject group_popup;
	UISlider slider;
	UILabel lb_buyAmount;
	UILabel lb_costText;
	UISprite icon_wealth;
	UILabel lb_Title;
	UILabel lb_Info;

	bool IsStorage;
	int StorageSize;

	bool isEnabled;

	/// <summary>
	/// Number of slots currently chosen; the slider, both buttons, the cost and the purchase packet
	/// all read this one value.
	/// </summary>
	int curSelectAmount;
	int nextAmount;
	int initBuyAmount;
	/// <summary>
	/// Slots still purchasable, equal to limit minus current size, and used as the slider's
	/// full-scale value. If the character row is missing it keeps whatever value it had before.
	/// </summary>
	int possibleBuyAmount;
	/// <summary>
	/// Size before purchase: the item system's max inventory size in inventory mode, or the value
	/// passed to SetStorage in storage mode.
	/// </summary>
	int nowInvenSize;
	/// <summary>
	/// Cost rows of one group. GetCostValue treats the keys as slot-number thresholds and walks
	/// them in enumeration order.
	/// </summary>
	Dictionary<int, TableDataWealthCost<int>> dicInvenCost = new Dictionary<int, TableDataWealthCost<int>>();
	int limitInvenSize;
	/// <summary>
	/// Currency of the purchase, taken from the first enumerated cost row; if the group is empty it
	/// keeps its previous value.
	/// </summary>
	WealthType cost_type;

	/// <summary>
	/// Set once the popup has been registered with SupportManager, so ClickedConfirm_GotoStore
	/// closes that UI only once.
	/// </summary>
	bool OpenCheck = false;

	private void Awake ( )
	{
		// Minimum selectable amount. Clamps, the button guards and the reset on open all use it.
		initBuyAmount = 1;
		InitObjectLink();
	}

	private void Update ( )
	{
		// The slider is polled every frame, but only while the popup is shown.
		if(isEnabled)
		{
			UpdateSlider();
		}
	}

	public void OpenPopup ( )
	{
		if(group_popup != null)
		{
			isEnabled = true;
			group_popup.SetActive(true);
			// Mode comes from the last SetInventory or SetStorage call. With neither called,
			// IsStorage is false and inventory mode is used.
			if(IsStorage == true)
				InitBuyStorageBag();
			else
				InitBuyInvenBag();

			OpenCheck = true;
			// CloseEvent is registered here, so closing through SupportManager can hide this
			// popup.
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.INVENTORY_BUY, new EventDelegate(CloseEvent));
		}
	}

	public void SetInventory()
	{
		IsStorage = false;
		lb_Title.text = CommonMethod.GetLocalText("IDS_Inventory_Expand");
		lb_Info.text = CommonMethod.GetLocalText("IDS_Inventory_ExpandDesc");
	}


	public void SetStorage(int size)
	{
		IsStorage = true;
		StorageSize = size;
		lb_Title.text = CommonMethod.GetLocalText("IDS_Warehouse_Slot");
		lb_Info.text = CommonMethod.GetLocalText("IDS_Warehouse_Slot_Desc");
	}

	public void ClosePopup ( )
	{
		if(group_popup != null)
		{
			isEnabled = false;
			group_popup.SetActive(false);
		}
	}

	/// <summary>
	/// All child paths are fixed. If a path is not found, the chained call throws during Awake.
	/// </summary>
	private void InitObjectLink ( )
	{
		group_popup = transform.Find("Group_BuyInvenBag").gameObject;
		slider = transform.Find("Group_BuyInvenBag/Frame/InfoGroup_Upgrade/Slider").GetComponent<UISlider>();
		lb_buyAmount = transform.Find("Group_BuyInvenBag/Frame/InfoGroup_Upgrade/UseNum/LB_UseNum").GetComponent<UILabel>();
		lb_costText = transform.Find("Group_BuyInvenBag/Frame/BuyButton/lb_cost_value").GetComponent<UILabel>();
		icon_wealth = transform.Find("Group_BuyInvenBag/Frame/BuyButton/icon_wealthType").GetComponent<UISprite>();

		lb_Title = transform.Find("Group_BuyInvenBag/Frame/lb_title").GetComponent<UILabel>();
		lb_Info = transform.Find("Group_BuyInvenBag/Frame/InfoGroup_Upgrade/lb_BuyDesc").GetComponent<UILabel>();
	}

	private void InitBuyInvenBag ( )
	{
		curSelectAmount = initBuyAmount;
		nowInvenSize = GameItem.instance.GetMaxInvenSize();
		int now_leader = NetworkData.UserInfo.instance.data.LeaderCharater;
		TableDataBaseCharacter Chardata = TableManager.instance.tableBaseCharacter.GetData(now_leader);
		if(Chardata != null)
		{
			// Example: limit 100 and current size 80 give 20 purchasable slots. A result of 0 or
			// less means the bag is already at its limit.
			possibleBuyAmount = Chardata.inven_limit - nowInvenSize;
			limitInvenSize = Chardata.inven_limit;
		}
		dicInvenCost = TableManager.instance.tableDataWealthCost.GetGroupData(51000001);

		// The foreach with break reads only the first row, so the whole group is priced in that
		// row's currency.
		foreach(KeyValuePair<int, TableDataWealthCost<int>> cost in dicInvenCost)
		{
			cost_type = (WealthType)cost.Value.wealth_type;
			break;
		}
		TableDataWealth cost_table = TableManager.instance.tableDataWealth.GetData((int)cost_type);
		if(cost_table != null)
		{
			SetCostIcon(cost_table.IconImage);
		}
		// Opens at one slot, which puts the slider at 1/possibleBuyAmount.
		SetAmount(initBuyAmount, possibleBuyAmount);
	}

	private void InitBuyStorageBag ( )
	{
		curSelectAmount = initBuyAmount;
		nowInvenSize = StorageSize;
		int now_leader = NetworkData.UserInfo.instance.data.LeaderCharater;
		TableDataBaseCharacter Chardata = TableManager.instance.tableBaseCharacter.GetData(now_leader);
		if(Chardata != null)
		{
			possibleBuyAmount = Chardata.warehouse_limit - nowInvenSize;
			limitInvenSize = Chardata.warehouse_limit;
		}
		dicInvenCost = TableManager.instance.tableDataWealthCost.GetGroupData(51000002);

		foreach(KeyValuePair<int, TableDataWealthCost<int>> cost in dicInvenCost)
		{
			cost_type = (WealthType)cost.Value.wealth_type;
			break;
		}
		TableDataWealth cost_table = TableManager.instance.tableDataWealth.GetData((int)cost_type);
		if(cost_table != null)
		{
			SetCostIcon(cost_table.IconImage);
		}
		SetAmount(initBuyAmount, possibleBuyAmount);
	}


	private void UpdateSlider ( )
	{
		// Keeps the slider off zero. With few purchasable slots the rounded amount can still be 0,
		// and the buy methods reject a zero selection.
		if(slider.value < 0.005f)
		{
			slider.value = 0.01f;
		}
		// Example: 20 purchasable and slider at 0.37 give Round(7.4) = 7 slots.
		nextAmount = (int) Mathf.Round(slider.value * possibleBuyAmount);

		// Returns early on an unchanged amount, so cost and labels are not rebuilt every frame.
		if(curSelectAmount == nextAmount)
		{
			return;
		}
		curSelectAmount = nextAmount;
		SetAmount(curSelectAmount, possibleBuyAmount);
	}

	/// <summary>
	/// Clamps the shown amount to at least initBuyAmount and moves the slider to amount/max, e.g. 5
	/// of 20 gives 0.25. On the next frame UpdateSlider rounds that value back to the same amount.
	/// With max at or below 0 the slider rests at 0 and one slot is shown.
	/// </summary>
	private void SetAmount( int _curAmount, int _maxAmount )
	{
		if(_maxAmount > 0)
		{
			if(_curAmount < initBuyAmount)
			{
				_curAmount = initBuyAmount;
			}
			if(_maxAmount > 0)
			{
				float ratio = (float)_curAmount / (float)_maxAmount;
				slider.value = ratio;
			}
		}
		else
		{
			slider.value = 0;
			_curAmount = initBuyAmount;
		}

		SetAmountText(_curAmount);
		SetCostText(GetCostValue(_curAmount));
	}

	/// <summary>
	/// Adds a price for each new slot. For each slot number it uses the first key at or above that
	/// number, or the last key if none is. Example: size 80, buying 2, keys {85: 100, 90: 200}:
	/// slots 81 and 82 both map to 85, so the total is 200. An empty group returns 0.
	/// </summary>
	private int GetCostValue( int _curSelectAmount )
	{
		int startInven = nowInvenSize;
		int totalCost = 0;
		int maxNum = 0;
		for( int i= 0;  i<_curSelectAmount; i++)
		{
			startInven += 1;
			foreach(KeyValuePair<int, TableDataWealthCost<int>> cost in dicInvenCost)
			{
				if(cost.Key >= startInven)
				{
					maxNum = cost.Key;
					break;
				}
				maxNum = cost.Key;
			}
			if(maxNum != 0)
			{
				totalCost += dicInvenCost[maxNum].cost_value;
			}
		}
		return totalCost;
	}

	private void SetCostIcon ( string _name )
	{
		if(icon_wealth != null)
		{
			CommonMethod.SetSprite(icon_wealth, _name);
		}
	}

	private void SetCostText ( int _cost )
	{
		if(lb_costText != null)
		{
			lb_costText.text = CommonMethod.GetCommaText(_cost);
		}

		// Compares the price with the player's balance in the cost currency and paints the label
		// red when it cannot be paid, white otherwise.
		long nowGoods = NetworkData.UserInfo.instance.GetGoods((WealthType)cost_type);

		if(_cost > nowGoods)
		{
			lb_costText.color = new Color(223f / 255f, 71f / 255f, 42f / 255f, 255f / 255f);
		}
		else
		{
			lb_costText.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
		}

	}

	private void SetAmountText ( int _amount )
	{
		if(lb_buyAmount != null)
		{
			lb_buyAmount.text = _amount.ToString();
		}
	}

	public void OnClick_IncreaseBtn ( )
	{
		// With one or fewer slots purchasable, the amount stays fixed and the buttons do nothing.
		if(possibleBuyAmount <= initBuyAmount)
		{
			return;
		}
		// Steps up by one and stops at possibleBuyAmount.
		if(possibleBuyAmount > curSelectAmount)
		{
			curSelectAmount = curSelectAmount + 1;
		}
		else if(possibleBuyAmount <= curSelectAmount)
		{
			curSelectAmount = possibleBuyAmount;
		}
		else
		{
			curSelectAmount = initBuyAmount;
		}
		SetAmount(curSelectAmount, possibleBuyAmount);
	}

	public void OnClick_DecreaseBtn ( )
	{
		if(possibleBuyAmount <= initBuyAmount)
		{
			return;
		}
		// Steps down by one and stops at initBuyAmount. An amount outside the range is pulled back
		// to the nearest bound.
		if(curSelectAmount > initBuyAmount && curSelectAmount <= possibleBuyAmount)
		{
			curSelectAmount = curSelectAmount - 1;
		}
		else if(curSelectAmount <= initBuyAmount)
		{
			curSelectAmount = initBuyAmount;
		}
		else
		{
			curSelectAmount = possibleBuyAmount;
		}
		SetAmount(curSelectAmount, possibleBuyAmount);
	}

	public void OnClick_Close ( )
	{
		// Closing is left to SupportManager, with which OpenPopup registered CloseEvent.
		SupportManager.instance.CloseUI();
	}

	private void CloseEvent ( )
	{
		if(group_popup != null)
		{
			isEnabled = false;
			group_popup.SetActive(false);
		}
	}

	public void OnClick_BuyInvenBag ( )
	{
		// When UI_CharManagement reports its inventory view, the inventory purchase is used
		// whatever IsStorage holds.
		if (UI_CharManagement.instance.IsInventory)
		{
			InventoryBuyBag ();
		}
		else
		{
			if (IsStorage == true)
			{
				StorageBuyBag ();
			}
			else
			{
				InventoryBuyBag ();
			}
		}
	}

	/// <summary>
	/// Checks run in this order: an empty selection, a bag already at its limit, a missing currency
	/// row, then funds. Only when all pass does a confirmation open, and that confirmation sends
	/// the packet.
	/// </summary>
	void StorageBuyBag()
	{
		if (curSelectAmount <= 0) {
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected"));
			return;
		}
		if(nowInvenSize >= limitInvenSize) {
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_ExpandFull"));
			return;
		}

		TableDataWealth cost_table = TableManager.instance.tableDataWealth.GetData((int)cost_type);
		if(cost_table == null)
			return;
		long totalCost = GetCostValue(curSelectAmount);
		long nowGoods = NetworkData.UserInfo.instance.GetGoods((WealthType)cost_type);

		if(totalCost > nowGoods)
		{
			// With the world packet manager present, the player is offered a dialog that leads to
			// the shop; otherwise only a tooltip is shown.
			if(WorldMap_PacketManager.instance != null)
			{
				CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_System_Msg_NotEnoughWelth"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), ClickedConfirm_GotoStore);
			}
			else
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SingleDungeon_ShopFail"));
			}
			return;
		}

		CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_PurchaseConfirm"), CommonMethod.GetLocalText("IDS_Warehouse_Slot"), ClickedConfirm_BuyBagStorage);
	}

	/// <summary>
	/// Same checks as StorageBuyBag. Its confirmation sends the inventory slot packet instead.
	/// </summary>
	void InventoryBuyBag () 	
	{
		if (curSelectAmount <= 0) {
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected"));
			return;
		}
		if(nowInvenSize >= limitInvenSize) {
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_ExpandFull"));
			return;
		}

		TableDataWealth cost_table = TableManager.instance.tableDataWealth.GetData((int)cost_type);
		if(cost_table == null)
			return;
		long totalCost = GetCostValue(curSelectAmount);
		long nowGoods = NetworkData.UserInfo.instance.GetGoods((WealthType)cost_type);

		if(totalCost > nowGoods)
		{
			if(WorldMap_PacketManager.instance != null)
			{
				CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_System_Msg_NotEnoughWelth"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), ClickedConfirm_GotoStore);
			}
			else
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SingleDungeon_ShopFail"));
			}
			return;
		}

		CommonMethod.CreateEventOpenTitlePopup_OneBtn (CommonMethod.GetLocalText ("IDS_PurchaseConfirm"), CommonMethod.GetLocalText ("IDS_Inventory_Expand"), ClickedConfirm_BuyBag);
	}

	public void ClickedConfirm_BuyBag()
	{
		if(WorldMap_PacketManager.instance != null)
		{
			// curSelectAmount is read when the player confirms, not when the dialog opens.
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_BuySlot(WorldMap_CM_Protocol.CM_INVEN_EQUIP_BUYSLOT, curSelectAmount));
		}
		// The UI is closed even when no packet manager exists and nothing was sent.
		OnClick_Close();
	}

	public void ClickedConfirm_BuyBagStorage()
	{
		if(WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Slot_Buy(WorldMap_CM_Protocol.CM_AWAREHOUSE_SLOT_BUY, curSelectAmount));
		}
		OnClick_Close();
	}

	/// <summary>
	/// Order: close the registered popup once, hide this panel, return to the lobby, close the main
	/// UI, then open the shop.
	/// </summary>
	public void ClickedConfirm_GotoStore ( )
	{
		if(OpenCheck)
		{
			SupportManager.instance.CloseUI();
			OpenCheck = false;
		}
		ClosePopup();
		if(UI_CharManagement.instance != null)
		{
			UI_CharManagement.instance.GotoLobby();
		}
		SupportManager.instance.CloseMainUI();
		if(SupportManager.instance != null)
		{
			SupportManager.instance.OpenShop();
		}
	}

}
