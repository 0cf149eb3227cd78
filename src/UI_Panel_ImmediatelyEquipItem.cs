/*
 * Shows a short-lived prompt offering to equip an item. OPEN_IMMEDIATELY_EQUIP_ITEM fills the
 * icon, background and colored name from table_id, replays the frame scale tween and starts a
 * 10-second auto-close. IMMEDIATELY_EQUIP_ITEM_CANCEL, posted by either button or the timer, hides
 * the panel and drops the stored parameter. OnClicked_ChangeItem sends the equip request for the
 * stored item, so it acts only between open and close.
 */
using UnityEngine;
using RENNOTIA;

/// <summary>
///	즉시 착용 가능 장비 확인 패널
/// </summary>

public class UI_Panel_ImmediatelyEquipItem : MonoBehaviour 
{
	const string BT_EQUIP_ITEM					= "EquipButton";
	const string BT_CLOSE						= "CloseButton";

	const string SPT_ITEM						= "SpriteItem";
	const string SPT_ITEM_BG					= "SpriteItemBG";
	const string LB_ITEM						= "LabelItemName";

	const string TS_FRAME						= "SpriteFrame";

	private NGUIContainer ui_container;

	private EventParamImmediatelyEquipItem _ReceivedParam = null;

	void Awake()
	{
		ui_container = new NGUIContainer(this.transform);

		// The equip button's own onClick posts the cancel event, the same as the close button, so
		// a click closes the panel.
		ui_container.GetNGUI<UIButton>(BT_EQUIP_ITEM).onClick.Add(new EventDelegate(() => {
			EventManager.instance.CreateEventRegister((int)EventManager.eEventClassification.OUT_GAME,
											(int)EventManager.outGameEvent.IMMEDIATELY_EQUIP_ITEM_CANCEL, 
											EventManager.eEventDisseminate.None);
		}));

		ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(() => {
			EventManager.instance.CreateEventRegister((int)EventManager.eEventClassification.OUT_GAME,
											(int)EventManager.outGameEvent.IMMEDIATELY_EQUIP_ITEM_CANCEL, 
											EventManager.eEventDisseminate.None);
		}));

		ui_container.GetNGUI<UISprite>(SPT_ITEM);
		ui_container.GetNGUI<UISprite>(SPT_ITEM_BG);
		ui_container.GetNGUI<UILabel>(LB_ITEM);

		ui_container.GetNGUI<TweenScale>(TS_FRAME);

		// Open shows and fills the panel; cancel hides it.
		EventManager.EventObject cEventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventClassification.OUT_GAME,
		                                                                                (int)EventManager.outGameEvent.OPEN_IMMEDIATELY_EQUIP_ITEM, 
		                                                                                this.gameObject);
     	cEventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, (EventManager.EventFunc)this.EventOpen, true);

		cEventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventClassification.OUT_GAME,
		                                                       (int)EventManager.outGameEvent.IMMEDIATELY_EQUIP_ITEM_CANCEL, 
		                                                       this.gameObject);
		cEventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, (EventManager.EventFunc)this.EventClose, true);

		ui_container.GetNGUI<UILabel>("Frame/SpriteFrame/SpriteHeadline/Label").text = CommonMethod.GetLocalText("IDS_Option_5013");
		ui_container.GetNGUI<UILabel>("Frame/SpriteFrame/EquipButton/Label").text = CommonMethod.GetLocalText("IDS_Option_5012");
	}

	private void EventOpen(EventManager.EventParam param_)
	{
		EventParamImmediatelyEquipItem event_info = param_ as EventParamImmediatelyEquipItem;
		if(event_info == null) return;

		// Kept for OnClicked_ChangeItem, which needs equip_Item after the panel is shown.
		_ReceivedParam = event_info;

		this.gameObject.SetActive(true);

		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM), 
			GameItem.instance.GetItemIconPath(ProductType.Equip, event_info.table_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small));

		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ITEM_BG), 
			GameItem.instance.GetItemIconPath(ProductType.Equip, event_info.table_id, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Small));

		ui_container.GetNGUI<UILabel>(LB_ITEM).color = GameItem.instance.GetItemGradeColor(ProductType.Equip, event_info.table_id);
		ui_container.GetNGUI<UILabel>(LB_ITEM).text = GameItem.instance.GetItemName(ProductType.Equip, event_info.table_id);

		// A repeated open cancels the pending auto-close, so the 10 seconds restart.
		if(IsInvoking("InvokeClosePanel")){ CancelInvoke("InvokeClosePanel"); }
		Invoke("InvokeClosePanel", 10);

		// Rewinds the frame tween so it plays from the start on every open.
		ui_container.GetNGUI<TweenScale>(TS_FRAME).ResetToBeginning();
		ui_container.GetNGUI<TweenScale>(TS_FRAME).PlayForward();
	}

	private void EventClose(EventManager.EventParam param_)
	{
		// Dropping the parameter makes a later OnClicked_ChangeItem do nothing.
		_ReceivedParam = null;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 착용하기 버튼 클릭
	/// </summary>
	public void OnClicked_ChangeItem()
	{
		if(_ReceivedParam != null)
		{
			// Sends the item's equip type and ID with the user's quick equip slot index; no packet
			// is sent when WorldMap_PacketManager has no instance.
			int _slotIndex = NetworkData.UserInfo.instance.GetQuickEquipSlotIndex();
			if(WorldMap_PacketManager.instance != null)
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Equip_Equip(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_EQUIP, _slotIndex, _ReceivedParam.equip_Item.EquipType, _ReceivedParam.equip_Item.ID));
		}
	}

	/// <summary>
	/// Target of the timed Invoke in EventOpen; it closes through the same cancel event as the
	/// buttons.
	/// </summary>
	void InvokeClosePanel()
	{
		EventManager.instance.CreateEventRegister((int)EventManager.eEventClassification.OUT_GAME, (int)EventManager.outGameEvent.IMMEDIATELY_EQUIP_ITEM_CANCEL, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// table_id selects the icon, color and name shown; equip_Item supplies the type and ID of the
	/// equip request.
	/// </summary>
	public class EventParamImmediatelyEquipItem : EventManager.EventParam
	{
		public int table_id;
		public BaseEquipItem equip_Item;

		public void SetInfo(int table_id_, BaseEquipItem item_)
		{
			this.table_id = table_id_;
			this.equip_Item = item_;
		}
	}
}
