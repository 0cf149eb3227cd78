/*
 * Runs a quantity picker for one inventory item, either to sell it for a wealth type or to use it.
 * On open, the child widgets are linked on first use, and InitSellItem reads the held count, unit
 * price and name from the table for the item type. While isEnabled is set, Update re-derives the
 * count from the slider every frame, and the plus and minus buttons move the count and the slider
 * together. Confirm validates, sends a sell or use packet and closes through SupportManager.
 * CloseEvent, the callback handed to SupportManager.OpenUIPopup, runs onCloseMethod, stops the
 * polling and raises the close event that hides the panel.
 */
using System;
using MMO;
using UnityEngine;

/// <summary>
/// Payload for the open event. popup_type selects sell or use, itemInfo names the item, and
/// wealthType picks the currency row whose icon and cap apply to a sale.
/// </summary>
public class EventParamSelectUseItem : EventManager.EventParam
{
	public UICommonEvent.OnClickCancel onCloseMethod;

	public ePopupSelectItemType popup_type;

	public CommonClass.ItemInfo itemInfo;

	public WealthType wealthType;
}
public class UI_PanelSelectUseItem : MonoBehaviour
{
	public GameObject obj_frame;
	private UI_ItemObjectSlot item_slot;
	private GameObject item_parent;
	private UISlider slider;
	private UILabel lb_title;
	private UILabel lb_sellAmount;
	private UILabel lb_costText;
	private UISprite icon_wealth;
	private UILabel lb_itemName;
	private UILabel txt_ActionButtonSell;
	private UILabel txt_ActionButton;
	private UILabel txt_Info;
	private EventParamSelectUseItem data;
	/// <summary>
	/// Guards the one-time widget lookup in InitObjectLink.
	/// </summary>
	private bool isInit;
	/// <summary>
	/// Gates the per-frame slider polling in Update. InitSellItem sets it and CloseEvent clears it.
	/// </summary>
	private bool isEnabled;
	private int curAmount;
	/// <summary>
	/// Upper bound for curAmount, taken from the held count in InitSellItem.
	/// </summary>
	private int possibleSellAmount;
	private ItemCategory item_category;
	/// <summary>
	/// Per-unit value, multiplied by curAmount for the cost label and for the cap check.
	/// </summary>
	private int one_price;

	/// <summary>
	/// Handlers are registered in Start, so this component receives the open event only after its
	/// Start has run once.
	/// </summary>
	private void Start()
	{
		this.Initialize();
		this.RegisterEventObject();
	}

	private void Update()
	{
		if (this.isEnabled)
		{
			this.UpdateSlider();
		}
	}

	private void Initialize()
	{
	}

