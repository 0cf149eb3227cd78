/*
 * Holds one event-board entry. EventInfo copies a CSPACKET_TABLE_EVENT_LIST packet into typed
 * fields and keeps the panel GameObject it was made for, while EventBoardDepth pairs an event id
 * with its board type.
 */
using MMO;
using UnityEngine;

public class EventInfo
{
	public GameObject panelGameObject = null;

	public int eventID;
	public eEventBoardType eventBoardType;
	public int eventSubLinkID;
	public double dateStart;
	public double dateEnd;
	public bool isActivate;

	public string labelText;
	public string url;

	/// <summary>
	/// Starts empty with board type NONE, and dateStart and dateEnd stay 0 until SetPacketInfo
	/// fills them.
	/// </summary>
	public EventInfo(GameObject panelGameObject)
	{
		this.panelGameObject = panelGameObject;

		eventID = 0;
		eventBoardType = eEventBoardType.NONE;
		eventSubLinkID = 0;
		isActivate = false;

		labelText = string.Empty;
		url = string.Empty;
	}

	public void SetPacketInfo(CSPACKET_TABLE_EVENT_LIST packetData)
	{
		eventID = (int)packetData.eventID;
		eventBoardType = (eEventBoardType)packetData.eventType;
		eventSubLinkID = (int)packetData.event_subID;
		// Only a value of exactly 1 counts as active, so 0, 2 or any other value leaves the entry
		// inactive.
		isActivate = packetData.isActive == 1 ? true : false;
		dateStart = packetData.date_start;
		dateEnd = packetData.date_end;

		labelText = packetData.str_title;
		url = packetData.str_url;
	}
}

public class EventBoardDepth
{
	public int eventID;
	public eEventBoardType eventBoardType;

	public EventBoardDepth()
	{
		eventID = 0;
		eventBoardType = eEventBoardType.NONE;
	}
	public EventBoardDepth(int eventID, eEventBoardType eventBoardType)
	{
		this.eventID = eventID;
		this.eventBoardType = eventBoardType;
	}
}
