/*
 * Lets the player switch asceticism types: a click raises a WayOfAsceticism swap event carrying
 * this button's type. On the manager's init event, the button shows its selected, unselected or
 * disabled sprite from WayOfAsceticismData. Sprites and the click handler are set up in Awake, and
 * the init handler is registered in Start.
 */
using UnityEngine;

public class UI_WayOfAsceticismSwapStageTypeButton : MonoBehaviour
{
	public E_WayOfAsceticismType type;
	private NGUIContainer ui_container;

	private const string SPT_SELECT = "SpriteSelectIcon";
	private const string SPT_NO_SELECT = "SpriteNoSelectIcon";
	private const string SPT_DISABLE = "SpriteDisable";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(CreateEventClicked));
		ui_container.GetNGUI<UISprite>(SPT_DISABLE);
		ui_container.GetNGUI<UISprite>(SPT_SELECT);
		ui_container.GetNGUI<UISprite>(SPT_NO_SELECT);
	}


	void Start()
	{
		RegisterEvent();
	}

	void RegisterEvent()
	{
		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.WayOfAsceticism,
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventInit, gameObject);
		eventObj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(),
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventInit, EventInit, true);
	}

	public void CreateEventClicked()
	{
		EventManager.Event setEvent = EventManager.instance.CreateEvent(
			(int)EventManager.eEventType.WayOfAsceticism,
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventClickButtonSwapType,
			EventManager.eEventDisseminate.None);
		setEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		setEvent.event_param.param = this.type;
		EventManager.instance.RegisterEvent(setEvent);
	}

	private void EventInit(EventManager.EventParam param_)
	{
		// The selected and unselected icons are mutually exclusive, while the disable overlay is
		// set independently from today's enabled types. On a weekday the type that is not open
		// shows as disabled, and on Sunday neither does.
		ui_container.GetNGUI<UISprite>(SPT_SELECT).gameObject.SetActive(type == WayOfAsceticismData.GetSelectedType());
		ui_container.GetNGUI<UISprite>(SPT_NO_SELECT).gameObject.SetActive(type != WayOfAsceticismData.GetSelectedType());
		ui_container.GetNGUI<UISprite>(SPT_DISABLE).gameObject.SetActive(!WayOfAsceticismData.GetEnableType(type));
	}
}
