/*
 * Fills in and shows the smithy result panel after an item is produced. EventSetPanel runs on the
 * SetSuccessPanel event and reads a UI_SmithyData. It picks a layout by whether the result holds
 * an equip item, a skill book or a cost item, then sets the normal or great success effect and the
 * title. The produced product type is stored in product_type, and the equip button sends it with
 * its event. EventOn and EventOff set the panel's active state when the open and close animation
 * events fire.
 */
using UnityEngine;

public class UI_SmithyPanelSuccess : MonoBehaviour
{
	/// <summary>
	/// Wraps this transform so that widgets are fetched by child path; every widget access below
	/// goes through it with the path constants.
	/// </summary>
	private NGUIContainer ui_container;

	#region NGUI Path

	private const string LB_TITLE = "LabelHeadline";
	private const string LB_MAIN_TYPE = "LabelMainType";
	private const string LB_MAIN_VALUE = "LabelMainValue";
	private const string LB_OPTION_1 = "SpriteOption1/Label";
	private const string LB_OPTION_2 = "SpriteOption2/Label";
	private const string LB_OPTION_3 = "SpriteOption3/Label";

	private const string SPT_OPTION_1 = "SpriteOption1";
	private const string SPT_OPTION_2 = "SpriteOption2";
	private const string SPT_OPTION_3 = "SpriteOption3";
	private const string SPT_ELEMENT = "Element";

	private const string LB_ELEMENT = "Element/Label";
	private const string LB_ELEMENT_VALUE = "Element/LabelValue";

	private const string LB_DESC = "LabelDesc";

	private const string BT_CLOSE = "CloseButton";
	private const string BT_EQUIP = "EquipButton";

	private const string LB_EQUIP = "EquipButton/Label";

	#endregion

	/// <summary>
	/// The preview is found under SpriteFrame in Awake. When that child is missing the field stays
	/// null, and EventSetPanel then returns without updating anything.
	/// </summary>
	private UI_SmithyItemLarge item_prefab;
	/// <summary>
	/// Set from the production table in EventSetPanel and sent with the equip button event. Until
	/// the first EventSetPanel call it holds the enum's default value, 0.
	/// </summary>
	ProductType product_type;

	/// <summary>
	/// Looked up by child name in Awake. Either may stay null, and each is toggled only when
	/// present.
	/// </summary>
	private GameObject normal_success_effect;
	private GameObject great_success_effect;

	void Awake()
	{
		ui_container = new NGUIContainer(transform);

		// The return values are not kept here. The handlers fetch the same paths again through
		// ui_container each time they need a widget.
		ui_container.GetNGUI<UILabel>(LB_TITLE);
		ui_container.GetNGUI<UILabel>(LB_MAIN_TYPE);
		ui_container.GetNGUI<UILabel>(LB_MAIN_VALUE);
		ui_container.GetNGUI<UILabel>(LB_OPTION_1);
		ui_container.GetNGUI<UILabel>(LB_OPTION_2);
		ui_container.GetNGUI<UILabel>(LB_OPTION_3);

		ui_container.GetNGUI<UISprite>(SPT_ELEMENT);
		ui_container.GetNGUI<UILabel>(LB_ELEMENT);
		ui_container.GetNGUI<UILabel>(LB_ELEMENT_VALUE);

		ui_container.GetNGUI<UILabel>(LB_DESC);

		// Closing only raises the SuccessPanel event with no parameter; the panel is not hidden
		// here.
		ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add
			(new EventDelegate
				(delegate()
					{
						EventManager.instance.CreateEventRegister((int)PanelCategoryType.Smithy, (int)PanelSmithyType.SuccessPanel, EventManager.eEventDisseminate.None);
					}
				)
			);

		// Raises ItemProduceResultEquip and attaches product_type to the new event's parameter, so
		// the receiver gets the product type of the last result shown.
		ui_container.GetNGUI<UIButton>(BT_EQUIP).onClick.Add
			(new EventDelegate
				(delegate()
				 	{
						EventManager.instance.CreateEventRegister((int)PanelCategoryType.Smithy, (int)PanelSmithyType.ItemProduceResultEquip, EventManager.eEventDisseminate.None).event_param.param = product_type;
					}
				)
			);

		EventManager.EventObject event_object;

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.SetSuccessPanel, gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventSetPanel, true);

