/*
 * Drives the material selection panel. Its Down button raises ClickedDownMaterialPanel, and on
 * SetSelectedMaterial it shows the no-material label only when the main material is selected and
 * has no candidates.
 */
using UnityEngine;

public class UI_SmithyMaterialSelect : MonoBehaviour
{
	private NGUIContainer ui_container;
	private const string BT_DOWN = "DownButton";
	private const string LB_NO_MATERIAL = "LabelNoMaterial";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UIButton>(BT_DOWN).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.ClickedDownMaterialPanel, EventManager.eEventDisseminate.None);
		}));
		ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL);

		var event_obj = EventManager.instance.CreateEventObject((int)GLOBALEVENT.SMITHY, (int)UI_SmithyManager.SmithyEvent.SetSelectedMaterial, gameObject);
		// Bound under the manager's state key and Default state, like the manager's own handlers.
		event_obj.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), (int)UI_SmithyManager.SmithyState.Default, EventSetScrollView, true);
	}

	private void EventSetScrollView(EventManager.EventParam param_)
	{
		var data = param_.param as UI_SmithyData;
		if (data == null) {
			return;
		}

		if (data.GetSelectedMaterialType() == UI_SmithyData.MaterialType.MainMaterial)
		{
			// Shown only for the main material with an empty candidate list; every other material
			// type hides it.
			ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL).gameObject.SetActive(data.GetSelectedProductionMainMaterial().Count <= 0);
		}
		else {
			ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL).gameObject.SetActive(false);
		}
	}
}
