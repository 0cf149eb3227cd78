/*
 * Drives one buff icon in the status bar. One of five init paths sets statusId, the sprite and the
 * info text: InitIcon, SetBuff, InitPartyBuff, InitHotTimeBuff or InitMapBuff. Timed icons
 * (InitIcon, SetBuff) turn on isUpdate. Update then derives the remaining time each frame from
 * Time.time and startTime, shows it in Time_label and blinks the icon at shorter intervals over
 * the last three seconds. On expiry it unregisters from UI_UserInfo and raises a
 * USERINFO_REGISTERBUFFICON event. Party and map icons clear isUpdate and hide the timer. Tapping
 * goes through BuffIconActive, which toggles the info text and passes statusId to the UI_Buff
 * manager given by SettingBuffManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MMO;

public class UI_BuffIcon : MonoBehaviour
{
    public UISprite img_icon;
    public UILabel Time_label;
    public UILabel BuffInfoText;

    UI_Buff buffManager;

    /// <summary>
    /// Gates all countdown work in Update. InitIcon and SetBuff set it. Expiry, ClearIcon,
    /// InitPartyBuff and InitMapBuff clear it.
    /// </summary>
    bool			isUpdate = false;
    bool			isBlink = false;
    /// <summary>
    /// Three one-shot latches, one per blink stage, so each stage resets the blink interval only
    /// once. Only ClearIcon resets them.
    /// </summary>
    bool            changeBilnkState_1 = false;
    bool            changeBilnkState_2 = false;
    bool            changeBilnkState_3 = false;
    /// <summary>
    /// Lifetime in seconds passed to the init method. Remaining time is always recomputed from it
    /// and startTime.
    /// </summary>
    float			org_lifetime = 0f;
    float			remainTime = 0f;
    /// <summary>
    /// waitTime gathers deltaTime since the last blink or stage change. A blink fires once it
    /// reaches destWaitTime.
    /// </summary>
    float           waitTime = 0f;
    float           destWaitTime = 0f;
    float           startTime = 0f;

    public int      statusId;

    /// <summary>
    /// True while this icon's info text is open; BuffIconActive flips it.
    /// </summary>
    private bool    IsActive = false;
    private float   buffValue = 0.0f;

    public bool     partyBuff = false;
    public StateAttribute partyBuffType;

    public bool     hotTimeBuff = false;
    public bool     mapBuff = false;

    void Update()
    {
        float curTime = Time.time;

        // Recomputed from the clock each frame so the value does not drift: org_lifetime 30,
        // startTime 10, Time.time 25 gives 15.
        remainTime = curTime - startTime;
        remainTime = org_lifetime - remainTime;

        if (isUpdate)
        {
            // The label and stage checks below use this value, which sits one frame's deltaTime
            // below GetRemainTime.
            remainTime -= Time.deltaTime;
            waitTime += Time.deltaTime;

            if( Time_label != null )
            {
                // The int cast truncates toward zero, so 2.7 seconds shows as "2".
                Time_label.text = ((int)remainTime).ToString();
            }

            // The else-if chain enters at most one stage per frame. The blink interval shrinks
            // from 0.5 to 0.3 to 0.2 seconds as remainTime passes 3, 2 and 1. Zeroing waitTime
            // starts the new interval fresh.
            if (remainTime > 2.0f && remainTime <= 3.0f && !changeBilnkState_1)
            {
                isBlink = true;
                destWaitTime = 0.5f;
                waitTime = 0;
                changeBilnkState_1 = true;
            }
            else if (remainTime > 1.0f && remainTime <= 2.0f && !changeBilnkState_2)
            {
                isBlink = true;
                destWaitTime = 0.3f;
                waitTime = 0;
                changeBilnkState_2 = true;
            }
            else if (remainTime > 0.0f && remainTime <= 1.0f && !changeBilnkState_3)
            {
                isBlink = true;
                destWaitTime = 0.2f;
                waitTime = 0;
                changeBilnkState_3 = true;
            }
            else if (remainTime <= 0.0f)
            {
                // Expiry: with isUpdate false, later frames skip this whole block, so the
                // unregister and the event below happen once.
                isUpdate = false;
                isBlink = false;
                remainTime = 0;

                if (UI_UserInfo.instance != null)
                {
                    UI_UserInfo.instance.UnRegisterBuffIcon(statusId);
                }

                // Broadcasts this statusId with both float parameters set to zero through the
                // event's SetInfo.
                EventManager.instance.CreateEventRegisterReturnParam<UI_InGameUserInfo.EventParamRegisterBuffIcon>((int)EventManager.EVENT.UI, (short)EventManager.EVENT_UI.USERINFO_REGISTERBUFFICON, EventManager.eEventDisseminate.None).SetInfo(statusId, 0.0f, 0.0f);
            }

            // Each blink hides the icon for 0.1 seconds. At the 0.5 second stage that means 0.1
            // hidden out of every 0.5.
            if (isBlink && waitTime >= destWaitTime)
            {
                waitTime = 0;
                StartCoroutine(BlinkIcon(0.1f));
            }
            // Reward buffs 3022 and 3023 rebuild their info text every frame so it carries the
            // live remaining time.
            if(3022 == statusId || 3023 == statusId)
            {
                SetBuffName(statusId, remainTime, buffValue);
            }
        }
    }

    /// <summary>
    /// Subtracts the elapsed time from the original lifetime.
    /// </summary>
    public float GetRemainTime()
    {
        float curTime = Time.time;
        // Not clamped: after expiry this returns negative values.
        return org_lifetime - (curTime - startTime);
    }

    /// <summary>
    /// Starts a timed status icon. The sprite comes from the status table row for _id. The info
    /// text starts as _buffMessage and stays hidden until tapped.
    /// </summary>
    public void InitIcon(int _id, float _lifeTime, float value, string _buffMessage)
    {
        statusId = _id;
        startTime = Time.time;
        buffValue = value;

        // If the status table has no row for _id, the sprite and text keep their previous values.
        SetIconImage(_id, value, _buffMessage);

        org_lifetime = _lifeTime;
        remainTime = _lifeTime;

        isUpdate = true;

        StopCoroutine("BlinkIcon");

        BuffInfoText.gameObject.SetActive(false);
        IsActive = false;
        img_icon.gameObject.SetActive(true);

        // Only partyBuff is reset here; hotTimeBuff and mapBuff keep their current values for
        // BuffIconActive.
        partyBuff = false;
    }

    /// <summary>
    /// Hides Time_label because the remaining time goes into the text itself. The localize key
    /// follows the table id; other ids leave it empty. The value is scaled by 0.01, so 1500 becomes
    /// 15.
    /// </summary>
    public void SetBuffName(int _id, float _lifeTime, float _value)
    {
        Time_label.gameObject.SetActive(false);

        TableDataStatusID tData = TableManager.instance.tableDataStatusID.GetData(_id);
        var localizeStr = string.Empty;
        if(tData.id == 3022)
        {
            localizeStr = "IDS_RewardBuff_BonusExp";
        }
        else if(tData.id == 3023)
        {
            localizeStr = "IDS_RewardBuff_BonusGold";
        }

        var timeText = GetTimeText(_lifeTime);
        if (BuffInfoText != null)
        {
            var value = _value * 0.01f;
            BuffInfoText.text = string.Format("{0}", CommonMethod.GetLocalText(localizeStr, value.ToString(), timeText));
        }
    }

    /// <summary>
    /// Timed world buff: the id comes from reference_id and the message from GetBuffMessage over
    /// the value array. Null data returns before any field changes.
    /// </summary>
    public void SetBuff(TableDataWorldBuff _buffData, float _lifeTime, float[] _value)
    {
        if (_buffData == null)
            return;

        startTime = Time.time;
        statusId = _buffData.reference_id;

        if (BuffInfoText != null)
        {
            BuffInfoText.text = CommonMethod.GetBuffMessage(_buffData.reference_id, _value);
        }

        if (img_icon != null)
        {
            CommonMethod.SetSprite(img_icon, _buffData.spriteName);
        }
        
        isUpdate = true;

        BuffInfoText.gameObject.SetActive(false);
        IsActive = false;
        img_icon.gameObject.SetActive(true);

        partyBuff = false;

        // Set after the display work; Update reads these together with startTime on the next
        // frame.
        org_lifetime = _lifeTime;
        remainTime = _lifeTime;
    }

    /// <summary>
    /// Splits whole seconds into day, hour, minute and second units and drops leading zero units.
    /// For example, 3725 gives totalMinute 62, second 5, hour 1, minute 2, so the third branch
    /// prints hours, minutes and seconds. Inner zeros still print: 3605 shows 1 hour 0 minutes 5
    /// seconds.
    /// </summary>
    public static string GetTimeText(float _time)
    {
        var totalSecond = (int)_time;
        var totalMinute = totalSecond / 60;
        var second = totalSecond % 60;
        var totalHour = totalMinute / 60;
        var minute = totalMinute % 60;
        var totalDay = totalHour / 24;
        var hour = totalHour % 24;

        if (totalDay == 0 && hour == 0 && minute == 0)
        {
            return CommonMethod.GetLocalText("IDS_Time_Second", second.ToString());
        }
        else if (totalDay == 0 && hour == 0)
        {
            return string.Format("{0} {1}", CommonMethod.GetLocalText("IDS_Time_Minute", minute.ToString()), CommonMethod.GetLocalText("IDS_Time_Second", second.ToString()));
        }
        else if (totalDay == 0)
        {
            return string.Format("{0} {1} {2}", CommonMethod.GetLocalText("IDS_Time_Hour", hour.ToString()), CommonMethod.GetLocalText("IDS_Time_Minute", minute.ToString()), CommonMethod.GetLocalText("IDS_Time_Second", second.ToString()));
        }

        return string.Format("{0} {1} {2} {3}", CommonMethod.GetLocalText("IDS_Time_Day", totalDay.ToString()), CommonMethod.GetLocalText("IDS_Time_Hour", hour.ToString()), CommonMethod.GetLocalText("IDS_Time_Minute", minute.ToString()), CommonMethod.GetLocalText("IDS_Time_Second", second.ToString()));
    }

    /// <summary>
    /// Keeps the first manager given; later calls are ignored.
    /// </summary>
    public void SettingBuffManager(UI_Buff com)
    {
        if (buffManager == null)
        {
            buffManager = com;
        }
    }

    /// <summary>
    /// Stops the countdown and resets the blink latches and timers so a reused icon can blink
    /// again. Sprite, text and visibility are left as they are.
    /// </summary>
    public void ClearIcon()
    {
        isUpdate = false;
        changeBilnkState_1 = false;
        changeBilnkState_2 = false;
        changeBilnkState_3 = false;
        isBlink = false;
        waitTime = 0;
        destWaitTime = 0;
    }

    private void SetIconImage( int _id, float _value, string _buffDesc )
    {
        TableDataStatusID statusData = TableManager.instance.tableDataStatusID.GetData(_id);
        if (statusData == null)
            return;

        if( img_icon != null )
        {
            CommonMethod.SetSprite(img_icon, statusData.sprite_name);
        }

        if (BuffInfoText != null)
        {
            BuffInfoText.text = _buffDesc;
        }
    }

    /// <summary>
    /// Hides the icon for _waitTime seconds, then shows it again.
    /// </summary>
    private IEnumerator BlinkIcon( float _waitTime )
    {
        img_icon.gameObject.SetActive(false);
        yield return new WaitForSeconds(_waitTime);
        img_icon.gameObject.SetActive(true);
    }

    public void BuffInfoOn()
    {
        IsActive = true;
        BuffInfoText.gameObject.SetActive(true);
    }

    public void BuffInfoOff()
    {
        IsActive = false;
        BuffInfoText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads IsActive before flipping it at the end. Opening the text first notifies the manager
    /// with statusId. Reward ids 3022/3023 and party, hot-time and map icons use
    /// SpecialBuffInfoAllVisible; all others use BuffInfoChange.
    /// </summary>
    public void BuffIconActive()
    {
        if (IsActive)
        {
            BuffInfoText.gameObject.SetActive(false);
        }
        else
        {
            if (buffManager != null)
            {
                if (statusId == 3022 || statusId == 3023 || partyBuff || hotTimeBuff || mapBuff )
                {
                    buffManager.SpecialBuffInfoAllVisible(statusId);
                }
                else
                {
                    buffManager.BuffInfoChange(statusId);
                }
            }

            BuffInfoText.gameObject.SetActive(true);
        }

        IsActive = !IsActive;
    }
    
    public void InitPartyBuff(int _partyMemberCount, StateAttribute _type)
    {
        isUpdate = false;

        partyBuff = true;
        partyBuffType = _type;

        mapBuff = false;

        // statusId holds the StateAttribute value as an int, which is what BuffIconActive passes
        // to the manager.
        statusId = (int)_type;
        SetPartyBuffName(_partyMemberCount, _type);
        SetPartyBuffIcon(_type);

        BuffInfoText.gameObject.SetActive(false);
        IsActive = false;
        img_icon.gameObject.SetActive(true);

        Time_label.gameObject.SetActive(false);
    }

    public void SetPartyBuffName(int _partyMemberCount, StateAttribute _type)
    {
        // Party bonuses live in table row 0. lst_PartyBonus is indexed by member count minus one,
        // so 3 members reads index 2. A count out of range returns and leaves the text unchanged.
        TableDataPartyBonus tData = TableManager.instance.tableDataPartyBonus.GetData(0);
        if( null == tData)
        { 
            return;
        }
        int dataIndex = _partyMemberCount - 1;
        if( dataIndex < 0 || tData.lst_PartyBonus.Count <= dataIndex)
        {
            return;
        }
        // A negative same-job count is clamped to 0 before it indexes the penalty list.
        int sameJobCount = UI_Party_mmo.instance.GetSameJobCount();
        if( sameJobCount < 0)
        {
            sameJobCount = 0;
        }

        // Bonus minus penalty, scaled by 0.01: 1000 and 200 give 8.
        float bonusValue = (tData.lst_PartyBonus[dataIndex] - tData.lst_PenaltyPartyBonus[sameJobCount]) * 0.01f;

        var localizeName = GetPartyBuffLocalizeName(_partyMemberCount, _type);
        BuffInfoText.text = CommonMethod.GetLocalText(localizeName, bonusValue.ToString());
    }

    public void SetPartyBuffIcon(StateAttribute _type)
    {
        TableDataPartyBonus tData = TableManager.instance.tableDataPartyBonus.GetData(0);
        if (null == tData)
        {
            return;
        }

        // ADD_EXP uses expSprite; every other type uses goldSprite.
        string spriteName = ( _type == StateAttribute.ADD_EXP ? tData.expSprite : tData.goldSprite );

        CommonMethod.SetSprite(img_icon, spriteName);
    }

    public string GetPartyBuffLocalizeName(int _partyMemberCount, StateAttribute _type)
    {
        string localizeName = string.Empty;
        // Types other than ADD_EXP and ADD_GOLD return an empty key.
        switch(_type)
        {
            case StateAttribute.ADD_EXP:
                localizeName = "IDS_PartyBuff_ExpBonus";
                break;
            case StateAttribute.ADD_GOLD:
                localizeName = "IDS_PartyBuff_GoldBonus";
                break;
        }

        return localizeName;
    }

    public void InitHotTimeBuff( CSPACKET_EVENT_HOTTIME_INFO_RLT _hotTime )
    {
        partyBuff = false;

        hotTimeBuff = true;

        mapBuff = false;

         // Hot-time icons use the event index as statusId and stay static; the timer label is
         // hidden below.
         statusId = _hotTime.index;

        // Times arrive as HHMM numbers: 1930 splits into hour 19 and minute 30.
        int startHour = (int)_hotTime.startTime / 100;
        int startMin = (int)_hotTime.startTime % 100;
        int endHour = (int)_hotTime.endTime / 100;
        int endMin = (int)_hotTime.endTime % 100;

        if(BuffInfoText != null )
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            
            // Rates are divided by 100 with integer truncation: 5000 gives 50 and 150 gives 1. A
            // rate under 100 gives 0, and its line is left out.
            int addExp = (int)_hotTime.addExpRate / 100;
            int addGold = (int)_hotTime.addGoldRate / 100;

            if(addExp > 0)
            {
                builder.Append(CommonMethod.GetLocalText("IDS_EventBuff_ExpBonus", addExp.ToString()));
            }
            
            if(addGold > 0)
            {
                if (addExp > 0)
                    builder.Append("\n");

                builder.Append(CommonMethod.GetLocalText("IDS_EventBuff_GoldBonus", addGold.ToString()));
            }
            
            // This newline comes before the time line even when both rate lines were skipped.
            builder.Append("\n");

            builder.Append(CommonMethod.GetLocalText("IDS_EventBuff_Time", startHour.ToString("00"), startMin.ToString("00"), endHour.ToString("00"), endMin.ToString("00")));
			
            BuffInfoText.text = builder.ToString();
        }
		        
        string spEventBuff = "UI/prefab/lobby_icon/lobby_icon_Eventbuff_Event";
        CommonMethod.SetSprite(img_icon, spEventBuff);

        BuffInfoText.gameObject.SetActive(false);
        IsActive = false;
        img_icon.gameObject.SetActive(true);

        Time_label.gameObject.SetActive(false);
    }

    /// <summary>
    /// Static world buff icon. _buff is dereferenced at once, so it must not be null. Without
    /// _values the info text is left unchanged.
    /// </summary>
    public void InitMapBuff(TableDataWorldBuff _buff, float[] _values = null)
    {
        isUpdate = false;

        partyBuff = false;
        hotTimeBuff = false;

        mapBuff = true;
		statusId = _buff.reference_id;

        BuffInfoText.gameObject.SetActive(false);
        IsActive = false;
        img_icon.gameObject.SetActive(true);

        Time_label.gameObject.SetActive(false);

        if (BuffInfoText != null && _values != null)
        {
            var values = new string[_values.Length];
            float temp = 0.0f;
            for (int i = 0; i < _values.Length; i++)
            {
                // messageValue must have at least as many entries as _values. "rate" entries are
                // scaled by 0.01 (250 shows 2.5); other entries are truncated to whole numbers
                // (12.7 shows 12).
                if (_buff.messageValue[i].Equals("rate"))
                {
                    temp = _values[i] * 0.01f;
                }
                else
                {
                    temp = (int)_values[i];
                }

                values[i] = temp.ToString();
            }

            BuffInfoText.text = CommonMethod.GetLocalText(_buff.messageLocalize, values);
        }

        CommonMethod.SetSprite(img_icon, _buff.spriteName);
    }
}
