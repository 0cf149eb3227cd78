using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;
using MMO;

/// <summary>
/// UI Quest 전체 관리
/// </summary>
public class UI_QuestListAll : MonoBehaviour
{
	public static UI_QuestListAll instance;
	public UI_QuestTap	questTap;
	public GameObject 	QuestSlot;				// Quest 개별 슬롯
	public GameObject   GroupComplete;         // Group Quest 

	public GameObject 	obj_summary;			// Quest별 설명
	public GameObject 	obj_shortcuts;		    // 바로가기 버튼
    UILabel lbl_limittime;
    UILabel lbl_limitcount;
    UILabel lbl_title;
	UILabel lbl_top_title;

	UIProgressBar 		progressBar_Group;
	UILabel				lbl_count;

	UISprite			spt_wealth;
	UILabel				lbl_wealth;
	UILabel				lbl_shortcuts;

	UIGrid grid_list;
	public UISprite		spt_day_dirty;			// 데일리 퀘스트 배지
	public UISprite		spt_week_dirty;			// 주간퀘스트 배지
	public UISprite		spt_month_dirty;		// 월간 배지
	public UISprite		spt_achievement_dirty;	// 업적 배지


	//--------------------------- Quest Info Data ---------------------------//
	public List<QuestInfo>	listQuestInfo = new List<QuestInfo>();		// quest table data
	MissionQuest_Info		receiveDailyQuest;				// 서버에서 받은 quest list
	MissionQuest_Info		receiveArchievement;			// 서버에서 받은 업적

	DateTime	LimitTime_Day;
	DateTime	LimitTime_Week;
	DateTime	LimitTime_Month;
	public int questCount;
	public QUEST_TAB curQuestTab = QUEST_TAB.NONE;
	public bool isDirty { get; set; }			// for Dirty Mark

	public CUIListView listView;				// listview controller

	//---------------------------------- Quest Support Data -------------------------------//
	const int DAYOFWEEK = 7;								// week quest는 한주의 마지막날까지 -> 예)월요일부터 일요일까지
	public bool			IsAchievement = false;				// checking achievement open

	private QuestNodeInfo		_resultItem = null;				// 퀘스트 제너릭 리스트 테이블 검색시 임시 리턴받을 변수 + for delegate ^^
	private bool				waitResponse_Server = false;	// 서버에서 패킷동안 대기 선언
    private bool isArchieveAllComplete = false;             // 업적 베지즈용 체크
	private QuestInfo	 questGroup = new QuestInfo();		// Group Type for Daily, Weekly, Monthly

    // 데일리 업적 그룹 별 정보
    private Dictionary<int, List<QuestNodeInfo>> listAchieveInfo = new Dictionary<int, List<QuestNodeInfo>>();	// 전체 업적 정보
	private Dictionary<int, List<int>> listAchieveOrder = new Dictionary<int, List<int>>();						// 전체 업적의 전체 순서
	private List<GameObject> listItemSlots = new List<GameObject>();												// 아이템 동적 슬롯
	UIScrollView		scroll;
	UIGrid				grid;
	Vector3[]			arrItemStartPos;                // 최대 3개
	const int			MAX_ITEM = 3;
	const string		REWARD_SLOT_PATH = "Prefabs/OutGame/Quest/Reward_slot_FX";
	//-------------------------------------------------------------------------------------//
	void Awake()
	{
		instance = this;

		lbl_limittime = obj_summary.transform.Find("lbl_limittime").GetComponent<UILabel>();
		lbl_limitcount = obj_summary.transform.Find("lbl_limitcount").GetComponent<UILabel>();
        lbl_title = obj_summary.transform.Find("lbl_title").GetComponent<UILabel>();
		lbl_top_title = transform.Find("BG/lbl_title").GetComponent<UILabel>();
        
		progressBar_Group = obj_summary.transform.GetComponent<UIProgressBar>();
		progressBar_Group.value = 1.0f;
		lbl_count = obj_summary.transform.Find("lbl_count").GetComponent<UILabel>();

		lbl_shortcuts = obj_shortcuts.transform.Find("lbl_title").GetComponent<UILabel>();

		scroll = GroupComplete.transform.Find("ListSlots/ScrollView").GetComponent<UIScrollView>();
		grid = GroupComplete.transform.Find("ListSlots/ScrollView/Grid").GetComponent<UIGrid>();
		grid_list = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();

		isDirty = false;
		IsAchievement = false;
		waitResponse_Server = false;

		curQuestTab = QUEST_TAB.NONE;

		spt_day_dirty.gameObject.SetActive(false);
		spt_week_dirty.gameObject.SetActive(false);
		spt_month_dirty.gameObject.SetActive(false);
		spt_achievement_dirty.gameObject.SetActive(false);

		// 서버 데이터 초기화
		receiveDailyQuest = new MissionQuest_Info();
		receiveArchievement = new MissionQuest_Info();

		listQuestInfo_Sort = new List<QuestInfo>();
		qList = new List<int>();

		// AchieveQuest_Table 처리
		listAchieveInfo.Clear();
		listAchieveOrder.Clear();
		Init_Achieve();

		// 리스트 뷰 생성
		listView.OnUpdateItem = OnUpdateQuest;
		listView.OnGetItemCount = OnGetQuestCount;			// 모든 갯수를 넘겨줌(ch_object)
		listView.Init();

		// 네트저워크 적용저 Limit Time 셋팅 -> 서버로 부터 받은 값에 의한 세팅
		LimitTime_Day = new DateTime(1970, 1, 1);
		LimitTime_Week = new DateTime(1970, 1, 1);
		LimitTime_Month = new DateTime(1970, 1, 1);

		// 아이템 보상 위치 셋팅
		arrItemStartPos = new Vector3[MAX_ITEM];
		arrItemStartPos[0] = Vector3.zero;
		Vector3 tmp = arrItemStartPos[0];
		tmp.x = tmp.x - grid.cellWidth*0.5f;
		arrItemStartPos[1] = tmp;
		Vector3 tmp1 = arrItemStartPos[1];
		tmp1.x = tmp1.x - grid.cellWidth * 0.5f;
		arrItemStartPos[2] = tmp1;

		lbl_top_title.text = CommonMethod.GetLocalText("IDS_System_Menu_Challenge");

		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		// 업데이트 퀘스트 제한시간 표시
		if (!NetworkManager.instance.UseNetwork)
		{
			// The per-second countdown only runs when UseNetwork is false. With the network on,
			// the time left is refreshed only through InitQuest.
			InvokeRepeating("UpdateLimitTime", 0f, 1.0f);
		}
	}

	public void OnDisable()
	{
		CancelInvoke("UpdateLimitTime");
		IsAchievement = false;

		// UI 퀘스트 팝업 닫힘 -> 퀘스트 슬롯 초기화 삭제
		ClearInfo();

		listQuestInfo.Clear();
		questGroup.Reset();
	}

	void OnDestroy()
	{
		if (UI_Chatting.instance != null)
			UI_Chatting.instance.CameraSwitch(true);

		listView.Clear();
	}

	/// <summary>
	/// 탭별 퀘스트 초기화
	/// </summary>
	/// <param name="_eTap"></param>
    public void InitQuest(QUEST_TAB _eTap)
    {
		if (questTap != null)
			questTap.SetQuestTab(_eTap);

		if (_eTap == QUEST_TAB.NONE)
            return;

		// Reset comes first so the group summary and reward slots from the previous tab do not
		// carry over. LoadTable must then run before the sort, and the sort before Refresh.
		ResetQuest();
		curQuestTab = _eTap;
        LoadTable(_eTap);
        SortListData(_eTap);
        listView.Refresh();
        // Badges are recomputed from server data on every tab change, not only for the current
        // tab.
        Update_DirtyMark();				// Tab별 배지 모두 처리
		UpdateLimitTime();
    }

	// Quest Info 초기화
	public void ResetQuest()
	{
		questGroup.Reset();

		ClearInfo();

		listQuestInfo.Clear();
		grid_list.Reposition();
	}

	// Quest Info를 슬롯에 맞게 변경: Table 값 -> Quest Info로 1차 변환
	public void SetSlotData(QuestInfo _Info, UI_QuestSlot slot)
	{
		slot.SetSlotData(_Info, _Info.eQuestType);
	}

