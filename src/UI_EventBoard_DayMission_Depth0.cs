/*
 * Drives two pieces of a day-mission board. UI_EventBoard_DayMission_Depth0 is a day tab whose
 * layout is picked from the day's reward status, and which raises a day-change event when it is
 * clicked. UI_EventBoard_DayMission_Slot is one mission row: it shows progress, switches its claim
 * button by status, and attaches one reusable reward-item prefab. For both classes, initUI caches
 * child widgets through initWidget before it touches them. On a ready-to-claim click, the slot
 * raises a shared wait flag and sends a completion packet. Further claims stay blocked until that
 * flag is cleared.
 */
using System;
using UnityEngine;

/// <summary>
/// 결과 Widget
/// </summary>
public class UI_EventBoard_DayMission_Depth0 : MonoBehaviour
{
    UILabel lbl_text_progress;                  // UI - DayMission - Text - Progress
    UILabel lbl_text_after;                     // UI - DayMission - Text - After

    UISprite spt_dirty;
    UISprite spt_on_progress;                   // UI - DayMission - On - Progress
    UISprite spt_on_after;                      // UI - DayMission - On - After


    Transform tran_before;
    Transform tran_progress;
    Transform tran_after;

    UIButtonScale buttonScale;

    private EventMissionDepth0 depthInfo;
    private UIButton btn_;

    public int slot_day;


    /// <summary>
    /// Finds child widgets by fixed hierarchy paths and caches them, so repeated calls look each
    /// one up only once. It must run before SetDirty or the status switch in initUI, because both
    /// use the cached references.
    /// </summary>
    public void initWidget()
    {
        if (lbl_text_progress == null)
        {
            lbl_text_progress = this.transform.Find("Progress/lbl_text").GetComponent<UILabel>();
        }
        if (lbl_text_after == null)
        {
            lbl_text_after = this.transform.Find("After/lbl_text").GetComponent<UILabel>();
        }

        if(spt_dirty == null)
        {
            spt_dirty = this.transform.Find("icon_new").GetComponent<UISprite>();
        }
        if (spt_on_progress == null)
        {
            spt_on_progress = this.transform.Find("Progress/spt_on").GetComponent<UISprite>();
        }
        if (spt_on_after == null)
        {
            spt_on_after = this.transform.Find("After/spt_on").GetComponent<UISprite>();
        }
        if (tran_before == null)
        {
            tran_before = this.transform.Find("Before").GetComponent<Transform>();
        }
        if (tran_progress == null)
        {
            tran_progress = this.transform.Find("Progress").GetComponent<Transform>();
        }
        if (tran_after == null)
        {
            tran_after = this.transform.Find("After").GetComponent<Transform>();
        }

        if (buttonScale == null)
        {
            buttonScale = this.transform.GetComponent<UIButtonScale>();
        }

        if(btn_ == null)
        {
            btn_ = this.transform.GetComponent<UIButton>();
        }

        if (btn_ != null)
        {
            // Binds the click to OnClick_Depth0 with its argument read from the slot_day field, so
            // the value passed is whatever slot_day holds when the click fires.
            AddOnClickEvent(this, btn_, "OnClick_Depth0", "slot_day");
        }

        SetDirty(false);
    }

    /* UI Change */
    public void initUI(EventMissionDepth0 _depthInfo)
    {
        if (_depthInfo == null)
        {
            return;
        }


        this.depthInfo = _depthInfo;

        // slot_day is set before initWidget runs, so the click binding made there reads this day.
        this.slot_day = this.depthInfo.day;
        initWidget();

        // A day of zero or less leaves both labels with their previous text.
        if (this.depthInfo.day > 0)
        {
            string text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_Count", this.depthInfo.day.ToString()); // {0}Day
            lbl_text_progress.text = text;
            lbl_text_after.text = text;
        }

        // RECEIVED and PROGRESS show the After layout with its selection marker. Both READY states
        // show the Before layout. Only PROGRESS keeps the press-scale effect enabled. Any other
        // status leaves the layouts as they were.
        switch (depthInfo.status)
        {
            case eEventRewardStatus.RECEIVED:
                {
                    tran_before.gameObject.SetActive(false);
                    tran_after.gameObject.SetActive(true);

                    buttonScale.enabled = false;

                    if (depthInfo.isSelect)
                        spt_on_after.gameObject.SetActive(true);
                    else
                        spt_on_after.gameObject.SetActive(false);
                }
                break;


            case eEventRewardStatus.READY_INACTIVE:
            case eEventRewardStatus.READY_ACTIVE:
                {
                    tran_before.gameObject.SetActive(true);
                    tran_after.gameObject.SetActive(false);

                    buttonScale.enabled = false;
                }
                break;

            case eEventRewardStatus.PROGRESS:
                {
                    tran_before.gameObject.SetActive(false);
                    tran_after.gameObject.SetActive(true);

                    buttonScale.enabled = true;

                    if (depthInfo.isSelect)
                        spt_on_after.gameObject.SetActive(true);
                    else
                        spt_on_after.gameObject.SetActive(false);
                }
                break;
        }

        // The Progress child follows only the selection flag and is independent of the status
        // branch above.
        tran_progress.gameObject.SetActive(_depthInfo.isSelect);


        // The tab always ends hidden, so the caller must call SetVisible(true) to show it.
        this.gameObject.SetActive(false);
    }
    
    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    public void SetDirty(bool _visible)
    {
        spt_dirty.gameObject.SetActive(_visible);
    }

