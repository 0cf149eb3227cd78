/*
 * Keeps the world-quest list shown in the field UI as a singleton MonoBehaviour. A CUIListView
 * reads listQuestInfo through OnGetQuestCount_MMO and OnUpdateQuest_MMO to fill UI_WorldQuest_Slot
 * rows. Incoming quest lists go through SetQuestData_MMO. If every incoming ID is already held,
 * rows are updated in place; otherwise the list is rebuilt, MakeSlot_Register appends placeholder
 * register slots and Make_NPCLink rebuilds the NPC ID set. Remove, FX and tutorial methods change
 * QuestInfo flags or the list, refresh the view and call into QuestGuideManager or
 * TutorialManager. The loaded scene type decides whether the panel is visible and whether
 * placeholder slots exist.
 */
#define ENABLE_LOGS2
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement.BeginingNotice;

public class UI_WorldQuest_Manager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened manager is the one other classes reach
    /// through this static.
    /// </summary>
    public static UI_WorldQuest_Manager instance;

    //List 받은 받은 후, 상시 가지고 있는 리스트이고 
    public List<QuestInfo> listQuestInfo = new List<QuestInfo>();
    /// <summary>
    /// Distinct positive NPC IDs taken from the listed quests, rebuilt by Make_NPCLink and queried
    /// by IsLinkNPC.
    /// </summary>
    public List<int> npcLink = new List<int>(); // 이펙트 때문에 쓰는 리스트, 의미 X

    /// <summary>
    /// Scratch buffer of quest IDs to drop. IsEqualQuestInfo refills it and ResetQuestAll clears
    /// it.
    /// </summary>
    public List<int>    _tempList = new List<int>();

    TweenPosition tween_position; // 퀘스트 조각 스크롤창 이동 큄니 액션

    public CUIListView        listView;                            // 리스트 뷰 변수


    /// <summary>
    /// MakeSlot_Register's one-held-scroll case loops from the held count up to this value. With
    /// one scroll held and a limit of 2, it adds exactly one placeholder.
    /// </summary>
    private const int MAX_SLOT_REGISTER = 2;                           // 한번에 등록할 수 있는 자동감지 스크롤 개수
    /// <summary>
    /// Set by InitScrollView. Visible and SetQuestData_MMO check it so the list view is bound once,
    /// and later updates only call Refresh.
    /// </summary>
    bool isInitListView = false;

	#region Unity
	void Awake()
	{
        instance = this;

        // Needs a child named "ScrollView" that carries a TweenPosition; Visible_Tween and the
        // reset below use it.
        tween_position = transform.Find("ScrollView").GetComponent<TweenPosition>();
        // Rewinds the tween so the first Visible_Tween call plays from the tween's start position.
        tween_position.ResetToBeginning();

		gameObject.SetActive(true);
    }

    public void Enable_SceneChange() {
        // The sub-scene type is checked first. MINE and PVP hide the panel whatever the main scene
        // type is.
        E_FIELDSCENE_SUBTYPE eSceneSubType = GlobalUtil.GetApplicationLoaded_SubSceneType();

		switch (eSceneSubType)
		{
			case E_FIELDSCENE_SUBTYPE.MINE:
				Visible(false);
				break;
			case E_FIELDSCENE_SUBTYPE.PVP:
				Visible(false);
				break;
			default:
				{
					{
						// For any other sub-scene, the main scene type decides: guild lobby,
						// dungeon and guild hide the panel, and every other scene shows it.
						E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();

						switch (eSceneType)
						{
							case E_SceneType.GUILDLOBBY:
							case E_SceneType.DUNGEON:
							case E_SceneType.GUILD:
								Visible(false);
								break;
							default:
								Visible(true);
								break;
						}
					}
				}
				break;
		}
	}

	public void Visible(bool bVisible) {
		gameObject.SetActive(bVisible);

		// Binding the list view waits until the panel is first shown; after that, showing it again
		// does not rebind.
		if (bVisible && isInitListView == false) {
			InitScrollView ();
			LogMgr.LogWarning (LogEnum.Default, "UI_WorldQuest_Manager - Visible - InitScrollView()");
		}
	}

    public void Visible_Tween(bool bVisible) {
		if (bVisible == true) {
				// PlayForward moves the scroll view toward the tween's end position, and
				// PlayReverse moves it back toward the start.
				tween_position.PlayForward ();
			}
			else {
				tween_position.PlayReverse ();
			}
	}

	public void InitScrollView() {
            // The list view pulls rows on demand. It asks OnGetQuestCount_MMO for the row count
            // and calls OnUpdateQuest_MMO with a row index and its GameObject to fill each row.
            listView.OnUpdateItem = OnUpdateQuest_MMO;
            listView.OnGetItemCount = OnGetQuestCount_MMO;
            listView.Init(true);

            isInitListView = true;
	}

	// Check if List has QuestInfo
	public bool IsEqualQuestInfo(List<QuestInfo> _questList)
	{
		// An empty held list never counts as equal, so the first data received always goes through
		// the full rebuild in SetQuestData_MMO.
		if (listQuestInfo.Count == 0)
			return false;

		// The test is one-way: every non-null incoming ID must already be held, but extra held
		// entries do not make it fail. Held {1,2,3} with incoming {1,2} passes; incoming {1,4}
		// fails.
		for (int i = 0; i < _questList.Count; i++)
		{
			QuestInfo tempInfo = _questList[i];

			if (tempInfo != null)
			{
				if (listQuestInfo.FindIndex(item => item.QuestID == tempInfo.QuestID) == -1)
					return false;
			}
		}

		// Placeholder register slots are topped up from the current scroll count before pruning. A
		// count of 2 or more adds nothing.
		MakeSlot_Register(GetCount_ScrollQuest());

		// When more is held than arrived, held real quests missing from the input are collected
		// and removed. Placeholders are skipped here. Held {1,2,3,P} with incoming {1,2} collects
		// {3}.
		if (listQuestInfo.Count > _questList.Count)
		{
			_tempList.Clear();

			foreach (var itemInfo in listQuestInfo)
			{
				QuestInfo tempInfo = itemInfo;

				if (tempInfo != null)
				{
					if (tempInfo.eSlotScroll != eQuestSlot_Scroll.REGISTER)
					{
						if (_questList.FindIndex(item => item.QuestID == tempInfo.QuestID) == -1)
						{
							_tempList.Add(tempInfo.QuestID);
						}
					}
				}
			}

			if (_tempList.Count > 0)
				RemoveQuest(_tempList);
		}

		return true;
	}

	public void SetQuestData_MMO(List<QuestInfo> _questList) {
		// An empty incoming list leaves both the held list and the view unchanged.
		if (_questList.Count == 0)
		{
            return;
		}

		// Fast path: the same quest set means visible rows are rewritten in place and the list is
		// not cleared.
		if (IsEqualQuestInfo(_questList))
		{
			RefreshQuestInfo(_questList);

			listView.Refresh ();
			return;
		}

		// Rebuild path: the held list is discarded and refilled in incoming order.
		listQuestInfo.Clear ();

		int scrollQuestCount = 0;

		for (int i = 0; i < _questList.Count; i++) {
			// A null entry stops the rebuild at that point. Entries before it stay in
			// listQuestInfo, and no placeholders, NPC links or view refresh follow.
			if (_questList[i] == null) {
				LogMgr.Log (LogEnum.Default, "Inven Item Null");
				return;
			}

			// Counted before the placeholder skip below, so this counts every scroll-typed entry
			// in the input.
			if (_questList [i].eQuestType == QuestType.SCROLL)
				scrollQuestCount++;

            {
                // Outside PRIVATELOBBY, incoming placeholder entries are dropped because
                // MakeSlot_Register recreates them after the loop. In PRIVATELOBBY they are kept,
                // and MakeSlot_Register adds none there.
                E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
                if (eSceneType != E_SceneType.PRIVATELOBBY)
                {
                    if (_questList[i].eSlotScroll == eQuestSlot_Scroll.REGISTER)
                        continue;
                }
            }
            
			SetSlot_MMO (_questList [i]);
		}

		// Placeholders are added after the real quests, so they sit at the end of the list and of
		// the view.
		MakeSlot_Register (scrollQuestCount);
		Make_NPCLink ();

		if (isInitListView == true) {
			listView.Refresh ();
			LogMgr.LogWarning (LogEnum.Default, "UI_WorldQuest_Manager - SetQuestData_MMO - listView.Refresh()");
		} else {
			InitScrollView ();
			LogMgr.LogWarning (LogEnum.Default, "UI_WorldQuest_Manager - SetQuestData_MMO - InitScrollView()");
		}
    }

    public void SetSlot_MMO(QuestInfo _quest)
    {
        // Only rejects the same entry via List.Contains. Unlike AddQuest_MMO, it does not look for
        // another entry with the same QuestID.
        if (!listQuestInfo.Contains(_quest))
            listQuestInfo.Add(_quest);
    }

    public void ResetQuestAll()
    {
        // Emptying the list before Refresh makes the view show zero rows. NPC links and scratch
        // IDs are cleared afterward.
        listQuestInfo.Clear();

        listView.Refresh();
		LogMgr.LogWarning (LogEnum.Default, "UI_WorldQuest_Manager - ResetQuestAll - listView.Refresh()");

        npcLink.Clear();
        _tempList.Clear();
    }

    public void CompleteQuest_Delete()
    {
        // Only the first quest with Reward set is removed per call; later rewarded quests wait for
        // another call.
        for (int i = 0; i < listQuestInfo.Count; ++i)
        {
            if (listQuestInfo[i].Reward == true)
            {
                RemoveQuest(listQuestInfo[i].QuestID);
                break;
            }
        }
    }

    public void SetSlotData(QuestInfo _Info, UI_WorldQuest_Slot slot) {
        if (slot != null)
            slot.SetSlotData(_Info, _Info.eQuestType);
    }

    public void LoadTable()
    {
        if (TableManager.instance == null)
            return;
    }

    public void OnUpdateQuest_MMO(int index, GameObject  obj)
    {
        if (index > listQuestInfo.Count)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Quest_MMO index가 없습니다. - {0}", index);
            return;
        }

        // Rows without a UI_WorldQuest_Slot component are left untouched.
        UI_WorldQuest_Slot itemData = obj.GetComponent<UI_WorldQuest_Slot>();

        if (itemData != null)
            SetSlotData(listQuestInfo[index], itemData);
    }

    public int SelectQuestType()
    {
        // Returns the questType of the first clicked quest whose data for its kind exists. A
        // clicked quest with null data is passed over and the scan continues; 0 means no match.
        for (int i = 0; i < listQuestInfo.Count; i++)
        {
            QuestInfo info = listQuestInfo[i];
            if (info.Clicked == true)
            {
                switch (info.eQuestType)
                {
                    case QuestType.MMO:
                        if (info.QuestMMO != null)
                            return info.QuestMMO.questType;
                        break;

                    case QuestType.SCROLL:
                        if (info.QuestScroll != null)
                            return info.QuestScroll.questType;
                        break;
                }
            }
        }

        return 0;
    }

    public int SelectQuest_MapIndex() {
        // Only clicked MMO quests match, returning their exception_condition. Clicked scroll
        // quests are ignored, and 0 is returned when nothing matches.
        for (int i = 0; i < listQuestInfo.Count; i++) {
            QuestInfo info = listQuestInfo[i];
            if (info.Clicked == true) {
                switch (info.eQuestType) {
                    case QuestType.MMO:
                        if (info.QuestMMO != null)
                            return info.QuestMMO.exception_condition;
                        break;
                }
            }
        }

        return 0;
    }

    public int OnGetQuestCount_MMO()
    {
        // The count includes placeholder register slots, so the view shows them as rows.
        int QuestCount =  listQuestInfo.Count;;

        return QuestCount;
    }

    public int OnGetQuest_Count(QuestType _qType = QuestType.NONE) {
        // FindAll returns a list rather than null, so this is the number of entries of type
        // _qType. With the default NONE, it counts entries typed NONE.
        List<QuestInfo> listQuest = listQuestInfo.FindAll(item => item.eQuestType == _qType);

        if (listQuest != null)
            return listQuest.Count;

        return 0;
    }

    private void QuestInfo_Sort()
    {
    }

    // 여러 npc들에게서 받을 퀘스트가 많을 수 있으니 리스트 발레를 만들어서 한쪽 만 저장하지 않고 리스트를 만들어 두자
	public void AddQuest_MMO(QuestInfo _quest)
	{
		// Rejects by QuestID, which is stricter than SetSlot_MMO. The view is not refreshed here;
		// the caller must refresh it.
		QuestInfo foundInfo = FindQuest_ID (_quest.QuestID);

		if (foundInfo != null)
			return;
		
		if (listQuestInfo.Contains (_quest) == false)
			listQuestInfo.Add (_quest);
	}

	public void RemoveQuest(List<int> listDelete)
	{
		// IDs are removed in order. An ID that is not found makes the method return immediately,
		// skipping the placeholder rebuild and the refresh below.
		foreach (int deleteID in listDelete)
		{
			QuestInfo foundInfo = FindQuest_ID (deleteID);

			if (foundInfo == null)
				return;
			
			if (listQuestInfo.Contains (foundInfo))
				listQuestInfo.Remove (foundInfo);
		}

		// Removes every placeholder. The i-- keeps the index on the element that shifted down. For
		// [A,P1,P2], removing P1 at i=1 leaves P2 at 1, which is checked next.
		for (int i = 0; i < listQuestInfo.Count; i++) {
			var info = listQuestInfo [i];

			if (info.eSlotScroll == eQuestSlot_Scroll.REGISTER) {
				listQuestInfo.Remove (info);
				i--;
			}
		}

		// With the placeholders gone, the count is just the held scroll quests. Zero scrolls
		// re-adds two placeholders, one scroll adds one, and two or more add none.
		MakeSlot_Register (GetCount_ScrollQuest());

		listView.Refresh();
			LogMgr.LogWarning (LogEnum.Default, "UI_WorldQuest_Manager - RemoveQuest - listView.Refresh()");
	}

	/// <summary>
	/// Single-ID variant. An unknown ID returns without touching the placeholders or the view.
	/// </summary>
	public void RemoveQuest(int questId)
	{
		QuestInfo foundInfo = FindQuest_ID (questId);

		if (foundInfo == null)
			return;

		if (listQuestInfo.Contains (foundInfo))
			listQuestInfo.Remove (foundInfo);

		for (int i = 0; i < listQuestInfo.Count; i++) {
			var info = listQuestInfo [i];

			if (info.eSlotScroll == eQuestSlot_Scroll.REGISTER) {
				listQuestInfo.Remove (info);
				i--;
			}
		}

		MakeSlot_Register (GetCount_ScrollQuest());

		listView.Refresh();
		LogMgr.LogWarning (LogEnum.Default, "UI_WorldQuest_Manager - RemoveQuest - listView.Refresh()");
	}

	// 사용자가 가진 자동감지 스크롤의 개수를 계산한다.
	// 보유한 스크롤 개수 + 임시 슬롯(등록용) 슬롯 개수를 반환한다.
	int GetCount_ScrollQuest()
	{
		int QuestCountScroll = 0;		// 스크롤 개수
        int QuestCountRegister = 0;     // 임시 등록 개수

		// Example outside PRIVATELOBBY: one scroll quest plus one leftover placeholder gives 2, so
		// MakeSlot_Register then adds nothing.
		for (int i = 0; i < listQuestInfo.Count; ++i)
		{
			if (listQuestInfo [i].eQuestType == QuestType.SCROLL && listQuestInfo[i].QuestScroll != null)
			{
				QuestCountScroll++;
			}

			{
                // 기본마을 제외. 지울 필요가 없음
                E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
                // The continue only skips placeholder counting; the scroll count above has already
                // been taken for this entry.
                if (eSceneType == E_SceneType.PRIVATELOBBY)
                    continue;

				// 지울 임시 슬롯 개수 확인
				if (listQuestInfo [i].eSlotScroll == eQuestSlot_Scroll.REGISTER)
                {
                    QuestCountRegister++;
                }
			}
		}

        // 보유한 스크롤 개수 + 임시 슬롯(등록용) 슬롯 개수
        return QuestCountScroll + QuestCountRegister;
    }

    public QuestInfo FindQuest_ID(int _questId)
    {
        // First entry with a matching QuestID, or null when there is none.
        int index = listQuestInfo.FindIndex(item => item.QuestID == _questId);
        if (index >= 0)
        {
            return listQuestInfo[index];
        }

        return null;
    }

    private QuestInfo FindQuest_Type(QuestRepeatType _eQuestType)
    {
        for (int i = 0; i < listQuestInfo.Count; i++)
        {
            // Compares the entry's repeatType, stored as int, with the enum value, and returns the
            // first match. MMO and SCROLL entries are expected to carry their matching data
            // object.
            switch (listQuestInfo[i].eQuestType)
            {
                case QuestType.MMO:
                    if (listQuestInfo[i].QuestMMO.repeatType == (int)_eQuestType)
                    {
                        return listQuestInfo[i];
                    }
                    break;

                case QuestType.SCROLL:
                    if (listQuestInfo[i].QuestScroll.repeatType == (int)_eQuestType)
                    {
                        return listQuestInfo[i];
                    }
                    break;
                default:
                    break;
            }
        }

        return null;
    }

    private int FindQuestIndex(int _questId)
    {
        // FindIndex already yields -1 when absent, so the result matches FindIndex.
        int index = listQuestInfo.FindIndex(item => item.QuestID == _questId);
        if (index >= 0)
        {
            return index;
        }

        return -1;
    }

    // 퀘스트 버튼의 FX 모두 종료
    public void Reset_SlotFX() {

        // Outside autopilot, nothing is cleared and the current quest ID is kept.
        if (NetworkData.UserInfo.instance.IsAutoPilot() == false) {
            return;
        }

        List<QuestInfo> tempInfo = new List<QuestInfo>();

        // Only the current quest's Clicked flag is cleared. The same objects are fed back into
        // SetQuestData_MMO, which takes the in-place refresh path for a non-empty list.
        int _currentQuestID = NetworkData.UserInfo.instance.GetCurrentQuestID();

        for (int i = 0; i < listQuestInfo.Count; i++)
        {
            QuestInfo qInfo = listQuestInfo[i];
            if (qInfo != null)
            {
                if (qInfo.QuestID == _currentQuestID)
                {
                    qInfo.Clicked = false;
                }
            }

            tempInfo.Add(qInfo);
        }

        SetQuestData_MMO(tempInfo);
        // The current quest is reset to -1 and the navigation FX turned off only after the rows
        // have been redrawn.
        NetworkData.UserInfo.instance.SetCurrentQuestID(-1);
        QuestGuideManager.instance.Display_NaigationFX(false);
    }

    // 클릭한 버튼의 FX 실행
    public void Set_SlotFX(int _questIndex = 0)
    {
        // Marks the matching quest as clicked without clearing others, then redraws through
        // SetQuestData_MMO's in-place path.
        List<QuestInfo> tempInfo = new List<QuestInfo>();

        for (int i = 0; i < listQuestInfo.Count; i++)
        {
            QuestInfo qInfo = listQuestInfo[i];

            if (qInfo != null)
            {
                if (qInfo.QuestID == _questIndex)
                {
                    qInfo.Clicked = true;
                }
            }

            tempInfo.Add(qInfo);
        }

        SetQuestData_MMO(tempInfo);
    }

    // 퀘스트 보상 이팩트
    public void Complete_SlotFX(int _questIndex)
    {
        
        if (listView == null)
            return;
        
        GameObject item_slot = null;
        
        // Assumes a list index equals the view row index. The loop only stops once a live row is
        // found and its FX is shown.
        for (int i = 0; i < listQuestInfo.Count; ++i)
        {
            QuestInfo qInfo = listQuestInfo[i];

            if (qInfo != null)
            {
                if (qInfo.QuestID == _questIndex)
                {
                    item_slot = this.listView.GetItem(i);

                    if (item_slot != null)
                    {
                        UI_WorldQuest_Slot itemData = item_slot.GetComponent<UI_WorldQuest_Slot>();
                        itemData.Display_QuestCompleteFX(true);
                        itemData.VisibleComplete(true);
                        break;
                    }
                }
            }
        }
    }

    // 퀘스트 리스트ByID  갱신 : 튜토리얼 퀘스트 진행  
    public void Exception_TutorialQuest_ReguestInfo() {
        if (listView == null) {
            return;
        }

        // The first MMO quest with tutorial above 1 triggers a single info request; the remaining
        // quests are not checked.
        for (int i = 0; i < listQuestInfo.Count; ++i) {
            QuestInfo qInfo = listQuestInfo[i];

            if (qInfo != null && qInfo.QuestMMO != null && qInfo.QuestMMO.tutorial > 1) {
                QuestGuideManager.instance.Request_QuestInfo(false, false);
                return;
            }
        }
    }

    /// <summary>
    /// Coroutine over unrewarded tutorial quests (tutorial above 1) that have a live row. Each
    /// shown exit path clears QuestGuideManager's wait-for-server flag.
    /// </summary>
    IEnumerator Progress_TutorialQuest(bool bImmediately = false) {
        if (listView == null) {
            QuestGuideManager.instance.SetWaitResponseServer(false);
            yield break;
        }

        GameObject item_slot = null;

        for (int i = 0; i < listQuestInfo.Count; ++i) {
            QuestInfo qInfo = listQuestInfo[i];

            if (qInfo != null && qInfo.QuestMMO != null && qInfo.QuestMMO.tutorial > 1 && qInfo.Reward == false ) {
                item_slot = this.listView.GetItem(i);

                if (item_slot != null) {
                    UI_WorldQuest_Slot questSlot = item_slot.GetComponent<UI_WorldQuest_Slot>();

                    if (questSlot != null) {
                        if (qInfo.Complete == false && bImmediately == false) {
                            // The delay applies per matching incomplete quest, so two such quests
                            // wait 2.4 seconds in total unless bImmediately is set.
                            yield return new WaitForSeconds(1.2f);
                        }

                        // The fixed ID 11009 starts its tutorial step directly, but only while it
                        // is incomplete and not ranked GRADE_S.
                        if (qInfo.QuestID.Equals(11009)) {
                            if (qInfo.Complete == false && qInfo.eRank.Equals(eQuestRank.GRADE_S) == false) {
                                TutorialManager.instance.QuestTutorialStart(qInfo.QuestMMO.tutorial);
                            }
                        }
                        else if (QuestGuideManager.instance.Exception_TutorialProceed(qInfo)) {
                            // Other tutorial quests that QuestGuideManager lets proceed have their
                            // navigation stopped as an event click, and then their slot is
                            // clicked.
                            QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, qInfo.QuestID, false);
                            questSlot.OnClickedQuest(false, false);
                        }
                    }
                }
            }
        }

        QuestGuideManager.instance.SetWaitResponseServer(false);
    }

    public void Exception_TutorialQuest(bool bImmediately = false) {
        // With BeginingNoticeManager present, this runs only in PRIVATELOBBY. Elsewhere it logs a
        // skip and clears the wait flag. Without that manager, it runs in any scene.
        if (BeginingNoticeManager.instance != null) {
            E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
            if (eSceneType == E_SceneType.PRIVATELOBBY) {
            }
            else {
                LogMgr.LogWarning(LogEnum.Default, "[Skip] Exception_TutorialQuest 실행 하지 않음");
                QuestGuideManager.instance.SetWaitResponseServer(false);
                return;
            }
        }

        // StartCoroutine needs an active object. When the object is inactive, the wait flag is
        // cleared here so it does not stay set.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(Progress_TutorialQuest(bImmediately));
        }
        else {
            QuestGuideManager.instance.SetWaitResponseServer(false);
        }
    }

    // 특정 퀘스트가 진행중인가를 질의 한다.
    public bool IsTutorialProgress(QuestTitleType _qType) {
        if (listView == null) {
            return false;
        }

        // True only for an MMO quest of the given questType that is a tutorial (tutorial above 1),
        // not rewarded and not complete.
        for (int i = 0; i < listQuestInfo.Count; ++i) {
            QuestInfo qInfo = listQuestInfo[i];

            if (qInfo != null && qInfo.QuestMMO != null) {
                if ((int)_qType != qInfo.QuestMMO.questType) {
                    continue;
                }

                if (qInfo.QuestMMO.tutorial > 1 && qInfo.Reward == false && qInfo.Complete == false) {
                    return true;
                }
            }
        }

        return false;
    }

    //임시 슬롯을 만들자.
    public void MakeSlot_Register(int alreadyCount = 0)
    {
        //// 기본마을 제외. 임시 슬롯을 추가하지 않음
        E_SceneType eSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        // Placeholders are never added in PRIVATELOBBY, which matches GetCount_ScrollQuest not
        // counting them there.
        if (eSceneType == E_SceneType.PRIVATELOBBY)
            return;

        // Case 0 adds a SINGLE placeholder with ID 99999990 and a PARTY placeholder with ID
        // 99999991. Case 1 adds one placeholder with ID 99999991, PARTY when QuestGuideManager
        // holds a SCROLL_SINGLE and SINGLE otherwise. Any other count adds nothing.
        switch (alreadyCount)
        {
            case 0:
                //- 두 종류의 임시 슬롯(0) 추가
                {
					QuestInfo tempInfo1 = new QuestInfo(99999990, eQuestSlot_Scroll.REGISTER, eQuestSlot_Scroll_Register.SINGLE);
					SetSlot_MMO(tempInfo1);

					QuestInfo tempInfo2 = new QuestInfo(99999991, eQuestSlot_Scroll.REGISTER, eQuestSlot_Scroll_Register.PARTY);
					SetSlot_MMO(tempInfo2);
                }
                break;

            case 1:
                //- 1개의 광고 이미지 추가
                for (int i = alreadyCount; i < MAX_SLOT_REGISTER; i++)
				{
					if (QuestGuideManager.instance.IsContain_ScrollType(QuestRepeatType.SCROLL_SINGLE) == true)
					{
						QuestInfo tempInfo1 = new QuestInfo(99999990 + i, eQuestSlot_Scroll.REGISTER, eQuestSlot_Scroll_Register.PARTY);
						SetSlot_MMO(tempInfo1);
					}
					else
					{
						QuestInfo tempInfo2 = new QuestInfo(99999990 + i, eQuestSlot_Scroll.REGISTER, eQuestSlot_Scroll_Register.SINGLE);
						SetSlot_MMO(tempInfo2);
					}
				}
                break;
        }
    }

    /// <summary>
    /// Execute QuestSlot.
    /// 타입이 달라서 따로 보낸다.
    /// </summary>
    public void ExecuteQuestSlot(int _questID, QuestType _type)
    {
        if (listView == null)
            return;

        int index = -1;
        // Scroll lookups match any entry with the ID; other types also require QuestMMO data.
        if (_type == QuestType.SCROLL)
        {
            index = listQuestInfo.FindIndex(item => (item != null && _questID == item.QuestID));
        }
        else
        {
            index = listQuestInfo.FindIndex(item => (item != null && (item.QuestMMO != null && _questID == item.QuestID)));
        }

        GameObject item_slot = null;

        if (index != -1)
        {
            // The list index is used directly as the view row index; a missing row means nothing
            // is clicked.
            item_slot = this.listView.GetItem(index);
            if (item_slot != null)
            {
                UI_WorldQuest_Slot questSlot = item_slot.GetComponent<UI_WorldQuest_Slot>();
                if (questSlot != null)
                {
                    questSlot.OnClickedQuest(true, false, false, false);
                }
            }
        }
    }

    // 진행중인 주퀘스트의 ID 확보 
    public int GetID_ProgressMainQuest() {
        if (listQuestInfo == null) {
            return -1;
        }

        QuestInfo tempInfo = null;
        // First MMO quest whose repeatType is MISSION_MAIN, or -1 when none is held.
        tempInfo = listQuestInfo.Find(item => (item != null && item.QuestMMO != null && item.QuestMMO.repeatType == (int)QuestRepeatType.MISSION_MAIN));

        if (tempInfo != null) {
            return tempInfo.QuestID;
        }

        return -1;
    }

    // NPC를 선택하는 것은무조건 껏다 켜자.
    private void Make_NPCLink()
    {
        // Each MMO quest adds its positive end, start and condition NPC IDs, and each scroll quest
        // adds its condition ID. Contains keeps the list distinct: end 7, start 5 and condition 5
        // give [7,5].
        npcLink.Clear();

        for (int i = 0; i < listQuestInfo.Count; ++i)
        {
            switch (listQuestInfo[i].eQuestType)
            {
                case QuestType.MMO:
                    if ((listQuestInfo[i].QuestMMO.npc_end_id > 0) &&
                        (true != npcLink.Contains(listQuestInfo[i].QuestMMO.npc_end_id)))
                        npcLink.Add(listQuestInfo[i].QuestMMO.npc_end_id);

                    if ((listQuestInfo[i].QuestMMO.npc_start_id > 0) &&
                        (true != npcLink.Contains(listQuestInfo[i].QuestMMO.npc_start_id)))
                        npcLink.Add(listQuestInfo[i].QuestMMO.npc_start_id);


                    if (listQuestInfo[i].QuestMMO.npcid_condition > 0
                            && npcLink.Contains(listQuestInfo[i].QuestMMO.npcid_condition) != true)
                        npcLink.Add(listQuestInfo[i].QuestMMO.npcid_condition);
                    break;

                case QuestType.SCROLL:
                    if (listQuestInfo[i].QuestScroll.npcid_condition > 0
                            && npcLink.Contains(listQuestInfo[i].QuestScroll.npcid_condition) != true)
                        npcLink.Add(listQuestInfo[i].QuestScroll.npcid_condition);
                    break;
            }
        }
    }

    public bool IsLinkNPC(int _npcID)
    {
        // Linear scan over npcLink.
        return npcLink.FindIndex(item => _npcID == item) >= 0 ? true : false;
    }

    private void RefreshQuestInfo(List<QuestInfo> _questList)
    {
        if (listView == null)
            return;

        for (int i = 0; i < _questList.Count; ++i)
        {
            QuestInfo qInfo = _questList[i];
            GameObject item_slot = null;

            if (qInfo != null)
            {
                // Rows are found by asking live slots for their QuestID rather than by list index.
                // Quests without a live row are skipped.
                int listIndex = GetListViewIndex(qInfo.QuestID);
                if (listIndex != -1)
                {
                    item_slot = this.listView.GetItem(listIndex);
                    if (item_slot != null)
                    {
                        UI_WorldQuest_Slot itemData = item_slot.GetComponent<UI_WorldQuest_Slot>();

                        if (itemData != null)
                        {
                            itemData.SetSlotData(qInfo, qInfo.eQuestType);
                            LogMgr.LogWarning (LogEnum.Default, "[QuestInfo] Refresh QuestInfo ~~~");

                            if (qInfo.QuestMMO != null)
                            {
                                // An MMO quest with bFullCount set moves the view's focus to its
                                // row.
                                if (qInfo.bFullCount)
                                {
                                    listView.SetFocus(listIndex, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        if (QuestGuideManager.instance.autoProcessQuestType != QuestRepeatType.NONE)
        {
            // autoProcessQuestType is reset to NONE when no incoming MMO quest's questType equals
            // its int value.
            int iIndex = _questList.FindIndex(quest => quest.QuestMMO != null && quest.QuestMMO.questType == (int)QuestGuideManager.instance.autoProcessQuestType);
            if (iIndex == -1)
            {
                QuestGuideManager.instance.autoProcessQuestType = QuestRepeatType.NONE;
                Debug.LogFormat("MANAGER ! autoProcessQuestType : {0}", QuestGuideManager.instance.autoProcessQuestType);
            }
        }
    }

    private int GetListViewIndex(int _questID)
    {
        if (listView == null)
            return -1;

        LinkedList<CListViewItem> _list = listView.GetList();
        GameObject gameObj = null;

        // Walks only the items the list view currently holds and returns the stored m_Index of the
        // first one showing the quest, or -1.
        foreach (CListViewItem _item in _list)
        {
            gameObj = _item.m_GameObject;

            if (gameObj != null)
            {
                UI_WorldQuest_Slot scriptSlot = gameObj.GetComponent<UI_WorldQuest_Slot>();
                if (scriptSlot != null && scriptSlot.GetQuestInfo().QuestID == _questID)
                {
                    return _item.m_Index;
                }
            }
        }

        return -1;
    }
	#endregion
}
