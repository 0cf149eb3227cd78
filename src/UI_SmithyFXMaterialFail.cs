/*
 * Shows a failure effect for one second after a failed production, then hides it. The
 * ItemProduceFail event runs EventItemProduceStart, which reads the item result from the
 * UI_SmithyData payload. Only a result that is not a success shows the object and starts
 * CoroutineClose. After the wait, that coroutine raises TryUpdateSmithyItemSlot and hides the
 * object. The Start event also hides it.
 */
using UnityEngine;
using System.Collections;

public class UI_SmithyFXMaterialFail : MonoBehaviour
{
    /// <summary>
    /// Holds the pending close timer, so that a second failure restarts the one-second wait instead
    /// of running two timers.
    /// </summary>
    private Coroutine _CloseCoroutine;

	void Awake()
	{
		EventManager.EventObject event_object;

		// 初期設定
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.Start, this.gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);
		// 作成失敗
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemProduceFail, this.gameObject);
		// Here the failure event goes to the show handler, whereas the other two effects hide on
		// it.
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceStart, true);
	}

    void EventItemProduceStart(EventManager.EventParam param_)
    {
        UI_SmithyData smithy = param_.param as UI_SmithyData;
        if (smithy == null)
        {
            return;
        }
        if (!smithy.GetItemResult().is_success)
        {
            gameObject.SetActive(true);
            if (_CloseCoroutine != null)
            {
                StopCoroutine(_CloseCoroutine);
            }
            _CloseCoroutine = StartCoroutine(CoroutineClose(1.0f));
        }
    }

	void EventItemProduceEnd(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}

	IEnumerator CoroutineClose(float time_)
	{
		yield return new WaitForSeconds(time_);
		// Once the failure has been visible for time_ seconds, this asks for the item slot to be
		// updated.
		EventManager.Event event_register = EventManager.instance.CreateEventRegister((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.TryUpdateSmithyItemSlot, EventManager.eEventDisseminate.None);
		gameObject.SetActive(false);
	}

}
