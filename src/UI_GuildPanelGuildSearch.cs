/*
 * Shows guild search results in a pooled, grid-laid scroll list and turns the player's actions on
 * that panel into guild events. Awake resolves the prefab and the widgets, Start registers the
 * handlers, and Update watches the scroll view so that reaching the end asks for more results.
 * EventSetPanel fills the list for a fresh search and resets the scroll position. EventUpdatePanel
 * refills the list in place and then reports that scrolling has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildPanelGuildSearch : MonoBehaviour 
{
	/// <summary>
	/// Pool of result rows. Rows are reused by index, and rows past the result count are hidden,
	/// never destroyed.
	/// </summary>
	List<GameObject> lst_scroll_item = null;
	GameObject scroll_item_prefab = null;

	UIScrollView scroll_view = null;
	UIGrid grid = null;
	UIInput input = null;

	//~Constructor~ 
	public UI_GuildPanelGuildSearch()
	{
		
	}

	void Awake()
	{
		lst_scroll_item = new List<GameObject>();
		scroll_item_prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/GuildScrollItemInGuildSearch", false, false) as GameObject;

		// The scroll view and the grid sit on the same object, so the grid lays out the rows that
		// are added under the scroll view.
		scroll_view = transform.Find("Scroll/Scroll View").GetComponent<UIScrollView>();
		grid = transform.Find("Scroll/Scroll View").GetComponent<UIGrid>();
		input = transform.Find("Input").GetComponent<UIInput>();
	}

	//~Start~ 
	void Start()
	{
		Initialize();
		RegisterEvent();
	}

	void Update()
	{
		// Polled every frame: the reach-end event is raised on each frame for which
		// GetLastScroll() returns true.
		if (scroll_view.GetLastScroll())
		{
			CreateEventScrollViewReachEndPoint();
			LogMgr.Log(LogEnum.Default, "last");
		}
	}

	//~Initialize~
	void Initialize()
	{
		
	}

	//~RegisterEvent~
	void RegisterEvent()
	{
		EventManager.EventObject event_object = null;
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.AI_MODE, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Search, new EventManager.EventFunc(EventRefreshGuildSearch), true);//show
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)UI_GuildManager.DisplayInfoMode.Search, new EventManager.EventFunc(EventRefresNoGuildSearch), false);//hide

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SET_SEARCH_PANEL, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.Search).ToString(), new EventManager.EventFunc(EventSetPanel));

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_UPDATE_SEARCH_PANEL, gameObject);
		event_object.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), ((int)UI_GuildManager.DisplayInfoMode.Search).ToString(), new EventManager.EventFunc(EventUpdatePanel));
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//Function...
	void SetActive(bool active_)
	{
		gameObject.SetActive(active_);
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	//Create Event...
	public void CreateEventClickedSearchOption()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SEARCH_OPTION_TEXT, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventClickedSearch()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SEARCH_FOR, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventInput()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_INPUT_SEARCH_KEYWORD, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		// Sends the text of the first UILabel under the input object, not UIInput.value.
		event_object.event_param.param = input.GetComponentInChildren<UILabel>().text;
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventScrollViewReachEndPoint()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SEARCH_REACH_SCROLL_END_POINT, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}

	public void CreateEventFinishScrollingSearch()
	{
		EventManager.Event event_object = EventManager.instance.CreateEvent((int)EventManager.eEventType.EVENT_GUILD, (int)EventManager.eEventMode.GUILD_SEARCH_FINISH_SCROLLING, EventManager.eEventDisseminate.None);
		event_object.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(event_object);
	}
	
	/////////////////////////////////////////////////////////////////////////////////////////
	//Event...
	void EventRefreshGuildSearch(EventManager.EventParam event_param_)
	{
		SetActive(true);
	}
	
	void EventRefresNoGuildSearch(EventManager.EventParam event_param_)
	{
		SetActive(false);
	}

	void EventSetPanel(EventManager.EventParam event_param_)
	{
		// A hard cast, so an event param of any other type throws here instead of returning.
		UI_GuildManager.EventParamGuildSearch info = (UI_GuildManager.EventParamGuildSearch)event_param_;
		List<RES_GuildInfoEntity> result = info.param as List<RES_GuildInfoEntity>;

		//검색 option + result message 
		if (info.guild_search_info == null || info.param == null)
			return;

		if (scroll_item_prefab == null)
			return;

		GameObject scroll_item = null;

		// Hides all pooled rows, then reuses them by index and creates new rows only when the
		// results outnumber the pool. With 10 pooled rows and 4 results, rows 0-3 show and rows
		// 4-9 stay hidden.
		for (int i = 0; i < lst_scroll_item.Count; ++i)
			lst_scroll_item[i].gameObject.SetActive(false);

		for (int i = 0; i < result.Count; ++i)
		{
			if (lst_scroll_item.Count > i)
			{
				scroll_item = lst_scroll_item[i];
			}
			else
			{
				scroll_item = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
				lst_scroll_item.Add(scroll_item);
			}

			// A row without the search-item component is pooled but stays hidden.
			if (scroll_item.GetComponent<UI_GuildScrollItemInGuildSearch>() !=null)
			{
				scroll_item.gameObject.SetActive(true);
				scroll_item.GetComponent<UI_GuildScrollItemInGuildSearch>().SetScrollItem(result[i]);
			} 
		}

		// A new search scrolls back to the start, and then the grid lays out the rows.
		scroll_view.ResetPosition();
		grid.Reposition();
	}

	/// <summary>
	/// Same fill as EventSetPanel, but without ResetPosition, so the view keeps its scroll offset.
	/// After layout it raises the finish-scrolling event.
	/// </summary>
	void EventUpdatePanel(EventManager.EventParam event_param_)
	{
		UI_GuildManager.EventParamGuildSearch info = (UI_GuildManager.EventParamGuildSearch)event_param_;
		List<RES_GuildInfoEntity> result = info.param as List<RES_GuildInfoEntity>;

		//검색 option + result message 
		if (info.guild_search_info == null || info.param == null)
			return;

		if (scroll_item_prefab == null)
			return;

		GameObject scroll_item = null;

		for (int i = 0; i < lst_scroll_item.Count; ++i)
			lst_scroll_item[i].gameObject.SetActive(false);

		for (int i = 0; i < result.Count; ++i)
		{
			if (lst_scroll_item.Count > i)
			{
				scroll_item = lst_scroll_item[i];
			}
			else
			{
				scroll_item = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
				lst_scroll_item.Add(scroll_item);
			}

			if (scroll_item.GetComponent<UI_GuildScrollItemInGuildSearch>() != null)
			{
				scroll_item.gameObject.SetActive(true);
				scroll_item.GetComponent<UI_GuildScrollItemInGuildSearch>().SetScrollItem(result[i]);
			}
		}

		grid.Reposition();

		CreateEventFinishScrollingSearch();
	}
}
