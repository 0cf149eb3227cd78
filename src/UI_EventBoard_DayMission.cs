/*
 * Runs a seven-day attendance mission panel: initUI builds the day tabs, every day's mission
 * slots, the day reward item and the all-clear reward item from table data, and stores each day's
 * slots and reward state in dicEvent_SlotInfo keyed by day 1..7. Server packets then arrive
 * through Received_UpdateUI, UpdateList_EventMission, Received_UpdateMission and
 * Received_CompleteUI, which write into those stored slots and flags and refresh the views. The
 * two CUIListView lists draw from _list_depth and _list_mission through callbacks wired in
 * Reset_QuestList, and _list_mission holds the same slot objects as the selected day's container.
 * Update_DirtyMark walks the days up to maxDay to flag tabs with claimable rewards. initUI has to
 * run before the other public calls, because they look up containers and reward objects that it
 * creates.
 */
#define ENABLE_LOGS2

using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using MMO;

/// <summary>
/// 출석 이벤트 
/// </summary>
public class UI_EventBoard_DayMission : MonoBehaviour
{

	#region 내부 변수

	/// <summary>
	/// Widget references found by child path in initWidget and cached; tran_itemBig and
	/// tran_itemBig_FinalAll are the parents under which the reward prefab instances obj_itemBig
	/// and obj_itemBig_FinalAll get created.
	/// </summary>
	private UITexture tex_bg;
	private UILabel lbl_text_top_title;
	private UILabel lbl_text_top_date;
	private UILabel lbl_text_final;
	private UILabel lbl_text_finalAll;
	private UIScrollView scroll_mission;
	private UIGrid grid_mission;
	private UIScrollView scroll_depth0;
	private UIGrid grid_depth0;
	private Transform tran_itemBig;
	private GameObject obj_itemBig;
	private Transform tran_itemBig_FinalAll;
	private GameObject obj_itemBig_FinalAll;

	// 외부 리소스
	private Texture texture_bg;

	/// <summary>
	/// One prefab serves both the day reward item and the all-clear reward item; SetRewardFinal and
	/// SetRewardFinalAll each create their own instance from it.
	/// </summary>
	private const string SLOT_EVENT_REWARD_ITEMBIGSMALL = "Prefabs/OutGame/EventBoard/Reward_Item_BigSmall";

	// 상단 Information에 들어가는 list
	private List<EventMissionDepth0> _list_depth = new List<EventMissionDepth0>();

	// Mission에 들어가는 list
	private List<EventMissionSlot> _list_mission = new List<EventMissionSlot>();

	// 이벤트 관련 자료들
	public CUIListView listSV_Depth0;
	/// <summary>
	/// Both lists are used without a null check in Reset_QuestList, Destroy and the refresh calls,
	/// so they must be assigned before initWidget runs.
	/// </summary>
	public CUIListView listSV_Mission;

	/// <summary>
	/// Table data kept as received by initUI; the per-day containers are built from it once.
	/// </summary>
	public CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY _receivedParam_attendMission;
	public List<CSPACKET_TABLE_EVENT_MISSION_LIST> _receivedParam_eventMission;

	// Max day
	private int maxDay;
	/// <summary>
	/// maxDay is the current event day clamped to 1..7, or 0 before initUI or when initUI gets a
	/// day below 1; selectDay is the day whose missions are shown, and it starts equal to maxDay.
	/// </summary>
	private int selectDay;
	/// <summary>
	/// Set from the attendance table's eventID in initUI, then replaced by the packet's
	/// event_mission_ID in Received_UpdateUI.
	/// </summary>
	public int event_subID;
	/// <summary>
	/// Recomputed from scratch by every Update_DirtyMark call.
	/// </summary>
	public bool dirtyMark;

	// 이벤트 매핑
	private Dictionary<int, EventMissonDayContainer> dicEvent_SlotInfo = new Dictionary<int, EventMissonDayContainer>();
	/// <summary>
	/// isFinalAllReward records whether the all-clear reward has been claimed.
	/// UpdateList_EventMission rewrites it from update packets, and SetComplete_FinalEventMission
	/// sets it on a complete packet with day 0 and mission 0.
	/// </summary>
	private bool isFinalAllReward;
	/// <summary>
	/// Set only by UpdateList_EventMission(Receive_Event_ChangeInfo); read and cleared by
	/// Received_UpdateMission.
	/// </summary>
	private bool valueChange;

	#endregion

	#region 함수

	/// <summary>
	/// Caches the widgets only on the first call, then resets both day counters and the dirty flag,
	/// empties the mission lists and hides the panel. dicEvent_SlotInfo is left as is, and
	/// AddList_EventMission only adds days not yet present, so a second initUI keeps the day
	/// containers from the first.
	/// </summary>
	public void initWidget()
	{
		if (tex_bg == null) {
			tex_bg = this.transform.Find ("Frame/spt_bg").GetComponent<UITexture>();
		}

		if (lbl_text_top_title == null) {
			lbl_text_top_title = this.transform.Find ("Frame/Top/lbl_text").GetComponent<UILabel>();
		}

		if (lbl_text_top_date == null) {
			lbl_text_top_date = this.transform.Find ("Frame/Top/lbl_date").GetComponent<UILabel>();
		}

		if (lbl_text_final == null) {
			lbl_text_final = this.transform.Find ("Frame/Reward_Final/BG/lbl_text").GetComponent<UILabel>();
		}

		if (lbl_text_finalAll == null) {
			lbl_text_finalAll = this.transform.Find ("Frame/Reward_Final/BG/lbl_text_final").GetComponent<UILabel>();
		}

		if (scroll_mission == null) {
			scroll_mission = this.transform.Find ("Frame/Day_Mission").GetComponent<UIScrollView>();
		}

		if (grid_mission == null) {
			grid_mission = this.transform.Find ("Frame/Day_Mission/Grid").GetComponent<UIGrid>();
		}

		if (scroll_depth0 == null) {
			scroll_depth0 = this.transform.Find ("Frame/Day_Depth0").GetComponent<UIScrollView>();
		}

		if (grid_depth0 == null) {
			grid_depth0 = this.transform.Find ("Frame/Day_Depth0/Grid").GetComponent<UIGrid>();
		}

		if (tran_itemBig == null) {
			tran_itemBig = this.transform.Find("Frame/Reward_Final/tran_item").GetComponent<Transform>();
		}

		if (tran_itemBig_FinalAll == null) {
			tran_itemBig_FinalAll = this.transform.Find("Frame/Reward_Final/tran_item_final").GetComponent<Transform>();
		}

		// These stay 0 if initUI returns early, and Update_DirtyMark then skips every day because
		// dayCnt > maxDay.
		maxDay = 0;
		selectDay = 0;
		dirtyMark = false;

		Reset_QuestList();
		SetVisible(false);
	}

