/*
 * Drives a monster-kill event board. initUI caches widgets, builds one EventMissionSlot for each
 * received mission that has a reward, stores them in _list_mission and shows the board. The list
 * view reads that list through OnGetMissionSlotCount and OnUpdateMissionSlot, which hand each slot
 * to a UI_EventBoard_RewardItem_Large row. Later server updates, either a kill count with
 * per-mission nicknames or a completion packet, change slot status in place, recompute dirtyMark
 * and refresh the list view. initWidget must run before the setters, because they write to the
 * widgets it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MMO;

public class UI_EventBoard_MonsterKill_Server : MonoBehaviour
{
    private UITexture tex_bg;                           //프리팹 배경

    private UILabel lbl_text_name;                      //이벤트 타이틀 텍스트
    private UILabel lbl_value;                          //이벤트 타이틀 옆 처치한 값 갯수

    private UILabel lbl_text_top_title;                 // 이벤트설명
    private UILabel lbl_text_top_date;                  // 이벤트 기간

    private UIScrollView scroll_mission;
    private UIGrid grid_mission;

    public CUIListView listSV_Mission;

    private Texture texture_bg;

    // 예약 보상 수불 정보.
    public List<CSPACKET_TABLE_EVENT_COMMON_INFO> _receivedParam_commonMission;   //월드서버로 받은 지급보상 리스트. 직접적으로 바인드하진 않고 슬롯에서 다시 뽑아서 정보 넘김.

    /// <summary>
    /// Slots in received order; list view rows map to it by index, and mission lookups search it by
    /// missionID.
    /// </summary>
    private List<EventMissionSlot> _list_mission = new List<EventMissionSlot>();
    public bool dirtyMark = false;                  // 이벤트 보드에서 읽을 미션실행 가능여부 더티마크

    #region Init



    /// <summary>
    /// Looks up each child widget only while its field is still null, so repeated calls reuse the
    /// cached references. It also empties the mission list and leaves the board inactive until
    /// SetVisible(true).
    /// </summary>
    public void initWidget()
    {
        if (tex_bg == null)
        {
            tex_bg = transform.Find("Frame/spt_bg").GetComponent<UITexture>();
        }

        if (lbl_text_top_title == null)
        {
            lbl_text_top_title = transform.Find("Frame/Top/lbl_text").GetComponent<UILabel>();
        }

        if (lbl_text_top_date == null)
        {
            lbl_text_top_date = transform.Find("Frame/Top/lbl_date").GetComponent<UILabel>();
        }

        if (lbl_text_name == null)
        {
            lbl_text_name = transform.Find("Frame/Contents/lbl_name").GetComponent<UILabel>();
        }

        if (lbl_value == null)
        {
            lbl_value = transform.Find("Frame/Contents/lbl_value").GetComponent<UILabel>();
        }

        if (scroll_mission == null)
        {
            scroll_mission = transform.Find("Frame/Day_Mission").GetComponent<UIScrollView>();
        }

        if (grid_mission == null)
        {
            grid_mission = transform.Find("Frame/Day_Mission/Grid").GetComponent<UIGrid>();
        }

        dirtyMark = false;
        Reset_QuestList();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Empties both the list view and the slot list, then rebinds the count and row callbacks and
    /// calls Init, so the view reads the emptied list.
    /// </summary>
    public void Reset_QuestList()
    {
        listSV_Mission.Clear();
        _list_mission.Clear();

        if (listSV_Mission != null)
        {
            listSV_Mission.OnUpdateItem = OnUpdateMissionSlot;
            listSV_Mission.OnGetItemCount = OnGetMissionSlotCount;
            listSV_Mission.Init();
        }
    }

    void Destroy()
    {
        _list_mission.Clear();
    }



    /// <summary>
    /// Marks a mission as claimed: progress is pinned to the target, and both the slot status and
    /// its reward status become RECEIVED, so Update_DirtyMark no longer counts it. An unknown ID
    /// changes nothing but still refreshes the view.
    /// </summary>
    private void SetComplete_EventMission(int _missionID)
    {
        EventMissionSlot mission = GetEventMissionSlotInfo(_missionID);
        if (mission != null)
        {
            mission.value = mission.tableCondition;
            mission.isReward = true;
            mission.status = eEventRewardStatus.RECEIVED;
            mission.rewardInfo.status = eEventRewardStatus.RECEIVED;
        }

        listSV_Mission.RefreshOnly();
    }

    /// <summary>
    /// Maps server data to a slot state. With isReward set, the slot becomes PROGRESS when
    /// _statusChange is true and RECEIVED otherwise. Without it, a non-empty name gives
    /// READY_ACTIVE and an empty one READY_INACTIVE. The name is stored in strDescription first,
    /// and that stored value drives the length check; the slot and its rewardInfo always get the
    /// same status.
    /// </summary>
    private void SetEventMissionSlotInfo(int _missionID, string _strNickName, bool isReward, bool _statusChange = false)
    {
        EventMissionSlot mission = GetEventMissionSlotInfo(_missionID);
        if (mission != null)
        {
            mission.strDescription = _strNickName;
            mission.isReward = isReward;
            if (isReward)
            {
                if (_statusChange)
                {
                    mission.status = eEventRewardStatus.PROGRESS;
                    mission.rewardInfo.status = eEventRewardStatus.PROGRESS;
                }
                else
                {
                    mission.status = eEventRewardStatus.RECEIVED;
                    mission.rewardInfo.status = eEventRewardStatus.RECEIVED;
                }
            }
            else if(mission.strDescription.Length > 0)
            {
                mission.status = eEventRewardStatus.READY_ACTIVE;
                mission.rewardInfo.status = eEventRewardStatus.READY_ACTIVE;
            }
            else
            {
                mission.status = eEventRewardStatus.READY_INACTIVE;
                mission.rewardInfo.status = eEventRewardStatus.READY_INACTIVE;
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first slot with the ID, or null when none matches.
    /// </summary>
    private EventMissionSlot GetEventMissionSlotInfo(int _missionID)
    {
        for(int i=0; i<_list_mission.Count; ++i)
        {
            if (_list_mission[i].missionID == _missionID)
                return _list_mission[i];
        }

        return null;
    }

    #endregion





    #region InitUI

    private EventMissionSlot FindEventMission(int _missionID)
    {
        return _list_mission.Find(item => item.missionID == _missionID);
    }

    /// <summary>
    /// Background and header texts come from the first received entry only, and the counter starts
    /// at 0.
    /// </summary>
    public void initUI(int _eventID, List<CSPACKET_TABLE_EVENT_COMMON_INFO> _received_mission)
    {
        // 초기화.
        initWidget();

        // 참조정보 저장.
        _receivedParam_commonMission = _received_mission;

        if (_received_mission.Count > 0)
        {
            SetBG(_received_mission[0].str_Popup_Desc_BG);
            SetTop(CommonMethod.GetLocalText(_received_mission[0].str_popup_title), CommonMethod.GetLocalText(_received_mission[0].str_popup_desc));
            SetContents(CommonMethod.GetLocalText(_received_mission[0].str_event_title), 0);
        }

        // isLast is judged by position in the received list, not among the slots built, so when
        // the last entry has no reward no slot is flagged last.
        bool isLast = false;
        List<EventMissionSlot> local_slotInfo = new List<EventMissionSlot>();
        for (int i = 0; i < _received_mission.Count; ++i)
        {
            isLast = i == _received_mission.Count - 1 ? true : false;

            List<CSPACKET_EVENT_COMMON_REWARD> received_reward = _received_mission[i].list_rewardInfo;
            if (received_reward.Count > 0)
            {
                // Only the first reward of each entry is used. The mission ID is the entry's
                // subGroupID, progress starts at 0, the row type is LARGE and both statuses start
                // as READY_INACTIVE.
                local_slotInfo.Add(new EventMissionSlot(_eventID, (int)_received_mission[i].subGroupID, _received_mission[i].str_condition, string.Empty, (int)_received_mission[i].condition_count,
                                                           new EventRewardInfo((int)received_reward[0].item_type, (int)received_reward[0].item_id, (int)received_reward[0].item_value, 0,
                                                           _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.LARGE), eEventRewardStatus.READY_INACTIVE, 0, false, isLast));
            }
        }

        SetMission_Slot(local_slotInfo);
        SetVisible(true);
    }

    /// <summary>
    /// Runs the same completion update as SetComplete_EventMission, then recomputes dirtyMark
    /// before the final refresh, so a claimed mission drops out of the flag.
    /// </summary>
    public void Received_CompleteUI(Receive_Event_Complete _packet)
    {
        SetComplete_EventMission((int)_packet.missionID);

        EventMissionSlot mission = GetEventMissionSlotInfo((int)_packet.missionID);
        if (mission != null)
        {
            mission.value = mission.tableCondition;
            mission.status = eEventRewardStatus.RECEIVED;
            mission.rewardInfo.status = eEventRewardStatus.RECEIVED;
        }
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }

    /// <summary>
    /// killCount only drives the header counter; slot progress values are not changed here.
    /// </summary>
    public void Received_UpdateMission(
        int _eventID
        , int killCount
        , List<CSPACKET_EVENT_SERVERKILL_INFO> _lst_changeMission)
    {
        // 텍스트 설정하는 부분.
        lbl_value.text = killCount.ToString();

        for (int i = 0; i < _lst_changeMission.Count; ++i)
        {
            // A non-empty nickname counts as rewarded. Example: "" gives isReward false, and
            // SetEventMissionSlotInfo then finds an empty strDescription and sets READY_INACTIVE;
            // any name gives RECEIVED, since _statusChange keeps its default false.
            int slenth = _lst_changeMission[i].nickName.Length;
            bool isReward = slenth > 0 ? true : false;
            SetEventMissionSlotInfo((int)_lst_changeMission[i].mission_id, _lst_changeMission[i].nickName, isReward);
        }
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }

    public void Received_UpdateMission(List<CSPACKET_EVENT_MISSION> _lst_changeMission)
    {
        
    }



    /// <summary>
    /// If the asset is missing or is not a Texture, the background keeps whatever texture it
    /// already had.
    /// </summary>
    private void SetBG(string strPath)
    {
        texture_bg = RENNOTIA.AssetBundleManager.instance.Load(strPath, false, false) as Texture;
        if (texture_bg == null)
            return;

        tex_bg.mainTexture = texture_bg;
    }

    private void SetTop(string strTitle, string strDate)
    {
        lbl_text_top_title.text = strTitle;
        lbl_text_top_date.text = strDate;
    }

    /// <summary>
    /// An empty name leaves the previous title text, while the value is always written.
    /// </summary>
    private void SetContents(string strName, int value)
    {
        if (strName.Length > 0)
            lbl_text_name.text = strName;

        lbl_value.text = value.ToString();
    }

    public void SetVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Adds slots in order. A null entry logs and stops, which keeps the slots added before it and
    /// skips the list view reset.
    /// </summary>
    private void SetMission_Slot(List<EventMissionSlot> _slotList)
    {
        if (_slotList != null)
        {
            for (int i = 0; i < _slotList.Count; ++i)
            {
                if (_slotList[i] == null)
                {
                    LogMgr.Log(LogEnum.Default, "[EventBoard_Login] Add EventMissionSlot Null");
                    return;
                }
                Set_Slot(_slotList[i]);
            }
            listSV_Mission.Reset();
        }
    }

    private void Set_Slot(EventMissionSlot _rInfo)
    {
        _list_mission.Add(_rInfo);
    }



    /// <summary>
    /// Called by the list view for each visible row. An index past the slot list logs a warning,
    /// and a row without a UI_EventBoard_RewardItem_Large component is left untouched.
    /// </summary>
    private void OnUpdateMissionSlot(int index, GameObject obj)
    {
        if (index >= _list_mission.Count)
        {
            LogMgr.LogWarning(LogEnum.Default, "[EventBoard_Login] Slot index가 없습니다. - {0}", index);
            return;
        }

        UI_EventBoard_RewardItem_Large dailyRItem = obj.GetComponent<UI_EventBoard_RewardItem_Large>();
        if (dailyRItem != null)
        {
            dailyRItem.initUI(_list_mission[index]);
        }
    }

    public int OnGetMissionSlotCount()
    {
        return _list_mission.Count;
    }

    #endregion

    /// <summary>
    /// Sets dirtyMark when an unclaimed slot's value exactly equals tableCondition and its status
    /// is still a READY state. Example: condition 10, value 10, isReward false and READY_ACTIVE
    /// give true; value 9 gives false. The loop stops at the first match.
    /// </summary>
    public void Update_DirtyMark()
    {
        dirtyMark = false;

        for (int i = 0; i < _list_mission.Count; ++i)
        {
            if (_list_mission[i].isReward == false && _list_mission[i].tableCondition == _list_mission[i].value)
            {
                if (_list_mission[i].status == eEventRewardStatus.READY_ACTIVE || _list_mission[i].status == eEventRewardStatus.READY_INACTIVE)
                {
                    dirtyMark = true;
                    break;
                }
            }
        }
    }
}