    /// <summary>
    /// 퀘스트 테이블로 부터 리스트 추가 -> _eTap별 구분되어 데이터 추가
    /// </summary>
	public void LoadTable(QUEST_TAB _eTap)
	{
		if (TableManager.instance == null)
			return;

		// Daily, Weekly, Monthly에 대한 데이터 처리
		if (_eTap == QUEST_TAB.DAILY || _eTap == QUEST_TAB.WEEKLY || _eTap == QUEST_TAB.MONTHLY)
		{
			var countQuestPeriodTable = TableManager.instance.tableDataQuestPeriod.GetCount();
			TableDataQuestPeriod questPeriodData = null;
			QuestInfo groupQuestInfo = null;
			for (int i = 0; i < countQuestPeriodTable; ++i)
			{
				questPeriodData = TableManager.instance.tableDataQuestPeriod.GetDataByIndex(i);
				if (questPeriodData == null)
					continue;

				// 우선 해당 Enum값 그룹핑 -> 하나의 List가 생성됨
				if (questPeriodData.periodType == (int)_eTap)
				{
					QuestInfo qInfo = new QuestInfo(questPeriodData.questID, questPeriodData);
					// Tables for all three periods are tagged QuestType.DAILY; the slot is given
					// this type.
					qInfo.eQuestType = QuestType.DAILY;

					// Daily의 경우 -> 해당 요일의 퀘스트만 추가
					if (_eTap == QUEST_TAB.DAILY && questPeriodData.activeday != DAYOFWEEK)
					{
						var dayOfWeek = DateTime.Now.DayOfWeek;
						if (questPeriodData.activeday == (int)dayOfWeek)
							AddQuest(qInfo);
					}
					else
					{
						AddQuest(qInfo);
					}
				}

				// Group Daily, Weekly, Monthly -> 별도의 Quest 리스트 Quest Period
				if (_eTap == QUEST_TAB.DAILY && questPeriodData.periodType == (int)QUEST_TAB.DAILY_GROUP ||
					_eTap == QUEST_TAB.WEEKLY && questPeriodData.periodType == (int)QUEST_TAB.WEEKLY_GROUP ||
					_eTap == QUEST_TAB.MONTHLY && questPeriodData.periodType == (int)QUEST_TAB.MONTHLY_GROUP)
				{
					obj_summary.gameObject.SetActive(true);
					obj_shortcuts.gameObject.SetActive(true);
					QuestInfo qInfo = new QuestInfo(questPeriodData.questID, questPeriodData);
					qInfo.eQuestType = QuestType.DAILY;
					AddQuest_Group(qInfo);

					// SetGroupComplete reads listQuestInfo. It is called after this loop, so it
					// sees every row of the period wherever the group row sits in the table.
					groupQuestInfo = qInfo;
				}
			}

			if (groupQuestInfo != null)
				SetGroupComplete(groupQuestInfo);
		}
		// Archivement의 경우
		else if (_eTap == QUEST_TAB.ACHIEVEMENTS)
		{
			obj_summary.gameObject.SetActive(false);
			obj_shortcuts.gameObject.SetActive(true);

            // Player Achieve 반영
            Init_PlayerAchieve();

			lbl_shortcuts.text = CommonMethod.GetLocalText("IDS_Post_ButtonAll");
            Change_ButtonState(isArchieveAllComplete);
		}
	}
    #region 리스트 정렬
    List<QuestInfo> listQuestInfo_Sort;
	/// <summary>
	/// Listing 처리 퀘스트 완료
	/// - 완료상태  : 완료상태 보상을 안받았고
	/// - 받은 상태 : 보상을 받은 상태면 맨 아레 배칭
	/// </summary>
	public void SortListData(QUEST_TAB _eTap)
    {
        if (listQuestInfo.Count <= 0)
            return;

        switch (_eTap)
        {
            case QUEST_TAB.DAILY:
            case QUEST_TAB.WEEKLY:
            case QUEST_TAB.MONTHLY:
                {
                    listQuestInfo_Sort.Clear();

                    // 1. 완료되었으나 아직 보상 받지 않은 상태
                    for (int i = 0; i < listQuestInfo.Count; i++)
                    {
                        if (listQuestInfo[i].Complete && !listQuestInfo[i].Reward)
                        {
                            listQuestInfo_Sort.Add(listQuestInfo[i]);
                        }
                    }
                    // 2. 아직 완료되지 않음
                    for (int i = 0; i < listQuestInfo.Count; i++)
                    {
                        if (!listQuestInfo[i].Complete && !listQuestInfo[i].Reward)
                        {
                            listQuestInfo_Sort.Add(listQuestInfo[i]);

                        }
                    }
                    // 3. 보상 받아서 더이상 받을 수 없음
                    for (int i = 0; i < listQuestInfo.Count; i++)
                    {
                        if (listQuestInfo[i].Reward)
                        {
                            listQuestInfo_Sort.Add(listQuestInfo[i]);
                        }
                    }

                    // 리스트 재정렬 요청
                    listQuestInfo.Clear();
                    listQuestInfo.AddRange(listQuestInfo_Sort);
                }
                break;

            case QUEST_TAB.ACHIEVEMENTS:
                break;
        }
    }

    #endregion
    #region Group Complete 관련
    /// <summary>
    /// 퀘스트 ID로 값 구하기
    /// </summary>
    /// <param name="_questID"></param>
    /// <returns></returns>
    private int GetPeriodType(int _questID)
    {
        TableDataQuestPeriod periodData = TableManager.instance.tableDataQuestPeriod.GetData(_questID);
        if (periodData == null)
            return 0;

        return periodData.periodType;
    }

    private int GetGroupRewardCount(QUEST_TAB _qType)
	{
		if (receiveDailyQuest == null)
			return 0;

        List<MissionQuest_Info.COMMON_MISSION> lstData = receiveDailyQuest.lst_doneInfo.FindAll(item => GetPeriodType(item.ID) == (int)_qType);
		if (lstData == null)
			return 0;

		return lstData.Count;
	}
    /// <summary>
    /// ( QuestTable로 부터 직접 읽기) QUEST_TAB 중 Daily, Weekly, Monthly 의 Count을 구한다. _qType
    /// </summary>
    private int GetPeriodCount(QUEST_TAB _qType)
    {
        int count = 0;
        var countQuestPeriodTable = TableManager.instance.tableDataQuestPeriod.GetCount();
        TableDataQuestPeriod questPeriodData = null;
        for (int i = 0; i < countQuestPeriodTable; ++i)
        {
            questPeriodData = TableManager.instance.tableDataQuestPeriod.GetDataByIndex(i);
            if (questPeriodData == null)
                continue;

            // 기간이 일치하는 항목 >> (년, 월, 주 동일함)
            if (questPeriodData.periodType == (int)_qType)
                count++;
        }
        return count;
    }
    #endregion

    #region Dirty Mark
    /// <summary>
    /// 3개의 Tab에 대한 Dirty Mark 처리
    /// </summary>
	public void Update_DirtyMark()		// isActive 항목에 대해 완료 체크
	{
		if (receiveDailyQuest == null || receiveArchievement == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] QuestListAll ServerData가 null 입니다.");
			return;
		}

		// 최초 강제로 껐다가 다시 켬
		spt_day_dirty.gameObject.SetActive(false);
		spt_week_dirty.gameObject.SetActive(false);
		spt_month_dirty.gameObject.SetActive(false);
		spt_achievement_dirty.gameObject.SetActive(false);


		// MissionQuest_Info Parsing
		// Day, Week, Month
		bool activeDay = false;
		bool activeWeek = false;
		bool activeMonth = false;
		bool achieve = false;

		// The count of claimed rows per base period is compared with the table's row count for
		// that period. When all are claimed, the group row counts as complete and lights the badge
		// until the group reward itself is claimed.
		int rewardDate = 0;  // 데일리의 경우 __> 전체 Group별 Count가 보상 Count와 같아야 한다.
		for (int i = 0; i < receiveDailyQuest.lst_info.Count; i++)
        {
            MissionQuest_Info.COMMON_MISSION _item = receiveDailyQuest.lst_info[i];
            int questID = (int)receiveDailyQuest.lst_info[i].ID;		// questInfo Id
            bool isComplete = false;                                    // Dirty Mark 1. 완료여부
            bool alreadyRecevied = false;                               // Dirty Mark 2. 보상여부

            TableDataQuestPeriod TablePerioddata = TableManager.instance.tableDataQuestPeriod.GetData(questID);
            if (TablePerioddata == null)
				continue;

			// 서버에서 받아온 데이터가 완료값인지 체크
			if (ReveivedQuest_IsComplete(questID))
				isComplete = true;

			// 보상을 받았는지 체크
			if (ReveivedQuest_IsReward(questID))
				alreadyRecevied = true;

			// Active Mark 표시 계산
			rewardDate = 0;
			// Group completion is checked only when some tab list is loaded; otherwise group rows
			// count as complete only through their own server value.
			if (listQuestInfo.Count > 0)
			{
				switch (TablePerioddata.periodType)
				{
					case (int)QUEST_TAB.DAILY_GROUP:
						{
							rewardDate = GetGroupRewardCount(QUEST_TAB.DAILY);
							if (rewardDate == GetPeriodCount(QUEST_TAB.DAILY))
								isComplete = true;
						}
						break;
					case (int)QUEST_TAB.WEEKLY_GROUP:
						{
							rewardDate = GetGroupRewardCount(QUEST_TAB.WEEKLY);
							if (rewardDate == GetPeriodCount(QUEST_TAB.WEEKLY))
								isComplete = true;
						}
						break;
					case (int)QUEST_TAB.MONTHLY_GROUP:
						{
							rewardDate = GetGroupRewardCount(QUEST_TAB.MONTHLY);
							if (rewardDate == GetPeriodCount(QUEST_TAB.MONTHLY))
								isComplete = true;
						}
						break;
				}
			}

			// DirtyMark의 경우 --> 완료 AND 보상완료 되지 않은 항목이라면 Dirty
			if (isComplete && !alreadyRecevied)
			{
				switch (TablePerioddata.periodType)
				{
					case (int)QUEST_TAB.DAILY:
					case (int)QUEST_TAB.DAILY_GROUP:
						activeDay = true;
						break;
					case (int)QUEST_TAB.WEEKLY:
					case (int)QUEST_TAB.WEEKLY_GROUP:
						activeWeek = true;
						break;
					case (int)QUEST_TAB.MONTHLY:
					case (int)QUEST_TAB.MONTHLY_GROUP:
						activeMonth = true;
						break;
				}
			}
		}

		// Achievements
		foreach (var item in receiveArchievement.lst_info)
		{
			int questId = (int)item.ID;
			bool isComplete = false;
			bool alreadyRecevied = false;

			TableDataQuestAchieve achieveData = TableManager.instance.tableDataQuestAchieve.GetData(questId);
			if (achieveData != null)
			{
				// 서버에서 받아온 데이터가 완료값인지 체크
				if (ReveivedQuest_IsComplete(questId))
					isComplete = true;

				// 보상을 받았는지 체크
				if (ReveivedQuest_IsReward(questId))
					alreadyRecevied = true;

				if (isComplete && !alreadyRecevied)
					achieve = true;
			}
		}

