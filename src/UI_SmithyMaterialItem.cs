/*
 * Draws one material slot of the production panel from the shared UI_SmithyData: a count label, a
 * no-material label and a small item view.
 */
using UnityEngine;

public class UI_SmithyMaterialItem : MonoBehaviour
{
	private NGUIContainer ui_container;
	private const string LB_VALUE = "MaterialValue/Label";
	private const string LB_NO_MATERIAL = "LabelNoMaterial";
	private UI_SmithyItemSmall item_prefab;

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UILabel>(LB_VALUE);
		ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL);

		// The item view is found among the children; without it, SetInfo does nothing.
		item_prefab = GetComponentInChildren<UI_SmithyItemSmall>();
	}

	public void SetInfo(UI_SmithyData data_, UI_SmithyData.MaterialType type_)
	{
		if (item_prefab == null) {
			return;
		}

		// Three cases. An empty slot the item uses shows 0/1 and the no-material label, and an
		// empty unused slot shows a blank value. A filled slot shows current over needed, in red
		// until full: 2 of 5 gives "[ff0000]2[ffffff]/5".
		var item = data_.GetSelectedProductionItem().GetItem(type_);
		if (item == null) {
			if (data_.GetSelectedProductionItem().IsSetting(type_)) {
				ui_container.GetNGUI<UILabel>(LB_VALUE).text = "0/1";
				ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL).gameObject.SetActive(true);
			}
			else {
				ui_container.GetNGUI<UILabel>(LB_VALUE).text = " ";
				ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL).gameObject.SetActive(false);
			}
		}
		else {
			ui_container.GetNGUI<UILabel>(LB_VALUE).text = (item.IsFull() ? "[ffffff]" : "[ff0000]") + item.GetCurrCount() + "[ffffff]/" + item.GetNeedCount();
			ui_container.GetNGUI<UILabel>(LB_NO_MATERIAL).gameObject.SetActive(false);
		}
		// Also called with a null item, so the view updates for empty slots too.
		item_prefab.SetInfo(item);
	}
}