	private void RegisterEventObject()
	{
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.OPEN_SELECT_USEITEM, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventOpenSelectUseItem), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_SELECT_USEITEM, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventCloseSelectUseItem), true);
	}

	public void CreateEventCloseSelectUseItem()
	{
		EventManager.Event @event = EventManager.instance.CreateEvent(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_SELECT_USEITEM, EventManager.eEventDisseminate.None);
		// Raises CLOSE_SELECT_USEITEM directly, with a newly created parameter object attached.
		@event.event_param = EventManager.instance.CreateEventParam<EventParamPopupLevelUp>();
		EventManager.instance.RegisterEvent(@event);
	}

	private void EventOpenSelectUseItem(EventManager.EventParam event_param_)
	{
		base.gameObject.SetActive(true);
		// InitObjectLink runs before obj_frame is shown, because it hides obj_frame at its end.
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
		if (this.obj_frame != null)
		{
			this.obj_frame.SetActive(true);
		}
		// This is a direct cast, so a payload of another type throws. A null payload skips
		// InitSellItem but still opens the popup.
		this.data = (EventParamSelectUseItem)event_param_;
		if (this.data != null)
		{
			this.InitSellItem();
		}
		// Registers CloseEvent as the close callback of this popup.
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GEM_SELL, new EventDelegate(new EventDelegate.Callback(this.CloseEvent)), null);
	}

	private void EventCloseSelectUseItem(EventManager.EventParam event_param_)
	{
		if (this.obj_frame != null)
		{
			this.obj_frame.SetActive(false);
		}
		base.gameObject.SetActive(false);
	}

	public void OnClick_Confirm()
	{
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.OnClick_SellCostItem();
		}
		else if (this.data.popup_type.Equals(ePopupSelectItemType.USE))
		{
			this.OnClick_UseItem();
		}
	}

	public void OnClick_Close()
	{
		SupportManager.instance.CloseUI(0);
	}

	private void CloseEvent()
	{
		if (this.data.onCloseMethod != null)
		{
			this.data.onCloseMethod();
		}
		// Clearing isEnabled stops Update from overwriting curAmount after the popup closes.
		this.isEnabled = false;
		CommonMethod.CreateEventCloseSelectUseItem();
	}

	private void InitObjectLink()
	{
		// Widgets are located by fixed child paths under this transform.
		this.item_parent = base.transform.Find("Frame/InfoGroup/Item_Parent").gameObject;
		this.slider = base.transform.Find("Frame/InfoGroup/Slider").GetComponent<UISlider>();
		this.lb_title = base.transform.Find("Frame/lb_title").GetComponent<UILabel>();
		this.lb_sellAmount = base.transform.Find("Frame/InfoGroup/UseNum/LB_UseNum").GetComponent<UILabel>();
		this.lb_costText = base.transform.Find("Frame/ActionButton/lb_action_value").GetComponent<UILabel>();
		this.icon_wealth = base.transform.Find("Frame/ActionButton/icon_wealthType").GetComponent<UISprite>();
		this.txt_ActionButton = base.transform.Find("Frame/ActionButton/txt_ActionButton").GetComponent<UILabel>();
		this.txt_ActionButtonSell = base.transform.Find("Frame/ActionButton/Label").GetComponent<UILabel>();
		this.txt_Info = base.transform.Find("Frame/InfoGroup/UseNum/LB_MakeText").GetComponent<UILabel>();
		this.lb_itemName = base.transform.Find("Frame/InfoGroup/lb_MainItemName").GetComponent<UILabel>();
		// The item slot is created only once. It is placed at the origin of Item_Parent, with unit
		// scale and no rotation.
		if (this.item_slot == null)
		{
			this.item_slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			this.item_slot.gameObject.SetActive(true);
			if (this.item_parent != null)
			{
				this.item_slot.gameObject.transform.parent = this.item_parent.transform;
			}
			this.item_slot.gameObject.transform.localPosition = Vector3.zero;
			this.item_slot.gameObject.transform.localRotation = Quaternion.identity;
			this.item_slot.gameObject.transform.localScale = Vector3.one;
		}
		if (this.obj_frame != null)
		{
			this.obj_frame.SetActive(false);
		}
		this.isInit = true;
	}

	private void InitSellItem()
	{
		this.isEnabled = true;
		this.curAmount = 0;
		string itemName = string.Empty;
		// Each item type reads its unit price from a different column: price, price, cost_gold or
		// sell_value. All four take the held count from the unique id. For any other type,
		// possibleSellAmount and one_price are not assigned here.
		if (this.data.itemInfo.item_type == ProductType.Equip)
		{
			this.possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(this.data.itemInfo.unique_id);
			TableDataBaseItem baseItemData = TableManager.instance.tableBaseItemInfo.GetData(this.data.itemInfo.table_id);
			if (baseItemData != null)
			{
				this.one_price = baseItemData.price;
				itemName = CommonMethod.GetLocalText(baseItemData.name_kor);
			}
		}
		else if (this.data.itemInfo.item_type == ProductType.UpgradeItem)
		{
			this.possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(this.data.itemInfo.unique_id);
			TableDataUpgradeItem upgradeItemData = TableManager.instance.tableDataUpgradeItem.GetData(this.data.itemInfo.table_id);
			if (upgradeItemData != null)
			{
				this.one_price = upgradeItemData.price;
				itemName = CommonMethod.GetLocalText(upgradeItemData.name_kor);
			}
		}
		else if (this.data.itemInfo.item_type == ProductType.MaterialItem)
		{
			this.possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(this.data.itemInfo.unique_id);
			TableDataMaterialItem materialData = TableManager.instance.tableMaterialItem.GetData(this.data.itemInfo.table_id);
			if (materialData != null)
			{
				this.one_price = materialData.cost_gold;
				itemName = CommonMethod.GetLocalText(materialData.name_kor);
			}
		}
		else if (this.data.itemInfo.item_type == ProductType.SecretBook)
		{
			this.possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(this.data.itemInfo.unique_id);
			TableDataSkillSecretBook secretBookData = TableManager.instance.tableDataSkillSecretBook.GetData(this.data.itemInfo.table_id);
			if (secretBookData != null)
			{
				this.one_price = secretBookData.sell_value;
				itemName = CommonMethod.GetLocalText(secretBookData.local_name);
			}
		}
		TableDataWealth wealthData = TableManager.instance.tableDataWealth.GetData((int)this.data.wealthType);
		if (wealthData != null)
		{
			this.SetCostIcon(wealthData.IconImage);
		}
		this.SetItemName(itemName);
		this.ClearSlider();
		// Selling starts with the whole holding selected and the slider full, while using starts
		// from zero.
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.curAmount = this.possibleSellAmount;
			this.SetSlider((float)this.curAmount, (float)this.possibleSellAmount);
		}
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.txt_Info.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_SellPieces");
			this.txt_ActionButtonSell.gameObject.SetActive(true);
			this.lb_costText.gameObject.SetActive(true);
			this.icon_wealth.gameObject.SetActive(true);
			this.txt_ActionButton.gameObject.SetActive(false);
			// The cost label shows 0 here, but UpdateSlider recomputes it from the slider on the
			// next frame, because isEnabled is already true.
			this.SetCostText(0);
		}
		else if (this.data.popup_type.Equals(ePopupSelectItemType.USE))
		{
			this.txt_Info.text = "사용할 개수";
			this.txt_ActionButton.text = "사용";
			this.txt_ActionButtonSell.gameObject.SetActive(false);
			this.lb_costText.gameObject.SetActive(false);
			this.icon_wealth.gameObject.SetActive(false);
			this.txt_ActionButton.gameObject.SetActive(true);
		}
		this.SetTitle();
		if (this.item_slot != null)
		{
			this.item_slot.SetSlotData(this.data.itemInfo, ItemSlotSize.Small);
			this.item_slot.SetViewOnly(true);
		}
	}

	private void UpdateSlider()
	{
		// The count is rebuilt from the slider ratio every frame. With 7 held and the slider at
		// 3/7 ≈ 0.4286, rounding gives 3 again, so counts set by the buttons survive the round
		// trip.
		this.curAmount = (int)Mathf.Round(this.slider.value * (float)this.possibleSellAmount);
		this.SetAmount(this.curAmount);
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.SetCostText(this.one_price * this.curAmount);
		}
	}

	private void ClearSlider()
	{
		if (this.slider != null)
		{
			this.slider.value = 0f;
		}
		this.SetAmount(0);
	}

	private void SetSlider(float _curAmount, float _maxAmount)
	{
		// The ratio comes from the fields curAmount and possibleSellAmount, and every call site
		// passes those same two values as arguments.
		float value = (float)this.curAmount / (float)this.possibleSellAmount;
		this.slider.value = value;
	}

	private void SetTitle()
	{
		if (this.lb_title == null)
		{
			return;
		}
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.lb_title.text = CommonMethod.GetLocalText("IDS_Inventory_Button_Sell");
		}
		else if (this.data.popup_type.Equals(ePopupSelectItemType.USE))
		{
			this.lb_title.text = "정수 사용";
		}
	}

	private void SetCostIcon(string _name)
	{
		if (this.icon_wealth != null)
		{
			CommonMethod.SetSprite(this.icon_wealth, _name);
		}
	}

	private void SetCostText(int _cost)
	{
		if (this.lb_costText != null)
		{
			this.lb_costText.text = CommonMethod.GetCommaText(_cost);
		}
	}

	private void SetAmount(int _amount)
	{
		if (this.lb_sellAmount != null)
		{
			this.lb_sellAmount.text = _amount.ToString();
		}
	}

	private void SetItemName(string _name)
	{
		if (this.lb_itemName != null)
		{
			this.lb_itemName.text = _name;
		}
	}

	public void OnClick_IncreaseBtn()
	{
		// Returning when nothing is held also keeps SetSlider from dividing by zero.
		if (this.possibleSellAmount <= 0)
		{
			return;
		}
		// Increments up to possibleSellAmount and stays at that bound once reached. With 5 held, 4
		// becomes 5 and 5 stays 5.
		if (this.possibleSellAmount > this.curAmount)
		{
			this.curAmount++;
		}
		else if (this.possibleSellAmount <= this.curAmount)
		{
			this.curAmount = this.possibleSellAmount;
		}
		else
		{
			this.curAmount = 0;
		}
		this.SetAmount(this.curAmount);
		this.SetSlider((float)this.curAmount, (float)this.possibleSellAmount);
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.SetCostText(this.one_price * this.curAmount);
		}
	}

	public void OnClick_DecreaseBtn()
	{
		if (this.possibleSellAmount <= 0)
		{
			return;
		}
		// Decrements while curAmount is in 1..possibleSellAmount, stays at 0 from below, and drops
		// back to the bound if curAmount is above it.
		if (this.curAmount > 0 && this.curAmount <= this.possibleSellAmount)
		{
			this.curAmount--;
		}
		else if (this.curAmount <= 0)
		{
			this.curAmount = 0;
		}
		else
		{
			this.curAmount = this.possibleSellAmount;
		}
		this.SetAmount(this.curAmount);
		this.SetSlider((float)this.curAmount, (float)this.possibleSellAmount);
		if (this.data.popup_type == ePopupSelectItemType.SELL)
		{
			this.SetCostText(this.one_price * this.curAmount);
		}
	}

	public void OnClick_UseItem()
	{
		if (this.curAmount <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Select_number_use"));
			return;
		}
		// Sends the field protocol in the FIELD scene and the lobby protocol in any other scene.
		// The guard above makes the uint count at least 1.
		E_SceneType aPPLICATION_LOADED_SCENE_TYPE = GlobalUtil.GetApplicationLoaded_SceneType(null);
		if (aPPLICATION_LOADED_SCENE_TYPE == E_SceneType.FIELD)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.FIELD_CM_ITEM_USE, (uint)this.data.itemInfo.unique_id, (uint)this.curAmount));
		}
		else
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Item_Use(WorldMap_CM_Protocol.LOBBY_CM_ITEM_USE, (uint)this.data.itemInfo.unique_id, (uint)this.curAmount));
		}
		this.OnClick_Close();
	}

	public void OnClick_SellCostItem()
	{
		if (this.curAmount <= 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected"));
			return;
		}
		TableDataWealth wealthData = TableManager.instance.tableDataWealth.GetData((int)this.data.wealthType);
		if (wealthData == null)
		{
			return;
		}
		// Rejects the sale if held goods plus the sale total would exceed the wealth cap. With
		// price 100, 5 units, 9,600 held and a cap of 10,000, the total of 10,100 is refused.
		long totalGoods = (long)(this.one_price * this.curAmount);
		totalGoods += NetworkData.UserInfo.instance.GetGoods(this.data.wealthType);
		if (totalGoods > (long)wealthData.max_amount)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_GoldLimit"));
			return;
		}
		this.ClickedConfirm_Sell();
	}

	public void ClickedConfirm_Sell()
	{
		// Equip and SecretBook sales send only the unique id, so curAmount is not sent for them.
		// Other types send table_id together with curAmount.
		if (this.data.itemInfo.item_type == ProductType.Equip)
		{
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
			list.Add(this.data.itemInfo.unique_id);
			if (WorldMap_PacketManager.instance != null)
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_SellItem(WorldMap_CM_Protocol.CM_INVEN_EQUIP_SELLITEM, list));
			}
		}
		else if (this.data.itemInfo.item_type == ProductType.SecretBook)
		{
			if (WorldMap_PacketManager.instance != null)
			{
				System.Collections.Generic.List<long> bookIds = new System.Collections.Generic.List<long>();
				bookIds.Add(this.data.itemInfo.unique_id);
				WorldMap_PacketManager.instance.SendPacket(new Request_Inven_SkillBook_SellItem(WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_SELLITEM, bookIds));
			}
		}
		else if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Count_SellItem(WorldMap_CM_Protocol.CM_INVEN_COUNT_SELLITEM, this.data.itemInfo.table_id, this.curAmount));
		}
		// After sending, both the two-button cost popup and this popup are closed.
		CommonMethod.CreateEventClosePopupTwoButtonCost();
		this.OnClick_Close();
	}

	private void ClickedCancel_Sell()
	{
		CommonMethod.CreateEventClosePopupTwoButtonCost();
	}
}
