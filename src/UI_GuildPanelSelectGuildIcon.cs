/*
 * Shows the guild mark picker, with one row for each entry in the guild flag table, each marked as
 * selected or locked. Start loads the row prefab, finds the scroll view and grid inside
 * SpriteFrame, and registers a refresh key for visibility and a set event that fills the rows.
 * Rows are pooled in lst_scroll_item and reused by index. The close and confirm buttons each raise
 * an event carrying an empty EventParam.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildPanelSelectGuildIcon : MonoBehaviour {
	
	GameObject scroll_item_prefab;
	List<GameObject> lst_scroll_item = new List<GameObject>();
	UIScrollView scroll_view;
	UIGrid grid;
	const string TS_FRAME = "SpriteFrame";
	
	// Use this for initialization
	void Start () {
		Initialize();
		RegisterEvent();
	}
	
	void Initialize()
	{
		scroll_item_prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/ScrollItemInSelectGuildIconPanel", false, false) as GameObject;
		
		// The scroll view and grid live on the same object under SpriteFrame, so rows become its
		// children.
		scroll_view = transform.Find("SpriteFrame/Scroll View").GetComponent<UIScrollView>();
		grid        = transform.Find("SpriteFrame/Scroll View").GetComponent<UIGrid>();
	}
	
	void RegisterEvent()
	{
		EventManager.EventObject event_object = null;
		
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.Refresh, gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_SELECT_GUILD_ICON, EventRefreshSelectGuildIcon, true);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_SELECT_GUILD_ICON, EventRefresNoSelectGuildIcon, false);
		
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.SetSelectGuildIcon, gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_SET_SELECT_GUILD_ICON, EventSetPanel, true);
	}
	
	void SetActive (bool active_)
	{
		gameObject.SetActive(active_);
	}
	
	public void CreateEventClickedClose()
	{
		EventManager.Event event_ = EventManager.instance.CreateEvent(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.CloseSelectGuildIcon, EventManager.eEventDisseminate.None);
		event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent (event_);
	}
	
	public void CreateEventClickedResult()
	{
		EventManager.Event event_ = EventManager.instance.CreateEvent(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.ResultSelectGuildIcon, EventManager.eEventDisseminate.None);
		event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent (event_);		
	}
	
	void ReleaseList()
	{
		for(int i = 0; i < this.lst_scroll_item.Count; i++)
			MemoryPool.ReleaseObject<UI_GuildScrollItemInSelectGuildIconPanel>(this.lst_scroll_item[i]);
		
		for(int i = 0; i < this.lst_scroll_item.Count; i++)
			lst_scroll_item[i].transform.parent = null;
	}
	
	void EventSetPanel(EventManager.EventParam event_param_)
	{
		UI_GuildManager.EventParamSelectGuildIcon event_param = event_param_ as UI_GuildManager.EventParamSelectGuildIcon;
		// The event is ignored unless it carries EventParamSelectGuildIcon, and also when the row
		// prefab failed to load.
		if(event_param == null)
			return;
		
		if(scroll_item_prefab == null)
			return;
		
		for(int i = 0; i < lst_scroll_item.Count; i++)
			lst_scroll_item[i].SetActive(false);
		
		GameObject scroll_item;
		TableDataGuildFlag entity;
		
		// One row per flag table entry. Here rows are shown before the component check, unlike the
		// member panel.
		for(int i = 0; i < TableManager.instance.tableDataGuildFlag.GetCount(); i++)
		{
			if(i < lst_scroll_item.Count)
				scroll_item = lst_scroll_item[i];
			else
			{
				scroll_item = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
				lst_scroll_item.Add(scroll_item);
			}
			
			scroll_item.SetActive(true);
			
			if(scroll_item.GetComponent<UI_GuildScrollItemInSelectGuildIconPanel>() != null)
			{
				// Flag data is read by index plus one, so a table of 4 entries is read as 1, 2, 3
				// and 4.
				entity = TableManager.instance.tableDataGuildFlag.GetData(i+1);
				
				// A row is marked selected when its reference id equals the event's selected_icon.
				// It is locked when the guild level is below use_level: level 3 against use_level
				// 5 is locked, while level 5 is not.
				scroll_item.GetComponent<UI_GuildScrollItemInSelectGuildIconPanel>().SetScrollItem(entity.reference_id, entity.sprite_name, event_param.selected_icon == entity.reference_id , GuildData.GetGuildEntity().level < entity.use_level, entity.use_level);
			}
		} 
		// The rows are placed before the scroll view resets to their bounds, as in the member
		// panel.
		grid.Reposition();
		scroll_view.ResetPosition();
	}
	
	void EventRefreshSelectGuildIcon(EventManager.EventParam event_param_)
	{
		SetActive(true);
	}
	
	void EventRefresNoSelectGuildIcon(EventManager.EventParam event_param)
	{
		SetActive(false);
	}
}
