/*
 * Subscribes to the open and close loading events in Awake. Both handlers ignore their parameter
 * and only toggle the GameObject's active state.
 */
using UnityEngine;

/// <summary>
/// Panel that is only shown and hidden by UI events OPEN_LOADING and CLOSE_LOADING.
/// </summary>
public class UI_PanelLoading : MonoBehaviour
{
	private void Awake()
	{
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.OPEN_LOADING, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventOpen), true);
		eventObject = EventManager.instance.CreateEventObject(EventManager.eEventType.UI, (int)UI_Common.EventTooltip.CLOSE_LOADING, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, new EventManager.EventFunc(this.EventClose), true);
	}

	private void EventOpen(EventManager.EventParam param_)
	{
		// Any parameter, including null, opens the panel.
		base.gameObject.SetActive(true);
	}

	private void EventClose(EventManager.EventParam param_)
	{
		base.gameObject.SetActive(false);
	}
}