		// Dirty Mark -> 아직 완료되지 않았다면 Dirty가 아님 (3개의 Tab의 Dirty만 체크 : DemageLog는 체크 X)
		spt_day_dirty.gameObject.SetActive(activeDay);
		spt_week_dirty.gameObject.SetActive(activeWeek);
		spt_month_dirty.gameObject.SetActive(activeMonth);
		spt_achievement_dirty.gameObject.SetActive(achieve);

		if (activeDay || activeWeek || activeMonth || achieve)
			isDirty = true;
		else
			isDirty = false;

		// UI_Main Btn Event 발생 시켜서 Dirty 붙임
		var countDirty = EventManager.instance.CreateEventRegister(EventManager.eEvent.NOTICE, (int)NoticeType.QUEST_ACHIEVE, EventManager.eEventDisseminate.None);
		countDirty.event_param.param = NoticeType.ACHIEVEMENT;
	}
    #endregion
    /// <summary>
    /// Update Quest All -> Dynamic Quest List or Group
    /// </summary>
    public void OnUpdateQuest(int index, GameObject obj)
    {
		if (index >= listQuestInfo.Count)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Quest index가 없습니다. - {0}", index);
			return;
		}

		UI_QuestSlot slotItem = obj.GetComponent<UI_QuestSlot>();
		SetSlotData(listQuestInfo[index], slotItem);
    }

    /// <summary>
    /// List Count
    /// </summary>
    public int OnGetQuestCount()
    {
		int count = listQuestInfo.Count;
		return count;
    }
    
    /// <summary>
    /// 해당 퀘스트 탭의 남은 시간 표시
    /// </summary>
    public void UpdateLimitTime()
    {
		DateTime utcFirstDay = new DateTime(1970, 1, 1);
		TimeSpan leftTick_Day = LimitTime_Day - utcFirstDay;
		TimeSpan leftTick_Week = LimitTime_Week - utcFirstDay;
		TimeSpan leftTick_Month = LimitTime_Month - utcFirstDay;

		if (curQuestTab == QUEST_TAB.DAILY)
			lbl_limittime.text = CommonMethod.GetLocalText("SysMsg_DayMisson_by_Complete");
		else if (curQuestTab == QUEST_TAB.WEEKLY)
			lbl_limittime.text = CommonMethod.GetLocalText("SysMsg_WeekMisson_by_Complete");
		else if (curQuestTab == QUEST_TAB.MONTHLY)
			lbl_limittime.text = CommonMethod.GetLocalText("SysMsg_monthMisson_by_Complete");

		DateTime CurTime_UTC = DateTime.UtcNow;
		TimeSpan leftTimeSpan = TimeSpan.Zero;
		double leftMinute = 0;

		// A deadline still at the epoch default gives 0 seconds, and the countdown is skipped
		// until the server has sent a resetDate.
		if (curQuestTab == QUEST_TAB.DAILY && leftTick_Day.TotalSeconds > 0)
		{
			leftTimeSpan = LimitTime_Day - CurTime_UTC;
			var h = leftTimeSpan.Hours;
			var m = leftTimeSpan.Minutes;
			leftMinute = leftTimeSpan.TotalMinutes;
			lbl_limitcount.text = CommonMethod.GetLocalText("Limit_Time_H");
			// Only the Hours and Minutes parts are shown, so whole days are dropped here. Example:
			// 1 day 3 h 5 m left shows as 03/05 in the daily label.
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n1]", h < 10 ? "0" + h.ToString() : h.ToString());
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n2]", m < 10 ? "0" + m.ToString() : m.ToString());

		}
		else if (curQuestTab == QUEST_TAB.WEEKLY && leftTick_Week.TotalSeconds > 0)
		{
			leftTimeSpan = LimitTime_Week - CurTime_UTC;
			var d = leftTimeSpan.Days;
			var h = leftTimeSpan.Hours;
			var m = leftTimeSpan.Minutes;
			leftMinute = leftTimeSpan.TotalMinutes;
			lbl_limitcount.text = CommonMethod.GetLocalText("IDS_MAIL1");
			// Zero days is shown as an empty string instead of "0". Example: 0 d 7 h 2 m fills
			// [n1]="", [n2]="07", [n3]="02".
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n1]", d == 0 ? string.Empty : d.ToString());
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n2]", h < 10 ? "0" + h.ToString() : h.ToString());
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n3]", m < 10 ? "0" + m.ToString() : m.ToString());
		}
		else if (curQuestTab == QUEST_TAB.MONTHLY && leftTick_Month.TotalSeconds > 0)
		{
			leftTimeSpan = LimitTime_Month - CurTime_UTC;
			var d = leftTimeSpan.Days;
			var h = leftTimeSpan.Hours;
			var m = leftTimeSpan.Minutes;
			leftMinute = leftTimeSpan.TotalMinutes;
			lbl_limitcount.text = CommonMethod.GetLocalText("IDS_MAIL1");
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n1]", d == 0 ? string.Empty : d.ToString());
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n2]", h < 10 ? "0" + h.ToString() : h.ToString());
			lbl_limitcount.text = lbl_limitcount.text.Replace("[n3]", m < 10 ? "0" + m.ToString() : m.ToString());
		}
	}

	#region 퀘스트 추가, 삭제
	// Table에 있는 Quest 추가
	public void AddQuest(QuestInfo _quest)
	{
		// 이미 리스트에 추가 되어 있다면 추가하지 않음
		QuestInfo findQuest = FindQuest_ID(_quest.QuestID);
		if (findQuest != null)
			return;

		// 서버에 속해 있는 Quest 라면..
		if (ReveivedQuest_IsComplete(_quest.QuestID))
			_quest.Complete = true;
		if (ReveivedQuest_IsReward(_quest.QuestID))
			_quest.Reward = true;
		if (ReveivedQuest_IsProceeding(_quest.QuestID))
			_quest.Proceeding = true;

		// 현재 진행 중 횟수 검색
		_quest.CurCount = ReveivedQuest_CurCount(_quest.QuestID);

		// 리스트에 없으면 초기화
		if (!listQuestInfo.Contains(_quest))
			listQuestInfo.Add(_quest);
	}

	public void AddQuest_Achieve(QuestInfo _quest)
	{
		// 이미 리스트에 추가 되어 있다면 추가하지 않음
		QuestInfo findQuest = FindQuest_ID(_quest.QuestID);
		if (findQuest != null)
			return;

		// 리스트에 없으면 초기화
		if (!listQuestInfo.Contains(_quest))
			listQuestInfo.Add(_quest);
	}

	public void AddQuest_Group(QuestInfo _quest)
	{
		// 이미 리스트에 추가 되어 있다면 추가하지 않음
		QuestInfo findQuest = FindQuest_ID(_quest.QuestID);
		if (findQuest != null)
			return;

		// 서버에 속해 있는 Quest 라면..
		if (ReveivedQuest_IsComplete(_quest.QuestID))
			_quest.Complete = true;
		if (ReveivedQuest_IsReward(_quest.QuestID))
			_quest.Reward = true;
		if (ReveivedQuest_IsProceeding(_quest.QuestID))
			_quest.Proceeding = true;

		// 현재 진행 중 횟수 검색
		_quest.CurCount = ReveivedQuest_CurCount(_quest.QuestID);

		// 리스트에 없으면 초기화
		questGroup = _quest;
	}

	/// <summary>
	/// 해당 QuestID 제거
	/// </summary>
	public void RemoveQuest(int questId)
	{
		QuestInfo questInfo = FindQuest_ID(questId);
		if (questInfo == null)
			return;


		if (listQuestInfo.Contains(questInfo))
		{
			listQuestInfo.Remove(questInfo);
			listView.Init();
		}
	}
	#endregion

	private string GetCategoryString(QUEST_TAB tab)
	{
		string CategoryStr = string.Empty;
		if (tab == QUEST_TAB.DAILY)
			CategoryStr = "DAILY";
		else if (tab == QUEST_TAB.WEEKLY)
			CategoryStr = "WEEKLY";
		else if (tab == QUEST_TAB.MONTHLY)
			CategoryStr = "MONTHLY";
		else if (tab == QUEST_TAB.ACHIEVEMENTS)
			CategoryStr = "ACHIEVEMENTS";

		return CategoryStr;
	}

    /// <summary>
    /// 해당 퀘스트 정보 검색
    /// </summary>
    private QuestInfo FindQuest_ID(int _questId)
	{
		for(int i = 0; i < listQuestInfo.Count; i ++)
		{
			if (listQuestInfo[i].QuestID == _questId)
				return listQuestInfo[i];
		}
		return null;
	}

    /// <summary>
    /// 해당 퀘스트 Index 검색
    /// </summary>
	private int FindQuestIndex(int _questId)
	{
		for (int i = 0; i < listQuestInfo.Count; i++)
		{
			if (listQuestInfo[i].QuestID == _questId)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// 퀘스트 팝업 열기 & 닫기
	/// </summary>
	public void OnVisible(bool _visible, QUEST_TAB _selectTab = QUEST_TAB.NONE)
	{
		if (_visible)
		{
            IsAchievement = true;
			if (SupportManager.instance != null && !SupportManager.instance.IsAnimation)
				SupportManager.instance.AllClose();

			if (_selectTab == QUEST_TAB.NONE)
			{
				// Default Check
				if (curQuestTab == QUEST_TAB.NONE)
					curQuestTab = QUEST_TAB.DAILY;
			}
			else
				curQuestTab = _selectTab;

			InitQuest(curQuestTab);

			// Stop Buddy Chat			
			if (UI_Chatting.instance != null)
				UI_Chatting.instance.StopChat_UI();

			// After Init -> Spt SupportManager Arrow Point
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.MISSION_POPUP, new EventDelegate(CloseEvent));
		}
		else
		{
            IsAchievement = false;
			if (waitResponse_Server)
				waitResponse_Server = false;

			// Start Buddy Chat
			if (UI_Chatting.instance != null)
				UI_Chatting.instance.StartChat_UI(CommonMethod.GetCurrentSceneName());
		}
		gameObject.SetActive(_visible);

		if (_visible)
		{
			// The listview is reset only after the object is active, and only for the achievements
			// tab.
			if (_selectTab == QUEST_TAB.ACHIEVEMENTS)
				listView.Reset();
		}
	}

	// Close Button Callback
	public void OnClose()
	{
		SupportManager.instance.CloseUI(0);
	}

	// 헬퍼 버튼
	public void HeleprButtonClick()
	{
		// 일일퀘스트 IDX로 대체함.
		CommonMethod.CallHelper(HelperType.DAYILY_MISSION);
	}
    /*-------------------------------------------------------------------------------------------------
						<	버튼 콜백영역	>
	-------------------------------------------------------------------------------------------------*/

	// 네트워크 측에서 필요해서 추가
	public void CloseEvent()
	{
		OnVisible(false);
	}

	// Daily 탭으로 이동
	public void OnTouch_DailyTab()
	{
		InitQuest(QUEST_TAB.DAILY);
		listView.Reset();
	}

	// Weekly 탭으로 이동
	public void OnTouch_WeeklyTab()
	{
		InitQuest(QUEST_TAB.WEEKLY);
		listView.Reset();
	}

	// Monthly 탭으로 이동
	public void OnTouch_MonthlyTab()
	{
		InitQuest(QUEST_TAB.MONTHLY);
		listView.Reset();
	}

	// Achievements 탭으로 이동
	public void OnTouch_AchievementsTab()
	{
		InitQuest(QUEST_TAB.ACHIEVEMENTS);
		listView.Reset();
	}

	#region Group Complete 처리
	/// <summary>
	/// Group Complete 처리
	/// - 일반 QuestInfo를 Table로부터 얻어오는 것과 달리
	/// - Group은 서버 send로 부터 얻어옴
	/// </summary>
	public void SetGroupComplete(QuestInfo questInfo)
	{
		if (TableManager.instance != null)
		{
			if (questInfo.QuestTable.localize_title.Length > 0)
				lbl_title.text = CommonMethod.GetLocalText(questInfo.QuestTable.localize_title);
		}

		// 해당 캠페인이 모두 달성하였는지(Note: 없으면, NULL을 리턴)
		int CompleteCount = 0;
		bool bComplete = false;			// Complete가 하나라도 되어 있으면 true
		if (lbl_count && listQuestInfo.Count > 0)
		{
			lbl_count.enabled = true;
			foreach (var item in listQuestInfo)
			{
				// Progress counts claimed quests, not completed ones. Example: 2 claimed out of 5
				// shows "2/5" and a bar at 0.4.
				if (item.Reward)		// 서버에 보상받은 QuestId Count를 구함
					++CompleteCount;	// (Local Complete은 중복될 수 있기 때문에 Reward 값으로 Count를 구해야 함)

				if (!item.Reward && item.Complete)
					bComplete = true;	// 완료 했지만 상태 Complete
			}
			lbl_count.text = CommonMethod.GetCommaText(CompleteCount) + "/" + CommonMethod.GetCommaText(listQuestInfo.Count);
			progressBar_Group.value = CompleteCount / (float)listQuestInfo.Count;
		}
		else
			lbl_count.enabled = false;

		// Complete & Reward Btn Setting
		if (CompleteCount == listQuestInfo.Count)	// 전부 Reward 받았을 때 효과 처리
		{
			questInfo.Complete = true;
			if (questInfo.Complete && questInfo.Reward)
			{
				lbl_shortcuts.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton");
				Change_ButtonState(false);
			}
			else if (questInfo.Complete && !questInfo.Reward)
			{
				lbl_shortcuts.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
				Change_ButtonState(true);
			}
		}
		else
		{
			questInfo.Complete = false;
			// Some quest is complete but not claimed, so the button offers the claim-all request
			// (see OnGroupComplete).
			if (bComplete)
			{
				lbl_shortcuts.text = CommonMethod.GetLocalText("IDS_Post_ButtonAll");
                Change_ButtonState(true);
			}
			else
			{
				lbl_shortcuts.text = CommonMethod.GetLocalText("IDS_Quest_Category_Progress");
                Change_ButtonState(false);
            }
			
		}
		
		// Capmaign Reward (Text는 Table에서 읽고, Slot 여러개를 그려야 함)
		List<RewardInfo> rewardInfo = new List<RewardInfo>();		// 해당 퀘스트 ID로 Reward 구하기
		if (questInfo.QuestTable != null)
		{
			// A reward slot is used only when its type is 0 or more and its id is positive. Empty
			// slots are stored with id 0 or a negative type.
			if (questInfo.QuestTable.reward1_type >= 0 && questInfo.QuestTable.reward1_id > 0)
			{
				rewardInfo.Add(new RewardInfo(questInfo.QuestTable.reward1_type, questInfo.QuestTable.reward1_id, questInfo.QuestTable.reward1_conunt));
			}

			if (questInfo.QuestTable.reward2_type >= 0 && questInfo.QuestTable.reward2_id > 0)
			{
				rewardInfo.Add(new RewardInfo(questInfo.QuestTable.reward2_type, questInfo.QuestTable.reward2_id, questInfo.QuestTable.reward2_conunt));
			}

			if (questInfo.QuestTable.reward3_type >= 0 && questInfo.QuestTable.reward3_id > 0)
			{
				rewardInfo.Add(new RewardInfo(questInfo.QuestTable.reward3_type, questInfo.QuestTable.reward3_id, questInfo.QuestTable.reward3_conunt));
			}
		}

		if (rewardInfo.Count > 0)
			QuestReward_Item(rewardInfo, questInfo);        // 해당 퀘스트 정보로 아이템 받아옴
	}


	/// <summary>
	/// 버튼 활성/비활성 상태 변경
	/// </summary>
	private void Change_ButtonState(bool _bEnable)
	{
		if (_bEnable)
		{
			UIButton btn = obj_shortcuts.GetComponent<UIButton>();
			btn.isEnabled = true;
			btn.defaultColor = new Color32(255, 255, 255, 255);

			BoxCollider boxCollider = obj_shortcuts.GetComponent<BoxCollider>();
			boxCollider.enabled = true;
		}
		else
		{
			UIButton btn = obj_shortcuts.GetComponent<UIButton>();
			btn.isEnabled = false;
			btn.defaultColor = new Color32(255, 255, 255, 80);

			BoxCollider boxCollider = obj_shortcuts.GetComponent<BoxCollider>();
			boxCollider.enabled = false;
		}
	} 

	// Reward 버튼 Text에서 마지막 변경
	private string ChangeSpriteName(string _oriName, string _changeName)
	{
		// The last character of the name is replaced. An empty name throws here.
		string nResult = _oriName.Substring(0, _oriName.Length - 1);
		return nResult + _changeName;
	}
	#endregion

	public string ReverseString(string input)
	{
		// Convert the string to a character array
		char[] charArray = input.ToCharArray();

		// Reverse the array in place
		Array.Reverse(charArray);

		// Convert the reversed character array back to a string
		return new string(charArray);
	}



	#region ------------------------ [서버 -> 클라] 데일리 ------------------------
	/// <summary>
	/// Received from server
	/// </summary>
	public void Reveived_DailyQuest_Info(Receive_DailyQuest_Info _data)
	{
		// Reset Daily Data
		receiveDailyQuest.Reset();

		// Set Daily Quest
		receiveDailyQuest.Set_DailyQuest(_data);

		// 서버 쪽에서 알려 준 초 단위를 Local로 이동
		bool existCheck_Day = false;
		bool existCheck_Week = false;
		bool existCheck_Month = false;

		for (int i = 0; i < receiveDailyQuest.lst_info.Count; i++)
		{
			int questId = (int)receiveDailyQuest.lst_info[i].ID;
			double nSeconds = (double)receiveDailyQuest.lst_info[i].resetDate;

			TableDataQuestPeriod TablePerioddata = TableManager.instance.tableDataQuestPeriod.GetData(questId);
			if (TablePerioddata == null)
				continue;

			switch (TablePerioddata.periodType)
			{
				case (int)QUEST_TAB.DAILY:
				{
					// The first row of each period always sets the deadline, even when it is 0.
					// After that only positive values replace it, so a later row with resetDate 0
					// does not clear a deadline already set. Example: rows with 0 then 86400 give
					// 1970-01-02.
					if (existCheck_Day == false || nSeconds > 0)
					{
						// resetDate is read as seconds since the Unix epoch. UpdateLimitTime
						// compares the result against DateTime.UtcNow.
						LimitTime_Day = new DateTime(1970, 1, 1).AddSeconds(nSeconds);
						existCheck_Day = true;
					}
				}
					break;

				case (int)QUEST_TAB.WEEKLY:
				{
					if (existCheck_Week == false || nSeconds > 0)
					{
						LimitTime_Week = new DateTime(1970, 1, 1).AddSeconds(nSeconds);
						existCheck_Week = true;
					}
				}
					break;

				case (int)QUEST_TAB.MONTHLY:
				{
					if (existCheck_Month == false || nSeconds > 0)
					{
						LimitTime_Month = new DateTime(1970, 1, 1).AddSeconds(nSeconds);
						existCheck_Month = true;
					}
				}
					break;
			}
		}

		if (curQuestTab == QUEST_TAB.NONE)
			InitQuest(QUEST_TAB.DAILY);
		else
			InitQuest(curQuestTab);
	}

	/// <summary>
	/// Quest Update
	/// </summary>
	public void Reveived_DailyQuest_Change(Receive_DailyQuest_Change _data)
	{
		if (receiveDailyQuest == null)
			return;

		for (int i = 0; i < _data.lst_info.Count; i++)
		{
			int questId = (int)_data.lst_info[i].ID;
			int questCount = (int)_data.lst_info[i].value;
			for (int j = 0; j < receiveDailyQuest.lst_info.Count; j++)
			{
				MissionQuest_Info.COMMON_MISSION dataStruct = receiveDailyQuest.lst_info[j];
				if (questId == receiveDailyQuest.lst_info[j].ID)
				{
					dataStruct.value = questCount;
					// COMMON_MISSION is written back into the list because it is copied out by
					// value; changing the copy alone would leave the list unchanged.
					receiveDailyQuest.lst_info[j] = dataStruct;
				}
			}
		}
	}

	/// <summary>
	/// 데일리 > 보상 받기 처리
	/// </summary>
	public void Reveived_DailyQuest_Reward(int _questID)
	{
		if (receiveDailyQuest == null)
			return;

		// 서버에 있는 퀘스트 Data 중, 보상 받은 Data Flag로 이동
		for (int i = 0; i < receiveDailyQuest.lst_info.Count; i++)
		{
			var questData = receiveDailyQuest.lst_info[i];
			if (_questID == questData.ID)
			{
				MissionQuest_Info.COMMON_MISSION DoneData;
				DoneData = new MissionQuest_Info.COMMON_MISSION();
				DoneData.ID = questData.ID;
				DoneData.resetDate = questData.resetDate;

				// 보상에 대해 체크되어 있지 않은 상태라면 추가
				if (!receiveDailyQuest.lst_doneInfo.Contains(DoneData))
					receiveDailyQuest.lst_doneInfo.Add(DoneData);

				break;
			}
		}
	}

	#endregion

	#region ------------------------ [서버->클라] 업적 ------------------------
	/// <summary>
	/// Received from server
	/// </summary>
	public void Reveived_Achievement_Info(Receive_Achievement_Info _data)
	{
		receiveArchievement.Reset();

		// First Init Archivenment Total Info (1) List
		receiveArchievement.Set_Achievement(_data);

		if (curQuestTab == QUEST_TAB.NONE)
			InitQuest(QUEST_TAB.DAILY);
		else
			InitQuest(curQuestTab);
	}
	List<int> qList;
	/// <summary>
	/// Achievement Update
	/// </summary>
	public void Reveived_Achivement_Change(Receive_Achievement_Change _data)
	{
		if (receiveArchievement == null)
			return;

		qList.Clear();
		for (int i = 0; i < _data.lst_info.Count; i++)
		{
			int questId = (int)_data.lst_info[i].ID;
			int questCount = (int)_data.lst_info[i].value;
			for (int j = 0; j < receiveArchievement.lst_info.Count; j++)
			{
				MissionQuest_Info.COMMON_MISSION dataStruct = receiveArchievement.lst_info[j];
				if (questId == receiveArchievement.lst_info[j].ID)
				{
					// Same value-copy write-back as the daily update. Quests that reach their
					// condition from this packet are queued for alerts.
					dataStruct.value = questCount;
					receiveArchievement.lst_info[j] = dataStruct;

					// Any updated quest that meets its condition is queued, even one whose alert
					// was shown before.
					if (ReveivedQuest_IsComplete(questId))
						qList.Add(questId);
				}
			}
		}

        // 튜토리얼의 경우 패스
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
            return;
        
		// 연출 중이면 대기
		if (SupportManager.instance.IsAnimation)
			return;

		Reveived_Achivements_Message(QuestType.ACHIVEMENTS, qList);

    }

	public void Reveived_Achivements_Message(QuestType _eQuestType, List<int> _qlist)
    {
		if (_qlist.Count <= 0)
			return;


		foreach(var id in _qlist)
        {
			string strTtile = string.Empty;
			switch(_eQuestType)
            {
				case QuestType.ACHIVEMENTS:
					{
						TableDataQuestAchieve table = TableManager.instance.tableDataQuestAchieve.GetData(id);
						if(table != null)
                        {
							string missionName = CommonMethod.GetLocalText(table.localize_title);
							if(missionName.Length > 0)
								strTtile = CommonMethod.GetLocalText("IDS_Achievement_Complete", missionName);
						}
					}
					break;
			}

			if(strTtile.Length > 0)
            {
				AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_MISSION, eDialogType.ONLY_TIME, strTtile, null, UI_MainCategory.instance.OnAchievement_Tap);
				// Each alert forces the menu badge on without recomputing the per-tab badges.
				ForceDirtyMark();
			}
		}
    }

	/// <summary>
	/// 업적 > 보상 받기 처리
	/// </summary>
	public void Reveived_Achivement_Reward(int _questID)
	{
		if (receiveArchievement == null)
			return;

		// 서버에 있는 퀘스트 Data 중, 보상 받은 Data Flag로 이동
		for (int i = 0; i < receiveArchievement.lst_info.Count; i++)
		{
			var questData = receiveArchievement.lst_info[i];
			if (_questID == questData.ID)
			{
				MissionQuest_Info.COMMON_MISSION DoneData;
				DoneData = new MissionQuest_Info.COMMON_MISSION();
				DoneData.ID = questData.ID;

				// 보상에 대해 체크되어 있지 않은 상태라면 추가
				if (!receiveArchievement.lst_doneInfo.Contains(DoneData))
					receiveArchievement.lst_doneInfo.Add(DoneData);

				break;
			}
		}
	}

	#endregion

	// 1시간 지나면 업적 -> 일일 재화, 일일 PVP, 일일 ... 등등 초기화 됨
	// 일일 재화, 퀘스트 -> 자정에 초기화
	// 초기화 하는 서버 함수 없음 -> 서버쪽에서 주기적으로 초기화함.
	public void ReveivedQuest_Reset()
	{
		receiveDailyQuest.lst_info.Clear();
		receiveDailyQuest.lst_doneInfo.Clear();
	}

	#region Send Quest Info
	// A request to receive information about the list of daily quests
	public void Request_DailyQuest_Info()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.LOBBY:
			case E_SceneType.FIELD:
			case E_SceneType.BASE:
				if (WorldMap_PacketManager.instance != null)
					WorldMap_PacketManager.instance.SendPacket(new Request_DailyQuest_Info(WorldMap_CM_Protocol.CM_DAILY_QUEST_INFO));
				break;
		}
	}

	// A request to receive information about the achivement quest
	public void Request_Achievement_Info()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.LOBBY:
			case E_SceneType.FIELD:
			case E_SceneType.BASE:
				if (WorldMap_PacketManager.instance != null)
					WorldMap_PacketManager.instance.SendPacket(new Request_Achievement_Info(WorldMap_CM_Protocol.CM_ACHIEVEMENT_INFO));
				break;
		}
	}
	#endregion
	
	/// 완료 없으면 false, 있으면 true (Complete)
	bool ReveivedQuest_IsComplete(int _questID)
	{
		if (receiveDailyQuest == null || receiveArchievement == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] QuestListAll ServerData가 null 입니다.");
			return false;
		}


		// 1. 데일리 퀘스트 처리 (Daily)
		TableDataQuestPeriod questDaily = TableManager.instance.tableDataQuestPeriod.GetData(_questID);
		if (questDaily != null)
		{
			// With count_condition > 0, a quest is complete when the server value reaches it.
			// Example: condition 10 and value 10 count as complete. With no condition, just being
			// present in the server list counts as complete.
			if (questDaily.count_condition > 0)
			{
				int _objValue = questDaily.count_condition;	// 보상 획득 조건 Count

				foreach (var item in receiveDailyQuest.lst_info)
				{
					MissionQuest_Info.COMMON_MISSION missionInfo = item;
					if (missionInfo.ID == _questID && missionInfo.value >= _objValue)
						return true;
				}
			}
			else
			{
				foreach (var item in receiveDailyQuest.lst_info)
				{
					MissionQuest_Info.COMMON_MISSION mission = item;
					if (mission.ID == _questID)
						return true;
				}
			}
		}

		// 2. 업적 처리 (Achievement)
		TableDataQuestAchieve questAchieve = TableManager.instance.tableDataQuestAchieve.GetData(_questID);
		if (questAchieve != null)
		{
			// The period table is checked first and returns early. An ID found in both tables uses
			// the achievement rules only when the period check fails.
			if (questAchieve.count_condition > 0)		// Count만 있어도 UI에 표시될 수 있도록 체크
			{
				int _objValue = questAchieve.count_condition;
				foreach (var item in receiveArchievement.lst_info)
				{
					MissionQuest_Info.COMMON_MISSION missionInfo = item;
					if (missionInfo.ID == _questID && missionInfo.value >= _objValue)
						return true;
				}
			}
			else
			{
				foreach (var item in receiveArchievement.lst_info)
				{
					MissionQuest_Info.COMMON_MISSION mission = item;
					if (mission.ID == _questID)
						return true;
				}
			}
		}

		return false;
	}

    /// 보상 받았으면 true
	bool ReveivedQuest_IsReward(int _questID)
	{
		if (receiveDailyQuest == null || receiveArchievement == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] QuestListAll ServerData가 null 입니다.");
			return false;
		}

		// 1. 데일리 퀘스트 처리 (Daily)
		TableDataQuestPeriod questDaily = TableManager.instance.tableDataQuestPeriod.GetData(_questID);
		if (questDaily != null)
		{
			// 보상 완료
			if (receiveDailyQuest.lst_doneInfo.FindIndex(item => item.ID == _questID) >= 0)
				return true;
		}

		// 2. 업적 처리 (Achievement)
		TableDataQuestAchieve questAchieve = TableManager.instance.tableDataQuestAchieve.GetData(_questID);
		if (questAchieve != null)
		{
			// 보상 완료
			if (receiveArchievement.lst_doneInfo.FindIndex(item => item.ID == _questID) >= 0)
				return true;
		}

		return false;
	}

    /// 보상 받지 못하였으면 true (진행중)
	bool ReveivedQuest_IsProceeding(int _questID)
	{
		if (receiveDailyQuest == null || receiveArchievement == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] QuestListAll ServerData가 null 입니다.");
			return false;
		}

		// 1. 데일리 퀘스트 처리 (Daily)
		TableDataQuestPeriod questDaily = TableManager.instance.tableDataQuestPeriod.GetData(_questID);
		if (questDaily != null)
		{
			// 진행 중
			if (receiveDailyQuest.lst_info.FindIndex(item => item.ID == _questID) >= 0)
				return true;
		}

		// 2. 업적 처리 (Achievement)
		TableDataQuestAchieve questAchieve = TableManager.instance.tableDataQuestAchieve.GetData(_questID);
		if (questAchieve != null)
		{
			// 진행 중
			if (receiveArchievement.lst_info.FindIndex(item => item.ID == _questID) >= 0)
				return true;
		}

		return false;
	}

    /// 현재 Count
	int ReveivedQuest_CurCount(int _questID)
	{
		int nCount = 0;
		if (receiveDailyQuest == null || receiveArchievement == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] QuestListAll ServerData가 null 입니다.");
			return nCount;
		}

		// 1. 데일리 퀘스트 처리 (Daily)
		TableDataQuestPeriod questDaily = TableManager.instance.tableDataQuestPeriod.GetData(_questID);
		if (questDaily != null)
		{
			// The current count is given only for quests that have a count condition; the others
			// report 0.
			if (questDaily.count_condition > 0)
			{
				foreach (var item in receiveDailyQuest.lst_info)
				{
					MissionQuest_Info.COMMON_MISSION missionInfo = item;
					if (missionInfo.ID == _questID)
						return missionInfo.value;
				}
			}
		}

		// 2. 업적 처리 (Achievement)
		TableDataQuestAchieve questAchieve = TableManager.instance.tableDataQuestAchieve.GetData(_questID);
		if (questAchieve != null)
		{
			if (questAchieve.count_condition > 0)
			{
				foreach (var item in receiveArchievement.lst_info)
				{
					MissionQuest_Info.COMMON_MISSION missionInfo = item;
					if (missionInfo.ID == _questID)
						return missionInfo.value;
				}
			}
		}
		return nCount;
	}

    public class RewardInfo
	{
		public RewardInfo()
		{
			type = 0;
			id = 0;
			count = 0;
		}
		public RewardInfo(int _type, int _id, int _count)
		{
			type = _type;
			id = _id;
			count = _count;
		}

		public int type { get; set; }
		public int id { get; set; }
		public int count { get; set; }
	}


	#region 보상 처리
	/// 보상 달성된 개별 항목 처리
	public void ShowGetItemList(int _questID)
	{
		if (curQuestTab == QUEST_TAB.DAILY || curQuestTab == QUEST_TAB.WEEKLY || curQuestTab == QUEST_TAB.MONTHLY)// Daily, Weekly, Monthly 체크
		{
			TableDataQuestPeriod questData = TableManager.instance.tableDataQuestPeriod.GetData(_questID);
			if (questData == null)
				return;

			// 보상을 받았다고 체크 해줌
			Reveived_DailyQuest_Reward(_questID);

			// 보상 아이템 리스트 채우기
			List<CommonClass.ItemInfo> rewardList = new List<CommonClass.ItemInfo>();
			int rewardItemId = 0;
			if (questData.reward1_id > 0)
			{
				rewardItemId = questData.reward1_id;
				// Type 1 rewards are resolved to the item variant for the current character, so
				// the popup shows that character's item.
				if (questData.reward1_type == 1)
					rewardItemId = GameItem.instance.GetItemID_CharacterType(questData.reward1_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

				rewardList.Add(new CommonClass.ItemInfo(questData.reward1_type, (long)rewardItemId, rewardItemId, questData.reward1_conunt));
				rewardItemId = 0;
			}

			if (questData.reward2_id > 0)
			{
				rewardItemId = questData.reward2_id;
				if (questData.reward2_type == 1)
					rewardItemId = GameItem.instance.GetItemID_CharacterType(questData.reward2_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

				rewardList.Add(new CommonClass.ItemInfo(questData.reward2_type, (long)rewardItemId, rewardItemId, questData.reward2_conunt));
				rewardItemId = 0;
			}

			if (questData.reward3_id > 0)
			{
				rewardItemId = questData.reward3_id;
				if (questData.reward3_type == 1)
					rewardItemId = GameItem.instance.GetItemID_CharacterType(questData.reward3_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

				rewardList.Add(new CommonClass.ItemInfo(questData.reward3_type, (long)rewardItemId, rewardItemId, questData.reward3_conunt));
				rewardItemId = 0;
			}

			if (rewardList.Count <= 0)
				return;

			// 아이템 보상 이벤트 생성
			string title = string.Empty;
			title = "[" + CommonMethod.GetLocalText(questData.localize_title) + "]" + CommonMethod.GetLocalText("SysMsg_Complete");
			string descTitle = string.Empty;
			descTitle = CommonMethod.GetLocalText("SysMsg_Reward_Post_Send");

			CommonMethod.CreateEventOpenQuestReward(rewardList, title, descTitle, new UICommonEvent.OnClickConfirm(EndGetItemList));
		}
		else if (curQuestTab == QUEST_TAB.ACHIEVEMENTS)			// Achieve 체크
		{
			TableDataQuestAchieve questData = TableManager.instance.tableDataQuestAchieve.GetData(_questID);
			if (questData == null)
				return;

			// 보상을 받았다고 체크 해줌
			Reveived_Achivement_Reward(_questID);

			// 보상 아이템 리스트 채우기
			List<CommonClass.ItemInfo> rewardList = new List<CommonClass.ItemInfo>();
			int rewardItemId = 0;
			if (questData.reward1_id > 0)
			{
				rewardItemId = questData.reward1_id;
				if (questData.reward1_type == 1)
					rewardItemId = GameItem.instance.GetItemID_CharacterType(questData.reward1_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

				rewardList.Add(new CommonClass.ItemInfo(questData.reward1_type, (long)rewardItemId, rewardItemId, questData.reward1_conunt));
				rewardItemId = 0;
			}

			if (questData.reward2_id > 0)
			{
				rewardItemId = questData.reward2_id;
				if (questData.reward2_type == 1)
					rewardItemId = GameItem.instance.GetItemID_CharacterType(questData.reward2_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

				rewardList.Add(new CommonClass.ItemInfo(questData.reward2_type, (long)rewardItemId, rewardItemId, questData.reward2_conunt));
				rewardItemId = 0;
			}

			if (questData.reward3_id > 0)
			{
				rewardItemId = questData.reward3_id;
				if (questData.reward3_type == 1)
					rewardItemId = GameItem.instance.GetItemID_CharacterType(questData.reward3_id, NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

				rewardList.Add(new CommonClass.ItemInfo(questData.reward3_type, (long)rewardItemId, rewardItemId, questData.reward3_conunt));
				rewardItemId = 0;
			}

			if (rewardList.Count <= 0)
				return;

			// 아이템 보상 이벤트 생성
			string title = string.Empty;
			title = "[" + CommonMethod.GetQuestLocalText(questData.localize_title) + "]" + CommonMethod.GetLocalText("SysMsg_Complete");
			string descTitle = string.Empty;
			descTitle = CommonMethod.GetLocalText("SysMsg_Reward_Post_Send");

			CommonMethod.CreateEventOpenQuestReward(rewardList, title, descTitle, new UICommonEvent.OnClickConfirm(EndGetItemList));
		}

		// QuestTap 리스트->UpdateQuest를 다시하기 위함
		if (curQuestTab == QUEST_TAB.NONE)
			InitQuest(QUEST_TAB.DAILY);
		else
			InitQuest(curQuestTab);
	}

	/// 보상 달성된 상태에서 한번에 여러개 보상 획득 처리
	public void ShowGetItemList(List<uint> listQuestID)
	{
		List<CommonClass.ItemInfo> rewardList = new List<CommonClass.ItemInfo>();

		for (int i = 0; i < listQuestID.Count; i++)
		{
			TableDataQuestPeriod questDataDaily = null;
			TableDataQuestAchieve questDataArchive = null;

			if (curQuestTab == QUEST_TAB.ACHIEVEMENTS)
			{
				questDataArchive = TableManager.instance.tableDataQuestAchieve.GetData((int)listQuestID[i]);

				if (questDataArchive != null)
				{
					Reveived_Achivement_Reward((int)listQuestID[i]);

					int rewardItemIDCheck = 0;		// Item Type에서 사용

					int[] rewardIDList = new int[3];
					int[] rewardTypeList = new int[3];
					int[] rewardCountList = new int[3];
					rewardIDList[0] = questDataArchive.reward1_id;
					rewardIDList[1] = questDataArchive.reward2_id;
					rewardIDList[2] = questDataArchive.reward3_id;

					rewardTypeList[0] = questDataArchive.reward1_type;
					rewardTypeList[1] = questDataArchive.reward2_type;
					rewardTypeList[2] = questDataArchive.reward3_type;

					rewardCountList[0] = questDataArchive.reward1_conunt;
					rewardCountList[1] = questDataArchive.reward2_conunt;
					rewardCountList[2] = questDataArchive.reward3_conunt;

					for (int j = 0; j < 3; j++)
					{
						rewardItemIDCheck = 0;
						if (rewardIDList[j] > 0)
						{
							rewardItemIDCheck = rewardIDList[j];
							if (rewardTypeList[j] == 1)
								rewardItemIDCheck = GameItem.instance.GetItemID_CharacterType(rewardIDList[j], NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

							rewardList.Add(new CommonClass.ItemInfo(rewardTypeList[j], (long)rewardItemIDCheck, rewardItemIDCheck, rewardCountList[j]));
							rewardItemIDCheck = 0;
						}
					}
				}
			}
			else if (curQuestTab == QUEST_TAB.DAILY || curQuestTab == QUEST_TAB.WEEKLY || curQuestTab == QUEST_TAB.MONTHLY)
			{
				questDataDaily = TableManager.instance.tableDataQuestPeriod.GetData((int)listQuestID[i]);

				if (questDataDaily != null)
				{
					Reveived_DailyQuest_Reward((int)listQuestID[i]);

					int rewardItemIDCheck = 0;		// Item Type에서 사용

					int[] rewardIDList = new int[3];
					int[] rewardTypeList = new int[3];
					int[] rewardCountList = new int[3];
					rewardIDList[0] = questDataDaily.reward1_id;
					rewardIDList[1] = questDataDaily.reward2_id;
					rewardIDList[2] = questDataDaily.reward3_id;

					rewardTypeList[0] = questDataDaily.reward1_type;
					rewardTypeList[1] = questDataDaily.reward2_type;
					rewardTypeList[2] = questDataDaily.reward3_type;

					rewardCountList[0] = questDataDaily.reward1_conunt;
					rewardCountList[1] = questDataDaily.reward2_conunt;
					rewardCountList[2] = questDataDaily.reward3_conunt;

					for (int j = 0; j < 3; j++)
					{
						rewardItemIDCheck = 0;
						if (rewardIDList[j] > 0)
						{
							rewardItemIDCheck = rewardIDList[j];
							if (rewardTypeList[j] == 1)
								rewardItemIDCheck = GameItem.instance.GetItemID_CharacterType(rewardIDList[j], NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID);

							rewardList.Add(new CommonClass.ItemInfo(rewardTypeList[j], (long)rewardItemIDCheck, rewardItemIDCheck, rewardCountList[j]));
							rewardItemIDCheck = 0;
						}
					}
				}
			}
		}

		// 보상 화면 출력
		if (rewardList.Count <= 0)
			return;

		CommonMethod.CreateEventOpenDirectGetItem(rewardList, new UICommonEvent.OnClickConfirm(EndGetItemList));

		// QuestTap 리스트->UpdateQuest를 다시하기 위함
		if (curQuestTab == QUEST_TAB.NONE)
			InitQuest(QUEST_TAB.DAILY);
		else
			InitQuest(curQuestTab);
	}

	// dirty mark를 임의 처리 필요
	public void ForceDirtyMark(bool _dirtyMark = true)
	{
		isDirty = _dirtyMark;

		// 알림 이벤트 처리 -> UI_Menu_Guide 처리
		var countDirty = EventManager.instance.CreateEventRegister(EventManager.eEvent.NOTICE, (int)NoticeType.QUEST_ACHIEVE, EventManager.eEventDisseminate.None);
		countDirty.event_param.param = NoticeType.ACHIEVEMENT;
	}

	// 탭 이동 막기 이벤트 취소
	public void EndGetItemList()
	{
		// Input is released with a 0.1 s limitation once the reward popup is confirmed.
		CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
	}
	#endregion

	#region 컴플리트
	public void OnGroupComplete() // Summary쪽 보상 버튼 처리
	{
		if (curQuestTab == QUEST_TAB.DAILY || curQuestTab == QUEST_TAB.WEEKLY || curQuestTab == QUEST_TAB.MONTHLY)//Daily, Weekly, Monthly 체크
		{
			if (questGroup == null)
				return;

			if (questGroup.Complete && questGroup.Reward)			// 보상을 이미 얻은 상태처리
			{
				LogMgr.LogWarning(LogEnum.Default, "[Error] 이미 완료 되어 보상을 받았습니다. ");
				return;
			}
			else if (questGroup.Complete && !questGroup.Reward)
			{
				// The group reward is claimed directly only when every quest in the period is
				// already claimed; otherwise claim-all is requested for the tab.
				WorldMap_PacketManager.instance.SendPacket(new Request_DailyQuest_Complete(WorldMap_CM_Protocol.CM_DAILY_QUEST_REWARD, questGroup.QuestID));
			}
			else
			{
				// The tab enum value is sent as the period byte, so QUEST_TAB values must match
				// the server's period IDs.
				WorldMap_PacketManager.instance.SendPacket(new Request_Daily_Quest_All_Complete(WorldMap_CM_Protocol.CM_DAILY_QUEST_ALL_COMPLETE, (byte)curQuestTab));
			}
		}
		else if (curQuestTab == QUEST_TAB.ACHIEVEMENTS)			// Achieve 체크
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Achievement_All_Complete(WorldMap_CM_Protocol.CM_ACHIEVEMENT_ALL_COMPLETE));
		}
	}
	#endregion

	#region Reward 처리
	/// <summary>
	/// 애니메이션용 처리 (Slot)
	/// </summary>
	private void QuestReward_Item(List<RewardInfo> _infoData, QuestInfo _questInfo)
	{
		// Slots are filled only while the popup is marked open. IsAchievement is set in OnVisible
		// before InitQuest runs.
		if (_infoData == null || _infoData.Count == 0 || IsAchievement == false)
			return;

		int maxCount = 0;
		// maxCount is computed but the loop below walks every reward. It reuses grid children by
		// index and only instantiates a new slot when there is none at that index.
		if (_infoData.Count >= MAX_ITEM)
			maxCount = MAX_ITEM;
		else
			maxCount = _infoData.Count;

		for (int i = 0; i < _infoData.Count; i++)
		{
			int typeCheck = _infoData[i].type;
			// Defulat는 기본정보에서 가져와서 업데이트 시켜줌
			if ((int)GameItemsEnum.Default == typeCheck)
			{
				int findId = GlobalUtil.Convert_BaseInfoItem(_infoData[i].id.ToString());
				if (findId != -1)
					_infoData[i].id = findId;
			}
			// 보상 slot
			Transform item = grid.GetChild(i);
			if (item != null)
			{
				item.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count , GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), _questInfo.QuestID, false, "UI");
			}
			else 
			{
				GameObject Reward_slot_FX = RENNOTIA.AssetBundleManager.instance.Load(REWARD_SLOT_PATH) as GameObject;
				if (Reward_slot_FX != null)
				{
					GameObject item_child = NGUITools.AddChild(grid.gameObject, Reward_slot_FX);
					if (item_child != null)
					{
						item_child.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), _questInfo.QuestID, false, "UI");
						listItemSlots.Add(item_child);
					}
				}
			}
		}

		grid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		grid.Reposition();
		scroll.ResetPosition();
	}

	/// <summary>
	/// 동적으로 생성한 보상 정보  초기화
	/// using OnDisable()
	/// </summary>
	private void ClearInfo()
	{
		if (listItemSlots != null)
		{
			for (int i = 0; i < listItemSlots.Count; i++)
			{
				// This checks the list, not the element, so a slot already destroyed elsewhere
				// throws on its transform.
				if (listItemSlots == null)
					continue;

				// The slot is reparented out of the grid before Destroy. Destroy happens at the
				// end of the frame, so without this the Reposition below would still lay out the
				// dying slots.
				listItemSlots[i].transform.parent = scroll.gameObject.transform.parent;
				Destroy(listItemSlots[i]);
			}
			listItemSlots.Clear();
		}

		if (grid != null)
			grid.Reposition();

		if (scroll != null)
			scroll.ResetPosition();

		var panel = gameObject.GetComponent<UIPanel>();
		if (panel != null)
			panel.Refresh();
	}
	#endregion

	#region Achievement 업적 처리

	/// <summary>
	/// UI_Quest_Slot에서 호출 -> 보상 받았는지 여부 체크
	/// </summary>
	public bool IsReward(int _questID)
	{
		return ReveivedQuest_IsReward(_questID);
	}


    #region Qquest_Node Logic (Achievement 용)
    /// <summary>
	/// Table에 업적 퀘스트 ID로 자동 업적 시스템 
	///	- QuestNode 리스트 생성(각 업적별 순서까지 알수 있음)
	/// - 그룹별 업적 리스트에 하나씩 추가
	/// - 초기화 한번만 실행
	/// </summary>
	public void Init_Achieve()
	{
		if (TableManager.instance.tableDataQuestAchieve == null)
			return;

		// 다시 생성
		if (listAchieveInfo.Count == 0)
		{
			LogMgr.LogWarning(LogEnum.Default, "[QuestAchieve] Achieve Manager 생성....");

			// 업적 그룹별로 무조건 퀘스트가 일렬 정렬이 되어 있지 않음..
			// 2차원 리스트의 순서를 찾기 위한 메소드 (Table에 전혀 다른 Order가 섞여 있음)
			Make_QuestOrder();

			if (listAchieveOrder.Count > 0)
			{
				foreach (var pair in listAchieveOrder)
				{
					var key = pair.Key;
					var valueList = pair.Value;
					if (valueList == null)
						continue;

					int countOrder = valueList.Count;

					// Table에 만들어져 있는 요소를 가져와서 추가함
					for (int i = 0; i < countOrder; i++)
					{
						int questId = valueList[i];

						TableDataQuestAchieve questAchieve = TableManager.instance.tableDataQuestAchieve.GetData(questId);
						if (questAchieve != null)
						{
							QuestNodeInfo questNodeInfo = new QuestNodeInfo(questAchieve.questID, questAchieve);
							questNodeInfo._qinfo.eQuestType = QuestType.ACHIVEMENTS;
							questNodeInfo.PreQuestID = questAchieve.preQuest;
							questNodeInfo.NextQuestID = NextAchieveID(questAchieve.questID);
							// The key is the chain's root quest ID, so each listAchieveInfo entry
							// is one chain, ordered from root to last.
							AchieveQuest_Insert(key, questNodeInfo);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// QuestNode 순서별로 정렬하는 함수
	/// </summary>
	public void Make_QuestOrder()
	{
		int nQCount = TableManager.instance.tableDataQuestAchieve.GetCount();
		// Preset Key 생성
		for (int i = 0; i < nQCount; i ++)
		{
			TableDataQuestAchieve item = TableManager.instance.tableDataQuestAchieve.GetDataByIndex(i);

			// First Order
			if (item.preQuest == 0)
			{
				List<int> listOrder = new List<int>();
				listOrder.Add(item.questID);
				if (!listAchieveOrder.ContainsKey(item.questID))
					listAchieveOrder.Add(item.questID, listOrder);
			}
		}

		// Order by all
		if (listAchieveOrder.Count > 0)
		{
			foreach (var item in listAchieveOrder)
			{
				List<int> listOrder = item.Value;
				while (true)
				{
					// The chain is built by following NextAchieveID from the last ID in the list.
					// If the table has a preQuest cycle, this loop never ends.
					int nextID = NextAchieveID(listOrder[listOrder.Count - 1]);
					if (nextID > 0)
						listOrder.Add(nextID);
					else
						break;
				}
			}
		}

		// Check Order Count
		int nOrder = 0;
		if (listAchieveOrder.Count > 0)
		{
			foreach (var item in listAchieveOrder)
			{
				List<int> listOrder = item.Value;
				nOrder += listOrder.Count;
			}
		}
		// The counts differ when rows cannot be reached from a root (preQuest == 0) or a quest has
		// more than one successor. Those rows never appear in the achievement tab.
		if (nQCount != nOrder)
			LogMgr.LogWarning(LogEnum.Default, "[Error] AchieveQuest Table의 Order 확인이 필요합니다.");
	}

	/// <summary>
	/// Qeust Node 삽입
	/// </summary>
	private void AchieveQuest_Insert(int _questID, QuestNodeInfo _questNode)
	{
		if (listAchieveInfo.ContainsKey(_questID))
		{
			List<QuestNodeInfo> FindNodeList = FindAchieve_NodeList(_questID);
			if (FindNodeList != null)
				FindNodeList.Add(_questNode);
		}
		else
		{
			List<QuestNodeInfo> NodeList = new List<QuestNodeInfo>();
			NodeList.Add(_questNode);
			listAchieveInfo.Add(_questID, NodeList);
		}
	}

	/// <summary>
	/// 다음 Achieve ID 를 테이블로부터 찾기 -> 하나의 Pre에 다수의 Next가 있을 수 있기 때문에 서버 send로 정렬하면 안됨 
	/// </summary>
	public int NextAchieveID(int _questID)
	{
		if (TableManager.instance.tableDataQuestAchieve == null)
			return 0;
		if (_questID == 0)
			return 0;

		int nQCount = TableManager.instance.tableDataQuestAchieve.GetCount();
		for (int i = 0; i < nQCount; i++)
		{
			TableDataQuestAchieve item = TableManager.instance.tableDataQuestAchieve.GetDataByIndex(i);

			// Only the first row whose preQuest matches is returned. A second successor of the
			// same quest is never put in any chain, and the count check below reports the gap.
			if (item.preQuest == _questID)
				return item.questID;
		}
		return 0;
	}

	/// <summary>
	/// 소속된 리스트 반환
	/// </summary>
	public List<QuestNodeInfo> FindAchieve_NodeList(int _questID)
	{
		if (listAchieveInfo.Count > 0)
		{
			_resultItem = null;

			foreach (var pair in listAchieveInfo)
			{
				var list = pair.Value;
				if (list != null)
				{
					_resultItem = list.Find(item => item._qinfo.QuestID == _questID);
					if (_resultItem != null)
						return list;
				}
			}
		}
		return null;
	}
	#endregion

	#region Achievement Manager 처리
	/// <summary>
	/// 업적의 경우 초기화 된 로컬 상태에서 업데이트 되는 부분 필요
	/// </summary>
	private void ResetArchieve()
	{
		foreach (var pair in listAchieveInfo)
		{
			List<QuestNodeInfo> list = pair.Value;
			if (list == null)
				continue;

			foreach (var item in list)
			{
				item._qinfo.ResetData();
			}
		}
	}

	/// <summary>
	/// 플레이어 업적 -> 서버에서 받아온 Info를 보여줌 (Fist, Sencond)
	/// </summary>
	private void Init_PlayerAchieve()
	{
		if (receiveArchievement == null)
			return;

		// local 초기화
		ResetArchieve();

        // 업적 All Complete 초기화
        isArchieveAllComplete = false;

        // First Data - 서버
        foreach (var pair in listAchieveInfo)
		{
			List<QuestNodeInfo> list = pair.Value;
			if (list == null)
				continue;

			foreach (var item in list)
			{
				QuestInfo qInfo = item._qinfo;
				if (ReveivedQuest_IsComplete(qInfo.QuestID))
					qInfo.Complete = true;
				if (ReveivedQuest_IsReward(qInfo.QuestID))
					qInfo.Reward = true;
				if (ReveivedQuest_IsProceeding(qInfo.QuestID))
					qInfo.Proceeding = true;

				// %표시를 위한 값 누적
				qInfo.CurCount = ReveivedQuest_CurCount(qInfo.QuestID);
			}
		}

        // Second Data -> 진행 중인 Quest (0% 이상) -> 임의 Valus > 0 -> Waiting 데이터 중 0번 Data Pick
        // 1차 가공 후 listAchieveInfo 데이터가 axle 처럼 Rollling 함 
        // 현재 진행중인 QuestInfo가 있는지 체크

        // 1. 이미 완료(Complete)되었으며, 보상(Reward)를 안받은 항목 처리
        foreach (var pair in listAchieveInfo)
        {
            List<QuestNodeInfo> list = pair.Value;
            if (list == null)
                continue;

            foreach (var item in list)
            {
                QuestInfo _qInfo = item._qinfo;
                if (_qInfo == null)
                    continue;

                // 서버에 보상 획득 했으면 Pass
                if (receiveArchievement.lst_doneInfo.FindIndex(done => done.ID == _qInfo.QuestID) >= 0)
                    continue;

                // 이미 완료 &  보상 안받은 항목이 리스트에 있으면 우선 처리
                if (_qInfo.Complete && !_qInfo.Reward)
                {
                    AddQuest_Achieve(_qInfo);
                    isArchieveAllComplete = true;
                }
                // Only the first node of each chain that has not been claimed is looked at. Every
                // group shows at most one current step, and nodes later in the chain are never
                // checked here.
                break;
            }
        }

        // 2. 미완료 항목 처리(일반 진행중)
        foreach (var pair in listAchieveInfo)
        {
            List<QuestNodeInfo> list = pair.Value;
            if (list == null)
                continue;

            foreach (var item in list)
            {
                QuestInfo _qInfo = item._qinfo;
                if (_qInfo == null)
                    continue;

                // 서버에 보상 획득 했으면 Pass
                if (receiveArchievement.lst_doneInfo.FindIndex(done => done.ID == _qInfo.QuestID) >= 0)
                    continue;

                // 미완료 항목
                if (!_qInfo.Complete && !_qInfo.Reward)
                {
                    AddQuest_Achieve(_qInfo);
                }

                // Stops at the first unclaimed node of each chain, as pass 1 does. If pass 1 has
                // already added that node, AddQuest_Achieve skips the duplicate.
                break;
            }
        }  

        // 3. 그룹의 마지막 업적까지 보상을 받았으면 -> 마지막 항목을 넣어줌
        foreach (var pair in listAchieveInfo)
        {
            List<QuestNodeInfo> list = pair.Value;
            if (list == null)
                continue;

            // 마지막 넣어줄 Que
            int targetIndex = list.FindLastIndex(item => item._qinfo.Reward == true);
            // FindLastIndex returns -1 when nothing in the chain is claimed, so this only matches
            // when the very last node is claimed. A fully finished chain then still shows its
            // final entry.
            if ((targetIndex == list.Count - 1) && list[targetIndex]._qinfo != null)
                AddQuest_Achieve(list[targetIndex]._qinfo);
        }
	}
	#endregion


	#endregion
	public void SetWaitResponseServer(bool _wait)
    {
		waitResponse_Server = _wait;
    }

	public bool GetWaitResponseServer()
    {
		return waitResponse_Server;
    }
}
