/*
 * Turns the button's "SpriteOn" highlight on or off in response to hero-screen events, and posts
 * HEROPANEL_SKILL_BTN when clicked. The highlight turns on for OPEN_HEROPANEL and OPEN_SKILLPANEL
 * and off for OPEN_STATUSPANEL and CLOSE_SKILLPANEL. Handlers are keyed by
 * UI_HeroInfoManager.instance's hash, so that instance must already exist when this Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_HeroPanelSkillBtn : MonoBehaviour 
{
	UISprite effect;

	private void Awake()
	{
		effect = transform.Find("SpriteOn").GetComponent<UISprite>();

		EventManager.EventObject eventObj;
		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_HEROPANEL, base.gameObject);
		eventObj.SetEventFunc((int)UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventOnEffect);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_SKILLPANEL, base.gameObject);
		eventObj.SetEventFunc((int)UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventOnEffect);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_STATUSPANEL, base.gameObject);
		eventObj.SetEventFunc((int)UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventOffEffect);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLOSE_SKILLPANEL, base.gameObject);
		eventObj.SetEventFunc((int)UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventOffEffect);

	}

	/// <summary>
	/// The manager answers by closing the status panel and opening the skill panel, and the
	/// resulting OPEN_SKILLPANEL turns this button's highlight back on.
	/// </summary>
	public void CreateEventOnClick()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_HEROPANEL_SKILL_BTN, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	/// <summary>
	/// If "SpriteOn" was not found, this logs and returns instead of throwing; EventOffEffect does
	/// the same.
	/// </summary>
	public void EventOnEffect(EventManager.EventParam event_param_)
	{
		if (null == effect)
		{
			LogMgr.Log(LogEnum.Default, "fail to create effect in UI_HeroPanelStatusBtn !!!");
			return;
		}
		effect.gameObject.SetActive(true);
	}

	public void EventOffEffect(EventManager.EventParam event_param_)
	{
		if (null == effect)
		{
			LogMgr.Log(LogEnum.Default, "fail to create effect in UI_HeroPanelStatusBtn !!!");
			return;
		}
		effect.gameObject.SetActive(false);
	}
}
