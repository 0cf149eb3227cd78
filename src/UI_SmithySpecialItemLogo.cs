/*
 * Shows the special-item logo, title and term, plus a button that raises SpecialBurnerEnter. The
 * button label comes from SpecialBurnerEnter's event state: the exit text while that state is
 * true, the enter text otherwise. The label is set when the open animation ends and recomputed on
 * both the forward and reverse logo events.
 */
using UnityEngine;

public class UI_SmithySpecialItemLogo : MonoBehaviour
{
	private NGUIContainer ui_container;

	#region NGUI Path

	private const string BT_OPENING_SPECIAL_PANEL = "OpenListButton";
	private const string LB_OPENING_SPECIAL_PANEL = "OpenListButton/Label";

	private const string SPT_LOGO = "SpriteFrame";
	private const string LB_TITLE = "LabelTitle";
	private const string LB_TERM = "LabelTerm";

    #endregion
    
    void Awake()
	{
		ui_container = new NGUIContainer(transform);

		// The click only raises the event. The label text is updated later by the forward/reverse
		// handler, not here.
		ui_container.GetNGUI<UIButton>(BT_OPENING_SPECIAL_PANEL).onClick.Add
			(new EventDelegate
				(delegate()
				 {
					 EventManager.instance.CreateEventRegister((int)PanelCategoryType.Smithy, (int)PanelSmithyType.SpecialBurnerEnter, EventManager.eEventDisseminate.None);
				 }
				)
			);

		ui_container.GetNGUI<UILabel>(LB_OPENING_SPECIAL_PANEL);
		ui_container.GetNGUI<UISprite>(SPT_LOGO);
		ui_container.GetNGUI<UILabel>(LB_TITLE);
		ui_container.GetNGUI<UILabel>(LB_TERM);

		EventManager.EventObject event_object;

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.OpenAnimationEnd, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventInitialize, true);

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.SpecialItemLogoForward, gameObject);
		// Forward and reverse share one handler, because each only needs the button label
		// recomputed from the current state.
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventPanelForwardReverse, true);

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.SpecialItemLogoReverse, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventPanelForwardReverse, true);
	}

	void EventInitialize(EventManager.EventParam param_)
	{
		UI_SmithyData smithy_data;
		smithy_data = param_.param as UI_SmithyData;
		if (smithy_data == null)
			return;

		// The logo sprite, title and term are set only here; the later logo events leave them
		// unchanged.
		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_LOGO), smithy_data.GetSpecialLogoSpritePath());
		ui_container.GetNGUI<UILabel>(LB_TITLE).text = smithy_data.GetSpecialLogoTitle();
		ui_container.GetNGUI<UILabel>(LB_TERM).text = smithy_data.GetSpecialItemTerm();
		ui_container.GetNGUI<UILabel>(LB_OPENING_SPECIAL_PANEL).text = EventManager.instance.GetEventState(typeof(UI_SmithyManager).GetHashCode(), (int)PanelSmithyType.SpecialBurnerEnter) 
				? CommonMethod.GetLocalText("IDS_Make_SpecialExit") : CommonMethod.GetLocalText("IDS_Make_SpecialEnter");
    }

	void EventPanelForwardReverse(EventManager.EventParam param_)
	{
		// Makes the same label choice as EventInitialize but ignores param_, so it needs no event
		// data.
		ui_container.GetNGUI<UILabel>(LB_OPENING_SPECIAL_PANEL).text = EventManager.instance.GetEventState(typeof(UI_SmithyManager).GetHashCode(), (int)PanelSmithyType.SpecialBurnerEnter) 
			? CommonMethod.GetLocalText("IDS_Make_SpecialExit") : CommonMethod.GetLocalText("IDS_Make_SpecialEnter");
	}
}
