/*
 * Shows or hides the hero panel's GameObject in response to scene-change events. Awake registers
 * two event objects with EventManager: ON_CLOSE deactivates this object and ON_OPEN activates it.
 * Each is keyed by UI_HeroInfoManager's hash and its UI_PANEL_HERO id. Without a UIPanel component
 * nothing is registered.
 */
using UnityEngine;

public class UI_Panel_Hero : MonoBehaviour
{
	private UIPanel	panel;
	
	#region MONO_BEHAVIOUR
	void Awake()
	{
		panel = GetComponent<UIPanel>();

		if (panel == null)
		{
			LogMgr.Log(LogEnum.Default, "panel is null in UI_Panel_Hero");
			return;
		}

		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject((int)EVENT_TYPE.EVENT_SCENE_CHANGE, (int)EventManager.SCENE_EVENT_ID.ON_CLOSE, gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)UI_HeroInfoManager.UI_HERO_EVENT_ID.UI_PANEL_HERO, EventClosePanel, true);

		eventObj = EventManager.instance.CreateEventObject((int)EVENT_TYPE.EVENT_SCENE_CHANGE, (int)EventManager.SCENE_EVENT_ID.ON_OPEN, gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)UI_HeroInfoManager.UI_HERO_EVENT_ID.UI_PANEL_HERO, EventOpenPanel, true);
	}
	#endregion MONO_BEHAVIOUR

	#region EVENT_FUNC
	void EventClosePanel(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(false);
	}

	void EventOpenPanel(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);
	}
	#endregion  EVENT_FUNC
}
