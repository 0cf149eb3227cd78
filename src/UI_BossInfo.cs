/*
 * Shows a popup listing the boss raid rotation for one NPC, filtered by day of the week. OpenPopup
 * shows the frame and registers CloseEvent with SupportManager as the popup's close callback. It
 * then loads the NPC's schedule and selects today's day. The tab handlers switch days through
 * UpdateInfo, and each switch rebuilds the scroll list, destroying the old slots and spawning one
 * UI_BossInfo_Slot per schedule entry from the cached prefab. Awake must run InitObjectLink first,
 * because every later path uses the prefab and widgets it caches.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class UI_BossInfo : MonoBehaviour
{
	private void Awake()
	{
		// Publishes this component through the static instance field; an Awake on another copy
		// would replace it.
		UI_BossInfo.instance = this;
		if (!this.isInit)
		{
			this.InitObjectLink();
		}
	}

	/// <summary>
	/// Caches the slot prefab and child widgets by fixed hierarchy paths, then hides the frame so
	/// the popup stays closed until OpenPopup shows it.
	/// </summary>
	private void InitObjectLink()
	{
		this.slot_item = (AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/BossInfo_Slot", true, false) as GameObject);
		this.obj_frame = base.transform.Find("Frame").gameObject;
		this.scroll_view = base.transform.Find("Frame/ScrollObj/Scroll View").GetComponent<UIScrollView>();
		this.grid = base.transform.Find("Frame/ScrollObj/Scroll View/Grid").GetComponent<UIGrid>();
		this.obj_tab = base.transform.Find("Frame/Group_Tab").GetComponent<UI_InvenTap>();
		if (this.obj_frame != null)
		{
			this.obj_frame.SetActive(false);
		}
		this.isInit = true;
	}

	public void OpenPopup(int _npc_id)
	{
		if (this.obj_frame != null)
		{
			this.obj_frame.SetActive(true);
			// CloseEvent is handed over as the close callback, so hiding the frame and notifying
			// SupportManager happen there rather than in ClosePopup.
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.BOSS_INFO, new EventDelegate(new EventDelegate.Callback(this.CloseEvent)), null);
			// Every opening starts on the tab for the current local date.
			this.InitInfo(_npc_id, this.GetDayOfWeek());
		}
	}

	public void ClosePopup()
	{
		SupportManager.instance.CloseUI(EXIT_EFFECT_STATE.NONE);
	}

	public void CloseEvent()
	{
		if (this.obj_frame != null)
		{
			this.obj_frame.SetActive(false);
		}
		if (SupportManager.instance != null)
		{
			SupportManager.instance.BossInfoClose();
		}
	}

	/// <summary>
	/// Unlike UpdateInfo, this also initialises the tab sprites and refetches lotation_table_data
	/// for the given NPC, so it is the path to use whenever the NPC changes.
	/// </summary>
	public void InitInfo(int _npc_id, BossInfo_Day _tab)
	{
		this.select_day = _tab;
		if (this.obj_tab != null)
		{
			this.obj_tab.InitTab("bg_tab_01_on", "bg_tab_01_off");
			this.SetTab(_tab);
		}
		this.lotation_table_data = TableManager.instance.GetBossInfoList(_npc_id);
		this.UpdateScroll();
	}

	/// <summary>
	/// Reuses the schedule already loaded by InitInfo and only changes the selected day and the
	/// list.
	/// </summary>
	public void UpdateInfo(BossInfo_Day _tab)
	{
		this.select_day = _tab;
		if (this.obj_tab != null)
		{
			this.SetTab(_tab);
		}
		this.UpdateScroll();
	}

	private void SetTab(BossInfo_Day _tab)
	{
		// Maps the day to a tab index: SUN goes to the last tab, 6, and every other day to its
		// enum value minus one, so a day whose value is 3 selects tab 2.
		int select_tab = (_tab != BossInfo_Day.SUN) ? ((int)_tab - 1) : 6;
		if (this.obj_tab != null)
		{
			this.obj_tab.SetInvenTab(select_tab);
		}
	}

	private void UpdateScroll()
	{
		this.ClearScrollItem();
		// The schedule is keyed by the day's integer value, so the selected day must have a key or
		// the dictionary indexer throws KeyNotFoundException; a day with an empty list just shows
		// no slots.
		for (int i = 0; i < this.lotation_table_data[(int)this.select_day].Count; i++)
		{
			GameObject gameObject = NGUITools.AddChild(this.grid.gameObject, this.slot_item);
			gameObject.GetComponent<UI_BossInfo_Slot>().SetSlot(this.lotation_table_data[(int)this.select_day][i]);
			this.listScrollItem.Add(gameObject);
			gameObject.SetActive(true);
		}
		// Reposition lays the new slots out in the grid, and ResetPosition scrolls the view back
		// to the start of the list.
		if (this.grid != null)
		{
			this.grid.Reposition();
		}
		if (this.scroll_view != null)
		{
			this.scroll_view.ResetPosition();
		}
	}

	private void ClearScrollItem()
	{
		for (int i = 0; i < this.listScrollItem.Count; i++)
		{
			// Destroy only takes effect at the end of the frame, so each slot is deactivated first
			// to hide it at once while new slots are added in the same frame.
			this.listScrollItem[i].SetActive(false);
			UnityEngine.Object.Destroy(this.listScrollItem[i]);
		}
		this.listScrollItem.Clear();
	}

	/// <summary>
	/// The switch covers all seven DayOfWeek values, so NONE can only come from the default branch.
	/// </summary>
	private BossInfo_Day GetDayOfWeek()
	{
		BossInfo_Day result;
		switch (DateTime.Today.DayOfWeek)
		{
		case DayOfWeek.Monday:
			result = BossInfo_Day.MON;
			break;
		case DayOfWeek.Tuesday:
			result = BossInfo_Day.TUE;
			break;
		case DayOfWeek.Wednesday:
			result = BossInfo_Day.WED;
			break;
		case DayOfWeek.Thursday:
			result = BossInfo_Day.THU;
			break;
		case DayOfWeek.Friday:
			result = BossInfo_Day.FRI;
			break;
		case DayOfWeek.Saturday:
			result = BossInfo_Day.SAT;
			break;
		case DayOfWeek.Sunday:
			result = BossInfo_Day.SUN;
			break;
		default:
			result = BossInfo_Day.NONE;
			break;
		}
		return result;
	}

	public void OnClick_Close()
	{
		this.ClosePopup();
	}

	public void OnClick_Tab_Mon()
	{
		// Clicking the tab that is already selected does nothing, which avoids rebuilding an
		// unchanged list; the other day handlers below follow the same pattern.
		if (this.select_day != BossInfo_Day.MON)
		{
			this.UpdateInfo(BossInfo_Day.MON);
		}
	}

	public void OnClick_Tab_Tue()
	{
		if (this.select_day != BossInfo_Day.TUE)
		{
			this.UpdateInfo(BossInfo_Day.TUE);
		}
	}

	public void OnClick_Tab_Wed()
	{
		if (this.select_day != BossInfo_Day.WED)
		{
			this.UpdateInfo(BossInfo_Day.WED);
		}
	}

	public void OnClick_Tab_Thu()
	{
		if (this.select_day != BossInfo_Day.THU)
		{
			this.UpdateInfo(BossInfo_Day.THU);
		}
	}

	public void OnClick_Tab_Fri()
	{
		if (this.select_day != BossInfo_Day.FRI)
		{
			this.UpdateInfo(BossInfo_Day.FRI);
		}
	}

	public void OnClick_Tab_Sat()
	{
		if (this.select_day != BossInfo_Day.SAT)
		{
			this.UpdateInfo(BossInfo_Day.SAT);
		}
	}

	public void OnClick_Tab_Sun()
	{
		if (this.select_day != BossInfo_Day.SUN)
		{
			this.UpdateInfo(BossInfo_Day.SUN);
		}
	}

	public static UI_BossInfo instance;

	private GameObject obj_frame;

	private UI_InvenTap obj_tab;

	private UIScrollView scroll_view;

	private UIGrid grid;

	private bool isInit;

	private GameObject slot_item;

	/// <summary>
	/// Slots spawned by UpdateScroll, kept so ClearScrollItem can destroy them before the next
	/// rebuild.
	/// </summary>
	private List<GameObject> listScrollItem = new List<GameObject>();

	private BossInfo_Day select_day;

	/// <summary>
	/// Schedule entries per day, keyed by the integer value of BossInfo_Day and replaced on each
	/// InitInfo.
	/// </summary>
	private Dictionary<int, List<TableDataWorld_BossRaidLotation>> lotation_table_data = new Dictionary<int, List<TableDataWorld_BossRaidLotation>>();
}
