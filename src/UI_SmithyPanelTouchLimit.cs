/*
 * Keeps this object active from ItemWillBeComplete until OpenAnimationEnd or
 * ItemCompleteWaitingInput fires, which deactivates it.
 */
using UnityEngine;

public class UI_SmithyPanelTouchLimit : MonoBehaviour
{
	void Awake()
	{
		EventManager.EventObject event_object;

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.OpenAnimationEnd, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);

		// Only this event turns the object on; the other two share EventItemProduceEnd to turn it
		// off.
		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.ItemWillBeComplete, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceStart, true);

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.ItemCompleteWaitingInput, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);
	}

	void EventItemProduceStart(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);
	}

	void EventItemProduceEnd(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}
}
