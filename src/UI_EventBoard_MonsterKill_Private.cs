/*
 * Shows a monster-kill event board whose list rows each draw one mission. The board class turns
 * server rows into EventMonsterKillPrivateSlotInfo records, one per row with all of its rewards,
 * and feeds them to a CUIListView. The view's rows are UI_EventBoard_MonsterKill_P_Slot components
 * that draw the name, progress, claim button and reward icons from a record. A row's button sends
 * an event-complete request only when its mission is claimable, and sets the wait flag in
 * UI_QuestListAll; while that flag is set, clicks do nothing. Responses come back through the
 * board's Received_UpdateMission and Received_CompleteUI, which update the shared records by
 * mission ID, recompute dirtyMark and redraw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MMO;
using RENNOTIA;

public class UI_EventBoard_MonsterKill_P_Slot : MonoBehaviour
{
    /// <summary>
    /// Resource path of the reward icon prefab that SetRewardItem loads when a row needs one more
    /// icon.
    /// </summary>
    const string SLOT_EVENT_REWARD_ITEMTINY = "Prefabs/OutGame/EventBoard/Reward_Item_Tiny";

    UILabel labelName;
    UILabel labelValue;
    UISprite spriteOn;
    UISprite spriteOff;
    UILabel labelButton;
    /// <summary>
    /// Parent transform under which reward icons are created and positioned.
    /// </summary>
    Transform transformItem;

    /// <summary>
    /// The record drawn last into this row. It is the same object the board keeps in its list, so
    /// board updates show up on the next redraw and OnClicked_Item reads its current status.
    /// </summary>
    EventMonsterKillPrivateSlotInfo eventMonsterKillPrivateSlotInfo = null;

    /// <summary>
    /// Reward icon instances of this row, indexed by reward position; they are kept across redraws
    /// and reused when the row shows another mission.
    /// </summary>
    public List<GameObject> itemObjects = new List<GameObject>();

    /// <summary>
    /// Resolves the child widgets once by path and caches them. It also hides the progress label on
    /// every call, and initUI calls it before drawing, so a reused row shows progress only when the
    /// new record has a positive tableCondition.
    /// </summary>
    public void initWidget()
    {
        if(labelName == null)
        {
            labelName = transform.Find("BG/lbl_name").GetComponent<UILabel>();
        }
        if(labelValue == null)
        {
            labelValue = transform.Find("BG/lbl_value").GetComponent<UILabel>();
        }
        if(spriteOn == null)
        {
            spriteOn = transform.Find("button/spt_on").GetComponent<UISprite>();
        }
        if(spriteOff == null)
        {
            spriteOff = transform.Find("button/spt_off").GetComponent<UISprite>();
        }
        if(labelButton == null)
        {
            labelButton = transform.Find("button/lbl_text").GetComponent<UILabel>();
        }
        if(transformItem == null)
        {
            transformItem = transform.Find("Tran_Slot").GetComponent<Transform>();
        }

        // 몬스터 킬. 미션 라벨 숨김.
        labelValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys each created reward icon and clears its entry in itemObjects.
    /// </summary>
    void Destroy()
    {
        for(int i=0; i<itemObjects.Count; i++)
        {
            Destroy(itemObjects[i]);
            itemObjects[i] = null;
        }
    }        
        
    /// <summary>
    /// A null slot info leaves the row untouched. The row ends visible.
    /// </summary>
    public void initUI(EventMonsterKillPrivateSlotInfo eventSlotInfo)
    {
        if (eventSlotInfo != null)
        {
            eventMonsterKillPrivateSlotInfo = eventSlotInfo;

            initWidget();

            // The localised name gets tableCondition as its single argument, so a kill target of
            // 30 is put into the name text.
            labelName.text = CommonMethod.GetLocalText(eventSlotInfo.strName, new string[1] { eventSlotInfo.tableCondition.ToString() });

            /* 몬스터 킬. 조건이 있을 때만 미션 표시. */
            if (eventSlotInfo.tableCondition > 0)
            {
                // Progress is shown as value over target, e.g. "12/30".
                labelValue.text = eventSlotInfo.value.ToString() + "/" + eventSlotInfo.tableCondition;

                labelValue.gameObject.SetActive(true);
            }

            // Button look by status: PROGRESS and RECEIVED show the off sprite with the complete
            // text; READY_INACTIVE shows the off sprite with the get text; READY_ACTIVE shows the
            // on sprite with the get text. Any other status, such as COMPLETE, leaves the button
            // as it was last drawn.
            switch (eventSlotInfo.status)
            {
                case eEventRewardStatus.PROGRESS:
                case eEventRewardStatus.RECEIVED:

                    spriteOn.gameObject.SetActive(false);
                    spriteOff.gameObject.SetActive(true);

                    labelButton.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton");

                    break;
                case eEventRewardStatus.READY_INACTIVE:

                    spriteOn.gameObject.SetActive(false);
                    spriteOff.gameObject.SetActive(true);

                    labelButton.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");

                    break;
                case eEventRewardStatus.READY_ACTIVE:

                    spriteOn.gameObject.SetActive(true);
                    spriteOff.gameObject.SetActive(false);

                    labelButton.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");

                    break;
            }
        
            // Reward icons beyond the current mission's reward count are hidden, so a reused
            // row shows only the current mission's rewards.
            for (int i = 0; i < eventSlotInfo.rewardInfos.Count; i++)
            {
                SetRewardItem(eventSlotInfo.rewardInfos[i], i);
            }

            for (int i = 0; i < itemObjects.Count; i++)
            {
                if (itemObjects[i] != null)
                {
                    itemObjects[i].SetActive(i < eventSlotInfo.rewardInfos.Count);
                }
            }

            gameObject.SetActive(true);
        }
    }
        
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    void SetRewardItem(EventRewardInfo eventRewardInfo, int index)
    {
        if (eventRewardInfo != null)
        {
            // A new icon is made only when index is exactly the next free position, so icons are
            // built in order 0, 1, 2 the first time a row needs that many and are reused after
            // that.
            if (index == itemObjects.Count)
            {
                GameObject gameObjectItem = AssetBundleManager.instance.Load(SLOT_EVENT_REWARD_ITEMTINY, true) as GameObject;

                if (gameObjectItem != null)
                {
                    GameObject gameObjectAddedChild = NGUITools.AddChild(transformItem.gameObject, gameObjectItem);

                    // Horizontal offsets by reward index: the first is centred, then they
                    // alternate left and right, so index 1 goes to -80, 2 to 80, 3 to -160 and 4
                    // to 160.
                    float[] _eoffsetY = new float[5] { 0f, -80f, 80f, -160f, 160f };

                    Vector3 posOffset;
                    posOffset = new Vector3();

                    // Begins from the icon's world position and keeps its y and z, but writes the
                    // result as the local position with x replaced by the offset.
                    posOffset = gameObjectAddedChild.transform.position;
                    posOffset.x = _eoffsetY[index];
  
                    gameObjectAddedChild.transform.localPosition = posOffset;
                    itemObjects.Add(gameObjectAddedChild);
                }
            }

            // Covers both a new and a reused icon. If the prefab failed to load, index is still
            // past the end and this reward gets no icon.
            if (index < itemObjects.Count)
            {
                if (itemObjects[index] != null)
                {
                    UI_EventBoard_RewardItem rewardItem = itemObjects[index].GetComponent<UI_EventBoard_RewardItem>();

                    if (rewardItem != null)
                    {
                        rewardItem.initUI(eventRewardInfo);
                    }
                }
            }
        }
    }

    public void OnClicked_Item()
    {
        // 마을일 경우 예외처리
        E_SceneType _enumSceneTYpe = GlobalUtil.GetApplicationLoaded_SceneType();
        // In private and guild lobby scenes a click only shows a tooltip and sends nothing.
        switch (_enumSceneTYpe)
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Not_available_here"));
                return;
            default:
                break;
        }

        // While a request is waiting for the server, further clicks are ignored.
        if (UI_QuestListAll.instance.GetWaitResponseServer())
        {
            return;
        }

        // 몬스터 킬. 클릭 시 적용되는 상태값 처리. 하드코딩.
        switch (eventMonsterKillPrivateSlotInfo.status)
        {
            case eEventRewardStatus.READY_INACTIVE:
            case eEventRewardStatus.PROGRESS:
            case eEventRewardStatus.RECEIVED:
                break;
            // Only a claimable mission sends a request. The wait flag is set before sending so a
            // second click cannot send a duplicate.
            case eEventRewardStatus.READY_ACTIVE:
                UI_QuestListAll.instance.SetWaitResponseServer(true);
                WorldMap_PacketManager.instance.SendPacket(new Request_Event_Complete(WorldMap_CM_Protocol.CM_EVENT_COMPLETE, (uint)eventMonsterKillPrivateSlotInfo.eventID, (byte)0, (uint)eventMonsterKillPrivateSlotInfo.missionID));
                break;
        }
    }
}

