/*
 * Drives a large event-board mission slot built from an EventMissionSlot. Its rewardInfo supplies
 * the icon, name, count and status, while strName, tableCondition and strDescription fill the top
 * and bottom texts. initWidget caches child widgets by path and registers the tooltip handlers
 * once; initVisible then switches between the LARGE layout, which has a bottom description, and
 * the LARGE_PLUS layouts, which have a plus background, line and claim button. initUI must run
 * before Update_UI, SetChecked, the tooltip or a click, because all of them read slotInfo. Only
 * LARGE_PLUS_ARROW slots track button status and send an event-complete request that carries the
 * mission id.
 */
using UnityEngine;

public class UI_EventBoard_RewardItem_Large : MonoBehaviour
{
	private NGUIContainer ui_container;

	private UISprite spt_icon_bg;
	private UISprite spt_icon_bg_plus;

	private UISprite spt_icon;
	private UILabel lbl_text;

	private UILabel lbl_top;
	private UISprite spt_top_line;
	private UISprite spt_top_line_plus;
	private UILabel lbl_bottom;
	private Transform tran_bottom;
	private UILabel lbl_count;
	private BoxCollider col_button;

	private UISprite spt_on;
	private UISprite spt_off;
	private UILabel lbl_text_button;
	private Transform tran_buttonplus;

	private TweenScale twn_scale_check;
	private Transform tran_check;

	/// <summary>
	/// Set by initUI and read by every later call; Update_UI writes status and day into its
	/// rewardInfo.
	/// </summary>
	private EventMissionSlot slotInfo;

	private string icon_spritePath = string.Empty;
	private string goodsName;

	private int reward_itemType = -1;
	private int reward_itemCount = -1;

	private EventDelegate edVisible_ToolTip;
	private EventDelegate edUnVisible_ToolTip;

	/// <summary>
	/// Unlike the small slot, every lookup here, including the Button_plus and Bottom children,
	/// runs for all layouts, so the prefab needs all of them whichever uiType it shows. The tooltip
	/// delegates are added once.
	/// </summary>
	public void initWidget(eEventRewardType _uiType)
	{
		if(ui_container == null)
			ui_container = new NGUIContainer(transform);

		if (spt_icon_bg == null)
			spt_icon_bg = transform.Find("spt_bg").GetComponent<UISprite>();

		if (spt_icon_bg_plus == null)
			spt_icon_bg_plus = transform.Find("spt_bg_plus").GetComponent<UISprite>();

		if (spt_icon == null)
			spt_icon = transform.Find("spt_icon").GetComponent<UISprite>();

		if (lbl_text == null)
			lbl_text = transform.Find("lbl_text").GetComponent<UILabel>();

		if (lbl_top == null)
			lbl_top = transform.Find("Top/lbl_text").GetComponent<UILabel>();

		if (spt_top_line == null)
			spt_top_line = transform.Find("Top/spt_line").GetComponent<UISprite>();

		if (spt_top_line_plus == null)
			spt_top_line_plus = transform.Find("Top/spt_line_plus").GetComponent<UISprite>();

		if (lbl_bottom == null)
			lbl_bottom = transform.Find("Bottom/lbl_text").GetComponent<UILabel>();

		if (tran_bottom == null)
			tran_bottom = transform.Find("Bottom").GetComponent<Transform>();

		if (lbl_count == null)
			lbl_count = transform.Find("lbl_count").GetComponent<UILabel>();

		if (col_button == null)
			col_button = transform.GetComponent<BoxCollider>();		

		if (twn_scale_check == null)
			twn_scale_check = transform.Find("Checked_plus/spt_check").GetComponent<TweenScale>();

		if (tran_check == null)
			tran_check = transform.Find("Checked_plus").GetComponent<Transform>();

		if(spt_on == null)
			spt_on = transform.Find("Button_plus/spt_on").GetComponent<UISprite>();
		
		if(spt_off == null)
			spt_off = transform.Find("Button_plus/spt_off").GetComponent<UISprite>();
		
		if(lbl_text_button == null)
			lbl_text_button = transform.Find("Button_plus/lbl_text").GetComponent<UILabel>();

		if (tran_buttonplus == null)
			tran_buttonplus = transform.Find("Button_plus").GetComponent<Transform>();

		if(edVisible_ToolTip == null)
		{
			edVisible_ToolTip = new EventDelegate(Visible_ToolTip);
			ui_container.GetNGUI<UIEventTrigger>( this.name ).onPress.Add (edVisible_ToolTip);
		}

		if(edUnVisible_ToolTip == null)
		{
			edUnVisible_ToolTip = new EventDelegate(Unvisible_ToolTip);
			ui_container.GetNGUI<UIEventTrigger>( this.name ).onRelease.Add (edUnVisible_ToolTip);
		}

		goodsName = string.Empty;
		initVisible( _uiType );
	}

