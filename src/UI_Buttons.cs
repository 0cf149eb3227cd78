/*
 * Registers each configured button under its E_BUTTONS key during Awake, and caches that button's
 * cooldown fill sprite, cooldown background and time label in static dictionaries. Game code then
 * drives cooldown overlays, skill charge fills, quick-slot items, vehicle locking and tooltip
 * balloons through the `instance` singleton. SetCoolTimeForce drains a cooldown overlay with
 * coroutines. Update instead recomputes the remaining time every frame from start times kept in
 * NetworkData.UserInfo.instance.dic_buttonCoolInfo, and feeds it through SetCoolTime. Because the
 * lookup dictionaries are static, a later instance's Awake overwrites entries for the same
 * buttons, and methods that index them directly require the button and its child objects to have
 * been registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Buttons : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake to run; later instances leave it alone but still overwrite the
    /// static dictionaries.
    /// </summary>
    public static UI_Buttons instance;

    /// <summary>
    /// Static, so it is shared by every instance and readable from the static GetEventListener;
    /// keys are compared through UIButtonStatesComparer.
    /// </summary>
    private static Dictionary<E_BUTTONS, GameObject> dic_button
        = new Dictionary<E_BUTTONS, GameObject>(new UIButtonStatesComparer());
    private static Dictionary<E_BUTTONS, UISprite> dic_spt_coolTime
        = new Dictionary<E_BUTTONS, UISprite>(new UIButtonStatesComparer());
    private static Dictionary<E_BUTTONS, UISprite> dic_bg_coolTime
        = new Dictionary<E_BUTTONS, UISprite>(new UIButtonStatesComparer());
    private static Dictionary<E_BUTTONS, UILabel> dic_lbl_coolTime
        = new Dictionary<E_BUTTONS, UILabel>(new UIButtonStatesComparer());
    /// <summary>
    /// Marks buttons with a running SetCoolTimeForce coroutine: while a key is present a second
    /// force call is ignored, and _SetCoolTime removes the key when it finishes.
    /// </summary>
    private static Dictionary<E_BUTTONS, float> dic_buttonCoolTime
        = new Dictionary<E_BUTTONS, float>(new UIButtonStatesComparer());     

    /// <summary>
    /// Every registered button is reset to unlocked in Awake; a true value makes
    /// AccumSkillSpecialCharge return false without touching the fill.
    /// </summary>
    private static Dictionary<E_BUTTONS, bool> dic_lock_btn
        = new Dictionary<E_BUTTONS, bool>(new UIButtonStatesComparer());

    public List<ButtonInfo> lst_button;

    /// <summary>
    /// Per instance and filled lazily by ShowBtnEffect, so an effect object is instantiated only
    /// the first time it is shown or hidden.
    /// </summary>
    private Dictionary<E_BUTTONS, GameObject> dic_btn_effect
        = new Dictionary<E_BUTTONS, GameObject>(new UIButtonStatesComparer());

    /// <summary>
    /// Only these keys of the shared cool-info dictionary are redrawn and expired by Update; other
    /// keys there are ignored by it.
    /// </summary>
    private E_BUTTONS[] worldmapCoolCheckList =
    {
        E_BUTTONS.SKILL1, E_BUTTONS.SKILL2, E_BUTTONS.SKILL3, E_BUTTONS.ITEM_QUICK_SLOT1, E_BUTTONS.ITEM_QUICK_SLOT2
        , E_BUTTONS.CHARGE, E_BUTTONS.DASH, E_BUTTONS.TARGET
    };

    /// <summary>
    /// Inspector entry pairing an enum key with its scene object; lst_button holds the list that
    /// Awake registers.
    /// </summary>
    [System.Serializable]
    public class ButtonInfo
    {
        public E_BUTTONS e_button;
        public GameObject obj_button;        
    }

    /// <summary>
    /// Static handle to the CHARGE button's charge sprite, set in Awake; Start/Accum/EndChargeTime
    /// need CHARGE to be registered first.
    /// </summary>
    static UISprite spt_chargeTime;
    #region Unity Methods
    /// <summary>
    /// Each list entry adds or overwrites its key, so a duplicate key later in the list wins and an
    /// earlier instance's entries are replaced.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }        

        lst_button.ForEach(info =>
        {
        
            if (dic_button.ContainsKey(info.e_button) == false)
            {
                dic_button.Add(info.e_button, info.obj_button);
            }
            else
            {
                dic_button[info.e_button] = info.obj_button;
            }

            // Add : Lock Info
            if (!dic_lock_btn.ContainsKey(info.e_button))
            {
                dic_lock_btn.Add(info.e_button, false);
            }
            else
            {
                dic_lock_btn[info.e_button] = false;
            }

            // A name without a slash matches direct children only; a button lacking a child gets
            // no entry, and methods that index these dictionaries directly then throw for that
            // button.
            Transform trans = info.obj_button.transform.Find("spt_CoolTime");

            if (trans != null)
            {
                UISprite spt_coolTime = trans.GetComponent<UISprite>();

                if (dic_spt_coolTime.ContainsKey(info.e_button) == false)
                {
                    dic_spt_coolTime.Add(info.e_button, spt_coolTime);
                    // The fill is zeroed only on the first add; a replacement sprite keeps its
                    // scene fill but is hidden either way below.
                    dic_spt_coolTime[info.e_button].fillAmount = 0.0f;
                }
                else
                {
                    dic_spt_coolTime[info.e_button] = spt_coolTime;
                }

                spt_coolTime.enabled = false;       // 처음 활성화는 꺼놓고 시작
            }            

            trans = info.obj_button.transform.Find("spt_bg_CoolTime");

            if (trans != null)
            {
                UISprite spt_coolTime = trans.GetComponent<UISprite>();

                if (dic_bg_coolTime.ContainsKey(info.e_button) == false)
                {
                    dic_bg_coolTime.Add(info.e_button, spt_coolTime);
                }
                else
                {
                    dic_bg_coolTime[info.e_button] = spt_coolTime;
                }

                spt_coolTime.enabled = false;       // 처음 활성화는 꺼놓고 시작
            }          

            trans = info.obj_button.transform.Find("lbl_Time");

            if (trans != null)
            {
                UILabel lbl_Time = trans.GetComponent<UILabel>();

                if (dic_lbl_coolTime.ContainsKey(info.e_button) == false)
                {
                    dic_lbl_coolTime.Add(info.e_button, lbl_Time);
                }
                else
                {
                    dic_lbl_coolTime[info.e_button] = lbl_Time;
                }

                lbl_Time.enabled = false;           // 처음 활성화는 꺼놓고 시작
            }

            // 차지 타임
            if (info.e_button == E_BUTTONS.CHARGE)
            {
                // The CHARGE button must have an spt_ChargeTime child, because GetComponent is
                // called on the Find result without a null check.
                spt_chargeTime =
                    info.obj_button.transform.Find("spt_ChargeTime").GetComponent<UISprite>();

                spt_chargeTime.enabled = false;
                spt_chargeTime.fillAmount = 0.0f;
            }

            // 퀵조작 슬롯 잠금
            if (info.e_button == E_BUTTONS.ITEM_QUICK_SLOT1 || info.e_button == E_BUTTONS.ITEM_QUICK_SLOT2)
            {
                // Works here because dic_button already holds this button from earlier in the same
                // iteration.
                ClearQuickSlot(info.e_button);
            }
        });

        // Drops any running-coroutine markers left in the static dictionary, so SetCoolTimeForce
        // can start fresh.
        dic_buttonCoolTime.Clear();
        DisableButtonMessage();
    }

    /// <summary>
    /// 씬체인지시 리셋
    /// </summary>
    public void Enable_SceneChange()
    {
        ClearAllSkillCoolTime();
        DisableButtonMessage();
        // Both switch branches null the same handlers; other scene types keep them.
        // GetEventListener returns null for an unregistered button, so every listed button must be
        // registered.
        SetVehicleIcon();

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                GetEventListener(E_BUTTONS.ATTACK).onClick   = null;
                GetEventListener(E_BUTTONS.ATTACK).onPress   = null;
                GetEventListener(E_BUTTONS.SKILL1).onClick   = null;
                GetEventListener(E_BUTTONS.SKILL2).onClick   = null;
                GetEventListener(E_BUTTONS.SKILL3).onClick   = null;
                GetEventListener(E_BUTTONS.SKILL1).onPress   = null;
                GetEventListener(E_BUTTONS.SKILL2).onPress   = null;
                GetEventListener(E_BUTTONS.SKILL3).onPress   = null;
                GetEventListener(E_BUTTONS.AUTO).onClick            = null;
                GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT1).onClick= null;
                GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT2).onClick= null;
                GetEventListener(E_BUTTONS.DODGE).onPress = null;
                GetEventListener(E_BUTTONS.DODGE).onClick = null;

                break;
            case E_SceneType.FIELD:
            case E_SceneType.DUNGEON:
            case E_SceneType.GUILD_RAID:
                GetEventListener(E_BUTTONS.ATTACK).onClick = null;
                GetEventListener(E_BUTTONS.ATTACK).onPress = null;
                GetEventListener(E_BUTTONS.SKILL1).onClick = null;
                GetEventListener(E_BUTTONS.SKILL2).onClick = null;
                GetEventListener(E_BUTTONS.SKILL3).onClick = null;
                GetEventListener(E_BUTTONS.SKILL1).onPress = null;
                GetEventListener(E_BUTTONS.SKILL2).onPress = null;
                GetEventListener(E_BUTTONS.SKILL3).onPress = null;
                GetEventListener(E_BUTTONS.AUTO).onClick = null;
                GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT1).onClick = null;
                GetEventListener(E_BUTTONS.ITEM_QUICK_SLOT2).onClick = null;
                GetEventListener(E_BUTTONS.DODGE).onPress = null;
                GetEventListener(E_BUTTONS.DODGE).onClick = null;

                break;
        }
    }

    /// <summary>
    /// Example: maxCoolTime 10 started 3.2 s ago gives 6.8, so the fill is 0.68 and the label reads
    /// 7. The entry is removed once tempCoolTime is at most -0.5, that is after 10.5 s, so
    /// CheckCoolTime stays true for half a second after the overlay is hidden.
    /// </summary>
    void Update()
    {
        // [소모품 잠금 해제 및 스킬 누적]
        if (NetworkData.UserInfo.instance.dic_buttonCoolInfo.Count > 0)
        {
            System.DateTime curTime = System.DateTime.Now;

            for (int nIndex = 0; nIndex < worldmapCoolCheckList.Length; ++nIndex)
            {
                if (!NetworkData.UserInfo.instance.dic_buttonCoolInfo.ContainsKey(worldmapCoolCheckList[nIndex]))
                    continue;

                ButtonCoolTimeInfo info = null;
                NetworkData.UserInfo.instance.dic_buttonCoolInfo.TryGetValue(worldmapCoolCheckList[nIndex], out info);
                
                // 이전 시간
                System.TimeSpan ts = curTime - info.curTime;

                float tempCoolTime = info.maxCoolTime - ((float)ts.TotalSeconds);

                // Goes through the singleton rather than this, so the overlay drawn is the one
                // owned by the first registered instance.
                instance.SetCoolTime(worldmapCoolCheckList[nIndex], tempCoolTime, info.maxCoolTime);

                if (tempCoolTime + 0.5f <= 0.0f)
                {
                    NetworkData.UserInfo.instance.dic_buttonCoolInfo.Remove(worldmapCoolCheckList[nIndex]);                    
                }
            }
        }
    }
    #endregion

    #region InstanceMethods
    /// <summary>
    /// Returns null for unknown or destroyed buttons; otherwise NGUI's UIEventListener.Get returns
    /// the listener on the object, adding one if there is none.
    /// </summary>
    public static UIEventListener GetEventListener(E_BUTTONS e_button)
    {
        if (dic_button.ContainsKey(e_button) == false)
        {
            return null;
        }

        if (dic_button[e_button] == null)
        {
            return null;
        }

        return UIEventListener.Get(dic_button[e_button]);
    }

    // GetEventListener의 GameObject 버전
    public GameObject GetBtnObject(E_BUTTONS e_button)
    {
        if ( dic_button.ContainsKey(e_button) == false )
        {
            return null;
        }

        if (dic_button[e_button] == null)
        {
            return null;
        }

        return dic_button[e_button];
    }

	/// <summary>
	/// True while the shared cool-info entry exists, including the extra half second Update keeps
	/// it.
	/// </summary>
	public bool CheckCoolTime(E_BUTTONS _button)
	{
		return NetworkData.UserInfo.instance.dic_buttonCoolInfo.ContainsKey(_button);
	}

    /// <summary>
    /// Silently does nothing when the button is unknown, destroyed or already forced. It needs fill
    /// and background entries, and also a label entry when isShowCoolDown is set.
    /// </summary>
    public void SetCoolTimeForce(E_BUTTONS e_button, float coolTime, bool isShowCoolDown = false)
    {
        if (dic_button.ContainsKey(e_button) == false)
        {
            return;
        }

        if (dic_button[e_button] == null)
        {
            return;
        }

        if (dic_buttonCoolTime.ContainsKey(e_button) == true)
        {
            return;
        }

        UIButton btn = dic_button[e_button].GetComponent<UIButton>();

        if (btn != null)
        {
            // The button stays disabled until _SetCoolTime finishes and re-enables it.
            btn.isEnabled = false;
        }

        dic_buttonCoolTime.Add(e_button, coolTime);
        StartCoroutine(_SetCoolTime(e_button, coolTime));
        if (isShowCoolDown)
        {
            StartCoroutine(_CoolTimeCountDown(e_button, coolTime));
        }
    }

    /// <summary>
    /// Each frame subtracts deltaTime/coolTime, so a full fill empties in about coolTime seconds.
    /// Example: 2 s at 60 fps removes about 0.0083 per frame, taking about 120 frames. At the end
    /// the background is hidden but the fill sprite stays enabled at zero.
    /// </summary>
    IEnumerator _SetCoolTime(E_BUTTONS e_button, float coolTime)
    {
        UISprite spt_coolTime = dic_spt_coolTime[e_button];
        UISprite spt_bg_coolTime = dic_bg_coolTime[e_button];
        spt_coolTime.enabled = true;
        spt_bg_coolTime.enabled = true;
        spt_coolTime.fillAmount = 1.0f;
        while (spt_coolTime.fillAmount > 0.0f)
        {
            spt_coolTime.fillAmount -= Time.deltaTime / coolTime;
            yield return null;
        }

        spt_coolTime.fillAmount = 0;
        spt_bg_coolTime.enabled = false;

        UIButton button = dic_button[e_button].GetComponent<UIButton>();

        if (button != null)
        {
            button.isEnabled = true;
        }

        dic_buttonCoolTime.Remove(e_button);
    }

    /// <summary>
    /// Truncates the time, so 3.7 shows 3, 2 and 1 for one second each before hiding. It runs
    /// independently of the fill coroutine, so the two can end at slightly different moments.
    /// </summary>
    IEnumerator _CoolTimeCountDown(E_BUTTONS e_button, float coolTime)
    {
        UILabel lbl_time = dic_lbl_coolTime[e_button];

        lbl_time.enabled = true;

        int time = (int)coolTime;
        WaitForSeconds delay = new WaitForSeconds(1.0f);
        while (time > 0.0f)
        {
            lbl_time.text = time.ToString();

            time--;

            yield return delay;
        }

        lbl_time.enabled = false;
    }

    /// <summary>
    /// Draws the overlay from a remaining time and a maximum time; all three cached child
    /// dictionaries must hold the button.
    /// </summary>
    public void SetCoolTime(E_BUTTONS e_button, float coolTime, float maxCool)
    {
        if (dic_button.ContainsKey(e_button) == false)
        {
            return;
        }

        GameObject buttonObject = dic_button[e_button];

        if (buttonObject == null)
        {
            return;
        }

        UIButton button = buttonObject.GetComponent<UIButton>();

        if (button == null)
        {
            return;
        }

		// A zero maximum is treated as finished, which also keeps the division at the fill line
		// from dividing by zero.
		if(maxCool == 0.0f)
			coolTime = 0.0f;
		
        if (coolTime > 0)
        {
            // Quick slots stay clickable while cooling down; every other button is disabled until
            // the time runs out.
            button.isEnabled = ((e_button == E_BUTTONS.ITEM_QUICK_SLOT2) || (e_button == E_BUTTONS.ITEM_QUICK_SLOT1)) ?
                true : false;
            dic_spt_coolTime[e_button].enabled = true;
            dic_lbl_coolTime[e_button].enabled = true;
            dic_bg_coolTime[e_button].enabled = true;            
            dic_spt_coolTime[e_button].fillAmount = coolTime / maxCool;

            // F0 rounds rather than truncates: 6.8 shows "7", and 0.4 still counts as cooling but
            // shows "0".
            dic_lbl_coolTime[e_button].text = coolTime.ToString("F0");
        }
        else
        {
            dic_spt_coolTime[e_button].enabled = false;
            dic_bg_coolTime[e_button].enabled = false;
            dic_lbl_coolTime[e_button].enabled = false;
            dic_spt_coolTime[e_button].fillAmount = 0.0f;

            button.isEnabled = true;
        }
    }

    /// <summary>
    /// Requires a UIButton component on the object, since the result of GetComponent is used
    /// without a check.
    /// </summary>
    public void EnableUICoolTimeBtn(E_BUTTONS e_button, bool _isEnabled)
    {
        if (dic_button.ContainsKey(e_button) == false)
        {
            return;
        }

        if (dic_button[e_button] == null)
        {
            return;
        }

        dic_button[e_button].GetComponent<UIButton>().isEnabled = _isEnabled;
    }

    /// <summary>
    /// _value is a 0..1 fill ratio. A positive value shows the fill, background and label without
    /// changing the label text or disabling the button; zero or less hides the background and
    /// label, leaves the fill sprite enabled at zero, and re-enables the button.
    /// </summary>
    public void SetSpriteCoolTime(E_BUTTONS e_button, float _value)
    {
        UISprite spt_coolTime = dic_spt_coolTime[e_button];
        UISprite bg_coolTime = dic_bg_coolTime[e_button];
        UILabel lbl_coolTime = dic_lbl_coolTime[e_button];

        spt_coolTime.enabled = true;

        // Rate
        if (_value > 0.0f)
        {
            spt_coolTime.fillAmount = _value;

            bg_coolTime.enabled = true;
            lbl_coolTime.enabled = true;
        }
        // END
        else
        {
            spt_coolTime.fillAmount = 0.0f;

            bg_coolTime.enabled = false;
            lbl_coolTime.enabled = false;

            dic_button[e_button].GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// Quick slots are not included; each listed button must be registered with all three cooldown
    /// children, because ClearCoolTime indexes them directly.
    /// </summary>
    public void ClearAllSkillCoolTime()
    {
        ClearCoolTime(E_BUTTONS.SKILL1);
        ClearCoolTime(E_BUTTONS.SKILL2);
        ClearCoolTime(E_BUTTONS.SKILL3);
        ClearCoolTime(E_BUTTONS.DODGE);
        ClearCoolTime(E_BUTTONS.CHARGE);
        ClearCoolTime(E_BUTTONS.TARGET);
    }

    /// <summary>
    /// The implicit bool check on a Unity object also rejects destroyed components. Only visibility
    /// and the button state change; the fill, running coroutines and shared cool-info entries are
    /// left, so Update can redraw an entry that still exists.
    /// </summary>
    public void ClearCoolTime(E_BUTTONS e_button)
    {
        UISprite spt_coolTime = dic_spt_coolTime[e_button];    
        if(spt_coolTime)
            spt_coolTime.enabled = false;

        UISprite spt_bg_coolTime = dic_bg_coolTime[e_button];
        if (spt_bg_coolTime)
            spt_bg_coolTime.enabled = false;

        UILabel lbl_coolTime = dic_lbl_coolTime[e_button];
        if (lbl_coolTime)
            lbl_coolTime.enabled = false;

        dic_button[e_button].GetComponent<UIButton>().isEnabled = true;
	
    }

    // 퀵조작 버튼
    // QuickSlot 쿨타임을 초기화
    public void ClearQuickSlotCoolTime(E_BUTTONS e_button)
    {
        if(!NetworkData.UserInfo.instance.dic_buttonCoolInfo.ContainsKey(E_BUTTONS.ITEM_QUICK_SLOT2))
            return;

        NetworkData.UserInfo.instance.dic_buttonCoolInfo.Remove(E_BUTTONS.ITEM_QUICK_SLOT2);
        UI_Buttons.instance.ClearCoolTime(E_BUTTONS.ITEM_QUICK_SLOT2);
    }

    // 스페셜 차지 시작
    public void StartChargeTime()
    {
        spt_chargeTime.enabled = true;
    }

    // 스페셜 차지 누적
    public void AccumChargeTime(float currentTime, float chargeTime)
    {
        spt_chargeTime.fillAmount = (currentTime / chargeTime);
    }

    // 스페셜 차지 종료
    public void EndChargeTime()
    {
        spt_chargeTime.enabled = false;
        spt_chargeTime.fillAmount = 0.0f;
    }

    // 버튼 활성화
    public void EnabledButton( E_BUTTONS e_button, bool isEnabled, bool isDimmed = true )
    {        
        dic_button[e_button].GetComponent<UIButton>().enabled = isEnabled;

        if (dic_spt_coolTime.ContainsKey(e_button))
        {
            UISprite spt_CoolTime = dic_spt_coolTime[e_button];
            spt_CoolTime.fillAmount = 1.0f;

            if (isDimmed)
            {
                spt_CoolTime.enabled = !isEnabled;
            }
        }
    }

    public void EnableSptCoolTime( E_BUTTONS e_button, bool isEnabled )
    {
        dic_spt_coolTime[e_button].enabled = isEnabled;
    }

    public void ActiveButton(E_BUTTONS e_button, bool isActive)
    {
        dic_button[e_button].SetActive(isActive);
    }

    /// <summary>
    /// The button must be in both dic_lock_btn and dic_button. The local spt_chargeTime shadows the
    /// static field, so this fills the given button's own charge child. Example: charge 50 with
    /// accumulationMax 200 adds 0.25, so the fourth call reaches 1.0 and returns true; with
    /// _directionPass the fill is set to 0.25 instead. A zero maximum adds nothing, or sets the
    /// fill to zero.
    /// </summary>
    public bool AccumSkillSpecialCharge( E_BUTTONS e_button, float charge, float accumulationMax, bool _directionPass = false )
    {
        if (dic_lock_btn[e_button])
        {
            return false;
        }

        Transform  trans   = dic_button[e_button].transform.Find("spt_ChargeTime");
        if ( trans == null )
        {
            return false;
        }

        UISprite spt_chargeTime = trans.gameObject.GetComponent<UISprite>();
        if ( (spt_chargeTime == null) )
        {
            return false;
        }

        float charge_value = 0;

        // 나누기 0은 체크 해주도록 해요
        if (accumulationMax != 0.0f)
        {
            charge_value = charge / accumulationMax;
        }

        if (!_directionPass)
        {
            spt_chargeTime.fillAmount += charge_value;
        }
        else
        {
            spt_chargeTime.fillAmount = charge_value;
        }

        bool isCharged = false;
        if (spt_chargeTime.fillAmount >= 1.0f)
        {
            isCharged = true;
        }

        // Called on every accumulation, so a fill below full also switches the light and the
        // effect off.
        EnableSpecialSkillLight(e_button, isCharged);
        ShowBtnEffect(e_button, isCharged);

        return isCharged;
    }

    /// <summary>
    /// Zeroes the button's own charge fill and turns off its light and effect; a button without an
    /// spt_ChargeTime child is left untouched.
    /// </summary>
    public void EndSkillSpecialCharge(E_BUTTONS e_button)
    {
        Transform trans = dic_button[e_button].transform.Find("spt_ChargeTime");
        if (trans == null)
        {
            return;
        }

        UISprite spt_chargeTime = trans.gameObject.GetComponent<UISprite>();
        if ((spt_chargeTime == null))
        {
            return;
        }
        
        EnableSpecialSkillLight(e_button, false);
        spt_chargeTime.fillAmount = 0.0f;

        ShowBtnEffect(e_button, false);
    }

    public void EnableSpecialSkillLight(E_BUTTONS e_button, bool isEnabled)
    {
        // The light child is optional; buttons without it are skipped.
        Transform trans = dic_button[e_button].transform.Find("spt_Light");
        if (trans != null)
        {
            trans.gameObject.SetActive(isEnabled);
        }
    }

    // Set Lock
    public void SetLockBtn(E_BUTTONS e_button, bool isLock)
    {
        // Dictionary indexer assignment, so a key missing from Awake is added rather than
        // throwing.
        dic_lock_btn[e_button] = isLock;
    }

    public void SetAutoIcon(bool _isAutoAI, bool _isAutoSkill)
    {
        ShowBtnEffect(E_BUTTONS.AUTO, _isAutoAI);
    }

    public void SetAutoIcon(bool _isAuto)
    {
        ShowBtnEffect(E_BUTTONS.AUTO, _isAuto);
    }

    /// <summary>
    /// Destroyed cached effects compare equal to null and are rebuilt. Buttons for which
    /// MakeBtnEffect yields null are never cached, so each call logs the warning again.
    /// </summary>
    public void ShowBtnEffect(E_BUTTONS _type, bool _isShow)
    {
        // 지정한 이펙트가 없다면
        if (!dic_btn_effect.ContainsKey(_type))
        {
            GameObject btnEffect = MakeBtnEffect(_type);
            if (btnEffect == null)
            {
                LogMgr.LogWarning(LogEnum.Default, "ERROR : E_BUTTONS {0}", _type);

                return;
            }

            dic_btn_effect.Add(_type, btnEffect);
        }
        else if (dic_btn_effect[_type] == null)
        {
            dic_btn_effect[_type] = MakeBtnEffect(_type);
        }

        /* 활성화 상태 바뀌었을때
         * 1. 활성화상태인데 false 일경우
         * 2. 비활성화 상태인데 true일 경우
         * 총 2가지가 되겠죠?
         * xor로 연산해도 되고 !연산을 해도 됩니다.
         * !연산을 통해 xor처럼 구현해 보았습니다.*/
        if (dic_btn_effect[_type].activeSelf == !_isShow)
        {
            // 활성화 셋팅
            dic_btn_effect[_type].SetActive(_isShow);
        }
    }

    // 버튼 아이콘 이팩트를 새로 만듬
    GameObject MakeBtnEffect(E_BUTTONS _type)
    {
        if (!dic_button.ContainsKey(_type))
        {
            return null;
        }

        GameObject btnEffect = null;
        string     resPath   = string.Empty;

        // 자동전투 버튼 일 경우
        if (_type == E_BUTTONS.AUTO)
        {
            resPath = "Prefabs/Effect/FX_UI_AutoBTNon";
        }

        if (_type == E_BUTTONS.SKILL1)
        {
            resPath = "Prefabs/Effect/FX_UI_IngameSkillBtn_Blue";
        }
        if (_type == E_BUTTONS.SKILL2)
        {
            resPath = "Prefabs/Effect/FX_UI_IngameSkillBtn_Green";
        }
        if (_type == E_BUTTONS.SKILL3)
        {
            resPath = "Prefabs/Effect/FX_UI_IngameSkillBtn_Yellow";
        }
        if (_type == E_BUTTONS.ITEM_QUICK_SLOT2)
        {
            resPath = "Prefabs/Effect/FX_UI_AutoBTNon";
        }

        if (resPath == string.Empty)
        {
            return btnEffect;
        }

        // The `as GameObject` cast yields null when the loaded asset is not a GameObject, and then
        // no effect is made.
        Object resource = RENNOTIA.AssetBundleManager.instance.Load(resPath, false, false) as GameObject;

        if (resource != null)
        {
            btnEffect = Instantiate(resource) as GameObject;

            if (btnEffect != null)
            {
                // After parenting, the local position, rotation and scale are reset so the effect
                // sits centred on the button at its own scale.
                btnEffect.transform.parent = dic_button[_type].transform;
                btnEffect.transform.localPosition = Vector3.zero;
                btnEffect.transform.localRotation = Quaternion.identity;

                btnEffect.transform.localScale = Vector3.one;
                if (_type == E_BUTTONS.AUTO)
                {
                    // For AUTO, the button and its parent are also forced to unit scale.
                    btnEffect.transform.parent.localScale = Vector3.one;
                    btnEffect.transform.parent.transform.parent.localScale = Vector3.one;
                }
            }
        }

        return btnEffect;
    }

    /// <summary>
    /// The button must be registered, because GetBtnObject returns null otherwise and its transform
    /// is read without a check; a missing child path is ignored.
    /// </summary>
    public void SetActiveGameObject(E_BUTTONS _button, string _path, bool _isActive)
    {
        GameObject btnObject = instance.GetBtnObject(_button);

        Transform targetObj = CommonMethod.GetUITransform(btnObject.transform, _path);
        if (targetObj == null)
        {
            return;
        }

        targetObj.gameObject.SetActive(_isActive);
    }
	#endregion // End InstanceMethods

    #region BUTTON_MESSAGE
    /// <summary>
    /// 버튼 메시지 라벨
    /// </summary>
    UILabel GetButtonMessage()
    {
        UILabel lblMessage = null;

        if (transform.parent != null)
        {
            Transform trans = transform.parent.Find("Message/lbl_Message");
            if (trans != null)
            {
                lblMessage = trans.GetComponent<UILabel>();
            }
        }

        return lblMessage;
    }

    /// <summary>
    /// 버튼 메시지 텍스트 세팅
    /// </summary>
    public void SetButtonMessage(string _message)
    {
        if (_message != null)
        {
            StopCoroutine("ShowButtonMessage");

            UILabel lblMessage = GetButtonMessage();
            if (null != lblMessage)
            {
                lblMessage.gameObject.SetActive(true);
                lblMessage.text = _message;

                StartCoroutine("ShowButtonMessage", _message);
            }
        }
    }

    /// <summary>
    /// 버튼 메시지 비활성화 함수
    /// </summary>
    public void DisableButtonMessage()
    {
        UILabel lblMessage = GetButtonMessage();
        if (null != lblMessage)
        {
            lblMessage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the message label two seconds after it was shown, unless a newer message stopped this
    /// timer first.
    /// </summary>
    IEnumerator ShowButtonMessage(string _message)
    {
        yield return new WaitForSeconds(2f);

        DisableButtonMessage();
    }
    #endregion // END BUTTON_MESSAGE

    #region QuickSlot
    /// <summary>
    /// Missing targets are skipped silently, so buttons lacking some children can share these
    /// helpers.
    /// </summary>
    private void TargetObjectActive(Transform _target, string _targetName, bool _isActive)
    {
        Transform lblTime = CommonMethod.GetUITransform(_target, _targetName);
        if (lblTime == null)
        {
            return;
        }

        lblTime.gameObject.SetActive(_isActive);
    }

    /// <summary>
    /// Activates the sprite object before renaming it, because the icon may have been hidden.
    /// </summary>
    private void SetQuickSlotSprite(Transform _target, string _targetName, string _spriteName)
    {
        UISprite sprite = CommonMethod.GetUISprite(_target, _targetName);
        if (sprite == null)
        {
            return;
        }

        sprite.gameObject.SetActive(true);
        sprite.spriteName = _spriteName;
    }

    private void SetQuickSlotLabel(Transform _target, string _targetName, string _text)
    {
        UILabel label = CommonMethod.GetUILabel(_target, _targetName);
        if (label == null)
        {
            return;
        }

        label.gameObject.SetActive(true);
        label.text = _text;
    }

    /// <summary>
    /// Puts the slot into its empty look: the icon and time label are shown, the cooldown
    /// background and item count are hidden, and each slot gets its own fixed placeholder icon.
    /// </summary>
    public void ClearQuickSlot(E_BUTTONS _button)
    {
        GameObject baseObj = GetBtnObject(_button);
        if (baseObj == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Target Button. Button => {0}", _button);

            return;
        }

        // Icon / lbl_Time
        TargetObjectActive(baseObj.transform, "Icon", true);
        TargetObjectActive(baseObj.transform, "lbl_Time", true);

        // spt_bg_CoolTime / lbl_ItemCount
        TargetObjectActive(baseObj.transform, "spt_bg_CoolTime", false);
        TargetObjectActive(baseObj.transform, "lbl_ItemCount", false);

        // Icon
        SetQuickSlotSprite(baseObj.transform, "Icon", (_button == E_BUTTONS.ITEM_QUICK_SLOT1) ? "item_wealth_8" : "item_wealth_07");
    }

    /// <summary>
    /// Null for an unregistered button.
    /// </summary>
    public Transform GetTargetUIParent(E_BUTTONS _button)
    {
        if (!dic_button.ContainsKey(_button))
        {
            return null;
        }

        return dic_button[_button].transform;
    }

    /// <summary>
    /// Only an exact count of zero, or an item id missing from the material table, clears the slot;
    /// any other count is displayed as is.
    /// </summary>
    public void SetQuickSlotItem(E_BUTTONS _button, int _itemID, int _itemCount)
    {
        // 아이템이 없음
        if (_itemCount == 0)
        {
            ClearQuickSlot(_button);

            return;
        }

        // 테이블에서 아이템 정보 체크
        TableDataMaterialItem tableData = TableManager.instance.tableMaterialItem.GetData(_itemID);
        if (tableData == null)
        {
            ClearQuickSlot(_button);

            return;
        }

        // 해당 버튼이 없을 경우 경고
        GameObject itemBaseObj = GetBtnObject(_button);
        if (itemBaseObj == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[UI_Buttons : SetQuickSlotItem] Not Found Game Object. Target Button = {0}", _button);

            return;
        }

        // 타겟 버튼 Parent 에서 해당 Game Object 찾기
        // Active 체크
        TargetObjectActive(itemBaseObj.transform, "spt_CoolTime", true);
        TargetObjectActive(itemBaseObj.transform, "Icon", true);
        TargetObjectActive(itemBaseObj.transform, "lbl_Time", true);
        TargetObjectActive(itemBaseObj.transform, "spt_bg_CoolTime", true);
        TargetObjectActive(itemBaseObj.transform, "lbl_ItemCount", true);

        // Item Icon 표시
        SetQuickSlotSprite(itemBaseObj.transform, "Icon", CommonMethod.GetPathSpriteName(tableData.spriteName));

        // Item Count 세팅
        SetQuickSlotLabel(itemBaseObj.transform, "lbl_ItemCount", _itemCount.ToString());
    }

    /// <summary>
    /// A vehicleFunction of 0 hides the vehicle button and any other value shows it. Without scene
    /// info the method returns before touching the lock state. VEHICLE must be registered, since it
    /// is indexed directly.
    /// </summary>
    void SetVehicleIcon()
    {
        // 스테이지 정보
        TableDataSceneInfo tableData = GlobalUtil.GetApplicationLoaded_SceneInfo();
        if (tableData == null)
        {
            return;
        }

        bool isVehicleUse = true;
        if (tableData.vehicleFunction == 0) isVehicleUse = false;

        dic_button[E_BUTTONS.VEHICLE].gameObject.SetActive(isVehicleUse);
        SetVehicleLock();
    }

    /// <summary>
    /// Indexing VEHICLE throws when it was never registered; the null check only catches a
    /// destroyed object.
    /// </summary>
    public void SetVehicleLock()
    {
        // 잠금인지에 따른 UI표기.
        if (dic_button[E_BUTTONS.VEHICLE] != null)
        {
            TableDataUIMainCategory tableData = TableManager.instance.tableDataUIMainCategory.GetData(104);

            // Example: unlockLevel 20 at player level 15 locks the button and passes 20 to the
            // icon; at level 20 it is unlocked and 0 is passed.
            bool isLock = tableData.unlockLevel > NetworkData.UserInfo.instance.GetLevel();

            UI_ButtonIcons.SetButtonIcon(E_BUTTONS.VEHICLE, (isLock) ? "btn_riding_01" : "btn_riding_02", (isLock) ? tableData.unlockLevel : 0);
            // The Icon child is shown only while locked; EnabledButton then dims the button and
            // SetLockBtn keeps charge accumulation off it.
            TargetObjectActive(dic_button[E_BUTTONS.VEHICLE].transform, "Icon", isLock);
            EnabledButton(E_BUTTONS.VEHICLE, !isLock);
            SetLockBtn(E_BUTTONS.VEHICLE, isLock);
        }
    }

    /// <summary>
    /// Empties both quick slots and zeroes the charge fill, light and effect of the three skill
    /// buttons.
    /// </summary>
    public void ResetToUnitChange()
    {
        ClearQuickSlot(E_BUTTONS.ITEM_QUICK_SLOT1);
        ClearQuickSlot(E_BUTTONS.ITEM_QUICK_SLOT2);
        EndSkillSpecialCharge(E_BUTTONS.SKILL1);
        EndSkillSpecialCharge(E_BUTTONS.SKILL2);
        EndSkillSpecialCharge(E_BUTTONS.SKILL3);
    }
    #endregion // End QuickSlot

    #region Balloon
    /// <summary>
    /// Acts only while the balloon is hidden, so a call while it is showing neither changes the
    /// text nor restarts the fade. The text is treated as a key for CommonMethod.GetLocalText.
    /// </summary>
    public void SetTooltipBalloon(E_BUTTONS enumButton, string text)
    {
        if (dic_button.ContainsKey(enumButton) == false)
            return;
        GameObject btn = dic_button[enumButton];
        if (btn == null)
            return;

        Transform balloon = btn.transform.Find("TooltipBalloon");
        if (balloon != null && !balloon.gameObject.activeSelf)
        {
            TweenAlpha tween = balloon.GetComponent<TweenAlpha>();
            // The finish handler is added only when the tween has none. It hides the balloon,
            // rewinds the tween and re-enables it, so the fade replays the next time the balloon
            // is activated.
            if (tween != null && tween.onFinished.Count <= 0)
            {
                tween.AddOnFinished(()=> {
                                            balloon.gameObject.SetActive(false);
                                            tween.ResetToBeginning();
                                            tween.enabled = true;
                                        });
            }

            Transform lbl_text = balloon.Find("lbl_text");
            if (lbl_text != null)
            {
                UILabel lbl = lbl_text.GetComponent<UILabel>();
                if(lbl != null)
                {
                    lbl.text = CommonMethod.GetLocalText(text);
                }
            }
            balloon.gameObject.SetActive(true);
        }
    }
    #endregion
}
