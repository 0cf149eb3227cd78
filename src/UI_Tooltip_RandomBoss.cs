/*
 * Shows a text tooltip driven by manager events 90 to open and 91 to close. Awake caches the label
 * and frame alpha tween, registers both handlers and hides the object. Opening activates it,
 * writes the event's param string into the label and restarts the fade from its first frame.
 * CreateEventCloseTooltip posts event 91 to hide it through the close handler.
 */
using UnityEngine;
using MMO;

public class UI_Tooltip_RandomBoss : MonoBehaviour
{
    private UILabel label_content;
    private TweenAlpha tween_alpha_bg;
    private TweenAlpha tween_alpha_frame;

    void Awake()
    {
        label_content = transform.Find("SpriteFrame/LabelContent").GetComponent<UILabel>();
        tween_alpha_frame = transform.Find("SpriteFrame").GetComponent<TweenAlpha>();

        RegisterEventObject();
        EventCloseTooltp(null);
    }

    void Start()
    {
    }

    void RegisterEventObject()
    {
        EventManager.EventObject e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(90), gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp);

        e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(91), gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp);
    }

    public void CreateEventCloseTooltip()
    {
        EventManager.Event e = EventManager.instance.CreateEvent((int)(EventManager.eEventType.Event), (int)(91), EventManager.eEventDisseminate.None);
        e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(e);
    }

    void EventOpenTooltp(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        // Unity's bool check on the label is false when LabelContent has no UILabel, so the text
        // step is skipped then.
        if (label_content)
        {
            label_content.text = (event_param_.param as string);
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