	/// <summary>
	/// Destroys both reward item instances and nulls the references, so a later SetRewardFinal or
	/// SetRewardFinalAll creates fresh ones instead of reusing destroyed objects.
	/// </summary>
	public void Release()
	{
		Reset_QuestList ();
		dicEvent_SlotInfo.Clear();
		Destroy (obj_itemBig);
		obj_itemBig = null;
		Destroy (obj_itemBig_FinalAll);
		obj_itemBig_FinalAll = null;
	}

	/// <summary>
	/// Quest list UI 초기화
	/// </summary>
	private void Reset_QuestList()
	{ 
		// Each rebuild starts here, because Set_Slot appends without a duplicate check; without
		// this clear, rebuilding a day would list its slots twice.
		_list_depth.Clear();

		listSV_Depth0.Clear();

		if (listSV_Depth0 != null)
		{
			// Both callbacks read the backing lists at call time, so refreshing the view after
			// changing _list_depth or _list_mission is enough to redraw.
			listSV_Depth0.OnUpdateItem = (index, go) => {
				OnUpdateMissionDepth0(index, go);
			};
			listSV_Depth0.OnGetItemCount = () => {
				return OnGetMissionDepth0Count();
			};

			// 초기화.
			listSV_Depth0.Init( false );
		}

		listSV_Mission.Clear();

		_list_mission.Clear();

		if (listSV_Mission != null)
		{
			listSV_Mission.OnUpdateItem = (index, go) => {
				OnUpdateMissionSlot(index, go);
			};
			listSV_Mission.OnGetItemCount = () => {
				return OnGetMissionSlotCount();
			};

			// 초기화.
			listSV_Mission.Init( false );
		}
	}

	/// <summary>
	/// This parameterless private overload is separate from the one-argument calls inside it, which
	/// resolve to Unity's static Object.Destroy for the reward instances. It does the same cleanup
	/// as Release and also clears both list views.
	/// </summary>
	private void Destroy()
	{
		listSV_Depth0.Clear();
		listSV_Mission.Clear();
		_list_depth.Clear();
		_list_mission.Clear();
		dicEvent_SlotInfo.Clear();
		Destroy( obj_itemBig );
		obj_itemBig = null;
		Destroy (obj_itemBig_FinalAll);
		obj_itemBig_FinalAll = null;
	}

	/// <summary>
	/// 업데이트 입장시 서버로부터 받았을 정보를 업데이트
	/// </summary>
	private void UpdateEventMissionSlotInfo(CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO _dayInfo)
	{
		// Copies one day's server values into the slots currently in _list_mission, matched by
		// mission ID; missions of other days find no slot and are ignored. isReward equal to 1
		// counts as rewarded, and any other value does not.
		bool isReward = false;

		for (int i = 0; i < _dayInfo.listMission.Count; i++) {
			isReward = _dayInfo.listMission[i].isReward == 1 ? true : false;
			SetEventMissionSlotInfo((int)_dayInfo.listMission [i].mission_ID, (int)_dayInfo.listMission [i].value, isReward);
		}
		listSV_Mission.Refresh();
		
	}

	/// <summary>
	/// 상단의 day 이벤트 보상 일괄 보상 처리
	/// </summary>
	private void SetComplete_FinalEventMission(Receive_Event_Complete _packet)
	{
		// Mission ID 0 marks a day reward (dayConstant above 0) or the all-clear reward
		// (dayConstant 0). The day's container is only flagged when that day is the selected one;
		// for example, day 3 completing while selectDay is 5 leaves day 3's isDayReward unchanged
		// here.
		if (_packet.dayConstant == selectDay && _packet.missionID == 0)
		{
			EventMissonDayContainer _container = FindEventDayMissionContainer ((int)_packet.dayConstant);
			if (_container == null) {
				return;
			}

			_container.isDayReward = true;
		}

		if (_packet.dayConstant == 0 && _packet.missionID == 0)
		{
			isFinalAllReward = true;
		}
	}

	/// <summary>
	/// 이벤트 미션 보상 complete
	/// </summary>
	private void SetComplete_EventMission(int _missionID)
	{
		// The value is pushed up to tableCondition so the slot shows full progress once received;
		// the view refresh follows whether or not a slot matched.
		EventMissionSlot _info = GetEventMissionSlotInfo (_missionID);

		if(_info != null){
			_info.value = _info.tableCondition;
			_info.isReward = true;
			_info.status = eEventRewardStatus.RECEIVED;
		}

		listSV_Mission.Refresh();
	}

	/// <summary>
	/// 이벤트 미션 업데이트 설정
	/// </summary>
	private bool SetEventMissionSlotInfo(int _missionID, int _value, bool isReward, bool _statusChange = false)
	{
		// Returns true when the value or the reward flag differs from what is stored, then derives
		// the status. Rewarded gives RECEIVED; otherwise a value at or above tableCondition gives
		// READY_ACTIVE. For example, with tableCondition 5, value 5 gives READY_ACTIVE and value 4
		// gives READY_INACTIVE. Only the shown day's slots are searched, but they are the
		// container's objects, so the container changes too.
		bool isChange = false;
		EventMissionSlot _info = GetEventMissionSlotInfo (_missionID);

		if(_info != null){
			if (_info.value != _value || _info.isReward != isReward) {
				isChange = true;
			}
			_info.value = _value;
			_info.isReward = isReward;

			if (isReward) {
				// A rewarded mission shows as RECEIVED on every update path, _statusChange or not.
				_info.status = eEventRewardStatus.RECEIVED;
			} else{
				// A value above the condition also counts as ready, for example 7 against 5.
				if (_info.tableCondition <= _value) {
					_info.status = eEventRewardStatus.READY_ACTIVE;
				} else {
					_info.status = eEventRewardStatus.READY_INACTIVE;
				}
			}
		}
		return isChange;
	}

