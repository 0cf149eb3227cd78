/*
 * Builds a login-event mission board from the server's rows for one event. initUI turns each row
 * that has at least one reward into an EventMissionSlot and stores it in _list_mission. The
 * CUIListView then reads that list through the OnGetMissionSlotCount and OnUpdateMissionSlot
 * callbacks that Reset_QuestList binds. Later packets reach Received_UpdateMission or
 * Received_CompleteUI, which find slots by mission ID, change their progress and status, recompute
 * dirtyMark and ask the list to redraw. initWidget must run before anything else, since it caches
 * the child widgets and empties the list; initUI calls it first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MMO;
using RENNOTIA;

public class UI_EventBoard_Login : MonoBehaviour
{
    /// <summary>
    /// Child widgets are found by fixed hierarchy paths in initWidget on first use and cached, so
    /// later initWidget calls reuse them.
    /// </summary>
    UITexture tex_bg;
    UILabel lbl_text_top_title;
    UILabel lbl_text_top_date;

    UIScrollView scroll_mission;
    UIGrid grid_mission;

    /// <summary>
    /// Keeps the last background that loaded as a Texture; a failed load leaves the previous one
    /// shown on tex_bg.
    /// </summary>
    Texture texture_bg;

    /// <summary>
    /// Row order of the list view: the index passed to OnUpdateMissionSlot is an index into this
    /// list.
    /// </summary>
    List<EventMissionSlot> _list_mission = new List<EventMissionSlot>();

    public CUIListView listSV_Mission;
    
    /// <summary>
    /// Holds the same list object passed to initUI, not a copy.
    /// </summary>
    public List<CSPACKET_TABLE_EVENT_COMMON_INFO> _receivedParam_commonMission = null;

    /// <summary>
    /// Set by Update_DirtyMark when some slot has a reward waiting to be claimed; initWidget clears
    /// it.
    /// </summary>
    public bool dirtyMark = false;

    public void initWidget()
    {
        if(tex_bg == null)
        {
            tex_bg = base.transform.Find("Frame/spt_bg").GetComponent<UITexture>();
        }
        if(lbl_text_top_title == null)
        {
            lbl_text_top_title = base.transform.Find("Frame/Top/lbl_text").GetComponent<UILabel>();
        }
        if (lbl_text_top_date == null)
        {
            lbl_text_top_date = base.transform.Find("Frame/Top/lbl_date").GetComponent<UILabel>();
        }
        if (scroll_mission == null)
        {
            scroll_mission = base.transform.Find("Frame/Day_Mission").GetComponent<UIScrollView>();
        }
        if (grid_mission == null)
        {
            grid_mission = base.transform.Find("Frame/Day_Mission/Grid").GetComponent<UIGrid>();
        }

        dirtyMark = false;
        
        Reset_QuestList();

        // The board starts hidden; initUI shows it again through SetVisible(true) once the slots
        // are filled.
        gameObject.SetActive(false);
    }

    /* 리스트 리셋 */
    public void Reset_QuestList()
    {
        // Empties both the view and the slot list, then rebinds the callbacks and reinitialises
        // the view so it draws from the now empty list.
        listSV_Mission.Clear();
        _list_mission.Clear();

        if (listSV_Mission != null)
        {
            listSV_Mission.OnUpdateItem = OnUpdateMissionSlot;
            listSV_Mission.OnGetItemCount = OnGetMissionSlotCount;
            listSV_Mission.Init(false);
        }
    }

    void Destroy()
    {
        _list_mission.Clear();
    }
       
    // 미션을 완료함.
    void SetComplete_EventMission(int _missionID)
    {
        // Marks a mission as fully met: value is raised to its target and both the slot and its
        // reward show RECEIVED. An unknown ID changes nothing, but the list still redraws.
        EventMissionSlot _mSlot = GetEventMissionSlotInfo(_missionID);
        if (_mSlot != null)
        {
            _mSlot.value = _mSlot.tableCondition;
            _mSlot.isReward = true;

            _mSlot.status = eEventRewardStatus.RECEIVED;
            _mSlot.rewardInfo.status = eEventRewardStatus.RECEIVED;
        }
        listSV_Mission.RefreshOnly();
        
    }

    // 이벤트 결과 hit
    void SetEventMissionSlotInfo(int _missionID, int _value, bool isReward, bool _statusChange = false)
    {
        // Status comes from the reward flag and progress. A rewarded mission becomes RECEIVED, or
        // PROGRESS when _statusChange is set. Otherwise it is READY_ACTIVE once value reaches
        // tableCondition and READY_INACTIVE before that. With condition 10, value 12 and no
        // reward, the result is READY_ACTIVE; value 7 gives READY_INACTIVE. The reward info always
        // mirrors the slot status.
        EventMissionSlot _mSlot = GetEventMissionSlotInfo(_missionID);
        if (_mSlot != null)
        {
            _mSlot.value = _value;
            _mSlot.isReward = isReward;

            if (isReward)
            {
                // 소비만되었다. 보상을 받아라
                if (_statusChange)
                {
                    _mSlot.status = eEventRewardStatus.PROGRESS;
                    _mSlot.rewardInfo.status = eEventRewardStatus.PROGRESS;
                }
                else
                {
                    // 이미 보상을 받았다.
                    _mSlot.status = eEventRewardStatus.RECEIVED;
                    _mSlot.rewardInfo.status = eEventRewardStatus.RECEIVED;
                }                
            }
            else
            {
                // 아직 받지않았다.
                if (_mSlot.tableCondition <= _value)
                {
                    _mSlot.status = eEventRewardStatus.READY_ACTIVE;
                    _mSlot.rewardInfo.status = eEventRewardStatus.READY_ACTIVE;
                }
                else
                {
                    _mSlot.status = eEventRewardStatus.READY_INACTIVE;
                    _mSlot.rewardInfo.status = eEventRewardStatus.READY_INACTIVE;
                }
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first slot with the ID, or null; if two slots share an ID,
    /// only the first is ever updated.
    /// </summary>
    EventMissionSlot GetEventMissionSlotInfo(int _missionID)
    {
        for (int i = 0; i < _list_mission.Count; i++)
        {
            if (_list_mission[i].missionID == _missionID)
            {
                return _list_mission[i];
            }
        }

        return null;
    }

    EventMissionSlot FindEventMission(int _missionID)
    {
        // Find EventMissionSlot
        return _list_mission.Find((EventMissionSlot item) => {
            return item.missionID == _missionID;
        });
    }

    public void initUI(int _eventID, List<CSPACKET_TABLE_EVENT_COMMON_INFO> _received_mission) 
    {
        initWidget();


        _receivedParam_commonMission = _received_mission;
        
        // The background and header texts come from the first row only; an empty list leaves them
        // unchanged.
        if (_received_mission.Count > 0)
        {
            SetBG(_received_mission[0].str_Popup_Desc_BG);
            SetTop(CommonMethod.GetLocalText(_received_mission[0].str_popup_title), CommonMethod.GetLocalText(_received_mission[0].str_popup_desc));
        }
        

        bool _lastMarkFlag = false;

        List<EventMissionSlot> _spSlot = new List<EventMissionSlot>();

        for (int i = 0; i < _received_mission.Count; i++)
        {
            // Only the last received row carries the flag, so if that row has no rewards, no slot
            // gets it.
            _lastMarkFlag = i == _received_mission.Count - 1 ? true : false;

            List<CSPACKET_EVENT_COMMON_REWARD> _rInfo = _received_mission[i].list_rewardInfo;
            // Rows without rewards make no slot, and only the first reward of a row is shown, as a
            // LARGE_PLUS_ARROW icon. Each slot starts READY_INACTIVE with value 0 and unrewarded
            // until an update packet arrives.
            if (_rInfo.Count > 0)
            {
                _spSlot.Add(new EventMissionSlot(
                    _eventID,
                    (int)_received_mission[i].subGroupID, 
                    _received_mission[i].str_condition, 
                    _received_mission[i].str_popup_desc,
                    (int)_received_mission[i].condition_count, 
                    new EventRewardInfo((int)_rInfo[0].item_type, (int)_rInfo[0].item_id, (int)_rInfo[0].item_value, 0, _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.LARGE_PLUS_ARROW),
                    eEventRewardStatus.READY_INACTIVE,
                    0,
                    false,
                    _lastMarkFlag));
            }
        }

        SetMission_Slot(_spSlot);

        SetVisible(true);
    }

    public void Received_CompleteUI(Receive_Event_Complete _packet)
    {
        SetComplete_EventMission((int)_packet.missionID);
        
        EventMissionSlot _mSlot = GetEventMissionSlotInfo((int)_packet.missionID);
        if (_mSlot != null)
        {
            _mSlot.value = _mSlot.tableCondition;
            _mSlot.status = eEventRewardStatus.RECEIVED;
            _mSlot.rewardInfo.status = eEventRewardStatus.RECEIVED;
        }

        // Mark 상태 감지
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }

    public void Received_UpdateMission(List<CSPACKET_EVENT_MISSION> _lst_changeMission)
    {
        for (int i = 0; i < _lst_changeMission.Count; i++)
        {
            // The reward flag arrives as a number; only 1 counts as rewarded, any other value as
            // not yet rewarded.
            bool _reward = _lst_changeMission[i].isReward == 1 ? true : false;

            SetEventMissionSlotInfo((int)_lst_changeMission[i].mission_ID, (int)_lst_changeMission[i].value, _reward);
        }

        // Mark 상태 감지
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }
    
    void SetBG(string strPath)
    {
        // The cast yields null when the asset is missing or not a Texture, and then the current
        // background stays.
        texture_bg = AssetBundleManager.instance.Load(strPath, false) as Texture;
        if (texture_bg == null)
        {
            return;
        }
        tex_bg.mainTexture = texture_bg;
    }

    void SetTop(string strTitle, string strDate)
    {
        lbl_text_top_title.text = strTitle;

        lbl_text_top_date.text = strDate;
    }

    public void SetVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }

    void SetMission_Slot(List<EventMissionSlot> _slotList)
    {
        if (_slotList != null)
        {
            for (int i = 0; i < _slotList.Count; i++)
            {   
                if(_slotList[i] == null)
                {
                    LogMgr.Log(LogEnum.Default, "[EventBoard_Login] Add EventMissionSlot Null");
                    return;
                }
                
                // Slots are appended after any already held. initUI has just cleared the list
                // through initWidget, so the board then holds only this event's slots.
                Set_Slot(_slotList[i]);
            }
            // Reset after adding so the view asks the count again and rebuilds its rows.
            listSV_Mission.Reset();
        }
    }
    
    void Set_Slot(EventMissionSlot _rInfo)
    {
        _list_mission.Add(_rInfo);

    }

    void OnUpdateMissionSlot(int index, GameObject obj)
    {
        // An index at or past the slot count is logged and the row is left as it was.
        if (index >= _list_mission.Count)
        {
            LogMgr.LogWarning(LogEnum.Default, "[EventBoard_Login] Slot index가 없습니다. - {0}", index);
            return;
        }

        // Objects without a UI_EventBoard_RewardItem_Large component are not drawn.
        UI_EventBoard_RewardItem_Large _rewardSlot = obj.GetComponent<UI_EventBoard_RewardItem_Large>();
        if (_rewardSlot != null)
        {
            _rewardSlot.initUI(_list_mission[index]);
        }
    }

    public int OnGetMissionSlotCount()
    {
        return _list_mission.Count;
    }

    // Mark 검출
    public void Update_DirtyMark()
    {
        // A slot counts only if it is unrewarded, its value equals tableCondition exactly, and its
        // status is READY_ACTIVE or COMPLETE. Condition 3, value 3, READY_ACTIVE sets the mark;
        // value 4 with the same status does not. The scan stops at the first match.
        dirtyMark = false;
        for (int i = 0; i < _list_mission.Count; i++)
        {
            // 보상을 아직 받지않은 상태인지?
            // 조건을 달성했는지?
            // 미션 상태가 해금상태인지?
            if(! _list_mission[i].isReward
                && _list_mission[i].tableCondition == _list_mission[i].value
                && (   _list_mission[i].status == eEventRewardStatus.READY_ACTIVE
                    || _list_mission[i].status == eEventRewardStatus.COMPLETE)
                )
            {
                dirtyMark = true;
                break;
            }
        }
    }
        
}
