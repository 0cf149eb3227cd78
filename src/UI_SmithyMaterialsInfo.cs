/*
 * Shows the five material slots of the production panel, the main one plus four options. Each slot
 * button raises ClickedMaterial carrying its MaterialType, which the manager uses to open or
 * switch the material panel. Each SetProductionItemInfo event redraws all five
 * UI_SmithyMaterialItem children from the data it carries.
 */
using UnityEngine;

public class UI_SmithyMaterialsInfo : MonoBehaviour
{
	/// <summary>
	/// Found by child name in Awake, and left null when a child or its component is missing; any
	/// null slot stops all redraws.
	/// </summary>
	private UI_SmithyMaterialItem main;
	private UI_SmithyMaterialItem option1;
	private UI_SmithyMaterialItem option2;
	private UI_SmithyMaterialItem option3;
	private UI_SmithyMaterialItem option4;

	private NGUIContainer ui_container;
	/// <summary>
	/// Paths to the button inside each slot; Awake finds the slot children themselves by the first
	/// segment of each path.
	/// </summary>
	private const string BT_MAIN = "MainMaterial/UI_SmithyItemSmall";
	private const string BT_OPTION1 = "Option1/UI_SmithyItemSmall";
	private const string BT_OPTION2 = "Option2/UI_SmithyItemSmall";
	private const string BT_OPTION3 = "Option3/UI_SmithyItemSmall";
	private const string BT_OPTION4 = "Option4/UI_SmithyItemSmall";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UIButton>(BT_MAIN).onClick.Add(new EventDelegate(() =>
		{
			// The MaterialType is boxed into param and unboxed by the manager's
			// EventClickedMaterial, so the value set here must stay a MaterialType.
			var param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.ClickedMaterial, EventManager.eEventDisseminate.None).event_param;
			param.param = UI_SmithyData.MaterialType.MainMaterial;
		}));
		ui_container.GetNGUI<UIButton>(BT_OPTION1).onClick.Add(new EventDelegate(() =>
		{
			var param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.ClickedMaterial, EventManager.eEventDisseminate.None).event_param;
			param.param = UI_SmithyData.MaterialType.OpationMaterial1;
		}));
		ui_container.GetNGUI<UIButton>(BT_OPTION2).onClick.Add(new EventDelegate(() =>
		{
			var param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.ClickedMaterial, EventManager.eEventDisseminate.None).event_param;
			param.param = UI_SmithyData.MaterialType.OpationMaterial2;
		}));
		ui_container.GetNGUI<UIButton>(BT_OPTION3).onClick.Add(new EventDelegate(() =>
		{
			var param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.ClickedMaterial, EventManager.eEventDisseminate.None).event_param;
			param.param = UI_SmithyData.MaterialType.OpationMaterial3;
		}));
		ui_container.GetNGUI<UIButton>(BT_OPTION4).onClick.Add(new EventDelegate(() =>
		{
			var param = EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.ClickedMaterial, EventManager.eEventDisseminate.None).event_param;
			param.param = UI_SmithyData.MaterialType.OpationMaterial4;
		}));

		// Each UI_SmithyMaterialItem sits on the named child itself, not on the button below it.
		var c = transform.Find("MainMaterial");
		if (c != null)
		{
			main = c.GetComponent<UI_SmithyMaterialItem>();
		}

		c = transform.Find("Option1");
		if (c != null)
		{
			option1 = c.GetComponent<UI_SmithyMaterialItem>();
		}
		c = transform.Find("Option2");
		if (c != null)
		{
			option2 = c.GetComponent<UI_SmithyMaterialItem>();
		}
		c = transform.Find("Option3");
		if (c != null)
		{
			option3 = c.GetComponent<UI_SmithyMaterialItem>();
		}
		c = transform.Find("Option4");
		if (c != null)
		{
			option4 = c.GetComponent<UI_SmithyMaterialItem>();
		}

		// Bound under the manager's state key and Default state, like the manager's own handlers.
		var event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.SetProductionItemInfo, gameObject);
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)UI_SmithyManager.SmithyState.Default, EventSetProductionItemInfo, true);
	}

	private void EventSetProductionItemInfo(EventManager.EventParam param_)
	{
		var data = param_.param as UI_SmithyData;
		// All or nothing: if the data is missing or any of the five slots was not found, no slot
		// is redrawn.
		if (data == null || main == null || option1 == null || option2 == null || option3 == null || option4 == null) {
			return;
		}

		// For an item that uses the main material and one option, the main and Option1 slots show
		// counts, while Option2 to Option4 show blank values.
		main.SetInfo(data, UI_SmithyData.MaterialType.MainMaterial);
		option1.SetInfo(data, UI_SmithyData.MaterialType.OpationMaterial1);
		option2.SetInfo(data, UI_SmithyData.MaterialType.OpationMaterial2);
		option3.SetInfo(data, UI_SmithyData.MaterialType.OpationMaterial3);
		option4.SetInfo(data, UI_SmithyData.MaterialType.OpationMaterial4);
	}
}
