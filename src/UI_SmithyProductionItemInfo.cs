/*
 * Shows details of the currently selected production item each time the ItemCtrlAction event
 * delivers a UI_SmithyData. EventSetProductionItemInfo fills the large preview and picks one of
 * two child layouts by product type. It then writes the main type and value, up to three option
 * rows, a description and an element line, all from the same selected item. All widgets are
 * reached through ui_container by the path constants.
 */
using UnityEngine;

public class UI_SmithyProductionItemInfo : MonoBehaviour
{
	private NGUIContainer ui_container;

	#region NGUI Path

	private const string LB_MAIN_TYPE = "LabelMainType";
	private const string LB_MAIN_VALUE = "LabelMainValue";

	private const string SPT_OPTION_1 = "SpriteOption1";
	private const string SPT_OPTION_2 = "SpriteOption2";
	private const string SPT_OPTION_3 = "SpriteOption3";
	private const string LB_OPTION_1 = "SpriteOption1/Label";
	private const string LB_OPTION_2 = "SpriteOption2/Label";
	private const string LB_OPTION_3 = "SpriteOption3/Label";

	private const string LB_ELEMENT_ICON = "Element/Label";
	private const string SPT_ELEMENT = "Element";
	
	private const string LB_DESC = "LabelDesc";

	#endregion
	
	/// <summary>
	/// Found by child name in Awake. If it is absent the handler returns before touching anything.
	/// </summary>
	private UI_SmithyItemLarge item_prefab;

	/// <summary>
	/// Two alternative layouts; each case in the handler's switch turns exactly one of them on.
	/// </summary>
	private GameObject type1;
	private GameObject type2;

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		
		ui_container.GetNGUI<UILabel>(LB_MAIN_TYPE);
		ui_container.GetNGUI<UILabel>(LB_MAIN_VALUE);

		ui_container.GetNGUI<UISprite>(SPT_OPTION_1);
		ui_container.GetNGUI<UISprite>(SPT_OPTION_2);
		ui_container.GetNGUI<UISprite>(SPT_OPTION_3);
		ui_container.GetNGUI<UILabel>(LB_OPTION_1);
		ui_container.GetNGUI<UILabel>(LB_OPTION_2);
		ui_container.GetNGUI<UILabel>(LB_OPTION_3);

		ui_container.GetNGUI<UILabel>(LB_ELEMENT_ICON);
		ui_container.GetNGUI<UISprite>(SPT_ELEMENT);

		ui_container.GetNGUI<UILabel>(LB_DESC);

		Transform temp_tf = transform.Find("UI_SmithyItemLarge");
		if (temp_tf != null)
			item_prefab = temp_tf.GetComponent<UI_SmithyItemLarge>();

		temp_tf = transform.Find("Type1");
		if (temp_tf != null)
			type1 = temp_tf.gameObject;

		temp_tf = transform.Find("Type2");
		if (temp_tf != null)
			type2 = temp_tf.gameObject;
		
		EventManager.EventObject event_object;

		// Bound only to ItemCtrlAction, so the display refreshes each time that event fires with a
		// UI_SmithyData.
		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.ItemCtrlAction, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventSetProductionItemInfo, true);
    }

    void EventSetProductionItemInfo(EventManager.EventParam param_)
	{
		UI_SmithyData smithy_data;
		smithy_data = param_.param as UI_SmithyData;
		// Without data or a preview nothing is updated, so the panel keeps the previous item's
		// contents.
		if (smithy_data == null || item_prefab == null)
			return;

		item_prefab.SetInfo(smithy_data.GetSelectedProductionItem().GetItem(UI_SmithyData.MaterialType.Product));

        // Type1 is used for Equip, SecretBook and any UpgradeItem that is not a STONE. A STONE
        // upgrade, a MaterialItem and any other product type get Type2.
        switch ((ProductType)smithy_data.GetSelectedProductionItem().GetMakeItemTable().output_product_type)
        {
            case ProductType.Equip:
            case ProductType.SecretBook:
                type1.SetActive(true);
                type2.SetActive(false);
                break;
            case ProductType.UpgradeItem:
                if (smithy_data.GetSelectedProductionItem().GetItemType() == UI_SmithyManager.ItemType.STONE)
                {
                    type1.SetActive(false);
                    type2.SetActive(true);
                }
                else
                {
                    type1.SetActive(true);
                    type2.SetActive(false);
                }
                break;
            case ProductType.MaterialItem:
                type1.SetActive(false);
                type2.SetActive(true);
                break;
            default:
                type1.SetActive(false);
                type2.SetActive(true);
                break;
        }

        ui_container.GetNGUI<UILabel>(LB_MAIN_TYPE).text = smithy_data.GetSelectedProductionItem().GetMainType();
		ui_container.GetNGUI<UILabel>(LB_MAIN_VALUE).text = smithy_data.GetSelectedProductionItem().GetMainValueToString();

		ui_container.GetNGUI<UILabel>(LB_OPTION_1).text = smithy_data.GetSelectedProductionItem().GetOptionToString(1);
		ui_container.GetNGUI<UILabel>(LB_OPTION_2).text = smithy_data.GetSelectedProductionItem().GetOptionToString(2);
		ui_container.GetNGUI<UILabel>(LB_OPTION_3).text = smithy_data.GetSelectedProductionItem().GetOptionToString(3);

		// A row is hidden only when its option text equals the empty string. A null text compares
		// unequal, so the row would stay shown.
		ui_container.GetNGUI<UISprite>(SPT_OPTION_1).gameObject.SetActive(string.Empty != smithy_data.GetSelectedProductionItem().GetOptionToString(1));
		ui_container.GetNGUI<UISprite>(SPT_OPTION_2).gameObject.SetActive(string.Empty != smithy_data.GetSelectedProductionItem().GetOptionToString(2));
		ui_container.GetNGUI<UISprite>(SPT_OPTION_3).gameObject.SetActive(string.Empty != smithy_data.GetSelectedProductionItem().GetOptionToString(3));

		// The description always receives option 1's text, whichever layout is active.
		ui_container.GetNGUI<UILabel>(LB_DESC).text = smithy_data.GetSelectedProductionItem().GetOptionToString(1);

		// An empty icon path hides the element block. Otherwise its label joins the element name
		// and a localized suffix with a space.
		if (smithy_data.GetSelectedProductionItem().GetElementIconPath().Equals(string.Empty))
		{
			ui_container.GetNGUI<UISprite>(SPT_ELEMENT).gameObject.SetActive(false);
		}
		else
		{
			ui_container.GetNGUI<UISprite>(SPT_ELEMENT).gameObject.SetActive(true);
			ui_container.GetNGUI<UILabel>(LB_ELEMENT_ICON).text = smithy_data.GetSelectedProductionItem().GetElementToString() + " " + CommonMethod.GetLocalText("IDS_MakeDetail_AttrDesc");
		}
	}

    
}
