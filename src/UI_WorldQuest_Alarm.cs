/*
 * Holds the single active quest alarm: the quest, its type, the NPC it points at and the character
 * used for dialogs. SetSlotData stores these, restarts the scale tween and shows the alarm.
 * Visible shows or hides the 3D alarm on the NPC depending on whether the local player is
 * auto-navigating. A click, or ExecuteTargetNPC when the player reaches the matching NPC, leads to
 * StartDialog, which picks a branch from the quest's table row and opens a conversation popup; the
 * popup's callback, one of the FinishConversation methods, resets the NPC's mark and camera and
 * may open the quest info window through Display_QuestInfo. ResetInfo clears the stored state.
 */
using UnityEngine;

// -------------------------------------------------------
// 퀘스트 알람 - '퀘스트 수락' 버튼이 눌렸을 경우, 자동으로 true 처리 됨.
public class UI_WorldQuest_Alarm : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the instance that woke last is the one used.
    /// </summary>
    public static UI_WorldQuest_Alarm instance;

    public GameObject obj_bg;
    TweenScale tween_scale;
    UILabel lbl_title;

    QuestType           eQuestType  = QuestType.NONE;   // 퀘스트 활성화 상태
    QuestInfo           questInfo   = null;             // 퀘스트 데이터
    int                 questID     = 0;                // 퀘스트 ID

    int                 characterID = 0;                // 퀘스트 담당NPC의 캐릭터 ID
    protected NPC_LobbyController     targetNPC = null;               // 퀘스트 담당 NPC 컨트롤러

    void Awake()
    {
        instance        = this;
        questID         = 0;                   // 초기 퀘스트 ID 번호 
        characterID     = 0;                   // 초기 캐릭터 번호 - NPC 마다 하나로 공유됨.
        // obj_bg must carry a TweenScale, because SetContents and ResetTween call it directly.
        tween_scale     = obj_bg.transform.GetComponent<TweenScale>();
    }
  
    void Start()
    {

    }

    void Update()
    {

    }

    //-------------------------------------- 리턴 데이터
    public int GetQuestID()
    {
        return questID;
    }

    
    //-------------------------------------- 정보 리셋
    public void ResetInfo()
    {
        eQuestType = QuestType.NONE;
        // After a reset GetQuestID returns -1, while before the first SetSlotData it returns 0.
        questID = -1;
        characterID = -1;

        if(targetNPC != null)
        {
            // The NPC camera is switched off before the reference is dropped, since nothing can
            // reach that NPC afterwards.
            targetNPC.CameraSwitch(false);
            targetNPC = null;
        }

        questInfo = null;
    }

    // (Lobby Scene)데이터 초기화
    public void InitSlot()
    {
        lbl_title = obj_bg.transform.Find("lbl_title").GetComponent<UILabel>();

        if(lbl_title != null)
        {
            string txt = CommonMethod.GetLocalText("IDS_MMO_Btn_QuestAlarm");  //퀘스트 수락
            lbl_title.text = txt;
        }
    }

    //(Lobby Scene)데이터 입력
    public void SetSlotData(QuestInfo _quest , QuestType _type = QuestType.MMO,  NPC_LobbyController _target = null, int _characterID = 0)
    {
        // Null quests and scroll quests are turned away without changing any state.
        if (_quest == null || _type == QuestType.SCROLL)
        {
            LogMgr.Log(LogEnum.Default, "Inven Item Null or Scroll Quest");
            return;
        }

        // 이미 완료된 퀘스트는 알람을 띄우지 않는다.
        if(_quest.Complete && _quest.Reward)
        {
            LogMgr.Log(LogEnum.Default, "[Skip Alarm] 이미 보상 받은 퀘스트는 알람에 넣을수 없습니다.");
            return;
        }

        // Runs on every call, finding the label again and rewriting its localized text.
        InitSlot();

        eQuestType  = _type;
        questInfo   = _quest;
        questID     = _quest.QuestID;
        targetNPC   = _target;

        // A zero _characterID falls back to the user's leader character.
        if (_characterID != 0)
        {
            characterID = _characterID;
        }     
        else
        {
            characterID = NetworkData.UserInfo.instance.data.LeaderCharater;  // 퀘스트 담당NPC의 캐릭터 ID
        }

        // The state is stored first because SetContents does nothing without questInfo.
        SetContents(eQuestType);
        Visible(true);                      // 비쥬얼 데이터 입력후 키기
    }

    // UI표시
    public void SetContents(QuestType eType)
    {
        // eType is not read; the tween restarts from its beginning with a one second duration.
        if (questInfo == null)
            return;
        
        tween_scale.ResetToBeginning();
        tween_scale.duration = 1.0f;
        tween_scale.PlayForward();
    }

    public void ResetTween()
    {
        // The same restart as SetContents, but without the questInfo check.
        tween_scale.ResetToBeginning();
        tween_scale.duration = 1.0f;
        tween_scale.PlayForward();
    }

    //------------------------------------------ 퀘스트 진행 과정(여기서부터)---------------------------
    // UI 추적 기능 - UI_QuestSlot 에서 실행(NPC 없이 대화창 나옴)
    public void OnClicked_QuestInfo()
    {
        if (questInfo == null)
            return;

        // 음성 일때는 창을 꺼놔야 한다
        if(SupportManager.instance != null)
        {
            // While SupportManager.instance.IsAnimation is true the click is ignored; otherwise
            // the party panel switches to its quest tab and the scroll window, support windows and
            // chat close first. With no SupportManager these steps are skipped and the click goes
            // on.
            if(!SupportManager.instance.IsAnimation) //일반 몬스터 클릭등으로 이벤트를 실행못하게 처리 한다 
            {
				UI_Party_mmo.instance.OnChangeQuestTab();
                if (UI_QuestInfo_Scroll.instance.gameObject.activeSelf)//스크롤창이 떠져있으면 끈다 
                {
                    UI_QuestInfo_Scroll.instance.OnClicked_Close();
                }
				SupportManager.instance.AllClose();

				if (UI_Chatting.instance != null)
					UI_Chatting.instance.StopChat_UI();
			}
            else // PC가 자동이동중이면 네비서버에 요청 보내지 않도록
            {
                return;
            }
        }
   
		// Not complete and not proceeding sends a progress request for the start NPC and then
		// opens the progress dialog; proceeding but not complete opens the progress dialog;
		// complete and proceeding opens the end dialog; complete but not proceeding only logs a
		// warning.
		if (UI_WorldQuest_Info.instance != null && QuestGuideManager.instance)
		{
			// 완료되지 않은 퀘스트는 받을 수 없게 된다.
			if (!questInfo.Complete && !questInfo.Proceeding)
			{
				if (QuestGuideManager.instance)
				{
					QuestGuideManager.instance.Request_QuestProgress(questInfo.QuestID, questInfo.eQuestType, questInfo.QuestMMO.npc_start_id, false);
				}
				// 기존 로직을 이렇게 바꿔야 Convoy 퀘스트를 받을 수 있게 됨.
				StartDialog(DIALOG_STATUS.STATUS_PROGRESS);
			}
			else if (!questInfo.Complete && questInfo.Proceeding)
			{
				StartDialog(DIALOG_STATUS.STATUS_PROGRESS);
			}
			else if (questInfo.Complete && questInfo.Proceeding)
			{
				StartDialog(DIALOG_STATUS.STATUS_END);
			}
			else
			{
				LogMgr.LogWarning(LogEnum.Default, "[Error] OnClicked_QuestInfo() 알 수 없는 퀘스트 상태 입니다.");
				return;
			}
		}
	}
    // 가시화 처리
    public void Visible(bool _visible , bool _reset = false)
    {
        // Only the target NPC's 3D alarm is switched through Visible_Alarm; this component's own
        // object stays as it is.
        bool bNavigation = false;

        // Only the local player controller of the loaded scene type is asked whether it is
        // navigating; other scene types keep bNavigation false.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
                {
                    if (Lobby.instance != null)
                    {
                        PC_LobbyController pc = Lobby.instance.GetPCController();

                        if (pc != null)
                        {
                            bNavigation = pc.IsNavigation();
                        }
                    }
                }
                break;
            case E_SceneType.LOBBY:
            case E_SceneType.BASE:
                if (WorldMapLobby.instance != null)
                {
                    WorldMap_PC_LobbyController pc = WorldMapLobby.instance.GetLocalPlayerController();

                    if (pc != null)
                    {
                        bNavigation = pc.IsNavigation();
                    }
                }
                break;
            case E_SceneType.FIELD:
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();

                    if (pc != null)
                    {
                        bNavigation = pc.IsNavigation();
                    }
                }
                break;
        }

        // 테그 아웃 하면 실행하다 비쥬얼 데이터 입력전에 Visible >> _alarmData가 null이라 싱글톤이 null로 리턴 된다. - 방어처리
        if (NetworkData.UserInfo.instance == null)
            return;

        //오토패스 상태에서는 퀘스트 알림을 닫는다 
        if (!bNavigation)
        {
            // When not navigating, a current quest id other than -1 keeps the alarm hidden even if
            // _visible is true; otherwise the alarm follows _visible.
            if (NetworkData.UserInfo.instance.GetCurrentQuestID() != -1)
            {
                Visible_Alarm(false);// 3d Alarm
            }
            else
            {
                Visible_Alarm(_visible);// 3d Alarm
            }
        }
        else if (!_visible)
        {
            // While navigating the alarm can only be hidden, e.g. Visible(true) during navigation
            // changes nothing.
            Visible_Alarm(_visible);// 3d Alarm
        }

        // The reset happens only on a hide with _reset set, and only after the UserInfo check
        // above has passed.
        if (!_visible && _reset)
        {
            ResetInfo();
        }
    }
    // 몬스터 퀘스트일 경우 uiAlarm에 있는 npc id에 의해서 호출되는 경우와 클릭으로 호출 되는 경우 가 있다 
    public bool ExecuteTargetNPC_NavControllerStop()
    {
        // Uses the user's current quest id, not the stored questID.
        return ExecuteTargetNPC(NetworkData.UserInfo.instance.GetCurrentQuestID());
    }
    ///오토페스중 하나가 타켓과 맞을때 
    public bool ExecuteTargetNPC(int _questID)
    {
        // Needs both a stored NPC and a stored quest, even though _questID may name a different
        // quest.
        if (targetNPC == null || questInfo == null)
            return false;

        QuestInfo info = QuestGuideManager.instance.GetCurrentQuestInfo(_questID);
        if (info != null)
        {
            // Stays -1 for scroll quests, so a scroll quest matches only an NPC whose npcID is -1.
            int hashNPC = -1;
            bool isScroll = QuestGuideManager.instance.IsQuest_Scroll(_questID);

            if (!isScroll)
            {
                // A proceeding quest is matched against its end NPC, any other quest against its
                // start NPC.
                if (info.Proceeding)
                {
                    hashNPC = info.QuestMMO.npc_end_id;
                }
                else
                {
                    hashNPC = info.QuestMMO.npc_start_id;
                }
            }

            if (hashNPC == targetNPC.npcID)
            {
                //현재 진행되는 퀘스트가 설정된 아이디 타켓 NPC 와 같으면 진행하고   
                //퀘스트 알람창에 보이기가 False가 되도 타켓 NPC와 호출 되도록 한다
                if (targetNPC != null && _questID != questID)
                {
                    // When a different quest matches this NPC, it becomes the user's current quest
                    // and the NPC's alarm is refreshed; the stored questInfo is not replaced.
                    NetworkData.UserInfo.instance.SetCurrentQuestID(_questID);
                    targetNPC.UpdateNew_Alarm();
                }

                // While IsAnimation is true, navigation stops, the alarm is shown again, and false
                // is returned even though the NPC matched.
                if(SupportManager.instance.IsAnimation)
                {
                    QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1, false, false);
                    Visible(true);
                    return false;
                }

                // Goes on with the stored questInfo, not the quest named by _questID.
                OnClicked_QuestInfo();
                return true;
            }
        }
        return false;
    }

    //오토페스중 하나가 타켓과 맞을때 
    public bool IsTargetNPC(int _questID)
    {
        // Same matching as ExecuteTargetNPC, but without side effects.
        if (targetNPC == null || questInfo == null)
            return false;

        int hashNPC = -1;

        QuestInfo info = QuestGuideManager.instance.GetCurrentQuestInfo(_questID);
        if (info != null)
        {
            bool isScroll = QuestGuideManager.instance.IsQuest_Scroll(_questID);

            if (!isScroll)
            {
                if (info.Proceeding)
                {
                    hashNPC = info.QuestMMO.npc_end_id;
                }
                else
                {
                    hashNPC = info.QuestMMO.npc_start_id;
                }
            }

            if (hashNPC == targetNPC.npcID)
            {
                return true;
            }
        }

        return false;
    }

    // 분기 처리 판단
    public void StartDialog(DIALOG_STATUS _eDialogStatus)
    {
        if (QuestGuideManager.instance == null)
            return;

        //해당 퀘스트 TableData 조회 
        TableDataQuestMMO dataTemp = TableManager.instance.tableDataQuestMMO.GetData(questInfo.QuestID);

        if (dataTemp != null)
        {
			// Progress turns the NPC camera on and end turns it off; the FinishConversation
			// callbacks switch it off again.
			if (targetNPC != null)
			switch (_eDialogStatus)
			{
				case DIALOG_STATUS.STATUS_PROGRESS: targetNPC.CameraSwitch(true); break;
				case DIALOG_STATUS.STATUS_END: targetNPC.CameraSwitch(false); break;
			}

			switch (_eDialogStatus)
			{
				case DIALOG_STATUS.STATUS_PROGRESS:
					{
						// Type 5 sends an extra progress request with the quest type, quest id and
						// NPC id before any dialog.
						if (dataTemp.questType == 5)
						{
							QuestGuideManager.instance.Request_QuestProgress(questInfo.QuestMMO.questType, questInfo.QuestID, targetNPC.npcID);
						}

						// With no start conversation, type 5 goes straight to
						// FinishConversation_ProgressForce(true): e.g. start_conversation_id 0
						// with questType 5 marks the node complete in Display_QuestInfo and opens
						// the info window; other types only reset the NPC.
						if (dataTemp.start_conversation_id == 0)
						{
							if (dataTemp.questType == 5)
							{
								FinishConversation_ProgressForce(true);
							}
							else
							{
								FinishConversation_Nothing();
							}
						}
						else
						{
							// Types 30 and 50 skip their start conversation and only reset the
							// NPC.
							if (dataTemp.questType == 30 || dataTemp.questType == 50)
							{
								FinishConversation_Nothing();
							}
							else
							{
								if (dataTemp.questType == 5)
								{
									CommonMethod.CreateEventOpenPopupConversation(dataTemp.start_conversation_id, FinishConversation_Progress, DialogType.DIALOG_MMO, characterID);
								}
								else
								{
									CommonMethod.CreateEventOpenPopupConversation(dataTemp.start_conversation_id, FinishConversation_Nothing, DialogType.DIALOG_MMO, characterID);
								}
								// Set while the popup is open; each FinishConversation callback
								// clears it.
								if (targetNPC != null) targetNPC.isConversation = true;
							}
						}
					}
					break;
				case DIALOG_STATUS.STATUS_END:
					{
						// With no end conversation the end callback runs at once; otherwise it
						// runs when the popup closes.
						if (dataTemp.end_conversation_id == 0)
						{
							FinishConversation_End();
						}
						else
						{
							CommonMethod.CreateEventOpenPopupConversation(dataTemp.end_conversation_id, FinishConversation_End, DialogType.DIALOG_MMO, characterID);
							if (targetNPC != null) targetNPC.isConversation = true;
						}
					}
					break;
			}
        }
    }

    // 대화가 종료 되었을 때 - 받을 때
    void FinishConversation_Start()
	{
		if (targetNPC == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Target NPC가 지정되어 있지 않습니다.");
			return;
		}

		// Resets the NPC like the other callbacks, then asks QuestGuideManager for fresh quest
		// info with false.
		targetNPC.isConversation = false;
		targetNPC.Visible_Mark_New(NPC_STATUS.NONE);
		targetNPC.CameraSwitch(false);

		if (QuestGuideManager.instance)
		{
			QuestGuideManager.instance.Request_QuestInfo(false);
		}
	}


	// In Progress - 강제로 Display_QuestInfo 를 실행 시킴 - Convoy 퀘스트를 위해
	void FinishConversation_ProgressForce(bool bForceComplete = false)
	{
		if (targetNPC == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Target NPC가 지정되어 있지 않습니다.");
			return;
		}

		targetNPC.isConversation = false;
		targetNPC.Visible_Mark_New(NPC_STATUS.NONE);
		targetNPC.CameraSwitch(false);

		// bForceComplete is passed on so that Display_QuestInfo can mark the quest complete.
		Display_QuestInfo(bForceComplete);
	}

    // 대화가 종료 되었을 때 - 받을 때
    void FinishConversation_Progress()
    {
        if (targetNPC == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Target NPC가 지정되어 있지 않습니다.");
            return;
        }
		targetNPC.isConversation = false;
        targetNPC.Visible_Mark_New(NPC_STATUS.NONE);
        targetNPC.CameraSwitch(false);

        Display_QuestInfo();
    }

    // 대화가 종료 되었을 때 - 대화만 하는 경우
	void FinishConversation_Nothing()	//대화창에 표시할 말이 없는 경우
	{
		if (targetNPC == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Target NPC가 지정되어 있지 않습니다.");
			return;
		}

		targetNPC.isConversation = false;
		targetNPC.Visible_Mark_New(NPC_STATUS.NONE);
		targetNPC.CameraSwitch(false);
	}

    // 대화가 종료 되었을 때 - 끝내기
    void FinishConversation_End()
    {
        if (targetNPC == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Target NPC가 지정되어 있지 않습니다.");
            return;
        }
        targetNPC.isConversation = false;
        targetNPC.Visible_Mark_New(NPC_STATUS.NONE);
        targetNPC.CameraSwitch(false);

        Display_QuestInfo();
    }

    // QuestError 발생시 NPC상태 초기화
    public void ReceivedError_Reset()
    {
        if (targetNPC == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Target NPC가 지정되어 있지 않습니다.");
            return;
        }
        // After a quest error this leaves the NPC in the same idle state the FinishConversation
        // callbacks produce.
        targetNPC.isConversation = false;
        targetNPC.Visible_Mark_New(NPC_STATUS.NONE);
        targetNPC.CameraSwitch(false);
    }

    //-------- 퀘스트 UI 표시 관련 - 

    // 대화 종료 후 퀘스트 UI 표시
    public void Display_QuestInfo(bool bForceComplete = false)        // 퀘스트 UI 
    {
        if (UI_WorldQuest_Info.instance != null)
        {
            // 퀘스트 ui 표시하기
            targetNPC.isConversation = false;
            if(QuestGuideManager.instance)
            {
                QuestNodeInfo node = QuestGuideManager.instance.FindQuest_ID(questID);

                if (node == null)
                {
                    return;
                }

                 // Hides the NPC alarm without a reset, so the stored quest and NPC remain for
                 // later calls.
                 Visible(false);

                if (bForceComplete)
                {
                        // Completion is forced by setting Complete on the node's QuestInfo before
                        // the window is filled from that node.
                        node._qinfo.Complete = true;
                }

				UI_WorldQuest_Info.instance.SetQuestData(node, DialogType.DIALOG_MMO, targetNPC, characterID, eQUEST_MODE.DEFAULT);
            }
        }
    }

    // 3D UI Alarm Visible
    public void Visible_Alarm(bool _visible)
    {
        // Does nothing until SetSlotData has stored an NPC.
        if(targetNPC != null)
        {
            targetNPC.Visible_NPCAlarm(_visible);
        }
    }

    // ----------------------  퀘스트 알람의 NPC 반환
    public NPC_LobbyController GetTargetNPC()
    {
        if (targetNPC == null)
        {
            return null;
        }

        return targetNPC;
    }

}
