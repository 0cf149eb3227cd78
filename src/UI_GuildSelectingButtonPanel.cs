/*
 * A tab button for one guild manager panel, chosen by clicked_panel. Clicking posts
 * ClickedSelectingPanelButton with that panel value. The button then reacts to three refresh
 * events, lighting itself only when the event names its own panel and dimming otherwise. Awake
 * loads the off sprite and label before Start registers the handlers, so SetActive finds them set.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

public class UI_GuildSelectingButtonPanel : MonoBehaviour
{
	/// <summary>
	/// Set per instance; left at None, the button matches no refresh event and is always drawn off.
	/// </summary>
	public UI_GuildManager.ClickedPanel clicked_panel = UI_GuildManager.ClickedPanel.None;
	private UISprite					sprite_off;
	private UILabel						label;

	private void Awake()
	{
		LoadNGUI();
	}

	// Use this for initialization
	private void Start ()
	{
		Initialize();
		RegisterEvent();
	}

	private void LoadNGUI()
	{
		sprite_off             = transform.Find("SpriteOff").GetComponent<UISprite>();
		label                  = transform.Find("Label").GetComponent<UILabel>();
	}

	private void Initialize()
	{
	}

	private void RegisterEvent()
	{
		// The object is keyed by the Refresh guild event id, and each handler by the
		// UI_GuildManager type hash plus a refresh code.
		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)eEventType.WINDOW, (int)UI_GuildManager.GuildEvent.Refresh, gameObject);
		e.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)eEventUIGuildManager.REFRESH_ALL_GUILD, this.EventRefreshMyGuild);
		e.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)eEventUIGuildManager.REFRESH_GULID_SEARCH, this.EventRefreshGuildSearch);
		e.SetEventFunc(typeof(UI_GuildManager).GetHashCode(), (int)eEventUIGuildManager.REFRESH_ENJOY_SEARCH, this.EventRefreshEnjoySearch);
	}

	private void SetActive(bool on_)
	{
		if(sprite_off != null)			sprite_off.enabled = (on_ == false);
		// Text is white when on and gray (0xbe/255, about 0.745 per channel) when off; the off
		// sprite shows only when inactive.
		if(label)						label.color = on_ ? new Color(0xff / 255.0f, 0xff / 255.0f, 0xff / 255.0f) : new Color(0xbe / 255.0f, 0xbe / 255.0f, 0xbe / 255.0f);
	}

	public void CreateEventOnClick()
	{
		var e = EventManager.instance.CreateEvent((int)eEventType.WINDOW, (int)UI_GuildManager.GuildEvent.ClickedSelectingPanelButton, EventManager.eEventDisseminate.None);
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		// Sends the panel enum value so the manager knows which tab was pressed.
		e.event_param.param = clicked_panel;
		EventManager.instance.RegisterEvent(e);
	}

	private void EventRefreshMyGuild(EventManager.EventParam event_param_)
	{
		SetActive(clicked_panel == UI_GuildManager.ClickedPanel.MyGuild);
	}

	private void EventRefreshGuildSearch(EventManager.EventParam event_param_)
	{
		SetActive(clicked_panel == UI_GuildManager.ClickedPanel.GuildSearch);
	}

	private void EventRefreshEnjoySearch(EventManager.EventParam event_param_)
	{
		SetActive(clicked_panel == UI_GuildManager.ClickedPanel.EnjoySearch);
	}
}
