/*
 * Shows the guilds the player has applied to while in no guild, filling pooled rows from a list
 * sent by the guild manager. Awake loads the row prefab and finds the scroll view and grid. It
 * then registers a refresh key that shows or hides the panel and a set event that fills it.
 * Filling reuses rows in lst_game_object by index, creates any that are missing, and ends by
 * re-laying out the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildPanelMyGuildNoJoined : MonoBehaviour {

	private void Awake() 
	{
		// Initialize runs first because the handlers use the prefab, scroll view and grid it sets.
		Initialize(); 
		RegisterEvent();
	}


	GameObject prefab_scroll_item;

	private List<GameObject> lst_game_object;

	private UIScrollView scroll_view; 
	private UIGrid grid;
	
	
	private void Initialize()
	{
		lst_game_object = new List<GameObject>();

		prefab_scroll_item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/GuildScrollItemApplingGuild", false, false) as GameObject;

		scroll_view = transform.Find ("Scroll View").GetComponent<UIScrollView>();
		grid        = transform.Find ("Scroll View").GetComponent<UIGrid>();
	}

	private void RegisterEvent()
	{
		EventManager.EventObject event_object = null;
		
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.Refresh, gameObject);
		// The same key is bound twice, with true and false, to opposite handlers, so the panel's
		// visibility follows that key.
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_NO_MY_GUILD_INFO, EventRefreshMyGuild, true);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_NO_MY_GUILD_INFO, EventRefresNoMyGuild, false);
		
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.SetNoMyGuildInfo, gameObject);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_SET_NO_MY_GUILD_INFO, EventSetPanel, true);
	}
	
	void SetActive (bool active_)
	{
		gameObject.SetActive(active_);
	}

	public void CreateEventOpenCreateEventPanel()
	{
		EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.CreateGuild, EventManager.eEventDisseminate.None);
	}
	
	void EventRefreshMyGuild(EventManager.EventParam event_param_)
	{
		SetActive(true);
	}
	
	void EventRefresNoMyGuild(EventManager.EventParam event_param)
	{
		SetActive(false);
	}

	/// <summary>
	/// Lays out the grid before resetting the scroll view. The panel is switched on for this only
	/// if it was off, and switched back off afterwards.
	/// </summary>
	void Reposition()
	{
		bool prefab_opened = gameObject.activeSelf;
		
		if(!prefab_opened)
			gameObject.SetActive(true);
		
		grid.Reposition();
		scroll_view.ResetPosition();
		
		if(!prefab_opened)
			gameObject.SetActive(false);
	}
	
	void EventSetPanel(EventManager.EventParam event_param_)
	{
		// The parameter must be a List<RES_GuildInfoEntity>; anything else, or null, leaves the
		// panel unchanged. An empty list leaves every row hidden but still re-lays out the grid.
		List<RES_GuildInfoEntity> lst = event_param_.param as List<RES_GuildInfoEntity>; 
		if(lst == null)return;
		
		for(int i = 0; i < lst_game_object.Count; i++)
			lst_game_object[i].SetActive(false);
		
		for(int i = 0; i < lst.Count; i++)
		{
			GameObject scroll_item;
			
			if(i < lst_game_object.Count)
				scroll_item = lst_game_object[i];
			else
			{
				scroll_item = NGUITools.AddChild(scroll_view.gameObject, prefab_scroll_item);
				lst_game_object.Add(scroll_item);
			}
			
			if(scroll_item.GetComponent<UI_GuildScrollItemApplingGuild>() != null)
			{
				scroll_item.SetActive(true);
				scroll_item.GetComponent<UI_GuildScrollItemApplingGuild>().SetInfo(lst[i]);
			}
		}
		Reposition();
	}
}