	/// <summary>
	/// Linear search that returns the first slot with a matching ID, or null when the shown day has
	/// no such mission.
	/// </summary>
	private EventMissionSlot GetEventMissionSlotInfo(int _missionID)
	{
		for (int i = 0; i < _list_mission.Count; i++) {
			if (_list_mission [i].missionID == _missionID) {
				return _list_mission [i];
			}
		}

		return null;
	}

	/// <summary>
	/// List 안에 _startID ~ _endID 값을 찾아서 EventMission으로 리턴하자
	/// </summary>
	private List<EventMissionSlot> FindEventMission(List<EventMissionSlot> _lst_source, int _startID, int _endID)
	{
		// Both bounds are inclusive: start 101 and end 105 select IDs 101 through 105. The result
		// is a new list holding the same slot objects, so a slot whose ID falls in two days'
		// ranges is shared by both containers. No match gives an empty list, not null.
		List<EventMissionSlot> _lstResult = new List<EventMissionSlot> ();

		for (int i = 0; i < _lst_source.Count; i++) {
			if (_startID <= _lst_source [i].missionID && _endID >= _lst_source [i].missionID) {
				_lstResult.Add (_lst_source [i]);
			}
		}

		return _lstResult;
	}

	/// <summary>
	/// Returns null for a day with no container, including 0 or any day above 7.
	/// </summary>
	private EventMissonDayContainer FindEventDayMissionContainer(int _day)
	{
		EventMissonDayContainer _container = null;

		if (dicEvent_SlotInfo.TryGetValue (_day, out _container)) {
			return _container;
		}
		
		return null;
	}

	/// <summary>
	/// Null for a missing day; SetMission_Slot treats a null list as nothing to add.
	/// </summary>
	private List<EventMissionSlot> FindEventMission(int _day)
	{
		if (dicEvent_SlotInfo == null) {
			return null;
		}

		if (!dicEvent_SlotInfo.ContainsKey(_day)) {
			return null;
		}
		
		return dicEvent_SlotInfo [_day].listMissionSlots;
	}

	/// <summary>
	/// A missing day reads as not yet rewarded.
	/// </summary>
	private bool FindEventMissionFinalReward(int _day)
	{
		if (dicEvent_SlotInfo == null) {
			return false;
		}
		
		if (!dicEvent_SlotInfo.ContainsKey (_day)) {
			return false;
		}
		
		return dicEvent_SlotInfo [_day].isDayReward;
	}