	/// <summary>
	/// LARGE hides the plus widgets and shows Bottom; LARGE_PLUS and LARGE_PLUS_ARROW do the
	/// reverse. Any other type leaves them as they were. The check overlay is hidden until
	/// SetChecked runs.
	/// </summary>
	private void initVisible(eEventRewardType _uiType)
	{
		switch(_uiType)
		{
		case eEventRewardType.LARGE:
			spt_icon_bg_plus.gameObject.SetActive(false);									
			spt_top_line_plus.gameObject.SetActive(false);
			tran_buttonplus.gameObject.SetActive(false);
			tran_bottom.gameObject.SetActive(true);			
			break;
		case eEventRewardType.LARGE_PLUS:
		case eEventRewardType.LARGE_PLUS_ARROW:
			tran_bottom.gameObject.SetActive(false);		
			spt_icon_bg_plus.gameObject.SetActive(true);			
			spt_top_line_plus.gameObject.SetActive(true);
			tran_buttonplus.gameObject.SetActive(true);			
			break;
		}

		tran_check.gameObject.SetActive(false);
		SetVisible(true);
	}

	public void initUI(EventMissionSlot _slotInfo)
	{
		if( _slotInfo == null )
			return;

		slotInfo = _slotInfo;
		initWidget( slotInfo.rewardInfo.uiType );

		// Only LARGE_PLUS_ARROW gets button art and text that depend on status. LARGE_PLUS shows
		// the button but leaves its sprites and text in whatever state they already have.
		if( slotInfo.rewardInfo.uiType == eEventRewardType.LARGE_PLUS_ARROW )
		{
			switch(slotInfo.rewardInfo.status)
			{
			case eEventRewardStatus.PROGRESS:
			case eEventRewardStatus.RECEIVED:
				spt_on.gameObject.SetActive(false);
				spt_off.gameObject.SetActive(true);
				lbl_text_button.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton");
				break;
			case eEventRewardStatus.READY_ACTIVE:
				spt_on.gameObject.SetActive(true);
				spt_off.gameObject.SetActive(false);
				lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
				break;
			case eEventRewardStatus.READY_INACTIVE:
				spt_on.gameObject.SetActive(false);
				spt_off.gameObject.SetActive(true);
				lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
				break;
			}
		}

		if (spt_icon != null)
		{
			string _path = GameItem.instance.GetIconSpritePath(slotInfo.rewardInfo.type, slotInfo.rewardInfo.id);
			CommonMethod.SetSprite(spt_icon, _path);
			icon_spritePath = _path;
		}

		// GOODS rewards put the formatted amount in lbl_text and the name in goodsName. ITEM,
		// MATERIAL and UPGRADE put the localized table name in lbl_text, keeping the old text if
		// the id is missing. MONEY clears it, and EXP leaves it untouched.
		switch(slotInfo.rewardInfo.type)
		{
		case (int)RewardType.GOODS:
			{
				TableDataWealth table = TableManager.instance.tableDataWealth.GetData(slotInfo.rewardInfo.id);
				if( table != null )
					goodsName = CommonMethod.GetLocalText(table.name_kor);

				string _count = slotInfo.rewardInfo.count.ToString("#,##0");
				lbl_text.text = _count;
			}
			break;
		case (int)RewardType.ITEM:
			{
				TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(slotInfo.rewardInfo.id);
				if( table != null )
					lbl_text.text = CommonMethod.GetLocalText( table.name_kor );
			}
			break;
		case (int)RewardType.MATERIAL:
			{
				TableDataMaterialItem table = TableManager.instance.tableMaterialItem.GetData(slotInfo.rewardInfo.id);
				if( table != null )
					lbl_text.text = CommonMethod.GetLocalText( table.name_kor );
			}
			break;
		case (int)RewardType.UPGRADE:
			{
				TableDataUpgradeItem table = TableManager.instance.tableDataUpgradeItem.GetData(slotInfo.rewardInfo.id);
				if( table != null )
					lbl_text.text = CommonMethod.GetLocalText( table.name_kor );
			}
			break;
		case (int)RewardType.MONEY:
			lbl_text.text = string.Empty;
			break;
		case (int)RewardType.EXP:
			break;
		}

		// strName is used as a localization key with tableCondition as its format argument, so the
		// condition value is inserted into the localized top text.
		lbl_top.text = CommonMethod.GetLocalText(slotInfo.strName, slotInfo.tableCondition.ToString());

		// The description is used only for LARGE. Otherwise the text is cleared, so a reused slot
		// does not keep an old description behind the hidden Bottom.
		switch(slotInfo.rewardInfo.uiType)
		{
		case eEventRewardType.LARGE:
			lbl_bottom.text = slotInfo.strDescription;
			break;
		default:
			lbl_bottom.text = string.Empty;
			break;
		}

		// The count badge appears only for MATERIAL and UPGRADE with a positive count; for
		// example, a count of 12 shows "x12".
		switch(slotInfo.rewardInfo.type)
		{
		case (int)RewardType.MATERIAL:
		case (int)RewardType.UPGRADE:
			if(slotInfo.rewardInfo.count > 0)
			{
				lbl_count.gameObject.SetActive(true);
				lbl_count.text = string.Format("x{0}",slotInfo.rewardInfo.count.ToString());
			}
			else
			{
				lbl_count.gameObject.SetActive(false);
			}
			break;
		default:
			lbl_count.gameObject.SetActive(false);
			break;
		}

		// lbl_text is visible only for GOODS. Otherwise it is hidden but keeps the item name that
		// Visible_ToolTip reads.
		switch(slotInfo.rewardInfo.type)
		{
		case (int)RewardType.GOODS:
			{
				lbl_text.gameObject.SetActive(true);
				lbl_count.gameObject.SetActive(false);
				break;
			}
		default:
			{
				lbl_text.gameObject.SetActive(false);
				break;
			}
		}

		reward_itemType = slotInfo.rewardInfo.type;
		reward_itemCount = slotInfo.rewardInfo.count;

		SetChecked();
	}

