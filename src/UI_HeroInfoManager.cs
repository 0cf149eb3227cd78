/*
 * Keeps the hero screen's skill and rune data and drives its panels only through EventManager
 * events in the UI_HEROINFO_MANAGER group. Start binds the incoming UI events to handlers, seeds
 * sample data, and selects character 0 and skill 0. The Set methods update two dictionaries and
 * post SET_SKILLPANEL or SET_RUNEPANEL only when asked to and when the change touches the current
 * selection. The panel-info objects hold references to the dictionary lists, so listeners see
 * later edits even before an event is posted. Other components key their handlers by this
 * instance's hash code, so Awake must run before they register.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One skill row shown in the skill panel, filed under character_id in the manager's dictionary.
/// </summary>
public class stSkillInfo
{
	public int character_id;
	public int skill_id;
	public string skillicon;
	public string skillname;
	public int skilllevel;
	public string skilltype;
	public string skilldesc;
	public stSkillInfo(int character_id_, int skill_id_, string skillicon_, string skillname_, int skilllevel_, string skilltype_, string skilldesc_)
	{
		character_id = character_id_;
		skill_id = skill_id_;
		skillicon = skillicon_;
		skillname = skillname_;
		skilllevel = skilllevel_;
		skilltype = skilltype_;
		skilldesc = skilldesc_;
	}

	/// <summary>
	/// Only skill_id is compared. List.IndexOf in SetSkillInfo relies on this to find an existing
	/// entry and overwrite it with the new data.
	/// </summary>
	public override bool Equals(System.Object obj)
	{
		// If parameter is null, return false.
		if (obj == null)
		{
			return false;
		}

		stSkillInfo p = (stSkillInfo)obj;

		if (skill_id == p.skill_id)
		{
			return true;
		}
		return false;
	}
}


/// <summary>
/// One rune row shown in the rune panel, filed under skill_id in the manager's dictionary.
/// </summary>
public class stRuneInfo
{
	public int	skill_id;
	public int rune_id; 
	public int icon;
	public int num;
	public int lv;
	public string name;
	public string desc;
	public stRuneInfo(int skill_id_, int rune_id_, int icon_, int num_, int lv_, string name_, string desc_)
	{
		skill_id = skill_id_;
		rune_id = rune_id_;
		icon = icon_;
		num = num_;
		lv = lv_;
		name = name_;
		desc = desc_;
	}

	/// <summary>
	/// Compares rune_id only, so List.IndexOf in SetRuneInfo finds an existing entry with the same
	/// rune_id and it is replaced in place.
	/// </summary>
	public override bool Equals(System.Object obj)
	{
		// If parameter is null, return false.
		if (obj == null)
		{
			return false;
		}

		stRuneInfo p = (stRuneInfo)obj;
		if (rune_id == p.rune_id)
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Payload of SET_SKILLPANEL, posted as one shared object. SetSelectedSkillPanel points
/// lst_skillinfo at a dictionary list, and SetSkillPoint writes skillCount.
/// </summary>
public class stSkillPanelInfo
{
	public List<stSkillInfo> lst_skillinfo = new List<stSkillInfo>();
	public int skillCount { get; set; }
}

/// <summary>
/// Payload of SET_RUNEPANEL, posted as one shared object. SetSelectedRunePanel points lst_Runeinfo
/// at a dictionary list, and SetSetRunPanelSkillName writes skill_name.
/// </summary>
public class stRunePanelInfo
{
	public string skill_name;
	public int skill_point;
	public List<stRuneInfo> lst_Runeinfo = new List<stRuneInfo>();
}
public class UI_HeroInfoManager : MonoBehaviour 
{
	// State ids of the hero screen: its only state is EventManager.eEventState.None (always true).
	public enum UI_HERO_EVENT_ID
	{
		UI_PANEL_HERO = (int)EventManager.eEventState.None,
	}

	static EventManager.SetState SetEventAble;

	/// <summary>
	/// Skill lists keyed by character_id. Each list is created the first time SetSkillInfo sees
	/// that id.
	/// </summary>
	Dictionary<int, List<stSkillInfo>> dic_skill_info;
	/// <summary>
	/// Rune lists keyed by the owning skill_id. Each list is created the first time SetRuneInfo
	/// sees that id.
	/// </summary>
	Dictionary<int, List<stRuneInfo>> dic_rune_info;

	/// <summary>
	/// Starts at -1 so that the first SetSelected call, even for id 0, gets past the same-id early
	/// return.
	/// </summary>
	int selected_skill_info_id = -1;
	int selected_rune_info_id = -1;
	stSkillPanelInfo skill_panel_info;
	stRunePanelInfo rune_panel_info;

	/// <summary>
	/// Open or closed flag for each of the rune, skill and status sub-panels; EventOpenPanel reads
	/// it. Awake leaves only the skill panel open.
	/// </summary>
	UI_Status _status;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy. Its GetHashCode() is the state key for every handler
	/// and for the event state.
	/// </summary>
	public static UI_HeroInfoManager instance = null;

	void Awake()
	{
		instance = this;

		dic_skill_info = new Dictionary<int, List<stSkillInfo>>();
		dic_rune_info = new Dictionary<int, List<stRuneInfo>>();
		skill_panel_info = new stSkillPanelInfo();
		rune_panel_info = new stRunePanelInfo();

		_status = new UI_Status();
		_status.SetStatus(UI_Status.HeroPanelStatus.State_Rune, false);
		_status.SetStatus(UI_Status.HeroPanelStatus.State_Skill, true);
		_status.SetStatus(UI_Status.HeroPanelStatus.State_Status, false);
		_status.SetStatus(UI_Status.HeroPanelStatus.State_Max, false);
	}

	void Start()
	{
		EventManager.EventObject eventObj;

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLICKED_SKILL_ITEM, base.gameObject);
		// Each CreateEventObject/SetEventFunc pair routes one incoming UI_EVENT to a handler,
		// under state None and keyed by this instance's hash.
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventClickedSkillItem);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_PANEL, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventOpenPanel);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLOSE_PANEL, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventClosePanel);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLICKED_RUNE_ITEM, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventClickedRuneItem);


		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_SET_SKILL_INFO, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventSetSkillInfo);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_SET_RUNE_INFO, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventSetRuneInfo);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_SET_SKILL_POINT, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventSetSkillPoint);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CHANGE_SKILL_PANEL, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventChangeSkillPanel);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_HEROPANEL_SKILL_BTN, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventHeroPanelSkillButton);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_HEROPANEL_RUNE_BTN, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventHeroPanelRuneButton);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLICKED_RUNE_INIT_BTN, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventClickedRuneInitButton);

		eventObj = EventManager.instance.CreateEventObject(EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLICKED_SKILL_INIT_BTN, base.gameObject);
		eventObj.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, EventClickedSkillInitButton);

		RegisterEventState();

		// Seed data with no events posted: character 0 gets skills 0-3, character 1 gets skills
		// 4-6 and character 2 gets skills 7-9.
		SetSkillInfo(new stSkillInfo(0, 0, "hero_01_A_02", "맹령강천0", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(0, 1, "hero_01_A_02", "맹령강천1", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(0, 2, "hero_01_A_02", "맹령강천2", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(0, 3, "hero_01_A_02", "맹령강천3", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(1, 4, "hero_01_A_02", "맹령강천4", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(1, 5, "hero_01_A_02", "맹령강천5", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(1, 6, "hero_01_A_02", "맹령강천6", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(2, 7, "hero_01_A_02", "맹령강천7", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(2, 8, "hero_01_A_02", "맹령강천8", 10, "액티브", "맹렬하게 달려간다."), false);
		SetSkillInfo(new stSkillInfo(2, 9, "hero_01_A_02", "맹령강천9", 10, "액티브", "맹렬하게 달려간다."), false);

		

		// Seeds three rune entries for each skill_id 0..9. Because they share rune_id 0,
		// each skill gets a list of 1.
		for (int i = 0; i < 10; ++i)
		{
			SetRuneInfo(new stRuneInfo(i, 0, 1, 1, 1, "가나다" + i, "발칙한룬"), false);
			SetRuneInfo(new stRuneInfo(i, 0, 1, 1, 1, "가나다" + i, "발칙한룬"), false);
			SetRuneInfo(new stRuneInfo(i, 0, 1, 1, 1, "가나다" + i, "발칙한룬"), false);
		}

		// These calls must follow the seeding because the dictionary indexers throw for a missing
		// key. The skill panel gets character 0's four skills, the rune panel gets skill 0's
		// single rune, and each call posts one SET event.
		SetSelectedSkillPanel(0, true);
		SetSelectedRunePanel(0, true);
	}

	void Update()
	{

	}

	/// <summary>
	/// Releases the event objects of the whole group and the state keyed by this instance's hash,
	/// then clears the static reference.
	/// </summary>
	void OnDestroy()
	{
		EventManager.instance.ReleaseEventObject((int)EVENTGROUP.UI_HEROINFO_MANAGER);
		EventManager.instance.ReleaseEventState(UI_HeroInfoManager.instance.GetHashCode());
		UI_HeroInfoManager.instance = null;
	}

	/// <summary>
	/// Posts the shared skill_panel_info by reference, so a listener reads whatever the object
	/// holds when it handles the event.
	/// </summary>
	public void CreateEventSetSkillPanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_SET_SKILLPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = skill_panel_info;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventSetRunePanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_SET_RUNEPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = rune_panel_info;
		EventManager.instance.RegisterEvent(newEvent);
	}

	/// <summary>
	/// This and the following Open/Close helpers post an event with a null param; listeners act on
	/// the event id alone.
	/// </summary>
	public void CreateEventOpenHeroPanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_HEROPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventOpenRunePanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_RUNEPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventCloseRunePanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLOSE_RUNEPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventOpenSkillPanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_SKILLPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventCloseSkillPanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLOSE_SKILLPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventOpenStatusPanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_OPEN_STATUSPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}

	public void CreateEventCloseStatusPanel()
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLOSE_STATUSPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
	}



	/// <summary>
	/// Posts OPEN_HEROPANEL, then an open or close event for the rune, skill and status panels in
	/// that order, based on _status. With Awake's values this is close rune, open skill, close
	/// status.
	/// </summary>
	public void EventOpenPanel(EventManager.EventParam event_param_)
	{
		CreateEventOpenHeroPanel();
        if (false == _status.GetStatus(UI_Status.HeroPanelStatus.State_Rune))
        {
			CreateEventCloseRunePanel();
        }
        else
        {
			CreateEventOpenRunePanel();
        }

		if (false == _status.GetStatus(UI_Status.HeroPanelStatus.State_Skill))
		{
			CreateEventCloseSkillPanel();
		}
		else
		{
			CreateEventOpenSkillPanel();
		}

		if (false == _status.GetStatus(UI_Status.HeroPanelStatus.State_Status))
		{
			CreateEventCloseStatusPanel();
		}
		else
		{
			CreateEventOpenStatusPanel();
		}
	}

	/// <summary>
	/// Only CLOSE_HEROPANEL is posted; no close events are sent for the sub-panels.
	/// </summary>
	public void EventClosePanel(EventManager.EventParam event_param_)
	{
		EventManager.Event newEvent;
		newEvent = EventManager.instance.CreateEvent((int)EVENTGROUP.UI_HEROINFO_MANAGER, (int)UI_EVENT.UI_HEROINFO_MANAGER_EVENT_CLOSE_HEROPANEL, EventManager.eEventDisseminate.None);
		newEvent.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		newEvent.event_param.param = null;
		EventManager.instance.RegisterEvent(newEvent);
		
	}

	/// <summary>
	/// The param is an index into the selected character's skill list, not a skill_id. For example,
	/// with character 1 selected, index 2 is skill 6, so the rune panel switches to skill 6's
	/// runes. The name is stored first so that the SET_RUNEPANEL posted by SetSelectedRunePanel
	/// carries it. If that skill is already selected, no SET event is posted, but OPEN_RUNEPANEL
	/// still is.
	/// </summary>
	public void EventClickedSkillItem(EventManager.EventParam event_param_)
	{
		if (event_param_.param == null)
		{
			return;
		}

		int param = (int)event_param_.param;
		SetSetRunPanelSkillName(skill_panel_info.lst_skillinfo[param].skillname);
		SetSelectedRunePanel(skill_panel_info.lst_skillinfo[param].skill_id, true);
		CreateEventOpenRunePanel();
	}

	public void EventClickedRuneItem(EventManager.EventParam event_param_)
	{
		if (event_param_.param == null)
		{
			return;
		}

		int param = (int)event_param_.param;
		stRuneInfo rune_info = rune_panel_info.lst_Runeinfo[param];
		
	}

	/// <summary>
	/// The param must box a value of the expected type: stSkillInfo here, stRuneInfo and int in the
	/// two handlers below.
	/// </summary>
	public void EventSetSkillInfo(EventManager.EventParam event_param_)
	{
		SetSkillInfo((stSkillInfo)event_param_.param, true);
	}

	public void EventSetRuneInfo(EventManager.EventParam event_param_)
	{
		SetRuneInfo((stRuneInfo)event_param_.param, true);
	}

	public void EventSetSkillPoint(EventManager.EventParam event_param_)
	{
		SetSkillPoint((int)event_param_.param, true);
	}

	/// <summary>
	/// The param is a character_id. Posting the current id again does nothing because of the
	/// same-id guard in SetSelectedSkillPanel.
	/// </summary>
	public void EventChangeSkillPanel(EventManager.EventParam event_param_)
	{
		SetSelectedSkillPanel((int)event_param_.param, true);
	}

	/// <summary>
	/// Closes the status panel and opens the skill panel; the rune panel's state is left unchanged.
	/// </summary>
	public void EventHeroPanelSkillButton(EventManager.EventParam event_param_)
	{
		CreateEventCloseStatusPanel();
		CreateEventOpenSkillPanel();
	}

	/// <summary>
	/// Opens the status panel and closes both the skill and rune panels.
	/// </summary>
	public void EventHeroPanelRuneButton(EventManager.EventParam event_param_)
	{
		CreateEventOpenStatusPanel();
		CreateEventCloseSkillPanel();
		CreateEventCloseRunePanel();
	}

	public void EventClickedRuneInitButton(EventManager.EventParam event_param_)
	{

	}

	public void EventClickedSkillInitButton(EventManager.EventParam event_param_)
	{

	}

	/// <summary>
	/// Creates the None-to-None state under this instance's hash with an always-true condition;
	/// every SetEventFunc registered under that key uses this state.
	/// </summary>
	public void RegisterEventState()
	{
		EventManager.instance.CreateEventState(UI_HeroInfoManager.instance.GetHashCode(), (int)EventManager.eEventState.None, (int)EventManager.eEventState.None, () => { return true; });
	}

	/// <summary>
	/// Duplicates are detected by skill_id within one character's list only, so the same skill_id
	/// under two characters yields two entries. The stored list is the one that skill_panel_info
	/// may reference, so data changes immediately; the event only prompts a redraw.
	/// </summary>
	public void SetSkillInfo(stSkillInfo info_, bool bCreateEvent = true)
	{
		if (dic_skill_info.ContainsKey(info_.character_id) == false)
		{
			dic_skill_info.Add(info_.character_id, new List<stSkillInfo>());
		}

		int index = dic_skill_info[info_.character_id].IndexOf(info_);
		if (index == -1)
		{
			dic_skill_info[info_.character_id].Add(info_);
		}
		else
		{
			dic_skill_info[info_.character_id][index] = info_;
		}

		if (false == bCreateEvent)
		{
			return;
		}

		// 현재 선택된 패널의 정보를 수정했을 경우에만 업데이트
		if (selected_skill_info_id != info_.character_id)
		{
			return;
		}
		CreateEventSetSkillPanel();
	}

	/// <summary>
	/// Same flow as SetSkillInfo, but keyed by skill_id and de-duplicated by rune_id. For example,
	/// adding rune_id 0 three times for skill 4 leaves one entry holding the last values.
	/// </summary>
	public void SetRuneInfo(stRuneInfo info_, bool bCreateEvent = true)
	{
		if (dic_rune_info.ContainsKey(info_.skill_id) == false)
		{
			dic_rune_info.Add(info_.skill_id, new List<stRuneInfo>());
		}

		int index = dic_rune_info[info_.skill_id].IndexOf(info_);
		if (index == -1)
		{
			dic_rune_info[info_.skill_id].Add(info_);
		}
		else
		{
			dic_rune_info[info_.skill_id][index] = info_;
		}

		if (false == bCreateEvent)
		{
			return;
		}

		// 현재 선택된 패널의 정보를 수정했을 경우에만 업데이트
		if (selected_rune_info_id != info_.skill_id)
		{
			return;
		}
		CreateEventSetRunePanel();
	}

	/// <summary>
	/// Unlike the info setters, this posts SET_SKILLPANEL whenever bCreateEvent is true, with no
	/// selection check.
	/// </summary>
	public void SetSkillPoint(int point_, bool bCreateEvent = true)
	{
		skill_panel_info.skillCount = point_;

		if (false == bCreateEvent)
		{
			return;
		}

		CreateEventSetSkillPanel();
	}

	/// <summary>
	/// Stores the name only; the next SET_RUNEPANEL event delivers it.
	/// </summary>
	public void SetSetRunPanelSkillName(string selected_skill_name_)
	{
		rune_panel_info.skill_name = selected_skill_name_;
	}

	/// <summary>
	/// Reselecting the current id returns before any event, even with bCreateEvent true. The
	/// indexer throws for a character with no skills. The list is assigned by reference, not
	/// copied.
	/// </summary>
	public void SetSelectedSkillPanel(int id_, bool bCreateEvent = true)
	{
		if (selected_skill_info_id == id_)
		{
			return;
		}

		selected_skill_info_id = id_;
		skill_panel_info.lst_skillinfo = dic_skill_info[selected_skill_info_id];

		if (false == bCreateEvent)
		{
			return;
		}

		CreateEventSetSkillPanel();
	}

	/// <summary>
	/// Mirrors SetSelectedSkillPanel, selecting by skill_id. A skill with no runes makes the
	/// indexer throw.
	/// </summary>
	public void SetSelectedRunePanel(int id_, bool bCreateEvent = true)
	{
		if (selected_rune_info_id == id_)
		{
			return;
		}

		selected_rune_info_id = id_;
		rune_panel_info.lst_Runeinfo = dic_rune_info[selected_rune_info_id];
		if (false == bCreateEvent)
		{
			return;
		}

		CreateEventSetRunePanel();
	}
}
