/*
 * Drives one reward slot on the event board. initWidget caches child widgets by fixed child paths
 * and hooks up press and release tooltip handlers. initUI copies an EventRewardInfo into the icon,
 * name, count, day and claim-button widgets, and Update_UI later changes only the parts that
 * depend on status. SetChecked turns the stored status into the check overlay, so both paths end
 * by calling it. The tooltip reads goodsName, icon_spritePath and the reward_item fields that
 * initUI leaves behind, so initUI must run before a press. A click on a claimable BIG or BIG_SMALL
 * slot sends an event-complete request and raises the shared wait flag on UI_QuestListAll.
 */
using UnityEngine;

public class UI_EventBoard_RewardItem : MonoBehaviour
{
	private NGUIContainer ui_container;

	private UISprite spt_icon_bg;
	private UISprite spt_icon;
	private UILabel lbl_text;
	private UILabel lbl_count;
	private BoxCollider col_button;

	private UILabel lbl_text_day;
	private Transform tran_label;
	private UISprite spt_on;
	private UISprite spt_off;
	private UILabel lbl_text_button;

	private TweenScale twn_scale_check;
	private Transform tran_check;
	private UILabel labelChecked;

	/// <summary>
	/// Holds the object passed to initUI. Update_UI writes status and day back into this same
	/// object, and SetChecked, GetEventID and GetRewardStatus read it, falling back to defaults
	/// while it is null.
	/// </summary>
	private EventRewardInfo rewardInfo;

	/// <summary>
	/// Kept from initUI for Visible_ToolTip. goodsName is filled only for GOODS rewards and is
	/// reset to empty by every initWidget call.
	/// </summary>
	private string icon_spritePath = string.Empty;
	private string goodsName;

	/// <summary>
	/// Stays -1 until initUI runs; Visible_ToolTip switches on the type and shows the count only
	/// when it is positive.
	/// </summary>
	private int reward_itemType = -1;
	private int reward_itemCount = -1;

	private EventDelegate edVisible_ToolTip;
	private EventDelegate edUnVisible_ToolTip;

	/// <summary>
	/// Can be called repeatedly. Each lookup runs only while its field is still null, and each
	/// tooltip delegate is created and added once, so re-initialising a reused slot does not stack
	/// extra onPress or onRelease handlers.
	/// </summary>
	public void initWidget(eEventRewardType _uiType)
	{
		if(ui_container == null)
			ui_container = new NGUIContainer(transform);

		// This if has no braces, so it guards only the spt_bg lookup: BIG_SMALL slots never look
		// up spt_bg, and every lookup after it runs for all types.
		if(_uiType != eEventRewardType.BIG_SMALL)
		if (spt_icon_bg == null)
			spt_icon_bg = transform.Find("spt_bg").GetComponent<UISprite>();

		if (spt_icon == null)
			spt_icon = transform.Find("spt_icon").GetComponent<UISprite>();

		if (lbl_text == null)
			lbl_text = transform.Find("lbl_text").GetComponent<UILabel>();

		if (lbl_count == null)
			lbl_count = transform.Find("lbl_count").GetComponent<UILabel>();

		if (col_button == null)
			col_button = transform.GetComponent<BoxCollider>();		

		if (lbl_text_day == null)
			lbl_text_day = transform.Find("Label/lbl_text").GetComponent<UILabel>();

		if (tran_label == null)
			tran_label = transform.Find("Label").GetComponent<Transform>();

		if (twn_scale_check == null)
			twn_scale_check = transform.Find("Checked/spt_check").GetComponent<TweenScale>();

		if (tran_check == null)
			tran_check = transform.Find("Checked").GetComponent<Transform>();

		// The checked label is optional. A missing Checked/lbl_text child leaves labelChecked
		// null, unlike the lookups above, which would throw on a missing child, and SetChecked
		// then skips the label.
		Transform _labelChecked = transform.Find("Checked/lbl_text");
		if (labelChecked == null && _labelChecked != null)
			labelChecked = _labelChecked.GetComponent<UILabel>();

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

		// Only the BIG and BIG_SMALL layouts look up the claim button, so spt_on, spt_off and
		// lbl_text_button stay null for NORMAL and TINY. Code that touches them checks uiType
		// first, as initUI and Update_UI do.
		switch(_uiType)
		{
		case eEventRewardType.BIG:
		case eEventRewardType.BIG_SMALL:
				if(spt_on == null)
					spt_on = transform.Find("button/spt_on").GetComponent<UISprite>();
				
				if(spt_off == null)
					spt_off = transform.Find("button/spt_off").GetComponent<UISprite>();
				
				if(lbl_text_button == null)
					lbl_text_button = transform.Find("button/lbl_text").GetComponent<UILabel>();
			break;
		}

		// Resets per-reward state before initUI fills it: the check overlay starts hidden until
		// SetChecked decides, and the slot is activated.
		goodsName = string.Empty;
		tran_check.gameObject.SetActive(false);
		SetVisible(true);
	}

