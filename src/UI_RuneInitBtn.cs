/*
 * On click, registers an event built from the codes 4 and 30 with a null parameter.
 */
using UnityEngine;

public class UI_RuneInitBtn : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void CreateEventOnClick()
	{
		EventManager.Event @event = EventManager.instance.CreateEvent(4, 30);
		@event.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		@event.event_param.param = null;
		EventManager.instance.RegisterEvent(@event);
	}
}