		event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.OpenAnimationEnd, gameObject);
		// The same EventOn/EventOff pair is bound to both OpenAnimationEnd and CloseAnimationEnd,
		// EventOn with the true flag and EventOff with the false flag. Both events therefore drive
		// this panel's active state in the same way.
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 6, EventOn, true);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 6, EventOff, false);

        event_object = EventManager.instance.CreateEventObject((int)PanelCategoryType.Smithy, (int)PanelSmithyType.CloseAnimationEnd, gameObject);
        event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 6, EventOn, true);
        event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 6, EventOff, false);

		Transform temp_tf = transform.Find("SpriteFrame/UI_SmithyItemLarge");
		if (temp_tf != null)
			item_prefab = temp_tf.GetComponent<UI_SmithyItemLarge>();

		temp_tf = transform.Find("FX_UI_SmithySuccess");
		if (temp_tf != null)
			normal_success_effect = temp_tf.gameObject;

		temp_tf = transform.Find("FX_UI_SmithySuccess_01");
		if (temp_tf != null)
			great_success_effect = temp_tf.gameObject;
	}

	void EventOn(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);
	}

	void EventOff(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}

	void EventSetPanel(EventManager.EventParam param_)
	{
		UI_SmithyData smithy_data;
		smithy_data = param_.param as UI_SmithyData;
		// With no data or no preview nothing is updated, so the panel keeps whatever the previous
		// result left on it.
		if (smithy_data == null || item_prefab == null)
			return;

		// The preview and the main type, main value and element labels are filled the same way for
		// every result kind, before the branches below.
		item_prefab.SetInfo(smithy_data.GetProducedItemToSlotParam());
		
		ui_container.GetNGUI<UILabel>(LB_MAIN_TYPE).text = smithy_data.GetSelectedProductionItem().GetMainType();
		ui_container.GetNGUI<UILabel>(LB_MAIN_VALUE).text = smithy_data.GetSelectedProductionItem().GetMainValueToString();
		ui_container.GetNGUI<UILabel>(LB_ELEMENT).text = smithy_data.GetSelectedProductionItem().GetElementAltToString();

		product_type = (ProductType)smithy_data.GetSelectedProductionItem().GetMakeItemTable().output_product_type;

		// Only one branch runs, checked in the order equip, book, cost. If the result holds none
		// of them, the option rows, element block, equip label and description keep their state
		// from the last call.
		if (smithy_data.GetItemResult().equip_item != null)
		{
			string[] option_str = { smithy_data.GetSelectedProductionItem().GetOptionToString(1), smithy_data.GetSelectedProductionItem().GetOptionToString(2), smithy_data.GetSelectedProductionItem().GetOptionToString(3) };

			// Each option row is shown only when its text is neither null nor empty. For example,
			// an item with two options shows rows 1 and 2 and hides row 3.
			ui_container.GetNGUI<UISprite>(SPT_OPTION_1).gameObject.SetActive(string.IsNullOrEmpty(option_str[0]) == false);
			ui_container.GetNGUI<UISprite>(SPT_OPTION_2).gameObject.SetActive(string.IsNullOrEmpty(option_str[1]) == false);
			ui_container.GetNGUI<UISprite>(SPT_OPTION_3).gameObject.SetActive(string.IsNullOrEmpty(option_str[2]) == false);

			ui_container.GetNGUI<UILabel>(LB_OPTION_1).text = option_str[0];
			ui_container.GetNGUI<UILabel>(LB_OPTION_2).text = option_str[1];
			ui_container.GetNGUI<UILabel>(LB_OPTION_3).text = option_str[2];

			ui_container.GetNGUI<UISprite>(SPT_ELEMENT).gameObject.SetActive(true);
			// Prefixes a plus sign to the attribute value, so a value of 15 shows as +15.
			ui_container.GetNGUI<UILabel>(LB_ELEMENT_VALUE).text = "+" + smithy_data.GetItemResult().equip_item.Attribute.Value.ToString();

			ui_container.GetNGUI<UILabel>(LB_EQUIP).text = CommonMethod.GetLocalText("IDS_MakeResult_Equip");

			ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(false);
		}
		else if (smithy_data.GetItemResult().book_item != null)
		{
			TableDataStatusID temp_data_status = null;
			string temp_string = string.Empty;
			string temp_value = string.Empty;

			// A skill book always shows all three rows, built from its table entry: percent,
			// lifetime and value.
			ui_container.GetNGUI<UISprite>(SPT_OPTION_1).gameObject.SetActive(true);
			ui_container.GetNGUI<UISprite>(SPT_OPTION_2).gameObject.SetActive(true);
			ui_container.GetNGUI<UISprite>(SPT_OPTION_3).gameObject.SetActive(true);

			TableDataSkillSecretBook temp_data = TableManager.instance.tableDataSkillSecretBook.GetData(smithy_data.GetSelectedProductionItem().GetMakeItemTable().output_id);

			temp_data_status = TableManager.instance.tableDataStatusID.GetData(temp_data.status_per_id);
			temp_string = CommonMethod.GetLocalText(temp_data.local_status_per_notation);
			// For a status of type rate the stored number is scaled by 0.01, so a Percent of 250
			// shows as 2.5; any other type shows 250 unchanged. The result replaces the [n1]
			// placeholder in the localized notation.
			temp_value = (temp_data_status.type == "rate" ? smithy_data.GetItemResult().book_item.Percent * 0.01f : smithy_data.GetItemResult().book_item.Percent).ToString();
			temp_string = temp_string.Replace("[n1]", temp_value);
			ui_container.GetNGUI<UILabel>(LB_OPTION_1).text = temp_string;

			temp_data_status = TableManager.instance.tableDataStatusID.GetData(temp_data.status_lifeTime_id);
			temp_string = CommonMethod.GetLocalText(temp_data.local_status_lifeTime_notation);
			temp_value = (temp_data_status.type == "rate" ? smithy_data.GetItemResult().book_item.LifeTime * 0.01f : smithy_data.GetItemResult().book_item.LifeTime).ToString();
			temp_string = temp_string.Replace("[n1]", temp_value);
			ui_container.GetNGUI<UILabel>(LB_OPTION_2).text = temp_string;

			temp_data_status = TableManager.instance.tableDataStatusID.GetData(temp_data.status_value_id);
			temp_string = CommonMethod.GetLocalText(temp_data.local_status_value_notation);
			temp_value = (temp_data_status.type == "rate" ? smithy_data.GetItemResult().book_item.Value * 0.01f : smithy_data.GetItemResult().book_item.Value).ToString();
			temp_string = temp_string.Replace("[n1]", temp_value);
			ui_container.GetNGUI<UILabel>(LB_OPTION_3).text = temp_string;

			ui_container.GetNGUI<UISprite>(SPT_ELEMENT).gameObject.SetActive(false);
			ui_container.GetNGUI<UILabel>(LB_EQUIP).text = "스킬북 장착하러 가기";

			ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(false);
		}
		else if (smithy_data.GetItemResult().cost_item != null)
		{
			// A gem upgrade writes its main type and value and hides the description. Every other
			// cost result shows the description instead, filled with option 1's text.
			if (product_type == ProductType.UpgradeItem
				&& smithy_data.GetSelectedProductionItem().GetItemType() == UI_SmithyManager.ItemType.GEM)
			{
				ui_container.GetNGUI<UILabel>(LB_MAIN_TYPE).text = smithy_data.GetSelectedProductionItem().GetMainType();
				ui_container.GetNGUI<UILabel>(LB_MAIN_VALUE).text = smithy_data.GetSelectedProductionItem().GetMainValueToString();
				ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(false);
			}
			else
			{
				ui_container.GetNGUI<UILabel>(LB_DESC).gameObject.SetActive(true);
				ui_container.GetNGUI<UILabel>(LB_DESC).text = smithy_data.GetSelectedProductionItem().GetOptionToString(1);
			}

			ui_container.GetNGUI<UISprite>(SPT_OPTION_1).gameObject.SetActive(false);
			ui_container.GetNGUI<UISprite>(SPT_OPTION_2).gameObject.SetActive(false);
			ui_container.GetNGUI<UISprite>(SPT_OPTION_3).gameObject.SetActive(false);

			ui_container.GetNGUI<UISprite>(SPT_ELEMENT).gameObject.SetActive(false);

			ui_container.GetNGUI<UILabel>(LB_EQUIP).text = "닫기";
		}

		// The two effects get opposite states from is_great, so at most one is active; the title
		// key follows the same flag.
		if (normal_success_effect != null)
			normal_success_effect.gameObject.SetActive(smithy_data.GetItemResult().is_great == false);

		if (great_success_effect != null)
			great_success_effect.gameObject.SetActive(smithy_data.GetItemResult().is_great);

		ui_container.GetNGUI<UILabel>(LB_TITLE).text = smithy_data.GetItemResult().is_great ? CommonMethod.GetLocalText("IDS_MakeResult_Title1") : CommonMethod.GetLocalText("IDS_MakeResult_Title");
	}
}
