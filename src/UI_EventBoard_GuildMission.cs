/*
 * Shows a guild event mission panel built from server table packets. initUI resets the list, fills
 * the header from the first packet entry, and turns each entry that has a reward into an
 * EventMissionSlot. The slots are kept in _list_mission, which the CUIListView reads through
 * OnGetMissionSlotCount and OnUpdateMissionSlot. Later completion and progress packets update
 * those shared slot objects in place, recompute dirtyMark and refresh the list. The last entry's
 * mission also drives the header value.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_EventBoard_GuildMission : MonoBehaviour
{
    // 기본 배경
	UITexture tex_bg;						    // UI - Texture - BG
	UILabel lbl_text_top_title;					// UI - Text - top - Title
	UILabel lbl_text_top_date;					// UI - Text - top - Date

	UILabel lbl_text_name;						// UI - Text - Contents - Name;
	UILabel lbl_value;							// UI - Text - Contents - Value;

	UIScrollView scroll_mission;                // UI - ScrollView - Mission
	UIGrid grid_mission;                        // UI - ScrollView - Grid

	UnityEngine.Texture texture_bg;				// 기본 배경 이미지

    // 생산된 미션들 SlotInfo
    List<EventMissionSlot> _list_mission = new List<EventMissionSlot>(); // 0 ~ ?
    public CUIListView listSV_Mission;

    // 서버에서 수신받은 미션 세팅 값
    public List<MMO.CSPACKET_TABLE_EVENT_COMMON_INFO> _receivedParam_commonMission;

    public bool dirtyMark;
    /// <summary>
    /// subGroupID of the last received entry; progress updates for this mission are also written to
    /// the header value.
    /// </summary>
    private int lastMissionID;

	/* UI Change */
	public void initWidget()
	{
		if (tex_bg == null)
		{
			tex_bg = transform.Find("Frame/spt_bg").GetComponent<UITexture>();
		}
		if ( lbl_text_top_title == null )
		{
			lbl_text_top_title = transform.Find("Frame/Top/lbl_text").GetComponent<UILabel>();
		}
		if ( lbl_text_top_date == null )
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

        // Resetting here means every initUI clears the mark, the last mission and the slot list,
        // then hides the panel until initUI shows it again.
        dirtyMark = false;
        lastMissionID = 0;
        Reset_QuestList();
        this.gameObject.SetActive(false);
    }

    // 미션 리스트 관련 초기화
    public void Reset_QuestList()
    {
        listSV_Mission.Clear();
        _list_mission.Clear();
        if (listSV_Mission != null)
        {
            // Registers callbacks through which the list view pulls its item count and fills each
            // recycled row from _list_mission.
            listSV_Mission.OnUpdateItem = this.OnUpdateMissionSlot;
            listSV_Mission.OnGetItemCount = OnGetMissionSlotCount;
            listSV_Mission.Init(false);
        }
    }

    void OnEnable()
    {
        if (grid_mission != null)
        {
            grid_mission.repositionNow = true;
            grid_mission.Reposition();
        }

        if (scroll_mission != null)
        {
            scroll_mission.ResetPosition();
        }

        // On enable, the grid is repositioned and the scroll view reset; the list view is rebuilt
        // only when it has slots.
        if(listSV_Mission != null && _list_mission.Count > 0)
            listSV_Mission.Reset();
    }

    private void Destroy()
    {
        _list_mission.Clear();
    }

    private void SetComplete_EventMission(int _missionID)
    {
        EventMissionSlot slotTmp = GetEventMissionSlotInfo(_missionID);

        if (slotTmp != null)
        {
            // Completing fills progress to the condition and marks both the slot and its reward as
            // received.
            slotTmp.value = slotTmp.tableCondition;
            slotTmp.isReward = true;
            slotTmp.status = eEventRewardStatus.RECEIVED;
            slotTmp.rewardInfo.status = eEventRewardStatus.RECEIVED;
        }
        listSV_Mission.RefreshOnly();
    }

	// 서버에서 받은 최신 이벤트 미션 갱신 (기본형 보상 타입용)
    private void SetEventMissionSlotInfo(int _missionID, int _value, bool isReward, bool _statusChange = false)
    {
        EventMissionSlot slotTmp = GetEventMissionSlotInfo(_missionID);

        if (slotTmp != null)
        {
            slotTmp.value = _value;
            slotTmp.isReward = isReward;

            // A rewarded mission becomes RECEIVED, or PROGRESS when _statusChange is set. An
            // unrewarded one is READY_ACTIVE once value reaches the condition: with condition 10,
            // value 12 gives READY_ACTIVE and value 9 gives READY_INACTIVE.
            if (isReward)
            {
                if (_statusChange)
                {
                    slotTmp.status = eEventRewardStatus.PROGRESS;
                    slotTmp.rewardInfo.status = eEventRewardStatus.PROGRESS;
                }
                else
                {
                    slotTmp.status = eEventRewardStatus.RECEIVED;
                    slotTmp.rewardInfo.status = eEventRewardStatus.RECEIVED;
                }
            }
            else
            {
                if (slotTmp.tableCondition <= _value)
                {
                    slotTmp.status = eEventRewardStatus.READY_ACTIVE;
                    slotTmp.rewardInfo.status = eEventRewardStatus.READY_ACTIVE;
                }
                else
                {
                    slotTmp.status = eEventRewardStatus.READY_INACTIVE;
                    slotTmp.rewardInfo.status = eEventRewardStatus.READY_INACTIVE;
                }
            }
        }
    }
    /// <summary>
    /// Returns the first slot with the mission ID, or null. FindEventMission gives the same result
    /// through List.Find.
    /// </summary>
    private EventMissionSlot GetEventMissionSlotInfo(int _missionID)
    {
        for (int ii = 0; ii < _list_mission.Count; ii++)
        {
            if (_list_mission[ii].missionID == _missionID)
                return _list_mission[ii];
        }
        return null;
    }
    private EventMissionSlot FindEventMission(int _missionID)
    {
        return _list_mission.Find(item => item.missionID == _missionID);
    }
    public void initUI(int _eventID, List<MMO.CSPACKET_TABLE_EVENT_COMMON_INFO> _received_mission)
    {
        initWidget();
        _receivedParam_commonMission = _received_mission;

        if (_received_mission.Count > 0)
        {
            // The background, title, date and header name and value all come from the first entry
            // only.
            SetBG(_received_mission[0].str_Popup_Desc_BG);
            SetTop(_received_mission[0].str_popup_title, _received_mission[0].str_popup_desc);
            SetContents(_received_mission[0].str_event_title, (int)_received_mission[0].condition_count);
        }

        bool lastMission = false;
        List<EventMissionSlot> slotList = new List<EventMissionSlot> ();
        for (int i = 0; i < _received_mission.Count; i++)
        {
            // Tracks the final entry so that lastMissionID is set from it even when it has no
            // reward.
            lastMission = (i == _received_mission.Count - 1) ? true : false;
            List<MMO.CSPACKET_EVENT_COMMON_REWARD> rewardList = _received_mission[i].list_rewardInfo;
            if (rewardList.Count > 0)
            {
                // 텍스트 테이블의 qty 텍스트에만 qty값을 맞춰준다. value값 대신 qty값을 사용해야함
                string text = CommonMethod.GetLocalTextDirect(_received_mission[i].str_result, _received_mission[i].condition_count.ToString());
                // Only the first reward of each entry is used. Each slot starts READY_INACTIVE
                // with zero progress.
                slotList.Add(new EventMissionSlot((int)_eventID, (int)_received_mission[i].subGroupID, text, string.Empty, (int)_received_mission[i].condition_count, new EventRewardInfo((int)rewardList[0].item_type, (int)rewardList[0].item_id, (int)rewardList[0].item_value, 0, _eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.LARGE_PLUS_ARROW), eEventRewardStatus.READY_INACTIVE, 0, false, lastMission));
            }

            if (lastMission)
            {
                lastMissionID = (int)_received_mission[i].subGroupID;
            }
        }
        // Entries without rewards get no slot, so list indices need not match packet indices.
        SetMission_Slot(slotList);

        SetVisible(true);
    }
    public void Received_CompleteUI(MMO.Receive_Event_Complete _packet)
    {
        SetComplete_EventMission((int)_packet.missionID);

        EventMissionSlot slotTmp = GetEventMissionSlotInfo((int)_packet.missionID);
        if (slotTmp != null)
        {
            slotTmp.value = slotTmp.tableCondition;
            slotTmp.status = eEventRewardStatus.RECEIVED;
            slotTmp.rewardInfo.status = eEventRewardStatus.RECEIVED;
        }
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }
    public void Received_UpdateMission(List<MMO.CSPACKET_EVENT_MISSION> _lst_changeMission)
    {
        // Looked up once before the loop, so the header is updated only for changes to the last
        // mission.
        EventMissionSlot slotTmp = FindEventMission(lastMissionID);
        for (int i = 0; i < _lst_changeMission.Count; ++i)
        {
            bool reward = (_lst_changeMission[i].isReward == 1) ? true : false;
            // _statusChange is not passed here, so a rewarded change always becomes RECEIVED.
            SetEventMissionSlotInfo((int)_lst_changeMission[i].mission_ID, (int)_lst_changeMission[i].value, reward);

            if (slotTmp != null && slotTmp.missionID == (int)_lst_changeMission[i].mission_ID)
            {
                // An empty name keeps the current header name and updates only the value.
                SetContents(string.Empty, (int)_lst_changeMission[i].value);
            }
        }

        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }
    private void SetBG(string strPath)
    {
        // If the texture fails to load, the previous background stays in place.
        texture_bg = RENNOTIA.AssetBundleManager.instance.Load(strPath) as Texture;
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
    }

    private void SetContents(string strName, int value)
    {
        if (strName.Length > 0 )
            lbl_text_name.text = strName;

        lbl_value.text = value.ToString();
    }

    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    // 최초 mission 세팅 및 UI 리프래쉬
    private void SetMission_Slot(List<EventMissionSlot> _slotList)
    {
        // Stops at the first null slot, leaving earlier slots added but skipping the list view
        // reset.
        if (_slotList != null)
        {
            for (int ii = 0; ii < _slotList.Count; ++ii)
            {
                if (_slotList[ii] == null)
                {
                    LogMgr.Log(LogEnum.Default, "[EventBoard_Login] Add EventMissionSlot Null");
                    return;
                }
                Set_Slot(_slotList[ii]);
            }
            listSV_Mission.Reset();
        }
    }

    private void Set_Slot(EventMissionSlot _rInfo)
    {
        _list_mission.Add(_rInfo);
    }

    /// <summary>
    /// Called by the list view for each visible row. Out-of-range indices are logged and skipped.
    /// </summary>
    private void OnUpdateMissionSlot(int index, GameObject obj)
    {
        if (index >= _list_mission.Count)
        {
            LogMgr.LogWarning(LogEnum.Default, "[EventBoard_Login] Slot index가 없습니다. - {0}", index);
            return;
        }
        else
        {
            UI_EventBoard_RewardItem_Large script = obj.GetComponent<UI_EventBoard_RewardItem_Large>();
            if (script != null)
            {
                script.initUI(_list_mission[index]);
            }
        }
    }

    public int OnGetMissionSlotCount()
    {
        return _list_mission.Count;
    }

    // 모든 미션 보상을 수령했는지 체크하는 함수
    public void Update_DirtyMark()
    {
        dirtyMark = false;
        for (int ii = 0; ii < _list_mission.Count; ii++)
        {
            if (_list_mission[ii].isReward == false)
            {
                if (_list_mission[ii].tableCondition == _list_mission[ii].value)
                {
                    if (_list_mission[ii].status == eEventRewardStatus.READY_ACTIVE ||
                           _list_mission[ii].status == default(eEventRewardStatus))
                    {
                        dirtyMark = true;
                        break;
                    }
                }
            }
        }
    }
}