    public void AddOnClickEvent(MonoBehaviour _target, UIButton _btn, string _method, string _field)
    {
        EventDelegate click_event = new EventDelegate(_target, _method);
        EventDelegate.Parameter param = new EventDelegate.Parameter(_target, _field);
        // EventDelegate sizes parameters from the target method's signature, and OnClick_Depth0
        // takes one int, so slot 0 exists.
        click_event.parameters[0] = param;

        EventDelegate.Add(_btn.onClick, click_event);
    }

    /// <summary>
    /// Ignores days later than the depth info's start_day. For example, with start_day 3, a tab for
    /// day 5 does nothing, while a tab for day 2 raises the select-day event with 2.
    /// </summary>
    public void OnClick_Depth0(int _day)
    {
        // 다음날로 넘어간 미션은 터치하지 못 함.
        if (slot_day > this.depthInfo.start_day)
            return;

        CommonMethod.CreateEventChangeSelectDayEventBoard(_day);
    }
}

/// <summary>
/// Slot
/// </summary>
public class UI_EventBoard_DayMission_Slot : MonoBehaviour
{
    UILabel lbl_text_name;                  // UI - DayMission - Text - Name
    UILabel lbl_text_Description;           // UI - DayMission - Text - Description
    UILabel lbl_value;                      // UI - DayMission - Text - Value
    UISprite spt_on;                        // UI - DayMission - On
    UISprite spt_off;                       // UI - DayMission - Off
    UILabel lbl_text_button;					// UI - DayMission - Text - Button

    Transform tran_itemTiny;                // UI - Depth2
    GameObject obj_itemTiny;     // 보상아이템

    private EventMissionSlot slotInfo;
    /// <summary>
    /// Day index sent with the completion packet. It is reset to 0 by initWidget and set again by
    /// initUI and Update_UI.
    /// </summary>
    private int startDay;

    private const string SLOT_EVENT_REWARD_ITEMTINY = "Prefabs/OutGame/EventBoard/Reward_Item_Tiny";