/// <summary>
/// Mutable per-mission record shared by the board's list and the rows. tableCondition is the
/// target, value the progress, isReward the server's reward flag, and status chooses the button and
/// icon states.
/// </summary>
public class EventMonsterKillPrivateSlotInfo
{
    public int eventID;
    public int missionID;

    public string strName;
    public string strDescription;

    public int tableCondition;
    public int value;
    public bool isReward = false;
    public bool isEnd = false;

    /// <summary>
    /// All rewards of the mission in packet order; its count decides how many icons the row shows.
    /// </summary>
    public List<EventRewardInfo> rewardInfos;

    public eEventRewardStatus status;

    public EventMonsterKillPrivateSlotInfo(int eventID, int missionID, string strName, string strDescription, int tableCondition, List<EventRewardInfo> rewardInfos, eEventRewardStatus status, int value = 0, bool isReward = false, bool isEnd = false)
    {
        this.eventID = eventID;
        this.missionID = missionID;

        this.strName = strName;
        this.strDescription = strDescription;

        this.tableCondition = tableCondition;
        this.rewardInfos = rewardInfos;
        this.status = status;

        this.value = value;
        this.isReward = isReward;
        this.isEnd = isEnd;
    }
}

/// <summary>
/// Owns the slot records for one event and answers the list view's callbacks with them.
/// </summary>
public class UI_EventBoard_MonsterKill_Private : MonoBehaviour
{
    UITexture backgroundTexture;
    UILabel titleLabel;
    UILabel dateLabel;

