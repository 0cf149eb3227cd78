/*
 * Shows a text tooltip whose fade length can be set on each open. Awake caches the label and frame
 * tween, stores the tween's set duration in org_duration, registers event 61 to open and 62 to
 * close, then hides the object. An EventParamTooltipPurple gives both the text and the duration.
 * Any other param is read as a string from param and uses the stored duration. Closing restores
 * org_duration so a custom length does not carry over to the next plain open.
 */
using UnityEngine;
using MMO;

public class EventParamTooltipPurple : EventManager.EventParam
{
    public string content;
    public float duration;
}

public class UI_Tooltip_Purple : MonoBehaviour
{
	private UILabel label_content;
	private TweenAlpha tween_alpha_bg;
	private TweenAlpha tween_alpha_frame;

    float org_duration;

    void Awake()
	{
		label_content = transform.Find("SpriteFrame/LabelContent").GetComponent<UILabel>();
		tween_alpha_frame = transform.Find("SpriteFrame").GetComponent<TweenAlpha>();
        if (tween_alpha_frame != null)
        {
            // Read before the handlers are registered, so no open call can have changed the
            // duration yet.
            org_duration = tween_alpha_frame.duration;
        }

		RegisterEventObject();
		EventCloseTooltp(null);
	}

	void Start()
	{
	}

	void RegisterEventObject()
	{
		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(61), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp);

		e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(62), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp);
	}

	public void CreateEventCloseTooltip()
	{
		EventManager.Event e = EventManager.instance.CreateEvent((int)(EventManager.eEventType.Event), (int)(62), EventManager.eEventDisseminate.None);
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(e);
	}

	void EventOpenTooltp(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);

        EventParamTooltipPurple paramTooltipPurple = event_param_ as EventParamTooltipPurple;
		if (paramTooltipPurple != null)
        {
            if (label_content)
            {
                label_content.text = paramTooltipPurple.content;
            }

            if (tween_alpha_frame)
            {
                // For example, a duration of 3 makes this open fade over 3 seconds. The value
                // stays on the tween until a close or a plain open resets it.
                tween_alpha_frame.duration = paramTooltipPurple.duration;
            }
        }
		else
		{
			if (label_content)
			{
				label_content.text = (event_param_.param as string);
			}

			if (tween_alpha_frame)
			{
				tween_alpha_frame.duration = org_duration;
			}
		}

        if (tween_alpha_frame)
        {
            tween_alpha_frame.ResetToBeginning();
            tween_alpha_frame.PlayForward();
        }
    }

    void EventCloseTooltp(EventManager.EventParam event_param_)
	{
		if (tween_alpha_frame)
		{
			tween_alpha_frame.duration = org_duration;
		}

		gameObject.SetActive(false);
	}
}
