/*
 * Shows one tower in a scroll list and raises ClickedTower with its id on release. Unlike the
 * general and soldier items, it has no lock state and no event listener, so its selection effect
 * changes only when SetInfo runs again. Awake adds the press and release callbacks once. SetInfo
 * refreshes the level, sprite, progress, target mark and owned material count.
 */
using UnityEngine;

public class UI_GuildStrengthScrollItemTower : MonoBehaviour {

	private int guid;

	private NGUIContainer ui_container;

	private const string LB_LEVEL = "LabelLv";
	private const string SPT_TOWER = "SpriteTower";
	private const string SPT_SELECT_EFFECT = "SpriteSelectEffect";
	private const string PB_MATERIAL = "GuildStrengthGauge";
	private const string SPT_GROWTH_TARGET = "GrowthTarget";
	private const string LB_MY_MATERIAL = "LabelPossession";

	void Awake()
	{
		ui_container = new NGUIContainer (transform);

		// The callbacks are added here once per object and never cleared, so SetInfo can run
		// repeatedly without adding more.
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onRelease.Add(new EventDelegate(new EventDelegate.Callback(CreateEventRelease)));
		ui_container.GetNGUI<UIEventTrigger>(transform.name).onPress.Add(new EventDelegate(new EventDelegate.Callback(CreateEventPress)));

		ui_container.GetNGUI<UILabel> (LB_LEVEL);
		ui_container.GetNGUI<UISprite> (SPT_TOWER);
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT);
		ui_container.GetNGUI<UI_ProgressBar> (PB_MATERIAL);
		ui_container.GetNGUI<UISprite> (SPT_GROWTH_TARGET);
		ui_container.GetNGUI<UILabel> (LB_MY_MATERIAL);
	}

	public void SetInfo(UI_GuildStrengthManagementManager.GuildStrengthMercenary tower_info_)
	{
		guid = tower_info_.GetID();

		ui_container.GetNGUI<UILabel> (LB_LEVEL).text = tower_info_.GetLevelToString ();
		CommonMethod.SetSprite (ui_container.GetNGUI<UISprite> (SPT_TOWER), tower_info_.GetLargeSpritePath ());
		// Selection is shown by activating the effect object, not by changing its alpha.
		ui_container.GetNGUI<UISprite> (SPT_SELECT_EFFECT).gameObject.SetActive (tower_info_.IsClicked ());
		ui_container.GetNGUI<UI_ProgressBar> (PB_MATERIAL).SetValue (tower_info_.GetExp (), tower_info_.GetNecessaryMaterial ());
		ui_container.GetNGUI<UISprite> (SPT_GROWTH_TARGET).gameObject.SetActive (tower_info_.IsTarget ());
		CommonClass.ItemInfo item_info = GameItem.instance.GetInventoryItem ((long)tower_info_.GetMaterialID (), tower_info_.GetMaterialID ());
		// A null inventory entry shows 0 owned.
		int count = item_info == null ? 0 : item_info.item_amount;
		ui_container.GetNGUI<UILabel> (LB_MY_MATERIAL).text = CommonMethod.GetLocalText ("IDS_GuildWar_Msg_CurrentMaterial") + " " 
			+ count + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit"); //현재 보유량
	}

	private void CreateEventRelease()
	{
		EventManager.EventParam event_param = EventManager.instance.CreateEventRegister ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedTower).event_param;
		// Sends the guid from the last SetInfo; before any SetInfo call it is 0.
		event_param.param = guid;
	}

	private void CreateEventPress()
	{
		EventManager.instance.CreateEventRegister<EventManager.EventParam> ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.PressScrollItem);
	}
}
