/*
 * Keeps the material effect visible only during production, in the same way as the character
 * effect: ItemProduceStart activates this object, and Start and ItemProduceFail deactivate it. The
 * handlers are registered in Awake, which Unity runs only once the object has been active.
 */
using UnityEngine;

public class UI_SmithyFXMaterial : MonoBehaviour
{
	void Awake()
	{
		EventManager.EventObject event_object;

		// 初期設定
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.Start, this.gameObject);
		// Setup hides the effect, so it never shows before the first production starts.
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);

		// 作成開始
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemProduceStart, this.gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceStart, true);

        // 失敗
        event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemProduceFail, this.gameObject);
        // On failure the effect is hidden through the same handler used at setup.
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
