/*
 * Turns one prev/next difficulty button into a WayOfAsceticism click event carrying its
 * button_type. On the manager's init event, it dims and disables the button at the edge of the
 * difficulty range. Both the click and init handlers are wired in Awake, so both are in place
 * before Start.
 */
using UnityEngine;

public class UI_WayOfAsceticismSelectThemeDifficultyButton : MonoBehaviour
{
	public UI_WayOfAsceticismManager.ThemeDifficultyButtonType button_type;
	private NGUIContainer ui_container;
	private const string SPT_SELECT = "SpriteSelect";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UISprite>(SPT_SELECT);
		// The button found by this object's own name is wired here, and a click only queues an
		// event with EventManager instead of changing difficulty here.
		ui_container.GetNGUI<UIButton>(transform.name).onClick.Add(new EventDelegate(() =>
		{
			EventManager.Event setEvent = EventManager.instance.CreateEvent(
				(int)EventManager.eEventType.WayOfAsceticism,
				(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventClickThemeDifficulty,
				EventManager.eEventDisseminate.None);
			setEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
			setEvent.event_param.param = this.button_type;
			EventManager.instance.RegisterEvent(setEvent);
		}));

		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject((int)EventManager.eEventType.WayOfAsceticism,
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventInit, gameObject);
		// EventInit runs when the WayOfAsceticism EventInit action is raised under the manager
		// type's hash code.
		eventObj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(),
			(int)UI_WayOfAsceticismManager.WayOfAsceticismActionType.EventInit, EventInit, true);
	}

	private void EventInit(EventManager.EventParam param_)
	{
		// Prev goes to alpha 0.1 and is disabled at difficulty 1, and Next does the same at the
		// highest unlocked difficulty, matching the bounds WayOfAsceticismData.SetStageDifficulty
		// keeps. For example, with 3 of 3 selected, Prev stays enabled and Next is disabled.
		switch (button_type)
		{
			case UI_WayOfAsceticismManager.ThemeDifficultyButtonType.Prev:
				if (WayOfAsceticismData.GetSelectedDifficulty() == 1)
				{
					ui_container.GetNGUI<UISprite>(SPT_SELECT).alpha = 0.1f;
					ui_container.GetNGUI<UIButton>(transform.name).isEnabled = false;
				}
				else
				{
					ui_container.GetNGUI<UISprite>(SPT_SELECT).alpha = 1.0f;
					ui_container.GetNGUI<UIButton>(transform.name).isEnabled = true;
				}
				break;
			case UI_WayOfAsceticismManager.ThemeDifficultyButtonType.Next:
				if (WayOfAsceticismData.GetSelectedDifficulty() == WayOfAsceticismData.GetDifficulty())
				{
					ui_container.GetNGUI<UISprite>(SPT_SELECT).alpha = 0.1f;
					ui_container.GetNGUI<UIButton>(transform.name).isEnabled = false;
				}
				else
				{
					ui_container.GetNGUI<UISprite>(SPT_SELECT).alpha = 1.0f;
					ui_container.GetNGUI<UIButton>(transform.name).isEnabled = true;
				}
				break;
		}
	}
}
