/*
 * Shows a confirm and cancel dialog. EventParamTooltipTwoBtn carries the two callbacks and
 * optional button captions, and the message text is in its inherited param field. The component
 * opens on event 4 and closes on event 5, registers both in Start, and keeps the open param in
 * data until it closes. Each button click runs its callback if one was given and then asks
 * CommonMethod.CreateEventCloseTooltip_TwoBtn for a close.
 */
using UnityEngine;

public class EventParamTooltipTwoBtn : EventManager.EventParam
{
	public UICommonEvent.OnClickConfirm onConfirmMethod;
	public UICommonEvent.OnClickCancel onCancelMethod;
	public string acceptLabel;
	public string cancelLabel;
}
public class UI_Tooltip_TwoButton : MonoBehaviour
{
	private TweenAlpha tween_alpha_bg;
	private TweenAlpha tween_alpha_frame;

	private UILabel label_content;
	private EventParamTooltipTwoBtn data;
	private UILabel label_Accept;
	private UILabel label_Cancel;

	void Awake()
	{
		tween_alpha_bg = transform.Find("SpriteBG").GetComponent<TweenAlpha>();
		tween_alpha_frame = transform.Find("SpriteFrame").GetComponent<TweenAlpha>();

		label_content = transform.Find("SpriteFrame/LabelContent").GetComponent<UILabel>();
		label_Accept = transform.Find("SpriteFrame/ButtonOK/Label").GetComponent<UILabel>();
		label_Cancel = transform.Find("SpriteFrame/ButtonCancel/Label").GetComponent<UILabel>();
	}

	void Start()
	{
		Initialize();
		RegisterEventObject();
	}

	void Update()
	{
	}

	void Initialize()
	{
	}

	void RegisterEventObject()
	{
		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(4), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltip);

		e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(5), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltip);
	}

	public void CreateEventCloseTooltipTwoButton()
	{
		EventManager.Event e = EventManager.instance.CreateEvent((int)(EventManager.eEventType.Event), (int)(5), EventManager.eEventDisseminate.None);
		// The close event carries an empty EventParamTooltipTwoBtn, and the close handler ignores
		// its contents.
		e.event_param = EventManager.instance.CreateEventParam<EventParamTooltipTwoBtn>();
		EventManager.instance.RegisterEvent(e);
	}

	void EventOpenTooltip(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);

		EventParamTooltipTwoBtn opentip = (event_param_ as EventParamTooltipTwoBtn);
		data = opentip;
		if (label_content)
		{
			// The message comes from the base param field as a string, not from a field of
			// EventParamTooltipTwoBtn.
			label_content.text = (opentip.param as string);
		}

		// An empty caption falls back to the localized default. For example, an acceptLabel of ""
		// shows the IDS_Party_Button_Label_Yes text, while "Join" shows Join.
		if (opentip.acceptLabel.Length > 0)
		{
			label_Accept.text = opentip.acceptLabel;
		}
		else
		{
			label_Accept.text = CommonMethod.GetLocalText("IDS_Party_Button_Label_Yes");
		}

		if (opentip.cancelLabel.Length > 0)
		{
			label_Cancel.text = opentip.cancelLabel;
		}
		else
		{
			label_Cancel.text = CommonMethod.GetLocalText("IDS_Party_Button_Label_No");
		}

		if (tween_alpha_bg)
		{
			tween_alpha_bg.ResetToBeginning();
			tween_alpha_bg.PlayForward();
		}

		if (tween_alpha_frame)
		{
			tween_alpha_frame.ResetToBeginning();
			tween_alpha_frame.PlayForward();
		}
	}

	void EventCloseTooltip(EventManager.EventParam event_param_)
	{
		// With data cleared, a click after closing runs no callback but still asks for a close.
		data = null;
		gameObject.SetActive(false);
	}

	public void OnClickTooltipConfirm()
	{
		if (data != null && data.onConfirmMethod != null)
		{
			// The callback runs before the close request, so data is still set while it runs.
			data.onConfirmMethod();
		}

		CommonMethod.CreateEventCloseTooltip_TwoBtn();
	}
	public void OnClickTooltipCancel()
	{
		if (data != null && data.onCancelMethod != null)
		{
			data.onCancelMethod();
		}

		CommonMethod.CreateEventCloseTooltip_TwoBtn();
	}
}
