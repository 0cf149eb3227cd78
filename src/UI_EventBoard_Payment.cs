/*
 * Drives a payment event board with the same flow as the kill board, but it tracks numeric
 * progress. initUI builds one EventMissionSlot for each received mission that has a reward, and
 * the list view renders them through UI_EventBoard_Payment_Slot rows. Each row receives the full
 * reward list of its mission, looked up in _receivedParam_commonMission, and not only the first
 * reward stored on the slot. Server mission updates set progress values and statuses, and
 * completion packets mark missions claimed; both recompute dirtyMark and refresh the list view.
 * initWidget must run before the setters that use the widgets it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MMO;

public class UI_EventBoard_Payment : MonoBehaviour
{
    private UITexture tex_bg;

    private UILabel lbl_text_top_title;
    private UILabel lbl_text_top_date;

    private UIScrollView scroll_mission;
    private UIGrid grid_mission;

    public CUIListView listSV_Mission;

    private Texture texture_bg;

    // 예약 보상 수불 정보.
    public List<CSPACKET_TABLE_EVENT_COMMON_INFO> _receivedParam_commonMission;   //월드서버로 받은 지급보상 리스트. 직접적으로 바인드하진 않고 슬롯에서 다시 뽑아서 정보 넘김.

    /// <summary>
    /// Slots in received order; a row index in the list view maps directly into this list.
    /// </summary>
    private List<EventMissionSlot> _list_mission = new List<EventMissionSlot>();
    public bool dirtyMark = false;                  // 이벤트 보드에서 읽을 미션실행 가능여부 더티마크

    #region Init



    /// <summary>
    /// Caches each child widget once, clears the missions and hides the board; initUI shows it
    /// again at the end.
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
    /// The view and the slot list are emptied before the callbacks are rebound and Init runs, so
    /// the view starts from the emptied list.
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
    /// Pins progress to the target and marks both the slot and its reward RECEIVED, which excludes
    /// the mission from Update_DirtyMark. A missing ID changes nothing, but the view is still
    /// refreshed.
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

        listSV_Mission.Refresh();
    }

    /// <summary>
    /// Chooses a status from the flag and the progress. A rewarded slot gets PROGRESS when
    /// _statusChange is true and RECEIVED otherwise. An unrewarded slot gets READY_ACTIVE once
    /// _value reaches tableCondition and READY_INACTIVE before that. Example: with condition 5,
    /// value 3 gives READY_INACTIVE and value 5 gives READY_ACTIVE.
    /// </summary>
    private void SetEventMissionSlotInfo(int _missionID, int _value, bool isReward, bool _statusChange = false)
    {
        EventMissionSlot mission = GetEventMissionSlotInfo(_missionID);
        if (mission != null)
        {
            mission.value = _value;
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
            else if (mission.tableCondition <= _value)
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
    /// Returns the first slot with the ID, or null.
    /// </summary>
    private EventMissionSlot GetEventMissionSlotInfo(int _missionID)
    {
        for (int i = 0; i < _list_mission.Count; ++i)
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
    /// Unlike the kill board, the header texts are used as received without a local text lookup,
    /// and no name or counter line is set.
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
            SetTop(_received_mission[0].str_popup_title, _received_mission[0].str_popup_desc);
        }

        bool isLast = false;
        List<EventMissionSlot> local_slotInfo = new List<EventMissionSlot>();
        for (int i = 0; i < _received_mission.Count; ++i)
        {
            isLast = i == _received_mission.Count - 1 ? true : false;

            List<CSPACKET_EVENT_COMMON_REWARD> received_reward = _received_mission[i].list_rewardInfo;
            if (received_reward.Count > 0)
            {
                // Only the first reward feeds the slot's own rewardInfo. The slot description
                // carries the entry's popup description, and the row type is TINY.
                local_slotInfo.Add(new EventMissionSlot(_eventID, (int)_received_mission[i].subGroupID, _received_mission[i].str_condition, _received_mission[i].str_popup_desc, (int)_received_mission[i].condition_count,
                                                           new EventRewardInfo((int)received_reward[0].item_type, (int)received_reward[0].item_id, (int)received_reward[0].item_value, 0,
                                                           _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.TINY), eEventRewardStatus.READY_INACTIVE, 0, false, isLast));
            }
        }

        SetMission_Slot(local_slotInfo);
        SetVisible(true);
    }

    /// <summary>
    /// Repeats the completion update, then recomputes dirtyMark before refreshing.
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
        listSV_Mission.Refresh();
    }

    /// <summary>
    /// The packet's isReward byte counts as true only when it equals 1; any other value is treated
    /// as unclaimed.
    /// </summary>
    public void Received_UpdateMission(List<CSPACKET_EVENT_MISSION> _lst_changeMission)
    {
        for (int i = 0; i < _lst_changeMission.Count; ++i)
        {
            bool isReward = _lst_changeMission[i].isReward == 1 ? true : false;
            // Example: value 5 on a condition of 5 with isReward 0 gives READY_ACTIVE, and
            // Update_DirtyMark below then sets dirtyMark.
            SetEventMissionSlotInfo((int)_lst_changeMission[i].mission_ID, (int)_lst_changeMission[i].value, isReward);
        }
        Update_DirtyMark();
        listSV_Mission.Refresh();
    }



    /// <summary>
    /// A failed load, or an asset that is not a Texture, leaves the current background texture.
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

    public void SetVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }

    /// <summary>
    /// A null entry logs and stops; slots added before it stay in the list, and the view is not
    /// refreshed.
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
            listSV_Mission.Refresh();
        }
    }

    private void Set_Slot(EventMissionSlot _rInfo)
    {
        _list_mission.Add(_rInfo);
    }



    /// <summary>
    /// An index past the slot list logs a warning, and rows without the slot component are skipped.
    /// </summary>
    private void OnUpdateMissionSlot(int index, GameObject obj)
    {
        if (index >= _list_mission.Count)
        {
            LogMgr.LogWarning(LogEnum.Default, "[EventBoard_Login] Slot index가 없습니다. - {0}", index);
            return;
        }

        UI_EventBoard_Payment_Slot dailyRItem = obj.GetComponent<UI_EventBoard_Payment_Slot>();
        if (dailyRItem != null)
        {
            // Reward lists are looked up in _receivedParam_commonMission by the slot's mission ID,
            // since initUI may skip entries.
            CSPACKET_TABLE_EVENT_COMMON_INFO received = _receivedParam_commonMission.Find(m => (int)m.subGroupID == _list_mission[index].missionID);
            dailyRItem.initUI(_list_mission[index], received.list_rewardInfo);
        }
    }

    public int OnGetMissionSlotCount()
    {
        return _list_mission.Count;
    }

    #endregion

    /// <summary>
    /// Flags only unclaimed slots whose value exactly equals tableCondition while their status is
    /// READY_ACTIVE or READY_INACTIVE. It stops at the first hit.
    /// </summary>
    public void Update_DirtyMark()
    {
        dirtyMark = false;

        for (int i = 0; i < _list_mission.Count; ++i)
        {
            if (_list_mission[i].isReward == false && _list_mission[i].tableCondition == _list_mission[i].value)
            {
                if(_list_mission[i].status == eEventRewardStatus.READY_ACTIVE || _list_mission[i].status == eEventRewardStatus.READY_INACTIVE)
                {
                    dirtyMark = true;
                    break;
                }
            }
        }
    }
}