	/// <summary>
	/// 최초 1회 초기화
	/// </summary>
	public void initUI(int _maxDay, int _eventID
	                   , CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY _attendMission
	                   , List<CSPACKET_TABLE_EVENT_MISSION_LIST> _lst_eventMission)
	{
		// initWidget runs first, so every initUI also hides the panel and empties the lists before
		// rebuilding.
		initWidget();
		_receivedParam_attendMission = _attendMission;
		_receivedParam_eventMission = _lst_eventMission;
		event_subID = (int)_attendMission.eventID;

		// A day below 1 returns with the panel still hidden and no day containers built.
		if (_maxDay <= 0) {
			return;
		}
	
		// Days above 7 clamp to 7: an input of 9 gives maxDay 7 and selectDay 7; an input of 4
		// stays 4.
		if (_maxDay > 7)
		{
			maxDay = 7;
			selectDay = maxDay;
		}
		else
		{
			maxDay = _maxDay;
			selectDay = maxDay;
		}

		// BG DataTable에서 넣어주자
		SetBG(_attendMission.str_Popup_Desc_BG);

		// Top의 Title Text Local + Date
		SetTop(CommonMethod.GetLocalText (_attendMission.str_Popup_TitleID), CommonMethod.GetLocalText(_attendMission.str_Event_Time));
 
		// 상단 Day 7 보상 값
		int _dayIndex_maxDay = maxDay - 1;
		// day_missionInfo is indexed from 0, so day N is entry N-1; the day loop below reads
		// entries 0 through 6, so the table needs all seven.
		CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY _itemInfo = _attendMission.day_missionInfo[_dayIndex_maxDay];
		EventRewardInfo _finalRewardInfo = new EventRewardInfo(_itemInfo.reward_type, (int)_itemInfo.reward_item, (int)_itemInfo.reward_count
		                                                       , maxDay, _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.BIG_SMALL);

		SetRewardFinal (_finalRewardInfo);

		// 상단 Information 값
		List<EventMissionDepth0> _lstDepth = new List<EventMissionDepth0>();

		// Days before maxDay show RECEIVED, maxDay shows PROGRESS and later days show
		// READY_INACTIVE; with maxDay 3, days 1-2 are RECEIVED, day 3 PROGRESS and days 4-7
		// READY_INACTIVE. No today flag is passed in this first build.
		for (int i = 0; i < 7; i++)
		{
			if (maxDay == i+1)
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.PROGRESS));
			}
			else if (maxDay > i+1)
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.RECEIVED));
			}
			else
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.READY_INACTIVE));
			}
		}

		SetMission_Depth(_lstDepth);

		// Mission에 들어갈 정보
		List<EventMissionSlot> _lstMissionSlot = new List<EventMissionSlot>();

		// day 관계없이 mission 리스트 정보를 일괄적으로 담는다 - start
		for (int i = 0; i < _lst_eventMission.Count; i++) {
			// One slot is built per table row regardless of day; the reward's day argument i+1 is
			// the row position, not the event day.
			CSPACKET_TABLE_EVENT_MISSION_LIST _missionInfo = _lst_eventMission[i];

			// 목적지
			string _mDest = CommonMethod.GetLocalText (_missionInfo.str_mission_Desc, _missionInfo.mission_tablecount.ToString ());

			// Every slot starts READY_INACTIVE with value untouched here; status is only derived
			// later by SetEventMissionSlotInfo.
			_lstMissionSlot.Add (new EventMissionSlot(_eventID, (int)_missionInfo.mission_ID, CommonMethod.GetLocalText(_missionInfo.str_mission_Title)
			                                         , _mDest, (int)_missionInfo.mission_tablecount
			                                         , new EventRewardInfo(_missionInfo.reward_type_1, (int)_missionInfo.reward_item_1, (int)_missionInfo.reward_count_1
			                                                                                                       , i+1, _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.TINY)
			                                         , eEventRewardStatus.READY_INACTIVE));
		}
		// day 관계없이 mission 리스트 정보를 일괄적으로 담는다 - end

		// 먼저 TotalLIst를 돌면서 day를 Dictionary에 담자
		for (int i = 0; i < 7; i++) {
			// Each day's mission_start..mission_end range picks its slots out of the full list
			// built above.
			CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY _missionInfo = _attendMission.day_missionInfo[i];
			// mission start와 end 값에 맞는 list를 추출하자
			List<EventMissionSlot> _lst_MSlot = FindEventMission(_lstMissionSlot, (int)_missionInfo.mission_start, (int)_missionInfo.mission_end);

			EventRewardInfo _dayRInfo = new EventRewardInfo(_missionInfo.reward_type, (int)_missionInfo.reward_item, (int)_missionInfo.reward_count
			                                                , i+1, _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.BIG_SMALL);

			// Day rewards start unclaimed; UpdateList_EventMission sets the real flag from the
			// server.
			AddList_EventMission((i+1), _dayRInfo, false, _lst_MSlot);
		}

		// 최초 1회 Mission에 들어갈 정보를 받고 setting
		List<EventMissionSlot> _lst_missionContainer = FindEventMission (maxDay);
		// The view starts on the current day's missions, so _list_mission and that day's container
		// hold the same slot objects.
		SetMission_Slot (_lst_missionContainer);

		// Final All 정보
		CSPACKET_TABLE_EVENT_ATTEND_DAY _allInfo = _attendMission.allclear_rewardInfo;
		// The all-clear reward uses day 0, the same day value that complete packets use for it.
		EventRewardInfo _finalAllRewardInfo = new EventRewardInfo((int)_allInfo.reward_type, (int)_allInfo.reward_item, (int)_allInfo.reward_count
		                                                          , 0, _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.BIG_SMALL);
		SetRewardFinalAll (_finalAllRewardInfo);

		SetVisible(true);
	}

	/// <summary>
	/// 보상 받은 후 정보 갯신
	/// </summary>
	public void Received_UpdateUI(CSPACKET_EVENT_ATTEND_MISSION eventMission)
	{
		// maxDay never exceeds 7 by this point, so this check changes nothing on the usual paths.
		if (maxDay > 7)
		{
			maxDay = 7;
			selectDay = maxDay;
		}

		// From here on event_subID holds the packet's ID rather than the table's eventID.
		event_subID = (int)eventMission.event_mission_ID;

		// As in initUI, a day below 1 leaves the panel as it is.
		if (eventMission.dayNow < 1)
		{
			return;
		}

		// Max day 체크
		if (eventMission.dayNow > 7)
		{
			// dayNow is also used to index attend_dayInfo, so it is clamped to 7 here; a dayNow of
			// 0 returns above.
			maxDay = 7;
			selectDay = maxDay;
		}
		else
		{
			// For example, dayNow 5 gives maxDay 5 and selectDay 5, so any other selected day is
			// dropped back to today.
			maxDay = (int)eventMission.dayNow;
			selectDay = maxDay;
		}

		// 상단 Information 값
		Reset_QuestList();

		// Marks the current day's tab as today; the status rule is the same as in initUI.
		bool bToday = false;

		List<EventMissionDepth0> _lstDepth = new List<EventMissionDepth0>();
		for (int i = 0; i < 7; i++)
		{
			if (i + 1 == maxDay)
			{
				bToday = true;
			}
			else
			{
				bToday = false;
			}

			if (maxDay == i+1)
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.PROGRESS, bToday));
			}
			else if (maxDay > i+1)
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.RECEIVED, bToday));
			}
			else
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.READY_INACTIVE, bToday));
			}
		}

		SetMission_Depth(_lstDepth);

		// Mission에 들어갈 정보 갱신
		List<EventMissionSlot> _lst_MSlot = FindEventMission (maxDay);
		// _list_mission is refilled with the current day's container slots before their values are
		// updated.
		SetMission_Slot (_lst_MSlot);

		// Mission 정보 setting
		UpdateList_EventMission (eventMission);

		// Update 실행 _attendInfo는 module에 저장되어 있고 해당 list_mission을 다시 설정함
		int _dayIndex_maxDay = (int)maxDay - 1;
		// attend_dayInfo is indexed by maxDay - 1, so it needs at least maxDay entries.
		CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO _eventAttendInfo = eventMission.attend_dayInfo[_dayIndex_maxDay];
		// Runs after UpdateList_EventMission because that pass copies only values and reward flags
		// into the containers; this call recomputes the statuses of the shown slots.
		UpdateEventMissionSlotInfo(_eventAttendInfo);

		// Day 갯신 보상 update
		UpdateRewardFinal (selectDay);
		// FinalAll 보상 update
		UpdateRewardFinalAll ();

		// 마크 달기
		Update_DirtyMark ();
	}

	/// <summary>
	/// 보상 후 complete 요청 받았을 때
	/// </summary>
	public void Received_CompleteUI(Receive_Event_Complete _packet)
	{
		// 이벤트 미션 변경
		SetComplete_EventMission ((int)_packet.missionID);
		// 상단의 Day 이벤트 미션 보상 완료
		SetComplete_FinalEventMission (_packet);
		// Day Reward 와 AllReward새로고침
		UpdateRewardFinal (selectDay);
		// Order matters: the completion flags are set first so the reward items read the new
		// state.
		UpdateRewardFinalAll ();

		// Mission ID 0 with a day above 0 is a day reward, so the big item is forced to RECEIVED
		// even when the complete was for a day other than the one shown.
		if (_packet.missionID == 0)
		{
			if (_packet.dayConstant > 0 && obj_itemBig != null)
			{
				UI_EventBoard_RewardItem _info = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
				if (_info != null) {
					_info.Update_UI(eEventRewardStatus.RECEIVED, maxDay);
				}
			}
		}
		else if((int)_packet.missionID > 0)
		{
			// Repeats the value and status update from SetComplete_EventMission for mission
			// rewards tied to a day.
			if (_packet.dayConstant > 0) {
				EventMissionSlot _mInfo = GetEventMissionSlotInfo ((int)_packet.missionID);

				if(_mInfo != null){
					_mInfo.value = _mInfo.tableCondition;
					_mInfo.status = eEventRewardStatus.RECEIVED;
				}
			} 
			else if (_packet.dayConstant == 0)
			{
				// A mission ID above 0 with day 0 marks the all-clear item as received.
				if(obj_itemBig_FinalAll != null)
				{
					UI_EventBoard_RewardItem _info2 = obj_itemBig_FinalAll.GetComponent<UI_EventBoard_RewardItem>();
					if (_info2 != null) {
						_info2.Update_UI(eEventRewardStatus.RECEIVED, maxDay);
					}
				}
			}
		}

		// 마크 달기
		Update_DirtyMark ();

		// Redraws after the dirty pass, which may also sort the list through UpdateRewardFinal.
		listSV_Mission.Refresh ();
	}

	/// <summary>
	/// 서버로부터 받은 이벤트 업데이트 정보
	/// </summary>
	public void Received_UpdateMission(List<CSPACKET_EVENT_MISSION> _lst_changeMission)
	{
		// Each changed mission is applied to the shown day's slots. Refresh and the dirty recount
		// only happen when valueChange is set, and only
		// UpdateList_EventMission(Receive_Event_ChangeInfo) sets it, so that call has to come
		// first for a change to be redrawn.
		bool _complete;

		for (int i = 0; i < _lst_changeMission.Count; i++) {
			_complete = _lst_changeMission [i].isReward == 1 ? true : false;
			SetEventMissionSlotInfo ((int)_lst_changeMission [i].mission_ID, (int)_lst_changeMission [i].value, _complete, true);
		}

		if (valueChange) {
			Update_DirtyMark();
			valueChange = false;
			listSV_Mission.Refresh();
		}
	}

	/// <summary>
	/// 미션 슬롯 설정
	/// </summary>
	public void ChangeSelectDay_UpdateUI(int _day)
	{
		// 상단 Information 값
		selectDay = _day;
		// selectDay changes but maxDay does not, so the tab statuses still follow the current day
		// and only the today flag moves to _day.
		Reset_QuestList();

		bool bToday = false;

		List<EventMissionDepth0> _lstDepth = new List<EventMissionDepth0>();
		for (int i = 0; i < 7; i++)
		{
			// Highlights the chosen tab; with _day 2 and maxDay 4, tab 2 is flagged while tab 4
			// keeps PROGRESS.
			if (i + 1 == _day)
			{
				bToday = true;
			}
			else
			{
				bToday = false;
			}
			
			if (maxDay == i+1)
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.PROGRESS, bToday));
			}
			else if (maxDay > i+1)
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.RECEIVED, bToday));
			}
			else
			{
				_lstDepth.Add(new EventMissionDepth0(maxDay, i+1, eEventRewardStatus.READY_INACTIVE, bToday));
			}
		}
		
		SetMission_Depth(_lstDepth);
		
		// Mission에 들어갈 정보 갱신
		EventMissonDayContainer _container = FindEventDayMissionContainer (_day);
		// _day must be a key of dicEvent_SlotInfo, which after initUI means 1 to 7; any other day
		// leaves _container null at this point.
		List<EventMissionSlot> _lst_MSlot = _container.listMissionSlots;
		SetMission_Slot (_lst_MSlot);
		
		// Mission 정보 setting
		for (int i = 0; i < _lst_MSlot.Count; i++) {
			// Re-applies each slot's own stored value so statuses are derived for this day; the
			// slots come from the container, so a value from a change packet shows here.
			SetEventMissionSlotInfo(_lst_MSlot[i].missionID, _lst_MSlot[i].value, _lst_MSlot[i].isReward, true);
		}
 
		// 마크 달기
		Update_DirtyMark ();

		listSV_Mission.Reset ();
	}

	private void SetBG(string strPath)
	{
		// 배경 이미지 갱신
		texture_bg = AssetBundleManager.instance.Load(strPath) as Texture;
		
		// A failed load leaves the previous background in place.
		if (texture_bg == null)
		{
			return;
		}
		
		tex_bg.mainTexture = texture_bg;
	}

	private void SetTop(string strTitle, string strDate)
	{
		lbl_text_top_title.text = strTitle;
		lbl_text_top_date.text = strDate;
		// Both reward captions use fixed text keys, whatever the table supplies.
		lbl_text_final.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ClearReward");
		lbl_text_finalAll.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ClearReward_All"); 
	}

	public void SetVisible(bool _visible)
	{
		this.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// 상단 Day_7에 들어갈 보상들 
	/// </summary>
	private void SetRewardFinal(EventRewardInfo _info)
	{
		// The item is instantiated once and afterwards only re-initialised, so later calls replace
		// what it shows without creating new objects.
		if (_info == null)
		{
			return;
		}
		
		if (obj_itemBig == null)
		{
			GameObject asset = AssetBundleManager.instance.Load(SLOT_EVENT_REWARD_ITEMBIGSMALL, true) as GameObject;
			if (asset == null)
			{
				return;
			}

			// NGUITools.AddChild instantiates the prefab under tran_itemBig; if the load gives no
			// GameObject, nothing is created and the next call tries again.
			obj_itemBig = NGUITools.AddChild(tran_itemBig.gameObject, asset);

			if (obj_itemBig != null)
			{
				UI_EventBoard_RewardItem _info2 = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
				if (_info2 != null) {
					_info2.initUI(_info);
				}
			}
		}
		else
		{
			if (obj_itemBig != null)
			{
				UI_EventBoard_RewardItem _info2 = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
				if (_info2 != null) {
					_info2.initUI(_info);
				}
			}
		}
	}

	/// <summary>
	/// 서버로부터 이벤트 미션 complete 했을 때 보상 day_7 업데이트
	/// </summary>
	private void UpdateRewardFinal(int _dayConstant)
	{
		// Acts only for the selected day. Update_DirtyMark calls this for every day, and all but
		// selectDay return here.
		if (_dayConstant != selectDay) {
			return;
		}

		LogMgr.LogWarning(LogEnum.Default, "[이벤트] RewardFinal의 Day = {0}", _dayConstant.ToString());

		// 미션 갯수에 따른 complete 상태 파악을 위해 체크
		int _rewardCount = 0;

		// Counts the claimed missions of that day to decide whether the day reward can be taken.
		List<EventMissionSlot> _lst_MSlot = FindEventMission (_dayConstant);

		if(_lst_MSlot != null){
			for (int i = 0; i < _lst_MSlot.Count; i++) {
				if (_lst_MSlot [i].isReward) {
					_rewardCount++;
				}
			}
		}
 
		if (obj_itemBig == null) {
			return;
		}

		UI_EventBoard_RewardItem _item_info = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();

		if (_item_info == null) {
			return;
		}

		EventMissonDayContainer _container = FindEventDayMissionContainer (_dayConstant);
		// The big item is re-initialised with this day's reward info, so switching days switches
		// the displayed day reward.
		SetRewardFinal (_container.dayRewardInfo);

		bool _isDayReward = FindEventMissionFinalReward (_dayConstant);

		// 이벤트 일자에 해당하는 Slot이 모두 complete라면 ReadyActive
		if (_rewardCount == _list_mission.Count) {
			if (_isDayReward) {
				_item_info.Update_UI(eEventRewardStatus.RECEIVED, _dayConstant);
			} else {
				_item_info.Update_UI(eEventRewardStatus.READY_ACTIVE, _dayConstant);
			}
		} else {
			_item_info.Update_UI(eEventRewardStatus.READY_INACTIVE, _dayConstant);
		}

		// Sorting happens whenever the selected day's reward item is updated, so list order can
		// change after any update packet.
		SortListMission ();

		listSV_Mission.Refresh ();
	}

	private void SortListMission()
	{
		// 정렬 방식 [ 활성화, 진행중, 비활성화, 완료 ]
		List<EventMissionSlot> _lstComplete = new List<EventMissionSlot>();
		List<EventMissionSlot> _lstActive = new List<EventMissionSlot>();
		List<EventMissionSlot> _lstInactive = new List<EventMissionSlot>();
		List<EventMissionSlot> _lstProgress = new List<EventMissionSlot>();

		// Slots are grouped by status and then laid out as active, in progress, inactive,
		// received; within each group the previous order is kept.
		for (int i = 0; i < _list_mission.Count; i++) {
			switch (_list_mission[i].status)
			{
			case eEventRewardStatus.READY_INACTIVE:		_lstInactive.Add(_list_mission[i]);			break;
			case eEventRewardStatus.READY_ACTIVE:		_lstActive.Add(_list_mission[i]);			break;
			case eEventRewardStatus.PROGRESS:			_lstProgress.Add(_list_mission[i]);			break;
			case eEventRewardStatus.RECEIVED:			_lstComplete.Add(_list_mission[i]);			break;
			}
		}

		_list_mission.Clear();
		_list_mission.AddRange(_lstActive);
		_list_mission.AddRange(_lstProgress);
		_list_mission.AddRange(_lstInactive);
		_list_mission.AddRange(_lstComplete);
	}

	/// <summary>
	/// 상단 7일치 보상 해당 아이템
	/// </summary>
	private void SetRewardFinalAll(EventRewardInfo _info)
	{
		if (_info == null)
		{
			return;
		}
		
		// Created once like the day item, then re-initialised with new info on later calls.
		if (obj_itemBig_FinalAll == null)
		{
			GameObject asset = AssetBundleManager.instance.Load(SLOT_EVENT_REWARD_ITEMBIGSMALL, true) as GameObject;
			if (asset == null)
			{
				return;
			}

			obj_itemBig_FinalAll = NGUITools.AddChild(tran_itemBig_FinalAll.gameObject, asset);

			if (obj_itemBig != null)
			{
				UI_EventBoard_RewardItem _info2 = obj_itemBig_FinalAll.GetComponent<UI_EventBoard_RewardItem>();
				if (_info2 != null) {
					_info2.initUI(_info);
				}
			}
		}
		else
		{

			if (obj_itemBig_FinalAll != null)
			{
				UI_EventBoard_RewardItem _info2 = obj_itemBig_FinalAll.GetComponent<UI_EventBoard_RewardItem>();
				if (_info2 != null) {
					_info2.initUI(_info);
				}
			}
		}
	}

	/// <summary>
	/// FinalAll 보상 Update
	/// </summary>
	private void UpdateRewardFinalAll()
	{

		if (obj_itemBig_FinalAll == null) {
			return;
		}

		UI_EventBoard_RewardItem _item_info = obj_itemBig_FinalAll.GetComponent<UI_EventBoard_RewardItem>();
		
		if (_item_info == null) {
			return;
		}

		bool _isFinal = false;
		// Stops at the first day whose reward is unclaimed, so _isFinal ends true only when all
		// seven days have isDayReward set.
		for (int i = 1; i <= 7; i++) {
			_isFinal = FindEventMissionFinalReward(i);

			if(!_isFinal)
			{
				break;
			}
		}

		// All days claimed gives READY_ACTIVE until the all-clear reward itself is claimed, then
		// RECEIVED.
		if (_isFinal) {
			if (isFinalAllReward) {
				_item_info.Update_UI (eEventRewardStatus.RECEIVED, 0);
			} else {
				_item_info.Update_UI (eEventRewardStatus.READY_ACTIVE, 0);
			}
		} else {
			_item_info.Update_UI(eEventRewardStatus.READY_INACTIVE, 0);
		}
	}

	#region Depth0 와 Mission Slot들 초기화
	/// <summary>
	/// 일일 미션 depth0 - 좌측 리스트
	/// </summary>
	private void SetMission_Depth(List<EventMissionDepth0> _depthList)
	{
		// A null entry stops the loop, leaving the rest unadded and skipping the refresh.
		if (_depthList == null)
		{
			return;
		}

		for (int i = 0; i < _depthList.Count; i++)
		{
			if (_depthList[i] == null)
			{
				LogMgr.Log(LogEnum.Default, "[EventBoard_DayMission] Add EventMissionDepth0 Null");
				return;
			}

			Set_Depth0(_depthList[i]);
		}
		
		listSV_Depth0.Refresh();
	}

	private void Set_Depth0(EventMissionDepth0 _rInfo)
	{
		// Skips an entry the list already contains; Reset_QuestList clears the list before each
		// rebuild.
		if (!_list_depth.Contains(_rInfo))
		{
			_list_depth.Add(_rInfo);
		}
	}

	private void OnUpdateMissionDepth0(int index, GameObject obj)
	{
		if (index > _list_depth.Count)
		{
			LogMgr.LogWarning(LogEnum.Default, "[EventBoard_DayMission] Depth0 index가 없습니다. - {0}", index);
			return;
		}

		UI_EventBoard_DayMission_Depth0 _info = obj.GetComponent<UI_EventBoard_DayMission_Depth0>();
		
		if (_info != null)
		{
			// Each tab item is initialised from its entry every time the list view draws it.
			_info.initUI(_list_depth[index]);
		}
	}
	
	public int OnGetMissionDepth0Count()
	{
		return _list_depth.Count;
	}
 
	/// <summary>
	/// slot list 설정
	/// </summary>
	private void SetMission_Slot(List<EventMissionSlot> _slotList)
	{
		// A null list, as FindEventMission returns for a missing day, adds nothing and skips the
		// refresh.
		if (_slotList == null)
		{
			return;
		}
		
		for (int i = 0; i < _slotList.Count; i++)
		{
			if (_slotList[i] == null)
			{
				LogMgr.Log(LogEnum.Default, "[EventBoard_DayMission] Add EventMissionSlot Null");
				return;
			}
			
			Set_Slot(_slotList[i]);
		}
		
		listSV_Mission.Refresh();
	}
	
	private void Set_Slot(EventMissionSlot _rInfo)
	{
		// Appends the container's own slot object, so edits made through _list_mission also change
		// the day's container.
		_list_mission.Add(_rInfo);
	}
	
	private void OnUpdateMissionSlot(int index, GameObject obj)
	{
		if (index > _list_mission.Count)
		{
			LogMgr.LogWarning(LogEnum.Default, "[EventBoard_DayMission] Slot index가 없습니다. - {0}", index);
			return;
		}
		
		UI_EventBoard_DayMission_Slot _info = obj.GetComponent<UI_EventBoard_DayMission_Slot>();
		
		if (_info != null)
		{
			// Every slot gets the current day, not the selected one, alongside its data.
			_info.initUI(maxDay, _list_mission[index]);
		}
	}

	public int OnGetMissionSlotCount()
	{
		return _list_mission.Count;
	}
	#endregion

	#region 이벤트 변수에 mission list 일괄 데이터 void
	/// <summary>
	/// EventMission List값 최초 1회 담기
	/// </summary>
	private void AddList_EventMission(int _maxDay, EventRewardInfo _dayRewardInfo,  bool _isReward,  List<EventMissionSlot> _lst_MSlot)
	{
		// Only the first add for a day is kept; _maxDay here is the day number 1..7 passed by
		// initUI.
		if (!dicEvent_SlotInfo.ContainsKey(_maxDay))
		{
			EventMissonDayContainer _cInfo = new EventMissonDayContainer();
			_cInfo.dayRewardInfo 	= _dayRewardInfo;
			_cInfo.isDayReward 		= _isReward;
			_cInfo.listMissionSlots = _lst_MSlot;

			dicEvent_SlotInfo.Add(_maxDay, _cInfo);
		}
	}

	/// <summary>
	/// 보상 받은 후 들어오는 list값 갱신
	/// </summary>
	private void UpdateList_EventMission(CSPACKET_EVENT_ATTEND_MISSION _eventMission)
    {
 
		// 전체보상 업데이트
		if (obj_itemBig_FinalAll != null && _eventMission.rewardFinal > 0) {
			// The flag is only true if the all-clear item exists and the packet's rewardFinal is
			// above 0; otherwise it is cleared.
			isFinalAllReward = true;
		} else {
			isFinalAllReward = false;
		}

		// Each entry is matched to a container by its own day field rather than its position, and
		// days without a container are skipped.
		for (int i = 0; i < _eventMission.attend_dayInfo.Length; i++) {
			EventMissonDayContainer _mc = FindEventDayMissionContainer ((int)_eventMission.attend_dayInfo[i].day);

			if (_mc == null) {
				continue;
			}

			_mc.isDayReward = _eventMission.attend_dayInfo[i].isReward == 1 ? true : false;

			// Matches by mission ID and copies the reward flag and value only; status is left for
			// SetEventMissionSlotInfo to derive.
			for (int j = 0; j < _eventMission.attend_dayInfo[i].listMission.Count; j++)
			{
				for (int k = 0; k < _mc.listMissionSlots.Count; k++)
				{
					if (_mc.listMissionSlots[k].missionID == _eventMission.attend_dayInfo[i].listMission [j].mission_ID) {
						_mc.listMissionSlots [k].isReward = _eventMission.attend_dayInfo[i].listMission [j].isReward == 1 ? true : false;
						_mc.listMissionSlots [k].value = (int)_eventMission.attend_dayInfo[i].listMission [j].value;
						break;
					}
				}
			} 
		}
	}

	/// <summary>
	/// Mission값 바뀔 때 리스트값 변경
	/// </summary>
	public void UpdateList_EventMission(Receive_Event_ChangeInfo _eventMission)
	{
		// Copies changed values and reward flags into every container. valueChange turns true only
		// when the selected day gains progress that stays within its target.
		int dayCnt = 0;
		valueChange = false;
		bool _isStatus = false;
		
		foreach (var _container in dicEvent_SlotInfo)
		{
			dayCnt++;

			if (_container.Value == null) {
				continue;
			}

			// The container is looked up by the running count dayCnt, not by the enumerated key.
			EventMissonDayContainer _mc = FindEventDayMissionContainer (dayCnt);
			
			if (_mc != null) {

				for (int i = 0; i < _eventMission.lst_eventMission.Count; i++)
				{
					for (int j = 0; j < _mc.listMissionSlots.Count; j++)
					{
						if (_mc.listMissionSlots[j].missionID == _eventMission.lst_eventMission [i].mission_ID) {
							_mc.listMissionSlots [j].isReward = _eventMission.lst_eventMission [i].isReward == 1 ? true : false;

							// 값이 변경되는 곳이 오늘이면 맥스
							if(selectDay == dayCnt){
								// For example, with tableCondition 10 and a stored 4, a new 6 sets
								// the flag; a new 12 exceeds the condition and does not, and a new
								// 4 is no gain.
								if(_mc.listMissionSlots[j].tableCondition >= (int)_eventMission.lst_eventMission [i].value){
									if(_mc.listMissionSlots[j].value < (int)_eventMission.lst_eventMission [i].value)
									{
										_isStatus = true;
									}
								}
							}

							// The value is stored even when it exceeds the condition or belongs to
							// another day.
							_mc.listMissionSlots [j].value = (int)_eventMission.lst_eventMission [i].value;
							break;
						}
					}
				}
			}
		} 

		if (_isStatus) {
			valueChange = true;
		}
	} 
	#endregion

	#region Dirrty Mark void

	/// <summary>
	/// 지금 Dirty 표시 할 곳이 있으면 true 아니면 false
	/// </summary>
	public void Update_DirtyMark()
	{
		// Rebuilds dirtyMark from scratch. A day up to maxDay is flagged when an unclaimed mission
		// has a value exactly equal to its tableCondition and a READY status, or when every
		// mission is claimed but the day reward is not.
		int dayCnt = 0;
		dirtyMark = false;
		bool ds = false;

		// 이벤트 상태 갱신 ready_inactive -> ready_complete
		foreach (var _container in dicEvent_SlotInfo)
		{
			dayCnt++;
			ds = false;
			int chkRewardCnt = 0;

			// Days after maxDay are skipped, so their tabs keep their last dirty state.
			if (_container.Value == null || dayCnt > maxDay) {
				continue;
			}

			EventMissonDayContainer _mC = FindEventDayMissionContainer (dayCnt);
			
			if (_mC != null) {

				for (int i = 0; i < _mC.listMissionSlots.Count; i++)
				{
					if (!_mC.listMissionSlots[i].isReward)
					{
						if(_mC.listMissionSlots[i].tableCondition == _mC.listMissionSlots[i].value)
						{
							if( _mC.listMissionSlots[i].status == eEventRewardStatus.READY_ACTIVE ||
							   _mC.listMissionSlots[i].status == eEventRewardStatus.READY_INACTIVE)
							{
								ds = true;
								dirtyMark = true;
								// One ready mission is enough to flag the day; stopping here
								// leaves chkRewardCnt partial, but ds is already true.
								break;
							}
						}
					}
					else
					{
						chkRewardCnt++;
					}
				} 

				if(_mC.dayRewardInfo != null){
					// Called for every day, yet only the selected day passes the check inside
					// UpdateRewardFinal.
					UpdateRewardFinal(dayCnt);
					// With 3 missions all claimed and the day reward still open, the tab is
					// flagged.
					if(!_mC.isDayReward && _mC.listMissionSlots.Count == chkRewardCnt)
					{
						ds = true;
						dirtyMark = true;
					}
				}
			}

			SetDirty_Depth0(dayCnt, ds);
		}

		if (obj_itemBig_FinalAll != null) {
			UI_EventBoard_RewardItem _container = obj_itemBig_FinalAll.GetComponent<UI_EventBoard_RewardItem>();
			// The all-clear item counts as dirty when it shows READY_ACTIVE and is unclaimed.
			if(_container != null && !isFinalAllReward && _container.GetRewardStatus() == eEventRewardStatus.READY_ACTIVE)
			{
				dirtyMark = true;
			}
		}
	}

	/// <summary>
	/// Finds every tab entry for the day and sets its dirty mark on the list item at the same
	/// index; if GetItem returns no object, that tab is not marked.
	/// </summary>
	public void SetDirty_Depth0(int _day, bool _dirty)
	{
		if (_list_depth == null) {
			return;
		}

		GameObject _listitem = null;

		for (int i = 0; i < _list_depth.Count; i++) {
			EventMissionDepth0 _info = _list_depth[i];
			
			if (_info == null) {
				continue;
			}
			
			if (_info.day == _day) {
				_listitem = listSV_Depth0.GetItem(i);
				
				if(_listitem != null){
					UI_EventBoard_DayMission_Depth0 _container = _listitem.GetComponent<UI_EventBoard_DayMission_Depth0>();
					if(_container != null)
					{
						_container.SetDirty(_dirty);
					}
				}
			}
		}
	}
	#endregion

	#endregion
}
