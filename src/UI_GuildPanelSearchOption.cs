/*
 * Shows and hides the guild search option popup when the guild manager refreshes it, and lets its
 * buttons ask for the popup to be closed.
 */
using UnityEngine;

public class UI_GuildPanelSearchOption : MonoBehaviour {

	const string TS_FRAME = "SpriteFrame";
	// Use this for initialization
	void Start () {
		Initialize();
		RegisterEvent();
	}
	
	void Initialize()
	{
	}
	
	void RegisterEvent()
	{
		EventManager.EventObject event_object = null;
		
		event_object = EventManager.instance.CreateEventObject(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.Refresh, gameObject);
		// Bound with true and false to opposite handlers, so visibility follows the
		// E_REFRESH_SEARCH_OPTION key.
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_SEARCH_OPTION, EventRefreshGuildSearchOption, true);
		event_object.SetEventFunc (typeof(UI_GuildManager).GetHashCode(), UI_GuildManager.E_REFRESH_SEARCH_OPTION, EventRefresNoGuildSearchOption, false);
	}
	
	void SetActive (bool active_)
	{
		gameObject.SetActive(active_);
	}
	
	public void CreateEventClickedClose()
	{
		// The close event is built and registered in two steps, so an empty EventParam can be
		// attached before it is registered.
		EventManager.Event event_ = EventManager.instance.CreateEvent(EventManager.eEventLocalObject.GuildManager, EventManager.eEventGlobalType.CloseGuildSearchOption, EventManager.eEventDisseminate.None);
		event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent (event_);
	}
	
	/// <summary>
	/// Search raises the same close event as the close button.
	/// </summary>
	public void CreateEventClickedSearch()
	{
		CreateEventClickedClose();
	}
	
	void EventRefreshGuildSearchOption(EventManager.EventParam event_param_)
	{
		SetActive(true);
	}
	
	void EventRefresNoGuildSearchOption(EventManager.EventParam event_param)
	{
		SetActive(false);
	}
}
