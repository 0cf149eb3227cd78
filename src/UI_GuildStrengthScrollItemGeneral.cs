/*
 * Shows one general in a scroll list and turns presses and releases into panel events. Awake
 * gathers the widgets, finds the lock sprite and subscribes EventClicked to
 * ClickedGeneralScrollItem, the same event an unlocked release raises. SetInfo copies the id and
 * lock state from a GuildStrengthMercenary and draws the icon, level, progress, target mark and
 * owned material count. It also rebinds the touch callbacks. Releases send the stored id through
 * the locked or unlocked event, and EventClicked brightens the selection sprite only when the
 * incoming id matches.
 */
using UnityEngine;

public class UI_GuildStrengthScrollItemGeneral : MonoBehaviour {

	private int id;
	/// <summary>
	/// Lock flag from the last SetInfo; it decides which release event is sent and hides the level
	/// widgets.
	/// </summary>
	private bool locked;

	private NGUIContainer ui_container;

	private const string SPT_ICON = "SpriteIcon";
	private const string LB_LEVEL = "LabelLv";
	private const string SPT_LEVEL = "SpriteLv";
	private const string SPT_LEVEL_BG = "SpriteLvBG";
	private const string SPT_SELECT_EFFECT = "SpriteSelectEffect";
	private const string LB_ENABLE_EMPLOY = "LabelEnableEmploy";
	private const string PB_MATERIAL = "Gaugebar";
	private const string SPT_GROWTH_TARGET = "GrowthTarget";
	private const string LB_MY_MATERIAL = "LabelPossession";

	private GameObject sprite_lock;

	void Awake()
	{
		ui_container = new NGUIContainer (transform);

		ui_container.GetNGUI<UISprite> (SPT_ICON);
		ui_container.GetNGUI<UILabel> (LB_LEVEL);
		ui_container.GetNGUI<UISprite> (SPT_LEVEL);
		ui_container.GetNGUI<UISprite> (SPT_LEVEL_BG);
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT);
		ui_container.GetNGUI<UILabel> (LB_ENABLE_EMPLOY);
		ui_container.GetNGUI<UI_ProgressBar> (PB_MATERIAL);
		ui_container.GetNGUI<UISprite> (SPT_GROWTH_TARGET);
		ui_container.GetNGUI<UILabel> (LB_MY_MATERIAL);

		sprite_lock = transform.Find ("SpriteLock").gameObject;

		RegisterEvent ();
	}

	private void RegisterEvent()
	{
		EventManager.EventObject event_obj = EventManager.instance.CreateEventObject ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedGeneralScrollItem, gameObject);
		// The handler is keyed by the manager type's hash and the USED_MATERIAL_SELECTED value as
		// a numeric string, on the event object bound to this gameObject.
		event_obj.SetEventFunc (typeof(UI_GuildStrengthManagementManager).GetHashCode (), ((int)UI_GuildStrengthManagementManager.e_AddEvent.USED_MATERIAL_SELECTED).ToString (), EventClicked);
	}

	public void SetInfo(UI_GuildStrengthManagementManager.GuildStrengthMercenary general_info_)
	{
		id = general_info_.GetID();
		locked = general_info_.IsLock();

		CommonMethod.SetSprite (ui_container.GetNGUI<UISprite> (SPT_ICON), general_info_.GetGSpritePath ());
		ui_container.GetNGUI<UILabel> (LB_LEVEL).text = general_info_.GetLevelToString () + "." + general_info_.GetMonsterName ();
		// An unselected item keeps the effect nearly transparent (alpha 0.01) instead of
		// deactivating it; EventClicked uses the same two values.
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT).alpha = general_info_.IsClicked () ? 1f : 0.01f;
		// The employ label appears only for a locked general whose material is full.
		ui_container.GetNGUI<UILabel> (LB_ENABLE_EMPLOY).gameObject.SetActive (locked && general_info_.IsMaterialFull ());
		if(sprite_lock)
		{
			sprite_lock.SetActive(locked);
		}
		ui_container.GetNGUI<UI_ProgressBar> (PB_MATERIAL).SetValue (general_info_.GetExp (), general_info_.GetNecessaryMaterial ());
		ui_container.GetNGUI<UILabel> (LB_LEVEL).gameObject.SetActive (!locked);
		ui_container.GetNGUI<UISprite> (SPT_LEVEL).gameObject.SetActive (!locked);
		ui_container.GetNGUI<UISprite> (SPT_LEVEL_BG).gameObject.SetActive (!locked);
		ui_container.GetNGUI<UISprite> (SPT_GROWTH_TARGET).gameObject.SetActive (general_info_.IsTarget ());
		// Both trigger lists are cleared before adding, so repeated SetInfo calls on the same item
		// leave one release and one press callback instead of stacking them.
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onRelease.Clear();
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onPress.Clear();
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onRelease.Add(new EventDelegate(new EventDelegate.Callback(CreateEventRelease)));
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onPress.Add(new EventDelegate(new EventDelegate.Callback(CreateEventPress)));
		// The material id is passed as both arguments; a null result counts as 0. With 12 owned,
		// the label shows the message, a space, 12 and the unit text.
		CommonClass.ItemInfo item_info = GameItem.instance.GetInventoryItem ((long)general_info_.GetMaterialID (), general_info_.GetMaterialID ());
		int count = item_info == null ? 0 : item_info.item_amount;
		ui_container.GetNGUI<UILabel> (LB_MY_MATERIAL).text = CommonMethod.GetLocalText ("IDS_GuildWar_Msg_CurrentMaterial") + " " 
			+ count + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit"); //현재 보유량
	}

	private void CreateEventRelease()
	{
		if (!locked) {
			EventManager.EventParam event_param = EventManager.instance.CreateEventRegister ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedGeneralScrollItem).event_param;
			event_param.param = id;

		} else {
			EventManager.EventParam event_param = EventManager.instance.CreateEventRegister ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedLockedGeneralScollItem).event_param;
			event_param.param = id;
		}
	}

	private void CreateEventPress()
	{
		// A press raises PressScrollItem without setting any parameter.
		EventManager.instance.CreateEventRegister<EventManager.EventParam> ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.PressScrollItem);
	}

	private void EventClicked(EventManager.EventParam event_param_)
	{
		// The parameter is cast to int, and any other id dims this item's effect.
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT).alpha = (id == (int)event_param_.param) ? 1f : 0.01f;
	}
}
