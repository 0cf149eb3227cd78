/*
 * Switches the blacksmith's Animator between a hammering clip and an idle clip when smithy
 * production events arrive, and plays a named sound effect on request. Awake gets the Animator
 * before it registers the handlers, so the handlers can use it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SmithyBlackSmith : MonoBehaviour
{
	Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();

		// Each event object is created for this GameObject and then bound to a handler keyed by
		// the hash of the UI_SmithyManager type.
		EventManager.EventObject evobj = EventManager.instance.CreateEventObject(
			(int)EventManager.EventType.OnSmithyEvent,
			(int)EventManager.SmithyEvent.ItemProduceEnd,
			this.gameObject
		);
		evobj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);

		evobj = EventManager.instance.CreateEventObject(
			(int)EventManager.EventType.OnSmithyEvent,
			(int)EventManager.SmithyEvent.ItemProduceStart,
			this.gameObject
		);
		evobj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceStart, true);

		evobj = EventManager.instance.CreateEventObject(
			(int)EventManager.EventType.OnSmithyEvent,
			(int)EventManager.SmithyEvent.ItemProduceForce,
			this.gameObject
		);
		// A forced production also sends the smith back to idle, because it reuses the end
		// handler.
		evobj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventItemProduceEnd, true);	
	}

	private void EventItemProduceStart(EventManager.EventParam param_)
    {
		animator.Play("hammering");
	}
	
	private void EventItemProduceEnd(EventManager.EventParam param_)
    {
		animator.Play("sitidle");
	}

	public void AniEventHammerHit(string soundName)
    {
		// Loads the clip by name through SoundManager and plays it right away.
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName, false), 0f);
    }
}
