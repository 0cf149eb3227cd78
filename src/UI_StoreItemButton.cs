/*
 * Store category tab button. SetInfo gives it a category id, a localized label and sprites.
 * Clicking posts a SelectType store event carrying that id and advances the tutorial while a
 * tutorial is running. On each content-init event, the button shows either its Select or its
 * UnSelect child, depending on whether the event's integer equals its category.
 */
using UnityEngine;

public class UI_StoreItemButton : MonoBehaviour
{
	public E_StoreItemType type;
	/// <summary>
	/// Defaults to 0, so before SetInfo the button behaves as category 0.
	/// </summary>
	private int category = 0;
	private string category_name;
	private GameObject select;
	private GameObject unselect;

	NGUIContainer ui_container;

	const string LB_SELECT = "Select/Label";
	const string LB_UNSELECT = "UnSelect/Label";

	const string SPT_BTN = "SpriteBtn";
	const string SPT_ICON = "SpriteIcon";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UILabel>(LB_SELECT);
		ui_container.GetNGUI<UILabel>(LB_UNSELECT);

		ui_container.GetNGUI<UISprite>(SPT_BTN);
		ui_container.GetNGUI<UISprite>(SPT_ICON);
		
		select = transform.Find("Select").gameObject;
		unselect = transform.Find("UnSelect").gameObject;

		RegisterEvent();
	}

	void RegisterEvent()
	{
		var ev = EventManager.instance.CreateEventObject((int)EventManager.eInGame.STORE, (int)inGameStore.InitStoreContent, gameObject);
		ev.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), 0, EventSetMenuTypeButton, true);
	}

	public void SetInfo(int category_, int order_, string category_name_, string sprite_btn_, string sprite_icon)
	{
		category = category_;
		category_name = CommonMethod.GetLocalText(category_name_);

		ui_container.GetNGUI<UILabel>(LB_SELECT).text = category_name;
		ui_container.GetNGUI<UILabel>(LB_UNSELECT).text = category_name;

		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_BTN), sprite_btn_);
		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), sprite_icon);
	}

    public void CreateEventOnClick()
    {
		// The event receives a fresh param object, and the category is stored in it as a boxed int
		// before registration.
		var ev = EventManager.instance.CreateEvent((int)EventManager.eInGame.STORE, (int)inGameStore.SelectType, EventManager.eEventDisseminate.None);
        ev.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        ev.event_param.param = category;
        EventManager.instance.RegisterEvent(ev);

		// The tutorial step advances only after the selection event has been registered.
		if (TutorialManager.instance.IsTutorial())
			TutorialManager.instance.TouchTutorialNextStep();
    }

	void EventSetMenuTypeButton(EventManager.EventParam param_)
	{
		// The payload is cast to int, so this event must carry a boxed int. With category 2, a
		// payload of 2 shows Select and hides UnSelect, and a payload of 3 does the reverse.
		if (param_ == null)
			return;

		// Unity's object truth test skips children that were destroyed.
		if (select)
			select.SetActive(category == (int)param_.param);
		if (unselect)
			unselect.SetActive(category != (int)param_.param);
	}
}
