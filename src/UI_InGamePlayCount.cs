/*
 * Shows the free play count and ticket holdings for a single-player dungeon. On the open-ticket
 * event it matches the event's dungeon type against the single-dungeon table, writes a current/max
 * free count, a localized ticket title and the ticket's icon and amount, then activates itself;
 * the state-changed and close-ticket events hide it. Child widgets are linked through
 * InitObjectLink, guarded by isInit, and the matched table row is kept so SetFreeTicket can
 * refresh the count later.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Payload expected in EventParam.param for the open-ticket event; dungeonType selects both the
/// table row and the title, and ticketID drives the icon.
/// </summary>
public class EventParamInGamePlayCount : EventManager.EventParam
{
	public int dungeonType;
	public int playCount;
	public int ticketID;
	public int ticketCount;
}
public class UI_InGamePlayCount : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static UI_InGamePlayCount instance;

	UILabel lb_free_text;
	UILabel lb_free_amount;

	UISprite icon_ticket;
	UILabel lb_ticket_text;
	UILabel lb_ticket_amount;

	bool isInit = false;

	/// <summary>
	/// Row found by the last open event; it is not cleared when a later search finds nothing, so
	/// the earlier row stays in use.
	/// </summary>
	public TableDataSingleDungeon table_data_single_dungeon;

	void Awake()
	{
		instance = this;

		if(isInit == false) InitObjectLink();
		
		RegisterEvent();
	}

	void RegisterEvent()
	{
		EventManager.EventObject EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED, gameObject);
		// A plain state change and the close-ticket event both route to the same hide handler.
		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventClosePlayCountUI, true);

        EventManager.EventObject EventCallback_OpenTicektPlayCount = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_OPEN_TICKET_PLAY_COUNT, gameObject);
        EventCallback_OpenTicektPlayCount.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventOpenPlayCountUI, true);

		EventManager.EventObject EventCallback_ClosePlayCountUI = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_CLOSE_TICKET_PLAY_COUNT, gameObject);
        EventCallback_ClosePlayCountUI.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventClosePlayCountUI, true);
	}
	
	void EventOpenPlayCountUI(EventManager.EventParam event_param_)
	{
		if(isInit == false) InitObjectLink();

		// The payload is read from param rather than from the EventParam itself; any other type
		// logs a warning and leaves the panel as it was.
		EventParamInGamePlayCount result = event_param_.param as EventParamInGamePlayCount;
		if (result == null){
			LogMgr.LogWarning(LogEnum.Default, "UI_InGamePlayCount : EventOpenPlayCountUI === result is Null !!!!!!");
			return;
		}

		// Takes the first row whose type matches, in the table's enumeration order.
		foreach(KeyValuePair<int, TableDataSingleDungeon> pair in TableManager.instance.tableDataSingleDungeon)
		{
			if(pair.Value.type == result.dungeonType)
			{
				table_data_single_dungeon = pair.Value;
				break;
			}
		}
		if(table_data_single_dungeon != null)
		{
			// For example, playCount 2 with free_maxentercount 5 shows "2/5".
			SetFreeCount(result.playCount, table_data_single_dungeon.free_maxentercount );

			LogMgr.LogWarning(LogEnum.Default, "UI_InGamePlayCount : EventOpenPlayCountUI === table free_maxentercount === " + table_data_single_dungeon.free_maxentercount );
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "UI_InGamePlayCount : EventOpenPlayCountUI === table is Null !!!!!!" );
		}
		
		lb_free_text.text = CommonMethod.GetLocalText("IDS_Challenge_Number");

		SetDungeonTickTitle(result.dungeonType);
		
        // The product type handed to SetTicket comes from GameItem, keyed by the ticket id.
        SetTicket(result.ticketID, (int)GameItem.instance.GetItemType_ProductType(result.ticketID), result.ticketCount);
        
        // Activation happens last, after every widget is filled.
        gameObject.SetActive(true);
	}
	void EventClosePlayCountUI(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(false);
	}

	
	/// <summary>
	/// Does nothing until an open event has found a table row; after that it reuses that row's
	/// maximum.
	/// </summary>
	public void SetFreeTicket(int _play_count)
    {
		if(table_data_single_dungeon != null)
		{
      	 	SetFreeCount( _play_count, table_data_single_dungeon.free_maxentercount );
		}
    }

    void SetFreeCount(int _cur, int _max)
    {
		LogMgr.LogWarning(LogEnum.Default, "UI_InGamePlayCount : SetFreeCount === _cur : " + _cur + "/ _max : " + _max );

		if(lb_free_amount != null) lb_free_amount.text = _cur.ToString() + "/" + _max.ToString();
	}

	// 티켓정보 설정
	void SetTicket(int _id, int _type, int _count)
	{
        LogMgr.LogWarning(LogEnum.Default, "UI_InGamePlayCount : SetTicket === id : " + _id + "/ Type : " + _type + "/ Count : " + _count );

		if(icon_ticket != null)
            CommonMethod.SetSprite(icon_ticket, GameItem.instance.GetIconSpritePath(_type, _id));
        if(lb_ticket_amount != null)
            lb_ticket_amount.text = CommonMethod.GetCommaText(_count);
	}
	/// <summary>
	/// Types 1 to 5 each pick a localized title; any other value leaves title empty, logs a warning
	/// and still writes the empty text to the label.
	/// </summary>
	void SetDungeonTickTitle(int _dungeon_type)
	{
        string    title = string.Empty;

		if(_dungeon_type == 1)
		{
			title = CommonMethod.GetLocalText("IDS_Dungeon_StoryTicket");
		}
		else if(_dungeon_type == 2)
		{
			title = CommonMethod.GetLocalText("IDS_Dungeon_InfiniteTicket");				
		}
		else if(_dungeon_type == 3)
		{
			title = CommonMethod.GetLocalText("IDS_Dungeon_EliteDungeonTicket");				
		}
		else if(_dungeon_type == 4)
		{
			title = CommonMethod.GetLocalText("IDS_Dungeon_PVPTicket");				
		}
		else if(_dungeon_type == 5)
		{
			title = CommonMethod.GetLocalText("IDS_Dungeon_DayDungeonTicket");				
		}

		if(string.IsNullOrEmpty(title))
		{
			LogMgr.LogWarning(LogEnum.Default, "UI_InGamePlayCount : SetDungeonTickTitle === title string is Empty !!!!!!" );
		}
		if(lb_ticket_text != null) 
            lb_ticket_text.text = title;
	}

	/// <summary>
	/// Each lookup that finds no child leaves its field null, which the setters check before
	/// writing; isInit is set even if some lookups fail, so they are not retried.
	/// </summary>
	void InitObjectLink()
	{
		Transform obj = null;
		obj = transform.Find("Frame/FreeInfo/lb_ticket_value");
		if(obj != null) lb_free_amount = obj.GetComponent<UILabel>();

		obj = null;
		obj = transform.Find("Frame/FreeInfo/lb_ticket_title");
		if(obj != null) lb_free_text = obj.GetComponent<UILabel>();

		obj = null;
		obj = transform.Find("Frame/TicketInfo/icon_ticket");
		if(obj != null) icon_ticket = obj.GetComponent<UISprite>();

		obj = null;
		obj = transform.Find("Frame/TicketInfo/lb_ticket_title");
		if(obj != null) lb_ticket_text = obj.GetComponent<UILabel>();

		obj = null;
		obj = transform.Find("Frame/TicketInfo/lb_ticket_value");
		if(obj != null) lb_ticket_amount = obj.GetComponent<UILabel>();

		isInit = true;
	}



}