	public void initUI(EventRewardInfo _rInfo)
	{
		if( _rInfo == null )
			return;

		rewardInfo = _rInfo;
		initWidget( _rInfo.uiType );

		// The day label is shown only for NORMAL; for the other types its text may still be set
		// below but stays hidden.
		switch(_rInfo.uiType)
		{
		case eEventRewardType.NORMAL:
			tran_label.gameObject.SetActive(true);
			break;
		case eEventRewardType.BIG:
		case eEventRewardType.BIG_SMALL:
		case eEventRewardType.TINY:
			tran_label.gameObject.SetActive(false);
			break;
		}

		// A day of 0 or less leaves the label's previous text in place.
		if( _rInfo.day > 0 )
		{
			string _day = CommonMethod.GetLocalText("IDS_EventBoard_Day7_Count", _rInfo.day.ToString());
			lbl_text_day.text = _day;
		}

		// Maps status to the button. PROGRESS and RECEIVED show the off sprite with the complete
		// text, READY_ACTIVE shows the on sprite with the get text, and READY_INACTIVE shows the
		// off sprite with the get text. Update_UI repeats this mapping, so the two must change
		// together.
		if(_rInfo.uiType == eEventRewardType.BIG || rewardInfo.uiType == eEventRewardType.BIG_SMALL)
		{
			switch(_rInfo.status)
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
			string _path = GameItem.instance.GetIconSpritePath(_rInfo.type, _rInfo.id);
			CommonMethod.SetSprite(spt_icon, _path);
			icon_spritePath = _path;
		}

		// GOODS rewards put the formatted amount in lbl_text (1234567 becomes "1,234,567" under a
		// comma-separator culture) and the localized name in goodsName. ITEM, MATERIAL and UPGRADE
		// put the localized table name in lbl_text, or keep the old text if the id is not found.
		// MONEY clears it, and EXP leaves it untouched.
		switch(_rInfo.type)
		{
		case (int)RewardType.GOODS:
			{
				TableDataWealth table = TableManager.instance.tableDataWealth.GetData(_rInfo.id);
				if( table != null )
					goodsName = CommonMethod.GetLocalText(table.name_kor);

				string _count = _rInfo.count.ToString("#,##0");
				lbl_text.text = _count;
			}
			break;
		case (int)RewardType.ITEM:
			{
				TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(_rInfo.id);
				if( table != null )
					lbl_text.text = CommonMethod.GetLocalText( table.name_kor );
			}
			break;
		case (int)RewardType.MATERIAL:
			{
				TableDataMaterialItem table = TableManager.instance.tableMaterialItem.GetData(_rInfo.id);
				if( table != null )
					lbl_text.text = CommonMethod.GetLocalText( table.name_kor );
			}
			break;
		case (int)RewardType.UPGRADE:
			{
				TableDataUpgradeItem table = TableManager.instance.tableDataUpgradeItem.GetData(_rInfo.id);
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

		// The count badge appears only for MATERIAL and UPGRADE with a positive count; for
		// example, a count of 3 shows "x3".
		switch(_rInfo.type)
		{
		case (int)RewardType.MATERIAL:
		case (int)RewardType.UPGRADE:
			if(_rInfo.count > 0)
			{
				lbl_count.gameObject.SetActive(true);
				lbl_count.text = string.Format("x{0}",_rInfo.count.ToString());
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

		// lbl_text is visible only for GOODS. For other types it is hidden but still holds the
		// item name that Visible_ToolTip reads.
		switch(_rInfo.type)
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

		reward_itemType = _rInfo.type;
		reward_itemCount = _rInfo.count;

		SetChecked();
	}

	public void Update_UI(eEventRewardStatus _status, int _day = 0)
	{
		// Every type stores the new status so SetChecked redraws from it. Only BIG and BIG_SMALL
		// also update the day and the button.
		rewardInfo.status = _status;
		if(rewardInfo.uiType == eEventRewardType.BIG || rewardInfo.uiType == eEventRewardType.BIG_SMALL)
		{		
			if( _day > 0 )
				rewardInfo.day = _day;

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
	/// RECEIVED shows the check with its scale tween stopped. PROGRESS shows it and restarts the
	/// tween from the beginning. Both READY states hide it, and any other status leaves the overlay
	/// as it was.
	/// </summary>
	private void SetChecked()
	{
		if( rewardInfo == null )
			return;

		if(labelChecked != null)
			labelChecked.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");

		switch(rewardInfo.status)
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
	/// For GOODS the name comes from goodsName and the count from the formatted lbl_text. For other
	/// types the name comes from lbl_text and the raw count is shown only when positive, so a count
	/// of 0 shows no count. The collider height and the Notify layer are passed on to the shared
	/// tooltip.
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
	/// The checks run in order. In lobby scenes a not-available message is shown. RECEIVED,
	/// PROGRESS and READY_INACTIVE slots do nothing. A pending server response blocks the click.
	/// After that, only BIG and BIG_SMALL send a request.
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

		switch(rewardInfo.status)
		{
		case eEventRewardStatus.RECEIVED:
		case eEventRewardStatus.PROGRESS:
		case eEventRewardStatus.READY_INACTIVE:
			return;
		}

		if( UI_QuestListAll.instance.GetWaitResponseServer() )
			return;

		switch(rewardInfo.uiType)
		{
		case eEventRewardType.NORMAL:
			{
				LogMgr.LogWarning (LogEnum.Default, "[Clicked] Normal");
				break;
			}
		case eEventRewardType.BIG:		
		case eEventRewardType.BIG_SMALL:
			{
				// The wait flag is raised before sending, so a second click before the reply
				// returns at the check above. The day is cast to byte and keeps only its low 8
				// bits, so only days 0..255 arrive unchanged. The last argument is 0 here.
				UI_QuestListAll.instance.SetWaitResponseServer(true);
				WorldMap_PacketManager.instance.SendPacket( new MMO.Request_Event_Complete(MMO.WorldMap_CM_Protocol.CM_EVENT_COMPLETE, (uint)rewardInfo.eventID, (byte)rewardInfo.day, 0) );
				LogMgr.LogWarning (LogEnum.Default, "[Clicked] Big");
				break;
			}
		case eEventRewardType.TINY:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns -1 while initUI has not stored a reward.
	/// </summary>
	public int GetEventID()
	{
		if( rewardInfo != null )
			return rewardInfo.eventID;

		return -1;
	}

	/// <summary>
	/// Defaults to READY_INACTIVE while no reward is set, a status that OnClicked_Item treats as
	/// not claimable.
	/// </summary>
	public eEventRewardStatus GetRewardStatus()
	{
		if(rewardInfo != null)
			return rewardInfo.status;
		return eEventRewardStatus.READY_INACTIVE;
	}
}
