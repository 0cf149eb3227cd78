/*
 * One tab for an item type in the smithy. Awake labels the tab with the text for item_type and
 * makes its button raise SelectItemType carrying that type. It also registers EventInitialize for
 * both the Start and ItemUpdate events. EventInitialize shows the selected sprite only when the
 * tab's type equals the selection that UI_SmithyData reports.
 */
using UnityEngine;

public class UI_SmithyItemSelectType : MonoBehaviour
{
	/// <summary>
	/// Awake reads this once for the label text, so changing it later leaves the label stale while
	/// clicks and the highlight use the new value.
	/// </summary>
	public UI_SmithyManager.ItemType item_type;

	private NGUIContainer ui_container;
	private const string LB_TYPE					= "LabelType";
	private const string BT_ITEM_SELECT_TYPE		= "SmithyItemSelectType";
	private const string SPT_SELECTED				= "SpriteSelected";

	void Awake()
	{
        ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UILabel>(LB_TYPE).text = UI_SmithyData.ItemTypeToString(item_type);
		ui_container.GetNGUI<UISprite>(SPT_SELECTED);
		ui_container.GetNGUI<UIButton>(BT_ITEM_SELECT_TYPE).onClick.Add(new EventDelegate(() =>
        {
			EventManager.Event event_register = EventManager.instance.CreateEventRegister((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.SelectItemType, EventManager.eEventDisseminate.None);
            // item_type is read when clicked, not captured as a copy in Awake.
            event_register.event_param.param = item_type;
        })
        );
        EventManager.EventObject event_object;
		// 初期設定
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.Start, this.gameObject);
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventInitialize, true);
		// アイテムの変更
		event_object = EventManager.instance.CreateEventObject((byte)EventManager.eEventGroup.Smithy, (byte)EventManager.SmithyEventType.ItemUpdate, this.gameObject);
		// ItemUpdate reuses the same handler, so the highlight follows changes of selection.
		event_object.SetEventFunc(typeof(UI_SmithyManager).GetHashCode(), 0, EventInitialize, true);
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void EventInitialize(EventManager.EventParam param_)
	{
		UI_SmithyData smithy = param_.param as UI_SmithyData;
		if (smithy == null)
		{
			return;
		}
		// For example, when the selection changes from one type to another, the old tab's sprite
		// turns off and the new tab's turns on.
		ui_container.GetNGUI<UISprite>(SPT_SELECTED).gameObject.SetActive(item_type == smithy.GetSelectedItemTypeList());
	}

}