    public void initWidget()
    {
        if (lbl_text_name == null)
        {
            lbl_text_name = base.transform.Find("BG/lbl_name").GetComponent<UILabel>();
        }
        if (lbl_text_Description == null)
        {
            lbl_text_Description = base.transform.Find("BG/lbl_description").GetComponent<UILabel>();
        }
        if (lbl_value == null)
        {
            lbl_value = base.transform.Find("BG/lbl_value").GetComponent<UILabel>();
        }

        if (spt_on == null)
        {
            spt_on = base.transform.Find("button/spt_on").GetComponent<UISprite>();
        }
         
        if (spt_off == null)
        {
            spt_off = base.transform.Find("button/spt_off").GetComponent<UISprite>();
        }

        if (lbl_text_button == null)
        {
            lbl_text_button = base.transform.Find("button/lbl_text").GetComponent<UILabel>();
        }

        if (tran_itemTiny == null)
        {
            tran_itemTiny = base.transform.Find("Tran_Slot").GetComponent<Transform>();
        }
        // Progress text stays hidden until initUI finds a positive tableCondition.
        this.startDay = 0;
        lbl_value.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys the reward-item instance and clears the reference, so the next SetRewardItem would
    /// instantiate a fresh one.
    /// </summary>
    private void Destroy()
    {
        Destroy(obj_itemTiny);
        obj_itemTiny = null;
    }

    /* UI Change */

    public void initUI(int _startDay, EventMissionSlot _slotInfo)
    {
        if (_slotInfo == null)
        {
            return;
        }
        slotInfo = _slotInfo;
        initWidget();

        this.startDay = _startDay;

        lbl_text_name.text = _slotInfo.strName;
        lbl_text_Description.text = _slotInfo.strDescription;

        if (_slotInfo.tableCondition > 0)
        {
            // Shows progress as value/condition. For example, value 3 with condition 5 gives
            // "3/5".
            this.lbl_value.text = slotInfo.value + "/" + slotInfo.tableCondition;
            this.lbl_value.gameObject.SetActive(true);
        }
        
        // PROGRESS and RECEIVED both hide the on/off sprites and show the complete text.
        // READY_INACTIVE shows the off sprite and READY_ACTIVE the on sprite, each with the
        // receive text.
        switch (_slotInfo.status)
        {
            case eEventRewardStatus.PROGRESS:
            case eEventRewardStatus.RECEIVED:
                {
                    spt_on.gameObject.SetActive(false);
                    spt_off.gameObject.SetActive(false);
                    lbl_text_button.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton"); // 완료
                }
                break;

            case eEventRewardStatus.READY_INACTIVE:
                {
                    spt_on.gameObject.SetActive(false);
                    spt_off.gameObject.SetActive(true);
                    lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1"); // 받기
                }
                break;

            case eEventRewardStatus.READY_ACTIVE:
                {
                    spt_on.gameObject.SetActive(true);
                    spt_off.gameObject.SetActive(false);
                    lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1"); // 받기
                }
                break;
        }
        SetRewardItem(_slotInfo.rewardInfo);
    }

    /// <summary>
    /// Needs a prior initUI, since it reads slotInfo and the cached widgets. It writes the new
    /// status into the shared slotInfo object but does not change the progress label's visibility.
    /// </summary>
    public void Update_UI(int _startDay, eEventRewardStatus _status, int _value)
    {
        this.startDay = _startDay;
        slotInfo.status = _status;

        if (slotInfo.tableCondition > 0)
        {
            this.lbl_value.text = _value + "/" + slotInfo.tableCondition;
        }

        switch (slotInfo.status)
        {
            case eEventRewardStatus.PROGRESS:
            case eEventRewardStatus.RECEIVED:
                {
                    spt_on.gameObject.SetActive(false);
                    spt_off.gameObject.SetActive(false);
                    lbl_text_button.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_ComnpleteButton"); // 완료
                }
                break;

            case eEventRewardStatus.READY_INACTIVE:
                {
                    spt_on.gameObject.SetActive(false);
                    spt_off.gameObject.SetActive(true);
                    lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1"); // 받기
                }
                break;

            case eEventRewardStatus.READY_ACTIVE:
                {
                    spt_on.gameObject.SetActive(true);
                    spt_off.gameObject.SetActive(false);
                    lbl_text_button.text = CommonMethod.GetLocalText("IDS_Shop_Package_Get_Btn_1"); // 받기
                }
                break;
        }

    }

    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Loads and parents the reward prefab only on the first call; later calls reinitialise the
    /// existing instance with the new reward. If the prefab fails to load, the slot keeps no reward
    /// item.
    /// </summary>
    private void SetRewardItem(EventRewardInfo _info)
    {
        if (_info == null)
        {
            return;
        }

        if (obj_itemTiny == null)
        {
            GameObject obj = RENNOTIA.AssetBundleManager.instance.Load(SLOT_EVENT_REWARD_ITEMTINY, true, false) as GameObject;
            if (obj == null)
            {
                return;
            }
            obj_itemTiny = NGUITools.AddChild(tran_itemTiny.gameObject, obj);

            if (obj_itemTiny != null)
            {
                UI_EventBoard_RewardItem widget = obj_itemTiny.GetComponent<UI_EventBoard_RewardItem>();
                if (widget != null)
                {
                    widget.initUI(_info);
                }
            }
        }
        else
        {
            UI_EventBoard_RewardItem widget = obj_itemTiny.GetComponent<UI_EventBoard_RewardItem>();
            if (widget != null)
            {
                widget.initUI(_info);
            }
        }

    }

    public void OnClicked_Item()
    {
        // In the private and guild lobby scenes, the only response is an "unavailable" tooltip.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.GUILDLOBBY:
                {
					CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Not_available_here")); // 여기에서는 이용할 수 없습니다.
					return;
                }

            default:
                {
                    // A pending server request blocks every claim until the shared flag is
                    // cleared.
                    if (UI_QuestListAll.instance.GetWaitResponseServer())
                    {
                        return; // 서버에 대기중
                    }

                    switch (slotInfo.status)
                    {
							case eEventRewardStatus.READY_INACTIVE:
							case eEventRewardStatus.PROGRESS:
							case eEventRewardStatus.RECEIVED:
							{
								// 아무 행위안함
							}
							return;

							case eEventRewardStatus.READY_ACTIVE:
							{
								// The flag is set before sending, so repeated taps cannot send a
								// second completion packet. startDay is narrowed to a byte and
								// must fit 0–255.
								UI_QuestListAll.instance.SetWaitResponseServer(true); // 서버에 대기중으로 변경
								WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Event_Complete(MMO.WorldMap_CM_Protocol.CM_EVENT_COMPLETE, (uint)slotInfo.eventID, (byte)this.startDay, (uint)slotInfo.missionID)); // 보상받기를 서버에 알림
								LogMgr.LogWarning(LogEnum.Default, "[Clicked] Mission Slot");
							}
							break;
						}
				}
				break;
		}

	}
}