	/// <summary>
	/// Only LARGE_PLUS_ARROW stores the new status and day. For other types the status is not
	/// written, so SetChecked redraws the check from the status initUI stored.
	/// </summary>
	public void Update_UI(eEventRewardStatus _status, int _day = 0)
	{
		if(slotInfo.rewardInfo.uiType == eEventRewardType.LARGE_PLUS_ARROW)
		{
			slotInfo.rewardInfo.status = _status;

			if( _day > 0 )
				slotInfo.rewardInfo.day = _day;

			switch(_status)
			{
			case eEventRewardStatus.PROGRESS:
			case eEventRewardStatus.RECEIVED:
				spt_on.gameObject.SetActive(false);
				spt_off.gameObject.SetActive(true);
				lbl_text_button.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton");
				break;
			case eEventRewardStatus.READY_ACTIVE:
				spt_on.gameObject.SetActive(true);
				spt_off.gameObject.SetActive(false);
				lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
				break;
			case eEventRewardStatus.READY_INACTIVE:
				spt_on.gameObject.SetActive(false);
				spt_off.gameObject.SetActive(true);
				lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
				break;
			}
		}

		SetChecked();
	}

	/// <summary>
	/// RECEIVED shows the check with the tween stopped, PROGRESS shows it and restarts the tween
	/// from the beginning, and both READY states hide it.
	/// </summary>
	private void SetChecked()
	{
		if( slotInfo.rewardInfo == null )
			return;

		switch(slotInfo.rewardInfo.status)
		{
		case eEventRewardStatus.RECEIVED:
			tran_check.gameObject.SetActive(true);
			if(twn_scale_check != null)
				twn_scale_check.enabled = false;
			break;
		case eEventRewardStatus.PROGRESS:
			if(twn_scale_check != null)
				twn_scale_check.enabled = true;
			if(twn_scale_check != null)
				twn_scale_check.ResetToBeginning();
			tran_check.gameObject.SetActive(true);
			break;
		case eEventRewardStatus.READY_INACTIVE:
		case eEventRewardStatus.READY_ACTIVE:
			if(twn_scale_check != null)
				twn_scale_check.enabled = false;
			tran_check.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name="_visible">If set to <c>true</c> visible.</param>
	public void SetVisible(bool _visible)
	{
		this.gameObject.SetActive (_visible);
	}

	/// <summary>
	/// Builds the tooltip text the same way as the small slot: for GOODS, the name comes from
	/// goodsName and the count from the formatted text; for other types, the name comes from
	/// lbl_text and the count only when positive.
	/// </summary>
	public void Visible_ToolTip()
	{
		string _name = string.Empty;
		string _count = string.Empty;

		switch(reward_itemType)
		{
		case (int)RewardType.GOODS:
			{
				_name = goodsName;
				_count = lbl_text.text;
				break;
			}
		default:
			{
				_name = lbl_text.text;
				if(reward_itemCount > 0)
					_count = reward_itemCount.ToString();
				break;
			}
		}

		UI_Reward_Tooltip.instance.Set_ItemTooltip(gameObject, icon_spritePath, _name, _count, col_button.size.y, LayerMask.NameToLayer("Notify"));
		UI_Reward_Tooltip.instance.Visible(true);
	}

	public void Unvisible_ToolTip()
	{
		UI_Reward_Tooltip.instance.Visible(false);
	}

	/// <summary>
	/// The checks run in order: lobby scenes show a not-available message, then claimed,
	/// in-progress and inactive statuses return, then a pending server response blocks. NORMAL and
	/// LARGE_PLUS only log, and LARGE matches no case and does nothing.
	/// </summary>
	public void OnClicked_Item()
	{
		switch( GlobalUtil.GetApplicationLoaded_SceneType() )
		{
		case E_SceneType.PRIVATELOBBY:
		case E_SceneType.GUILDLOBBY:
			{
				CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText("SysMsg_Not_available_here") );
				return;
			}
		}

		switch(slotInfo.rewardInfo.status)
		{
		case eEventRewardStatus.RECEIVED:
		case eEventRewardStatus.PROGRESS:
		case eEventRewardStatus.READY_INACTIVE:
			return;
		}

		if( UI_QuestListAll.instance.GetWaitResponseServer() )
			return;

		switch(slotInfo.rewardInfo.uiType)
		{
		case eEventRewardType.NORMAL:
		case eEventRewardType.LARGE_PLUS:
			{
				LogMgr.LogWarning (LogEnum.Default, "[Clicked] Normal");
				break;
			}
		case eEventRewardType.LARGE_PLUS_ARROW:
			{
				// The wait flag is raised before sending, so repeated clicks return at the check
				// above until it is cleared. The day argument is always 0 here, and the slot's
				// mission id is sent as the last argument.
				UI_QuestListAll.instance.SetWaitResponseServer(true);
				WorldMap_PacketManager.instance.SendPacket( new MMO.Request_Event_Complete(MMO.WorldMap_CM_Protocol.CM_EVENT_COMPLETE, (uint)slotInfo.rewardInfo.eventID, (byte)0, (uint)slotInfo.missionID) );
				LogMgr.LogWarning (LogEnum.Default, "[Clicked] Big");
				break;
			}
		}
	}

	/// <summary>
	/// Returns -1 when the slot's rewardInfo is null.
	/// </summary>
	public int GetEventID()
	{
		if( slotInfo.rewardInfo != null )
			return slotInfo.rewardInfo.eventID;
		
		return -1;
	}
}
