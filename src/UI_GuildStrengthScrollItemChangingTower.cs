/*
 * Fills one tower-choice row from table data and raises a panel event when the row is clicked.
 * Awake builds the widget container and requests each named widget; SetInfo must run after that.
 * SetInfo looks up the monster row and its level cost row, draws the row and stores the war unit's
 * reference id. CreateEventClicked sends that stored id, so it reports whatever SetInfo last set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildStrengthScrollItemChangingTower : MonoBehaviour {

	private NGUIContainer ui_container;

	private const string LB_NAME = "LabelName";
	private const string SPT_TOWER = "GuildStrengthItemTower";
	private const string LB_DESC = "LabelDesc";
	private const string LB_OWNED = "LabelOwned";
	private const string LB_COST = "LabelCost"; //오너쉽 획득 비용
	private const string SPT_SELECTED_EFFECT = "SpriteSelectedEffect"; //클릭시 효과

	/// <summary>
	/// War unit reference id copied in SetInfo; it stays 0 until SetInfo runs.
	/// </summary>
	private int id;

	void Awake () {
		ui_container = new NGUIContainer (transform);

		ui_container.GetNGUI<UILabel> (LB_NAME);
		ui_container.GetNGUI<UISprite> (SPT_TOWER);
		ui_container.GetNGUI<UILabel> (LB_DESC);
		ui_container.GetNGUI<UILabel> (LB_OWNED);
		ui_container.GetNGUI<UILabel> (LB_COST);
		ui_container.GetNGUI<UISprite> (SPT_SELECTED_EFFECT);
	}

	public void SetInfo(TableDataBaseInfoWarUnit war_unit_, int level_, bool selected_, Dictionary<int, ValueInfo> dic_row_material_)
	{
		TableDataBaseMonster monster_table = TableManager.instance.tableBaseMonster.GetData(war_unit_.reference_id);
		// The cost row is keyed by the monster row's reference id plus the given level, while the
		// stored id below comes from the war unit itself.
		TableDataLevelUpExpWarUnit<int> exp_table = TableManager.instance.tableDataLevelUpExpWarUnit.GetData(monster_table.reference_id, level_);

		id = war_unit_.reference_id;

		ui_container.GetNGUI<UILabel> (LB_NAME).text = CommonMethod.GetLocalText (monster_table.name_kor); //병종의 이름
		CommonMethod.SetSprite (ui_container.GetNGUI<UISprite> (SPT_TOWER), monster_table.image_name); //병종의 스프라이트
		ui_container.GetNGUI<UISprite> (SPT_SELECTED_EFFECT).gameObject.SetActive (selected_); //클릭했는지에 따른 보더 활성화

		// Outside 1–49 (for example level 50 or 0) the cost label is not written and keeps its
		// earlier text.
		if(level_ >= 1 && level_ <= 49) //최대 50레벨까지 있음
		{
			// With a material_value of 30 this shows "30" followed by the localized unit text.
			ui_container.GetNGUI<UILabel> (LB_COST).text = exp_table.material_value.ToString () + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit"); // 필요재료수 and 단위
		}
	}

	public void CreateEventClicked()
	{
		EventManager.Event e = EventManager.instance.CreateEvent ((int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel, (int)UI_GuildStrengthManagementManager.GuildStrengthEvent.ClickedSelectChangeTower);
		e.event_param = EventManager.instance.CreateEventParam <EventManager.EventParam>();
		e.event_param.param = id;

		EventManager.instance.RegisterEvent(e);
	}
}