    public CUIListView listSV_Mission;

    /// <summary>
    /// Set by Update_DirtyMark when some mission has a reward waiting to be claimed; initWidget
    /// clears it.
    /// </summary>
    public bool dirtyMark = false;

    /// <summary>
    /// Row order of the list view; OnUpdateMissionSlot indexes into it.
    /// </summary>
    List<EventMonsterKillPrivateSlotInfo> eventSlotList = new List<EventMonsterKillPrivateSlotInfo>();

    public void initWidget()
    {
        if(backgroundTexture == null)
        {
            backgroundTexture = transform.Find("Frame/spt_bg").GetComponent<UITexture>();
        }
        if(titleLabel == null)
        {
            titleLabel = transform.Find("Frame/Top/lbl_text").GetComponent<UILabel>();
        }
        if(dateLabel == null)
        {
            dateLabel = transform.Find("Frame/Top/lbl_date").GetComponent<UILabel>();
        }

        dirtyMark = false;

        Reset_QuestList();

        // The board starts hidden until initUI shows it.
        gameObject.SetActive(false);
    }

    void Destroy()
    {
        eventSlotList.Clear();
    }

    // 미션을 완료함.
    void SetCompleteEventMission(int missionID)
    {
        // Marks a mission as fully met: value is raised to its target and the mission and every
        // reward show RECEIVED. An unknown ID changes nothing, but the list still redraws.
        EventMonsterKillPrivateSlotInfo eventSlotInfo = GetEventSlotInfo(missionID);
        if(eventSlotInfo != null)
        {
            eventSlotInfo.value = eventSlotInfo.tableCondition;
            eventSlotInfo.isReward = true;

            eventSlotInfo.status = eEventRewardStatus.RECEIVED;
            SetRewardStatus(eventSlotInfo, eEventRewardStatus.RECEIVED);
        }

        listSV_Mission.RefreshOnly();
    }

    /// <summary>
    /// Copies one status to every reward so the icons match the mission; an empty reward list
    /// changes nothing.
    /// </summary>
    void SetRewardStatus(EventMonsterKillPrivateSlotInfo eventSlot, eEventRewardStatus eventRewardStatus)
    {
        for (int i = 0; i < eventSlot.rewardInfos.Count; i++)
        {
            eventSlot.rewardInfos[i].status = eventRewardStatus;
        }
    }

