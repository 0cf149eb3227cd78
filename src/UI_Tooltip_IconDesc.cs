/*
 * Shows a tooltip with an icon and a message. EventParamTooltipIconDesc carries the sprite path
 * and text, and the component opens on event 59 and closes on event 60. InitObjectLink resolves
 * the children under bg_frame once, and isInit lets both Awake and the open handler call it.
 * Opening stores the param in data, sets the sprite and label and replays the alpha tween. Closing
 * clears data and hides the object.
 */
using UnityEngine;

public class EventParamTooltipIconDesc : EventManager.EventParam
{
    public string icon_path;
    public string message;
}

public class UI_Tooltip_IconDesc : MonoBehaviour
{
	private UISprite icon_type;
	private UILabel lb_content;
	private TweenAlpha tween_alpha_frame;
	bool isInit = false;

	EventParamTooltipIconDesc data;
	void Awake()
	{
		if (!isInit)
			InitObjectLink();

		RegisterEventObject();
		EventCloseTooltp(null);
	}

	void Start()
	{
	}

	void RegisterEventObject()
	{
		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(59), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltp);

		e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(60), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltp);
	}


	void EventOpenTooltp(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);
        // Callers must send an EventParamTooltipIconDesc here, because data's fields are read
        // below without a null check.
        EventParamTooltipIconDesc Param = event_param_ as EventParamTooltipIconDesc;
        data = Param;

        if (!isInit)
            InitObjectLink();

        if(icon_type != null)
        {
            CommonMethod.SetSprite(icon_type, data.icon_path);
        }
        if (lb_content)
		    lb_content.text = data.message;

        if (tween_alpha_frame)
        {
            tween_alpha_frame.ResetToBeginning();
            tween_alpha_frame.PlayForward();
        }
    }

    void EventCloseTooltp(EventManager.EventParam event_param_)
	{
        data = null;
		gameObject.SetActive(false);
	}


	void InitObjectLink()
	{
        // Each child is looked up on its own, and a missing one leaves its field null, which the
        // open handler checks before use.
        Transform icon = transform.Find("bg_frame/icon_type");
        if (icon != null)
        {
            icon_type = icon.GetComponent<UISprite>();
        }

        Transform txt = transform.Find("bg_frame/lb_text");
        if (txt != null)
        {
            lb_content = txt.GetComponent<UILabel>();
        }

        Transform bg = transform.Find("bg_frame");
        if (bg != null)
        {
            tween_alpha_frame = bg.GetComponent<TweenAlpha>();
        }

        isInit = true;
    }
}
