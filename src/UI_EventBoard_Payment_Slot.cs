/*
 * Renders one payment mission row: a title, a value/target counter, a claim button whose sprites
 * and text follow the mission status, and a grid of tiny reward items. initUI clears the previous
 * rewards, caches widgets and sets texts and button state. It then copies each reward into
 * local_slotInfo and creates a Reward_Item_Tiny child under the grid for each entry. Clicking
 * while the mission is READY_ACTIVE sends a completion request and sets a shared wait flag, so
 * further clicks are ignored until that flag is cleared. Update_UI changes the status display
 * without rebuilding the rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MMO;

public class UI_EventBoard_Payment_Slot : MonoBehaviour
{
    private UILabel lbl_title;
    private UILabel lbl_value;
    private UISprite spt_on;
    private UISprite spt_off;
    private UILabel lbl_text_button;

    private UIScrollView scroll;
    private UIGrid grid;

    /// <summary>
    /// Mission shown by this row; OnClicked_Item reads its status and IDs.
    /// </summary>
    private EventMissionSlot slotInfo;

    #region RewardItemTiny Info

    /// <summary>
    /// Asset path of the reward item prefab that is instantiated under the grid.
    /// </summary>
    private const string        SLOT_EVENT_REWARD_ITEMTINY = "Prefabs/OutGame/EventBoard/Reward_Item_Tiny";
    /// <summary>
    /// Per-reward copies built from slotInfo.rewardInfo, kept index-aligned with listItemSlots.
    /// </summary>
    private List<EventRewardInfo>  local_slotInfo = new List<EventRewardInfo>();
    /// <summary>
    /// Instantiated reward item objects; ClearInfo destroys them and empties the list.
    /// </summary>
    private List<GameObject>       listItemSlots = new List<GameObject>();
    #endregion

    #region Init

    /// <summary>
    /// Widgets are looked up only while their fields are null, then the grid and scroll are laid
    /// out. The counter is hidden here, and initUI shows it again only for missions with a target
    /// above 0.
    /// </summary>
    public void initWidget()
    {
        if (lbl_title == null)
        {
            lbl_title = transform.Find("BG/lbl_title").GetComponent<UILabel>();
        }

        if (lbl_value == null)
        {
            lbl_value = transform.Find("BG/lbl_value").GetComponent<UILabel>();
        }

        if (spt_on == null)
        {
            spt_on = transform.Find("button/spt_on").GetComponent<UISprite>();
        }

        if (spt_off == null)
        {
            spt_off = transform.Find("button/spt_off").GetComponent<UISprite>();
        }

        if (lbl_text_button == null)
        {
            lbl_text_button = transform.Find("button/lbl_text").GetComponent<UILabel>();
        }

        if (scroll == null)
        {
            scroll = transform.Find("Day_Mission").GetComponent<UIScrollView>();
        }

        if (grid == null)
        {
            grid = transform.Find("Day_Mission/Grid").GetComponent<UIGrid>();
        }

        if (grid != null)
        {
            grid.Reposition();
        }

        if (scroll != null)
        {
            scroll.ResetPosition();
        }

        lbl_value.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-lays out the grid and resets the scroll whenever the row becomes active; before
    /// initWidget runs both fields are null and nothing happens.
    /// </summary>
    void OnEnable()
    {
        if (grid != null)
        {
            grid.repositionNow = true;
            grid.Reposition();
        }

        if (scroll != null)
        {
            scroll.ResetPosition();
        }
    }

    void Destroy()
    {
        ClearInfo();
    }

    /// <summary>
    /// Destroys the reward objects immediately rather than at frame end, so the grid reposition
    /// that follows no longer counts them. Null entries are skipped.
    /// </summary>
    public void ClearInfo()
    {
        local_slotInfo.Clear();
        if(listItemSlots != null)
        {
            for(int i=0; i<listItemSlots.Count; ++i)
            {
                if (listItemSlots[i] == null)
                    continue;

                DestroyImmediate(listItemSlots[i]);
            }
            listItemSlots.Clear();
        }

        if (grid != null)
        {
            grid.Reposition();
        }

        if (scroll != null)
        {
            scroll.ResetPosition();
        }
    }

    #endregion




    #region InitUI

    /// <summary>
    /// A null slot returns before anything is cleared, which leaves the previous content shown.
    /// Otherwise ClearInfo runs first, so reward objects from an earlier mission are gone before
    /// new ones are created.
    /// </summary>
    public void initUI(EventMissionSlot _slotInfo, List<CSPACKET_EVENT_COMMON_REWARD> _list_rewardInfo)
    {
        if (_slotInfo == null)
            return;

        // 초기화.
        ClearInfo();

        slotInfo = _slotInfo;
        initWidget();

        // 텍스트 설정하는 부분.
        lbl_title.text = _slotInfo.strName;
        if (_slotInfo.tableCondition > 0)
        {
            // Example: value 3 and target 10 show "3/10"; a target of 0 keeps the counter hidden.
            lbl_value.text = slotInfo.value.ToString() + "/" + slotInfo.tableCondition;
            lbl_value.gameObject.SetActive(true);
        }

        // 슬롯 보상 상태에 대한 연출.
        switch (_slotInfo.status)
        {
            // PROGRESS and RECEIVED both show the completed label with the off sprite.
            // READY_INACTIVE shows the claim label with the off sprite, and only READY_ACTIVE
            // shows the on sprite.
            case eEventRewardStatus.PROGRESS:
            case eEventRewardStatus.RECEIVED:           // 이 아이템 보상을 모두 획득했을 경우.
                spt_on.gameObject.SetActive(false);
                spt_off.gameObject.SetActive(true);
                lbl_text_button.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton");
                break;
            case eEventRewardStatus.READY_ACTIVE:       // 아이템 보상을 획득 할 수 있는 상태.
                spt_on.gameObject.SetActive(true);
                spt_off.gameObject.SetActive(false);
                lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
                break;
            case eEventRewardStatus.READY_INACTIVE:     // 아이템 보상을 획득 할 수 없는 상태.
                spt_on.gameObject.SetActive(false);
                spt_off.gameObject.SetActive(true);
                lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
                break;
        }

        // 보상 아이템.
        SetRewardItem(slotInfo, _list_rewardInfo);
    }



    /// <summary>
    /// Changes the stored status and the button look. The counter text is rewritten only when the
    /// target is above 0, and the counter is not made visible here.
    /// </summary>
    public void Update_UI(int _startDay, eEventRewardStatus _status, int _value)
    {
        slotInfo.status = _status;

        if (slotInfo.tableCondition > 0)
        {
            lbl_value.text = _value.ToString() + "/" + slotInfo.tableCondition;
        }

        // 슬롯 보상 상태에 대한 연출.
        switch (_status)
        {
            case eEventRewardStatus.PROGRESS:
            case eEventRewardStatus.RECEIVED:           // 이 아이템 보상을 모두 획득했을 경우.
                spt_on.gameObject.SetActive(false);
                spt_off.gameObject.SetActive(true);
                lbl_text_button.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton");
                break;
            case eEventRewardStatus.READY_ACTIVE:       // 아이템 보상을 획득 할 수 있는 상태.
                spt_on.gameObject.SetActive(true);
                spt_off.gameObject.SetActive(false);
                lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
                break;
            case eEventRewardStatus.READY_INACTIVE:     // 아이템 보상을 획득 할 수 없는 상태.
                spt_on.gameObject.SetActive(false);
                spt_off.gameObject.SetActive(true);
                lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1");
                break;
        }
    }

    public void SetVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }





    #region 보상 아이템 세팅부

    /// <summary>
    /// Works in two passes: it first fills local_slotInfo from the packet rewards, then creates or
    /// updates one item object for each entry. Layout is reset only after every item exists.
    /// </summary>
    private void SetRewardItem(EventMissionSlot _slotInfo, List<CSPACKET_EVENT_COMMON_REWARD> _list_rewardInfo)
    {
        for (int i = 0; i < _list_rewardInfo.Count; ++i)
            SetEventRewardInfo(_slotInfo, i, _list_rewardInfo[i].item_type, (int)_list_rewardInfo[i].item_id, (int)_list_rewardInfo[i].item_value);

        for (int i = 0; i < local_slotInfo.Count; i++)
        {
            if (SetRewardItem(i, local_slotInfo[i]) == false)
                continue;
        }

        grid.repositionNow = true;
        grid.Reposition();
        scroll.ResetPosition();
    }

    public void SetEventRewardInfo(EventMissionSlot _slotInfo, int _index, int _type, int _id, int _count)
    {
        // Indices arrive in order as 0, 1, 2, so adding one entry when the index reaches the count
        // keeps the index in range.
        if (local_slotInfo.Count <= _index)
        {
            EventRewardInfo info = new EventRewardInfo();
            local_slotInfo.Add(info);
        }
        // Each index holds its own copy of the mission's EventRewardInfo, so each SetRewardInfo call
        // fills only that entry.
        local_slotInfo[_index] = new EventRewardInfo(0, 0, 0, _slotInfo.rewardInfo.day, _slotInfo.rewardInfo.eventID, _slotInfo.rewardInfo.status, _slotInfo.rewardInfo.uiType);
        local_slotInfo[_index].SetRewardInfo(_type, _id, _count);
    }

    /// <summary>
    /// Creates a new item under the grid when no object exists at this index, otherwise reuses the
    /// existing one. Returns false when there is no grid or the prefab fails to load.
    /// </summary>
    private bool SetRewardItem(int _index, EventRewardInfo _rwInfo)
    {
        if (grid == null)
            return false;

        if (listItemSlots.Count <= _index)
        {
            // 보상 아이템 생성.
            GameObject obj = RENNOTIA.AssetBundleManager.instance.Load(SLOT_EVENT_REWARD_ITEMTINY, true, false) as GameObject;
            if (obj == null)
                return false;

            GameObject objSlot = NGUITools.AddChild(grid.gameObject, obj);
            if (objSlot != null)
            {
                UI_EventBoard_RewardItem script = objSlot.GetComponent<UI_EventBoard_RewardItem>();
                if (script != null)
                {
                    script.initUI(_rwInfo);
                    listItemSlots.Add(objSlot);
                }
            }
        }
        // Initialising through the stored object covers both a reused object and one that was just
        // added.
        UI_EventBoard_RewardItem slotScript = listItemSlots[_index].GetComponent<UI_EventBoard_RewardItem>();
        if (slotScript != null)
        {
            slotScript.initUI(_rwInfo);
        }
        return true;
    }
    #endregion





    #region Button Event

    /// <summary>
    /// In the private and guild lobby scenes only a tooltip is shown, and no request is sent.
    /// </summary>
    public void OnClicked_Item()
    {
        E_SceneType loadedType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadedType)
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Not_available_here"));
                    break;
                }
            default:
                {
                    // 중복 방지.
                    if (UI_QuestListAll.instance.GetWaitResponseServer())
                        return;

                    // Only READY_ACTIVE leads to a request; the inactive and claimed states ignore
                    // the click.
                    switch (slotInfo.status)
                    {
                        case eEventRewardStatus.READY_INACTIVE:         // 미활성화
                            break;
                        case eEventRewardStatus.PROGRESS:
                        case eEventRewardStatus.RECEIVED:	            // 이 아이템 보상을 모두 획득했을 경우.
                            break;
                        case eEventRewardStatus.READY_ACTIVE:		    // 아이템 보상을 획득 할 수 있는 상태.
                            // The wait flag is set before the packet is sent, so a second click
                            // during the round trip is rejected by the check above.
                            UI_QuestListAll.instance.SetWaitResponseServer(true);
                            WorldMap_PacketManager.instance.SendPacket(new Request_Event_Complete(WorldMap_CM_Protocol.CM_EVENT_COMPLETE, (uint)slotInfo.eventID, (byte)0, (uint)slotInfo.missionID));
                            LogMgr.LogWarning(LogEnum.Default, "[Clicked] Mission Slot");
                            break;
                    }
                    break;
                }
        }
    }

    #endregion
}
#endregion
