/*
 * Shows one soldier in a scroll list with the same flow as the general item, plus a check sprite.
 * Awake gathers the widgets, finds the lock sprite and subscribes EventClicked to
 * ClickedSoldierScrollItem, the event an unlocked release raises. SetInfo stores the guid and lock
 * flag from a GuildStrengthMercenary, draws the large sprite, level, progress and owned material
 * count, and rebinds the touch callbacks. Releases send the guid through the locked or unlocked
 * event. EventClicked shows both the selection effect and the check only when the incoming id
 * equals the guid.
 */
using UnityEngine;

public class UI_GuildStrengthScrollItemSoldier : MonoBehaviour {

	/// <summary>
	/// Id from GetID in SetInfo; it is sent with release events and compared in EventClicked.
	/// </summary>
	private int guid;
	private bool locked;

	private NGUIContainer ui_container;

	private const string SPT_ICON = "SpriteIcon";
	private const string LB_LEVEL = "LabelLv";
	private const string SPT_LEVEL = "SpriteLv";
	private const string SPT_LEVEL_BG = "SpriteLvBG";
	private const string SPT_SELECT_EFFECT = "SpriteSelectEffect";
	private const string SPT_CHECK = "SpriteCheck";
	private const string LB_ENABLE_EMPLOY = "LabelEnableEmploy";
	private const string PB_PROGRESSBAR = "GuildStrengthGauge";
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
		ui_container.GetNGUI<UISprite> (SPT_CHECK);
		ui_container.GetNGUI<UILabel> (LB_ENABLE_EMPLOY);
		ui_container.GetNGUI<UI_ProgressBar> (PB_PROGRESSBAR);
		ui_container.GetNGUI<UISprite> (SPT_GROWTH_TARGET);
		// Lock overlay child looked up by name; SetInfo toggles it only when it is non-null.
		sprite_lock = transform.Find ("SpriteLock").gameObject;
		ui_container.GetNGUI<UILabel> (LB_MY_MATERIAL);
		RegisterEvent ();
	}

	private void RegisterEvent()
	{
		EventManager.EventObject event_obj = EventManager.instance.CreateEventObject ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedSoldierScrollItem, gameObject);
		// The handler listens under the manager type's hash and USED_SOLDIER_SELECTED, converted
		// to its numeric string.
		event_obj.SetEventFunc (typeof(UI_GuildStrengthManagementManager).GetHashCode (), ((int)UI_GuildStrengthManagementManager.e_AddEvent.USED_SOLDIER_SELECTED).ToString (), EventClicked);
	}

	public void SetInfo(UI_GuildStrengthManagementManager.GuildStrengthMercenary soldier_info_)
	{
		guid = soldier_info_.GetID();
		locked = soldier_info_.IsLock();
		CommonMethod.SetSprite (ui_container.GetNGUI<UISprite> (SPT_ICON), soldier_info_.GetLargeSpritePath ());
		// Only the level string is shown here, unlike the general item, which appends the monster
		// name.
		ui_container.GetNGUI<UILabel> (LB_LEVEL).text = soldier_info_.GetLevelToString ();
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT).alpha = soldier_info_.IsClicked () ? 1f : 0.01f;
		// Selection is shown two ways, through the effect's alpha (1 or 0.01) and the check
		// sprite's active state, both taken from IsClicked.
		ui_container.GetNGUI<UISprite> (SPT_CHECK).gameObject.SetActive (soldier_info_.IsClicked());
		// The employ label shows only when the soldier is locked and its material is full; the
		// level widgets below hide while it is locked.
		ui_container.GetNGUI<UILabel> (LB_ENABLE_EMPLOY).gameObject.SetActive (locked && soldier_info_.IsMaterialFull ());
		if(sprite_lock)
		{
			sprite_lock.SetActive(locked);
		}
		ui_container.GetNGUI<UI_ProgressBar> (PB_PROGRESSBAR).SetValue (soldier_info_.GetExp (), soldier_info_.GetNecessaryMaterial ());
		ui_container.GetNGUI<UILabel> (LB_LEVEL).gameObject.SetActive (!locked);
		ui_container.GetNGUI<UISprite> (SPT_LEVEL).gameObject.SetActive (!locked);
		ui_container.GetNGUI<UISprite> (SPT_LEVEL_BG).gameObject.SetActive (!locked);
		ui_container.GetNGUI<UISprite> (SPT_GROWTH_TARGET).gameObject.SetActive (soldier_info_.IsTarget ());
		// Clearing first keeps one callback per list even when SetInfo runs again on a reused
		// item.
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onRelease.Clear();
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onPress.Clear();
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onRelease.Add(new EventDelegate(new EventDelegate.Callback(CreateEventRelease)));
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onPress.Add(new EventDelegate(new EventDelegate.Callback(CreateEventPress)));
		CommonClass.ItemInfo item_info = GameItem.instance.GetInventoryItem ((long)soldier_info_.GetMaterialID (), soldier_info_.GetMaterialID ());
		// A missing inventory entry counts as 0 owned material.
		int count = item_info == null ? 0 : item_info.item_amount;
		ui_container.GetNGUI<UILabel> (LB_MY_MATERIAL).text = CommonMethod.GetLocalText ("IDS_GuildWar_Msg_CurrentMaterial") + " " 
			+ count + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit"); //현재 보유량
	}
	
	public void CreateEventRelease()
	{
		// The lock flag from the last SetInfo picks the event, and both paths attach the guid.
		if (!locked) {
			EventManager.EventParam event_param = EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedSoldierScrollItem).event_param;		
			event_param.param = guid;
		} else {
			EventManager.EventParam event_param = EventManager.instance.CreateEventRegister((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedLockedSoldierScollItem).event_param;		
			event_param.param = guid;
		}
	}

	public void CreateEventPress()
	{
		// A press raises PressScrollItem without setting a parameter.
		EventManager.instance.CreateEventRegister<EventManager.EventParam> ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.PressScrollItem);
	}

	private void EventClicked(EventManager.EventParam event_param_)
	{
		// Both updates use the same comparison, so the effect and the check stay in step.
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT).alpha = (guid == (int)event_param_.param) ? 1f : 0.01f;
		ui_container.GetNGUI<UISprite> (SPT_CHECK).gameObject.SetActive (guid == (int)event_param_.param);
	}
}