    // 이벤트 결과 hit
    void SetEventSlotInfo(int missionID, int value, bool isReward, bool statusChange = false)
    {
        // Status comes from the reward flag and progress. A rewarded mission becomes RECEIVED, or
        // PROGRESS when statusChange is set. Otherwise it is READY_ACTIVE once value reaches
        // tableCondition and READY_INACTIVE before that. With target 50, value 50 and no reward,
        // the result is READY_ACTIVE; value 49 gives READY_INACTIVE.
        EventMonsterKillPrivateSlotInfo eventSlotInfo = GetEventSlotInfo(missionID);
        if (eventSlotInfo != null)
        {
            eventSlotInfo.value = value;
            eventSlotInfo.isReward = isReward;

            if (isReward)
            {
                // 소비만되었다. 보상을 받아라
                if (statusChange)
                {
                    eventSlotInfo.status = eEventRewardStatus.PROGRESS;
                    SetRewardStatus(eventSlotInfo, eEventRewardStatus.PROGRESS);
                }
                else
                {
                    // 이미 보상을 받았다.
                    eventSlotInfo.status = eEventRewardStatus.RECEIVED;
                    SetRewardStatus(eventSlotInfo, eEventRewardStatus.RECEIVED);
                }
            }
            else
            {
                // 아직 받지않았다.
                if (eventSlotInfo.tableCondition <= value)
                {
                    eventSlotInfo.status = eEventRewardStatus.READY_ACTIVE;
                    SetRewardStatus(eventSlotInfo, eEventRewardStatus.READY_ACTIVE);
                }
                else
                {
                    eventSlotInfo.status = eEventRewardStatus.READY_INACTIVE;
                    SetRewardStatus(eventSlotInfo, eEventRewardStatus.READY_INACTIVE);
                }
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first record with the ID, or null; with duplicate IDs only
    /// the first is updated.
    /// </summary>
    EventMonsterKillPrivateSlotInfo GetEventSlotInfo(int missionID)
    {
        for (int i = 0; i < eventSlotList.Count; i++)
        {
            if (eventSlotList[i].missionID == missionID)
            {
                return eventSlotList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// EventID에 관한 정보로부터 이벤트 정보를 생성한다.
    /// </summary>
    /// <param name="eventID"> Event Table에서의 ID. </param>
    /// <param name="packetTableEventCommonInfo"> Slot 정보 List </param>
    public void initUI(int eventID, List<CSPACKET_TABLE_EVENT_COMMON_INFO> packetTableEventCommonInfo, double dayStart, double dayEnd)
    {
        initWidget();

        // The background and header come from the first row only; an empty list leaves them
        // unchanged.
        if(packetTableEventCommonInfo.Count > 0)
        {
            SetBG(packetTableEventCommonInfo[0].str_Popup_Desc_BG);
            SetTop(CommonMethod.GetLocalText(packetTableEventCommonInfo[0].str_popup_title), CommonMethod.GetLocalText(packetTableEventCommonInfo[0].str_popup_desc), dayStart, dayEnd);
        }
        List<EventMonsterKillPrivateSlotInfo> eventSlots = new List<EventMonsterKillPrivateSlotInfo>();

        for (int i = 0; i < packetTableEventCommonInfo.Count; i++)
        {
            // Every reward of a row becomes a TINY EventRewardInfo, and a row with no rewards
            // still makes a mission with no icons.
            List<EventRewardInfo> rewardInfos = new List<EventRewardInfo>();

            List<CSPACKET_EVENT_COMMON_REWARD> packetRewardInfo = packetTableEventCommonInfo[i].list_rewardInfo;

            for (int j = 0; j < packetRewardInfo.Count; j++)
            {
                EventRewardInfo rewardInfo = new EventRewardInfo((int)packetRewardInfo[j].item_type, (int)packetRewardInfo[j].item_id, (int)packetRewardInfo[j].item_value, 0, eventID, eEventRewardStatus.READY_INACTIVE, eEventRewardType.TINY);
                rewardInfos.Add(rewardInfo);
            }

            // subGroupID becomes the mission ID that later packets are matched against.
            // str_condition becomes the name text, and each mission starts READY_INACTIVE with
            // value 0.
            EventMonsterKillPrivateSlotInfo eventSlotInfo = new EventMonsterKillPrivateSlotInfo(eventID, (int)packetTableEventCommonInfo[i].subGroupID, packetTableEventCommonInfo[i].str_condition, packetTableEventCommonInfo[i].str_popup_desc, (int)packetTableEventCommonInfo[i].condition_count, rewardInfos, eEventRewardStatus.READY_INACTIVE, 0, false, false);
            eventSlots.Add(eventSlotInfo);
        }

        SetMissionSlot(eventSlots);

        SetVisible(true);
    }

    void SetBG(string strPath)
    {
        if (backgroundTexture.mainTexture != null)
        {
            backgroundTexture.mainTexture = AssetBundleManager.instance.Load(strPath, false) as Texture;
        }
    }

    /// <summary>
    /// dayStart and dayEnd are seconds since the Unix epoch. Each is converted to local time,
    /// formatted as yyyy/MM/dd, and put into the [n1] and [n2] placeholders of the localised
    /// description. For example, 86400 is 1970/01/02 00:00 UTC, which shows as 1970/01/01 in a zone
    /// behind UTC.
    /// </summary>
    void SetTop(string strTitle, string strDate, double dayStart, double dayEnd)
    {
        titleLabel.text = strTitle;

        // 미션 보드, 이벤트, 시스템 날짜. 하드코딩.
        DateTime dtStart = new DateTime(1970, 1, 1).AddSeconds(dayStart);
        DateTime dtEnd = new DateTime(1970, 1, 1).AddSeconds(dayEnd);

        dtStart = dtStart.ToLocalTime();
        dtEnd = dtEnd.ToLocalTime();

        string strStart = dtStart.ToString("yyyy/MM/dd");
        string strEnd = dtEnd.ToString("yyyy/MM/dd");

        strDate = strDate.Replace("[n1]", strStart);
        strDate = strDate.Replace("[n2]", strEnd);

        dateLabel.text = strDate;
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    /// <summary>
    /// Null entries are skipped and the rest are appended. The list was emptied by initWidget just
    /// before, then Reset makes the view ask the count again.
    /// </summary>
    void SetMissionSlot(List<EventMonsterKillPrivateSlotInfo> eventSlots)
    {
        if (eventSlots != null)
        {
            for (int i = 0; i < eventSlots.Count; i++)
            {
                if(eventSlots[i] != null)
                {
                    eventSlotList.Add(eventSlots[i]);
                }
            }

            listSV_Mission.Reset();
        }
    }

    /// <summary>
    /// An index at or past the record count, or an object without the row component, leaves that
    /// row undrawn.
    /// </summary>
    void OnUpdateMissionSlot(int index, GameObject obj)
    {
        if (index < eventSlotList.Count)
        {
            UI_EventBoard_MonsterKill_P_Slot eventBoardSlot = obj.GetComponent<UI_EventBoard_MonsterKill_P_Slot>();
            if (eventBoardSlot != null)
            {
                eventBoardSlot.initUI(eventSlotList[index]);
            }
        }
    }

    public int OnGetMissionSlotCount()
    {
        return eventSlotList.Count;
    }

    // Mark 검출
    public void Update_DirtyMark()
    {
        // A mission counts only if it is unrewarded, its value equals tableCondition exactly, and
        // its status is READY_ACTIVE or COMPLETE. Target 20, value 20, READY_ACTIVE sets the mark.
        // The scan stops at the first match.
        dirtyMark = false;

        for (int i = 0; i < eventSlotList.Count; i++)
        {
            // 보상을 아직 받지않은 상태인지?
            // 조건을 달성했는지?
            // 미션 상태가 해금상태인지?
            if (!eventSlotList[i].isReward
                && eventSlotList[i].tableCondition == eventSlotList[i].value
                && (   eventSlotList[i].status == eEventRewardStatus.READY_ACTIVE
                    || eventSlotList[i].status == eEventRewardStatus.COMPLETE)
                )
            {
                dirtyMark = true;
                break;
            }
        }
    }

    /// <summary>
    /// The response is matched by mission ID; the record ends fully met and RECEIVED before the
    /// mark is recomputed and the list redraws.
    /// </summary>
    public void Received_CompleteUI(Receive_Event_Complete receiveEventComplete)
    {
        SetCompleteEventMission((int)receiveEventComplete.missionID);

        EventMonsterKillPrivateSlotInfo eventSlotInfo = GetEventSlotInfo((int)receiveEventComplete.missionID);
        if (eventSlotInfo != null)
        {
            eventSlotInfo.value = eventSlotInfo.tableCondition;
            eventSlotInfo.status = eEventRewardStatus.RECEIVED;
            SetRewardStatus(eventSlotInfo, eEventRewardStatus.RECEIVED);
        }

        // Mark 상태 감지
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }

    public void Received_UpdateMission(List<CSPACKET_EVENT_MISSION> packetEventMissions)
    {
        for (int i = 0; i < packetEventMissions.Count; i++)
        {
            // The reward flag arrives as a number; only 1 counts as rewarded.
            bool _reward = packetEventMissions[i].isReward == 1 ? true : false;
            SetEventSlotInfo((int)packetEventMissions[i].mission_ID, (int)packetEventMissions[i].value, _reward);
        }

        // Mark 상태 감지
        Update_DirtyMark();
        listSV_Mission.RefreshOnly();
    }

    public void Reset_QuestList()
    {
        // Empties the view and the records, then rebinds the row and count callbacks and
        // reinitialises the view so it draws from the empty list.
        listSV_Mission.Clear();
        eventSlotList.Clear();

        if (listSV_Mission != null)
        {
            listSV_Mission.OnUpdateItem = OnUpdateMissionSlot;
            listSV_Mission.OnGetItemCount = OnGetMissionSlotCount;
            listSV_Mission.Init(false);
        }
    }
}
