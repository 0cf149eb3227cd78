/*
 * Fills one row of the in-game team status list from a UnitController: Awake resolves the row's
 * child widgets by path, then SetScrollItem looks up the unit's character and resource table rows
 * by unit id and writes the icon, localized name, level and HP fill, switching the row between its
 * alive and dead look.
 */
using UnityEngine;

public class UI_InGameMyTeamStatusItem : UI_ScrollItem
{
	NGUIContainer	ui_container;

	const string	SPT_ICON		= "SpriteIcon";
	const string	SPT_DIE			= "SpriteDie";	
	const string	LB_NAME		= "LabelClass";
	const string	LB_LEVEL	    = "LabelLevel";	
	const string	PB_HP					= "ProgressBarHP";
	const string	SPT_HP			= "ProgressBarHP/Foreground";

	void Awake()
	{
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UISprite>(SPT_ICON);
		ui_container.GetNGUI<UISprite>(SPT_DIE);
		ui_container.GetNGUI<UILabel>(LB_NAME);
		ui_container.GetNGUI<UILabel>(LB_LEVEL);
		ui_container.GetNGUI<UIProgressBar>(PB_HP);
		ui_container.GetNGUI<UISprite>(SPT_HP);
	}

	public override void SetScrollItem(object info_)
	{
		base.SetScrollItem(info_);
		UnitController uc = info_ as UnitController;

		// Each early return comes before any widget is written, so a row whose data is not a
		// UnitController, or whose unit lacks either table row, keeps what it showed before.
		if (uc == null)
		{
			return;
		}

		TableDataBaseCharacter unit_data_table = TableManager.instance.tableBaseCharacter.GetData(uc.unitData.unitId);

		if (unit_data_table == null)
		{
			return;
		}

		ITableDataResources data_resources = TableManager.instance.tableResources.GetData(uc.unitData.unitId);

		if (data_resources == null)
		{
			return;
		}

		ui_container.GetNGUI<UISprite>(SPT_ICON).spriteName = data_resources.spriteName;
		ui_container.GetNGUI<UILabel>(LB_NAME).text = CommonMethod.GetLocalText(unit_data_table.name_kor);
		ui_container.GetNGUI<UILabel>(LB_LEVEL).text = uc.unitData.statusData.unitLevel.ToString();

		LogMgr.Log(LogEnum.Default, "***SetTeamStatus hp : {0}, max_hp : {1}", uc.unitData.hp, uc.unitData.statusData.GetMaxHP());

		ui_container.GetNGUI<UISprite>(SPT_HP).fillAmount = uc.unitData.hp / uc.unitData.statusData.GetMaxHP();

		if (uc.IsDie)
		{
			// The grey here is 149/255, about 0.58 per channel; the icon is dimmed to 0.4 with
			// full alpha.
			ui_container.GetNGUI<UILabel>(LB_NAME).color = new Color(149.0f / 255.0f, 149.0f / 255.0f, 149.0f / 255.0f);
			ui_container.GetNGUI<UISprite>(SPT_ICON).color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
			ui_container.GetNGUI<UISprite>(SPT_DIE).gameObject.SetActive(true);
		}
		else
		{
			ui_container.GetNGUI<UISprite>(SPT_ICON).color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			ui_container.GetNGUI<UISprite>(SPT_DIE).gameObject.SetActive(false);
		}
	}
}
