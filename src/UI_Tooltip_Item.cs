/*
 * Shows an item tooltip. EventParamTooltipItem carries a text and a CommonClass.ItemInfo, and the
 * component opens on event 2 and closes on event 3. InitObjectLink caches the label and tweens and
 * builds a small item slot under SpriteFrame/Item_Parent, and isInit lets Awake or the first open
 * do this. Opening fills the label and the view-only slot and replays both alpha tweens.
 * CreateEventCloseTooltip_Item posts event 3.
 */
using UnityEngine;

public class EventParamTooltipItem : EventManager.EventParam
{
    public string textString;
	public CommonClass.ItemInfo itemInfo;
}

public class UI_Tooltip_Item : MonoBehaviour
{
	private UILabel label_content;
	private TweenAlpha tween_alpha_bg;
	private TweenAlpha tween_alpha_frame;

	private UI_ItemObjectSlot itemSlot;
	bool isInit = false;

	void Awake()
	{
		if (!isInit)
		{
			InitObjectLink();
		}
	}

	void Start()
	{
		Initialize();
		// Handlers are registered in Start, not Awake, so an event sent before Start has run finds
		// no handler on this object.
		RegisterEventObject();
	}

	void Initialize()
	{
	}

	void RegisterEventObject()
	{
		EventManager.EventObject e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(2), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenTooltip);

		e = EventManager.instance.CreateEventObject((int)(EventManager.eEventType.Event), (int)(3), gameObject);
		e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseTooltip);
	}

	public void CreateEventCloseTooltip_Item()
	{
		EventManager.Event e = EventManager.instance.CreateEvent((int)(EventManager.eEventType.Event), (int)(3), EventManager.eEventDisseminate.None);
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		EventManager.instance.RegisterEvent(e);
	}

	void EventOpenTooltip(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(true);

		if (!isInit)
		{
			InitObjectLink();
		}

		// The item param sits inside the event param's param field rather than being the event
		// param itself.
		EventParamTooltipItem eventItemTooltip = (event_param_.param as EventParamTooltipItem);

		if (label_content)
        {
			label_content.text = eventItemTooltip.textString;
		}

		itemSlot.SetSlotData(eventItemTooltip.itemInfo, ItemSlotSize.Small);
		itemSlot.SetViewOnly(true);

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
		gameObject.SetActive(false);
	}

	void InitObjectLink()
	{
		label_content = transform.Find("SpriteFrame/LabelContent").GetComponent<UILabel>();
		tween_alpha_bg = transform.Find("SpriteBG").GetComponent<TweenAlpha>();
		tween_alpha_frame = transform.Find("SpriteFrame").GetComponent<TweenAlpha>();

		GameObject itemParent = transform.Find("SpriteFrame/Item_Parent").gameObject;
		// The null guard keeps a repeated InitObjectLink call from building a second slot.
		if (itemSlot == null)
		{
			itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
			itemSlot.gameObject.SetActive(true);
			if (itemParent != null)
				itemSlot.gameObject.transform.parent = itemParent.transform;
			// The local transform is reset after reparenting so the slot sits at the parent's
			// origin with unit scale.
			itemSlot.gameObject.transform.localPosition = Vector3.zero;
			itemSlot.gameObject.transform.localRotation = Quaternion.identity;
			itemSlot.gameObject.transform.localScale = Vector3.one;
		}

		isInit = true;
	}
}
