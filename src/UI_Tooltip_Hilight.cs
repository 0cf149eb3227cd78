/*
 * Shows a plain text tooltip that reacts to manager events. Awake caches the label and tweens,
 * registers event 63 to open and event 64 to close, then hides the object. Opening activates the
 * object, puts the event's param string in the label and replays the scale and alpha tweens from
 * their start. CreateEventCloseTooltip posts event 64, which reaches the close handler registered
 * here.
 */
using UnityEngine;

public class UI_Tooltip_Hilight : MonoBehaviour
{
	private UILabel label_content;
	private TweenScale tween_scale_frame;
	private TweenAlpha tween_alpha_frame;

	void Awake()
	{
		label_content = transform.Find("LabelContent").GetComponent<UILabel>();
		tween_scale_frame = transform.Find("LabelContent/SpriteFrame").GetComponent<TweenScale>();
		tween_alpha_frame = transform.Find("LabelContent").GetComponent<TweenAlpha>();

		RegisterEventObject();
		// Called with null right after registration so the tooltip starts hidden, since the close
		// handler ignores its argument.
		EventCloseTooltp(null);
	}

	void Start()
	{
	}

	void RegisterEventObject()
	{
		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(63), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp);

		e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(64), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp);
	}

	public void CreateEventCloseTooltip()
	{
		EventManager.Event e = EventManager.instance.CreateEvent((int)(EventManager.eEventType.Event), (int)(64), EventManager.eEventDisseminate.None);
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(e);
	}

	void EventOpenTooltp(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);

		if (label_content)
		{
			// A param that is not a string becomes null through the as cast, which leaves the
			// label empty.
			label_content.text = (event_param_.param as string);
		}

		if (tween_scale_frame)
		{
			tween_scale_frame.ResetToBeginning();
			tween_scale_frame.PlayForward();
		}

		if (tween_alpha_frame)
		{
			tween_alpha_frame.ResetToBeginning();
			tween_alpha_frame.PlayForward();
		}
	}

	void EventCloseTooltp(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(false);
	}
}
