/*
 * Shows this game object while an item is being produced and hides it otherwise, driven by Smithy
 * events: ItemProduceStart activates it, while Start and ItemProduceFail deactivate it. Awake
 * registers the handlers, so if the object never becomes active, Awake never runs and none of them
 * are registered.
 */
using UnityEngine;

public class UI_SmithyFXCharacter : MonoBehaviour
{
	void Awake()
	{
		EventManager.EventObject event_object;

		// 初期設定
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.Start, this.gameObject);
		// The setup event routes to the hide handler, so the effect starts hidden whatever its
		// state in the scene.
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);

		// 作成開始
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemProduceStart, this.gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceStart, true);

        // 失敗
        event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemProduceFail, this.gameObject);
        // A failed production reuses the end handler, so the effect is hidden rather than left
        // running.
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
