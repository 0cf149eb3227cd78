/*
 * Runs the player status HUD. It shows HP, SP and MP gauges, the level label, and profile sprites
 * for the current and swap characters. It handles the swap button's cooldown and a per-second
 * update of the benched character's HP, five bead slots with timed effects, and the PK mode
 * display. Awake builds the sprite-name dictionaries that Start and the swap code read, so it must
 * run first. Bead state lives in dragonball and CurBallTotal. While the full-set effect chain
 * runs, incoming bead packets are parked in Delay_BeadInfo and replayed when the chain ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_UserInfo : MonoBehaviour {
    /// <summary>
    /// Set in Awake and set to null by OnDestroy, so other code reaches whichever object awoke last
    /// until one is destroyed.
    /// </summary>
    public static UI_UserInfo instance;

    /// <summary>
    /// Main HP fill. It moves immediately on every SetHp call.
    /// </summary>
    public UISprite hpGage;
    /// <summary>
    /// Trailing HP fill. It snaps up on healing and drains down to hpGage through ReduceHpGage
    /// after damage.
    /// </summary>
    public UISprite hpGage2;
    /// <summary>
    /// Overlay that copies the HP fill and is shown only at low HP.
    /// </summary>
    public UISprite hpGageWarning;

    public UISprite spGage;
    public UISprite mpGage;
    /// <summary>
    /// HP fill of the benched character, updated by _Swap and StartHeal.
    /// </summary>
    public UISprite hpGageSwap;
    public UISprite spt_face;
    public UISprite spt_faceWarning;
    public UISprite spt_faceSwap;
    public UISprite spt_coolTimeSwap;
    public UISprite spt_bg_coolTimeSwap;
    public UIButton btn_swap;
    public TweenPosition twn_info;
    public TweenPosition twn_infoSwap;
    public UILabel lbl_hp;
    public UILabel lbl_hpMax;
    public UILabel lbl_level;

    /// <summary>
    /// Buffer for the latest bead packet that could not be applied yet. It is replayed at the end
    /// of _Item_AppearEffect.
    /// </summary>
    private MMO.Receive_BeadInfo Delay_BeadInfo;
    /// <summary>
    /// True from SetLastDragonBall until _Item_AppearEffect finishes. While it is true, bead
    /// packets are only buffered.
    /// </summary>
    private bool bFx_Playing;

    public UI_Buff buffCon;

    /// <summary>
    /// Sprite names per character for the main profile. The swap dictionary uses the same table
    /// lookup, and its fallback literals differ only for some characters.
    /// </summary>
    private Dictionary<E_CHARACTER, string> dic_characterName = new Dictionary<E_CHARACTER, string>();
    private Dictionary<E_CHARACTER, string> dic_characterNameSwap = new Dictionary<E_CHARACTER, string>();

    /// <summary>
    /// Counts slots set to grade 1 or 2 since the last ResetBead. It is compared against packet
    /// counts to decide whether to defer a packet.
    /// </summary>
    private int CurBallTotal = 0;
    /// <summary>
    /// Last bead value applied per slot. SetDragonBall skips a slot whose requested grade already
    /// equals this value.
    /// </summary>
    public int[] dragonball = new int[5];
    private int DRAGONBALL_MAX = 5;
    public GameObject FXDragonball_Full;

    void Awake() {
        instance = this;
        // Each entry uses the resource table's spriteName when GetData returns data, and the
        // literal fallback otherwise. Dictionary.Add throws on a duplicate key, so each character
        // is added once per dictionary.
        dic_characterName.Add(E_CHARACTER.BOW,
            TableManager.instance.tableResources.GetData(10103001) != null ? TableManager.instance.tableResources.GetData(10103001).spriteName : "character_profile_001_big");
        dic_characterName.Add(E_CHARACTER.LONG_SWARD,
            TableManager.instance.tableResources.GetData(10101001) != null ? TableManager.instance.tableResources.GetData(10101001).spriteName : "character_profile_002_big");
        dic_characterName.Add(E_CHARACTER.SHINMU,
            TableManager.instance.tableResources.GetData(10105001) != null ? TableManager.instance.tableResources.GetData(10105001).spriteName : "character_profile_003_big");
        dic_characterName.Add(E_CHARACTER.Macho,
             TableManager.instance.tableResources.GetData(10102001) != null ? TableManager.instance.tableResources.GetData(10102001).spriteName : "character_profile_003_big");
        dic_characterName.Add(E_CHARACTER.SORCERER,
            TableManager.instance.tableResources.GetData(10104001) != null ? TableManager.instance.tableResources.GetData(10104001).spriteName : "character_profile_003_big");

        dic_characterNameSwap.Add(E_CHARACTER.BOW,
            TableManager.instance.tableResources.GetData(10103001) != null ? TableManager.instance.tableResources.GetData(10103001).spriteName : "character_profile_001_mini");
        dic_characterNameSwap.Add(E_CHARACTER.LONG_SWARD,
            TableManager.instance.tableResources.GetData(10101001) != null ? TableManager.instance.tableResources.GetData(10101001).spriteName : "character_profile_002_mini");
        dic_characterNameSwap.Add(E_CHARACTER.SHINMU,
            TableManager.instance.tableResources.GetData(10105001) != null ? TableManager.instance.tableResources.GetData(10105001).spriteName : "character_profile_003_big");
        dic_characterNameSwap.Add(E_CHARACTER.Macho,
            TableManager.instance.tableResources.GetData(10102001) != null ? TableManager.instance.tableResources.GetData(10102001).spriteName : "character_profile_003_big");
        dic_characterNameSwap.Add(E_CHARACTER.SORCERER,
            TableManager.instance.tableResources.GetData(10104001) != null ? TableManager.instance.tableResources.GetData(10104001).spriteName : "character_profile_003_big");

        // Warning overlays, cooldown sprites and both tweens start disabled. SetHp, StartCoolTime,
        // EnableSwapButton and _Swap turn them on later.
        if(spt_faceWarning != null) spt_faceWarning.enabled = false;
        if(hpGageWarning != null) hpGageWarning.enabled = false;

        if (spt_coolTimeSwap != null) spt_coolTimeSwap.enabled = false;
        if (spt_bg_coolTimeSwap != null) spt_bg_coolTimeSwap.enabled = false;
        if(twn_info != null) twn_info.enabled = false;
        if(twn_infoSwap != null) twn_infoSwap.enabled = false;

        // Caches the full-set effect object for _WaitTime and _Item_AppearEffect and hides it
        // until the last bead arrives.
        Transform info = transform.Find("Info");
        if (info)
        {
            string name = "spt_bg_QuestStone";
            Transform parent = info.Find(name.ToString());
            if (parent)
            {
                Transform FX_DragonBall_Full = parent.Find("FX_UI_QuestStoneFull");
                FXDragonball_Full = FX_DragonBall_Full.gameObject;
                FX_DragonBall_Full.gameObject.SetActive(false);
            }
            // Hides all five slot sprites so empty slots show nothing until SetDragonBall's effect
            // coroutine re-enables them.
            for (int i = 0; i < DRAGONBALL_MAX; ++i)
            {
                string ballName = "spt_QuestStone_" + i;
                Transform ball = info.Find(ballName.ToString());
                if (ball)
                {
                    UISprite BallSprite = ball.GetComponent<UISprite>();
                    if(BallSprite)
                        BallSprite.enabled = false;
                }
            }
        }

        // The five-byte buffer is allocated once, so SetDelayBeadInfo copies into it instead of
        // keeping a reference to the caller's packet.
        Delay_BeadInfo = new MMO.Receive_BeadInfo();
        Delay_BeadInfo.Bead = new byte[5];
        bFx_Playing = false;

    }

    // Use this for initialization
    void Start() {
        if (CharacterManager.instance != null) {
            CharacterManager.CharacterInfo charInfo = null;
            // The assignment inside the condition stores charInfo. When no current character
            // exists, the sprite name falls back to a single space.
            if (spt_face != null) spt_face.spriteName = (charInfo = CharacterManager.instance.GetCurrentCharacterInfo()) != null ? dic_characterName[charInfo.e_character] : " ";
            if (spt_faceSwap != null) {
                // charInfo is reassigned to the swap character here, so the button sprite on the
                // next line uses the swap character's entry, not the current one's.
                spt_faceSwap.spriteName = (charInfo = CharacterManager.instance.GetCurrentSwapCharacterInfo()) != null ? dic_characterName[charInfo.e_character] : " ";
                SetBtnSwapSprite(charInfo != null ? dic_characterNameSwap[charInfo.e_character] : " ");
            }
        }
    }

    public void OnDestroy() {
        instance = null;
    }

    public void RegisterBuffIcon(int _id, float _lifeTime, float value) {
        if (buffCon != null) {
            buffCon.RegisterBuffIcon(_id, _lifeTime, value);
        }
    }

    public void UnRegisterBuffIcon(int _id) {
        if (buffCon != null) {
            buffCon.UnRegisterBuffIcon(_id);
        }
    }

    /// <summary>
    /// The new ratio is compared with the old hpGage fill before it is overwritten, to choose
    /// between snapping and draining. Example: the old fill is 0.8 and hp is 30 of 100, giving 0.3.
    /// Since 0.8 is not below 0.3, the drain coroutine restarts and the warning shows because 0.3
    /// is at most 0.3. A negative hp shows "0" on the label, but the raw ratio still goes to the
    /// fills.
    /// </summary>
    public void SetHp(int hp, int hpMax, bool isattack = true) {
        if (lbl_hp == null || lbl_hpMax == null)
            return;
        float fillAmount = (float)hp / (float)hpMax;
        bool dir = hpGage.fillAmount < fillAmount;

        if (hp >= 0)
            lbl_hp.text = hp.ToString();
        else lbl_hp.text = "0";
        lbl_hpMax.text = hpMax.ToString();

        if (hpGage != null)
            hpGage.fillAmount = fillAmount;
        if (hpGageWarning != null)
            hpGageWarning.fillAmount = fillAmount;
        if (dir == true) {
            if (hpGage2 != null)
                hpGage2.fillAmount = fillAmount;
        }
        else {
            // Coroutines cannot start on an inactive object. Stopping by name before starting
            // keeps a single drain running when hits arrive in quick succession.
            if (this.gameObject.activeSelf && this.gameObject.activeInHierarchy) {
                StopCoroutine("ReduceHpGage");
                StartCoroutine("ReduceHpGage");
            }
        }
        bool bWarning = fillAmount <= 0.3f;
        if (spt_faceWarning != null) spt_faceWarning.enabled = bWarning;
        if (hpGageWarning != null) hpGageWarning.enabled = bWarning;
    }

    /// <summary>
    /// Waits one frame and then 0.5 seconds, then lowers hpGage2 by Time.deltaTime per frame, one
    /// full gauge per second. Example: a drain from 0.8 to 0.3 takes about half a second after the
    /// delay, and the last step can end slightly below hpGage.
    /// </summary>
    IEnumerator ReduceHpGage() {
        if (hpGage2 != null || hpGage != null)
            yield return null;

        yield return new WaitForSeconds(0.5f);

        while (hpGage2.fillAmount - hpGage.fillAmount > 0.0f) {
            hpGage2.fillAmount -= Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Sets the MP fill to mp divided by mpMax, computed in floating point so integer division does
    /// not truncate it to zero.
    /// </summary>
    public void SetMp(int mp, int mpMax) {
        if (mpGage == null)
            return;
        mpGage.fillAmount = (float)mp / (float)mpMax;
    }

    /// <summary>
    /// Integer overload that casts to float before dividing.
    /// </summary>
    public void SetSp(int sp, int spMax) {
        if (spGage == null)
            return;
        spGage.fillAmount = (float)sp / (float)spMax;
    }
    /// <summary>
    /// Float overload for callers that track SP as a fraction.
    /// </summary>
    public void SetSp(float sp, float spMax) {
        if (spGage == null)
            return;
        spGage.fillAmount = sp / spMax;
    }
    public void SetLevel (float _lv) {
        if (lbl_level != null) {
            string lv;
            lv = _lv.ToString();
            lbl_level.text = lv;
        }
    }

    public void Swap(E_CHARACTER e_from, E_CHARACTER e_to) {
        // The swap animation and data refresh run over several frames, so they are started as a
        // coroutine.
        StartCoroutine(_Swap(e_from, e_to));        
    }
    /// <summary>
    /// Gives the normal, hover and disabled states the same sprite, so the button keeps the swap
    /// character's portrait while it is disabled for cooldown.
    /// </summary>
    void SetBtnSwapSprite(string spriteName) {
        if (btn_swap == null) return;
        btn_swap.normalSprite = spriteName;
        btn_swap.hoverSprite = spriteName;
        btn_swap.disabledSprite = spriteName;
    }
    /// <summary>
    /// Disables the button and replays the swap tween from its start. After 0.5 seconds it
    /// refreshes the gauges from CharacterManager's current character, so that manager must already
    /// have switched. The main face then shows e_to and the swap face and button show e_from.
    /// </summary>
    IEnumerator _Swap(E_CHARACTER e_from, E_CHARACTER e_to) {
        if (twn_infoSwap == null)
            yield return null;
        //각종 변수들 변경 (사망, hp, mp등등의 변수를 바꾸고 스프라이트도 간다
        //coltime을 돌린다
        //Hp를 찬다
        EnableSwapButton(false);

        twn_infoSwap.enabled = true;
        twn_infoSwap.ResetToBeginning();
        twn_infoSwap.PlayForward();

        yield return new WaitForSeconds(0.5f);

        SetCurrentUnitInfoData();

        if (spt_face != null) spt_face.spriteName = dic_characterName[e_to];
        if (spt_faceSwap != null) spt_faceSwap.spriteName = dic_characterNameSwap[e_from];
        SetBtnSwapSprite(dic_characterNameSwap[e_from]);

        // The swap character's UnitData is read before the current-character check, and both heal
        // and gauge updates use it.
        UnitData unitInfoSwap = CharacterManager.instance.GetSwapCharacter().GetComponent<UnitData>();
        GameObject o;
        if ((o = CharacterManager.instance.GetCurrentCharacter()) != null) {
            UnitData unitInfo = o.GetComponent<UnitData>();
            float _fillAmount = (float)unitInfo.hp / (float)unitInfo.maxHp;

            if (hpGage != null) hpGage.fillAmount = _fillAmount;
            // hpGage2 is set equal to hpGage so the swapped-in character's gauge shows no leftover
            // drain.
            if (hpGage2 != null) hpGage2.fillAmount = _fillAmount;
            if (hpGageWarning != null) hpGageWarning.fillAmount = _fillAmount;
            // This 10% threshold replaces the 30% warning state that SetCurrentUnitInfoData just
            // applied through SetHp.
            bool bWarning = _fillAmount <= 0.1f;
            if (hpGageWarning != null) hpGageWarning.enabled = bWarning;
            if (spt_faceWarning != null) spt_faceWarning.enabled = bWarning;

            if (hpGageSwap != null)
                hpGageSwap.fillAmount = (float)unitInfoSwap.hp / (float)unitInfoSwap.maxHp;

            // Cooldown and heal loops are started through Main.instance's helpers rather than on
            // this component.
            Main.instance.StartCoroutine(StartCoolTime);
            Main.instance.StartCoroutine<UnitData>(StartHeal, unitInfoSwap);

            //세인트 변신 이팩트가 끊기는 것을 방지하기 위해 swap할때 상황을 명시함
            if (UI_Shinmu.instance != null) {
                // Cancels the current charge and reloads it from the incoming unit's demonform
                // gauge, so the gauge reflects the character now in play.
                UI_Shinmu.instance.Cancel();
                UI_Shinmu.instance.AccumCharge((float)unitInfo.demonformGauge_amount);
            }

            /// <summary>
            /// 각 캐릭터의 스킬에 맞는 스킬 게이지 적용
            /// </summary>            
            UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL1);
            // All three skill charges are ended before any is reloaded, so no value from the
            // outgoing character survives. Indices 0 to 2 of the new unit's arrays map to SKILL1
            // to SKILL3.
            UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL2);
            UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL3);

            UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL1, unitInfo.special_skillAmount[0], unitInfo.special_SkillMax[0], false);
            UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL2, unitInfo.special_skillAmount[1], unitInfo.special_SkillMax[1], false);
            UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL3, unitInfo.special_skillAmount[2], unitInfo.special_SkillMax[2], false);
        }
    }
    /// <summary>
    /// The fill drops from 1 to 0 at 1/swapCoolTime per second. Example: with swapCoolTime 5 it
    /// drops 0.2 per second and ends after about 5 seconds. The button is re-enabled afterwards
    /// only when IsCurrentChracterShimu returns false.
    /// </summary>
    IEnumerator StartCoolTime() {
        if (spt_coolTimeSwap != null) spt_coolTimeSwap.enabled = true;
        if (spt_coolTimeSwap != null) spt_coolTimeSwap.fillAmount = 1f;
        while (spt_coolTimeSwap.fillAmount > 0f) {
            spt_coolTimeSwap.fillAmount -= Time.deltaTime * (1f / CharacterManager.instance.swapCoolTime);
            yield return null;
        }
        if(CharacterManager.instance.IsCurrentChracterShimu() == false)
            EnableSwapButton(true);
    }
    /// <summary>
    /// Once per second it calls unitInfoSwap.Swap() and redraws the benched gauge. The loop ends
    /// only when hp reaches maxHp.
    /// </summary>
    IEnumerator StartHeal(UnitData unitInfoSwap) {
        if (hpGageSwap == null)
            yield return null;

        WaitForSeconds delay = new WaitForSeconds(1f);
        while (unitInfoSwap.hp < unitInfoSwap.maxHp) {
            unitInfoSwap.Swap();
            hpGageSwap.fillAmount = (float)unitInfoSwap.hp / (float)unitInfoSwap.maxHp;

            yield return delay;
        }
    }

    /// <summary>
    /// 파라미터에 들어온 캐릭터의 유닛데이타 정보를 갱신합니다
    /// </summary>
    /// <param name="target"></param>
    public void SetCurrentUnitInfoData(GameObject target) {
        // Returns silently when the target or its UnitData is missing. It updates through
        // instance, not this, and unlike the parameterless overload it leaves the level label
        // alone.
        if (target == null)
            return;
        UnitData info = target.GetComponent<UnitData>();
        if (info == null)
            return;
        //hp sp mp 레벨정보들 갱신
        if (instance != null) {
            // isattack is passed as false for refreshes that do not come from a hit.
            instance.SetHp(info.hp, info.maxHp, false);
            instance.SetSp(info.sp, info.maxSp);
            instance.SetMp(info.mp, info.maxMp);
        }

        if (UI_Shinmu.instance != null) {
            if (info != null && info.statusData != null)
                UI_Shinmu.instance.coolTime = info.statusData.GetDemonformLifeTime();
        }
    }
    /// <summary> 현재 캐릭터의 유닛데이타 정보를 갱신 </summary>
    public void SetCurrentUnitInfoData() {
        // Same refresh for CharacterManager's current character, plus the level label when
        // statusData exists.
        GameObject target = CharacterManager.instance.GetCurrentCharacter();
        if (target != null) {
            UnitData info = target.GetComponent<UnitData>();
            //hp sp mp 레벨정보들 갱신
            if (instance != null) {
                instance.SetHp(info.hp, info.maxHp, false);
                instance.SetSp(info.sp, info.maxSp);
                instance.SetMp(info.mp, info.maxMp);
            }


            if (UI_Shinmu.instance != null) {
                if (info != null && info.statusData != null)
                    UI_Shinmu.instance.coolTime = info.statusData.GetDemonformLifeTime();
            }

            if (info.statusData != null) {
                SetLevel(info.statusData.unitLevel);
            }
        }
    }

    /// <summary>
    /// Proflie 이미지를 변경합니다
    /// </summary>
    /// <param name="e_char"></param>
    public void ChangeProfile(E_CHARACTER e_char) {
        // The Dictionary indexer throws KeyNotFoundException for a character that Awake did not
        // add.
        if (spt_face != null) spt_face.spriteName = dic_characterName[e_char];
    }

    public void ChangeProfile_DemonForm(E_CHARACTER e_char) {
        // Looks up the base character table by the enum's integer value and leaves the face
        // unchanged when no row exists.
        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData((int)e_char);
        if (data == null)
            return;

        if (spt_face != null) spt_face.spriteName = data.demonForm_sprite;
    }

    /// <summary>
    /// Swap UI를 Visible합니다
    /// </summary>
    /// <param name="isVisible">Visivle할까요</param>
    public void VisibleSwap(bool isVisible) {
        // Shows or hides the whole SwapInfo child, including the swap gauge and button.
        Transform infoSwap = transform.Find("SwapInfo");
        infoSwap.gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// The cooldown background is shown exactly while the button is disabled.
    /// </summary>
    public void EnableSwapButton(bool isEnabled) {
        btn_swap.isEnabled = isEnabled;
        if (spt_bg_coolTimeSwap != null)
            spt_bg_coolTimeSwap.enabled = !isEnabled;
    }

    /// <summary>
    /// Rebuilds all five slots from the detail packet after a full reset. Values 1 and 2 count
    /// toward CurBallTotal, and any other value clears the slot. The dragonball entries are not
    /// written here and remain zero from ResetBead.
    /// </summary>
    public void ReceivedPacket(MMO.Receive_HeroDetailInfo Info)
    {
        ResetBead();
        for (int i = 0; i < 5; i++)
        {
            int nRecevedBead = Info.detailInfo.bead[i];
            switch (nRecevedBead)
            {
                case 1:
                    SetDragonBall(i, BALL_GRADE.YELLOW);
                    CurBallTotal++;
                    break;
                case 2:
                    SetDragonBall(i, BALL_GRADE.BLUE);
                    CurBallTotal++;
                    break;
                default:
                    SetDragonBall(i, BALL_GRADE.NONE);
                    break;
            }
        }
    }

    /// <summary>
    /// Each slot is cleared through SetDragonBall before its stored value is zeroed. SetDragonBall
    /// skips a slot whose stored value equals the requested grade, so zeroing first would leave a
    /// filled sprite visible.
    /// </summary>
    public void ResetBead() {
        for (int i = 0; i < 5; i++) {
            SetDragonBall(i, BALL_GRADE.NONE);
            dragonball[i] = 0; 
        }
        CurBallTotal = 0;
    }

    /// <summary>
    /// Rejects IDs that are not E_CHARACTER values, logging a warning without changing the display.
    /// The level is written straight to the label, so lbl_level must be assigned.
    /// </summary>
    public void SetWorldUserInfo(int _characterID, int _hp, int _maxHp, int _level) {
        E_CHARACTER charID = (E_CHARACTER)_characterID;
        if (System.Enum.IsDefined(typeof(E_CHARACTER), _characterID) == false) {
            LogMgr.LogWarning(LogEnum.Default, "[UI_UserInfo : SetWorldUserInfo] Not Defined Enum. ID = {0}", _characterID);
            return;
        }

        ChangeProfile(charID);
        SetHp(_hp, _maxHp, false);
        lbl_level.text = _level.ToString();
    }

    /// <summary>
    /// Counts the nonzero entries among the five beads. Example: beads {1,0,2,0,0} give 2.
    /// </summary>
    public int ReceivedPackte_BeadInfo_Count(MMO.Receive_BeadInfo info)
    {
        int nCount = 0;
        for (int i = 0; i < 5; i++)
        {
            int nRecevedBead = info.Bead[i];
            if (nRecevedBead == 0)
                continue;
            nCount++;
        }
        return nCount;
    }
    /// <summary>
    /// Copies values element by element into the preallocated buffer. Only the most recent deferred
    /// packet is kept, and each call overwrites the last.
    /// </summary>
    void SetDelayBeadInfo(MMO.Receive_BeadInfo _info) {
        for (int i = 0; i < 5; i++) {
            Delay_BeadInfo.Bead[i] = _info.Bead[i];
        }
    }

    /// <summary>
    /// Defers the packet while the full-set effect plays. It also defers when the packet has fewer
    /// filled slots than CurBallTotal. Example: CurBallTotal is 3 and the packet fills 2, so the
    /// packet is buffered and waits for the replay in _Item_AppearEffect.
    /// </summary>
    public void ReceivedPacket(MMO.Receive_BeadInfo info)
    {
        if (bFx_Playing) {
            SetDelayBeadInfo(info);
            return;
        }
        if (CurBallTotal != 0 && CurBallTotal > ReceivedPackte_BeadInfo_Count(info))
        {
            SetDelayBeadInfo(info);
            return;
        }
       
        // Only slots whose value differs from dragonball are touched. Each newly filled slot
        // raises CurBallTotal.
        for (int i = 0; i < 5; i++)
        {
            int nRecevedBead = info.Bead[i];
            if (nRecevedBead == dragonball[i])
                continue;

            switch (nRecevedBead)
            {
                case 1:
                    SetDragonBall(i, BALL_GRADE.YELLOW);
                    dragonball[i] = nRecevedBead;
                    CurBallTotal++;
                    break;
                case 2:
                    SetDragonBall(i, BALL_GRADE.BLUE);
                    dragonball[i] = nRecevedBead;
                    CurBallTotal++;
                    break;
                default:
                    SetDragonBall(i, BALL_GRADE.NONE);
                    dragonball[i] = nRecevedBead;
                    break;
            }
        }
    }
    /// <summary>
    /// Marks the effect as playing and fills slot 4 with the given grade. It then starts two
    /// timers: one at 4 seconds that shows the full effect and clears the slots, and one at 6
    /// seconds that shows the received item and replays any deferred packet.
    /// </summary>
    public void SetLastDragonBall(int grade)
    {
        bFx_Playing = true;
        int nRecevedBead = grade;
        switch (nRecevedBead)
        {
            case 1:
                SetDragonBall(4, BALL_GRADE.YELLOW);
                dragonball[4] = grade;
                CurBallTotal++;
                break;
            case 2:
                SetDragonBall(4, BALL_GRADE.BLUE);
                dragonball[4] = grade;
                CurBallTotal++;
                break;
            default:
                SetDragonBall(4, BALL_GRADE.NONE);
                break;
        }
        DisappearEffect();
        DisappearEffect2();
    }
    /// <summary>
    /// Indexes of DRAGONBALL_MAX or more are ignored. A grade equal to the slot's stored value is
    /// skipped, so callers update dragonball only after this call.
    /// </summary>
    public void SetDragonBall(int ballIndex, BALL_GRADE grade)
    {
        if (ballIndex >= DRAGONBALL_MAX)
            return;

        Transform info = this.transform.Find("Info");
        if (info )
        {
            string name = "spt_QuestStone_" + ballIndex;
            Transform parent = info.Find(name.ToString());
            if (parent )
            {
                UISprite BallSprite = parent.GetComponent<UISprite>();
                if(BallSprite && (int)grade != dragonball[ballIndex])
                {
                    switch ((int)grade) {
                        // Clearing hides the sprite and both get effects immediately, with no
                        // delay.
                        case 0:
                            BallSprite.enabled = false;

                            Transform yellowFxOff = parent.Find("FX_UI_QuestStoneGet_Yellow");
                            yellowFxOff.gameObject.SetActive(false);
                            Transform purpleFxOff = parent.Find("FX_UI_QuestStoneGet_PurPle");
                            purpleFxOff.gameObject.SetActive(false);
                            break;
                        case 1:        
                            // Sets the sprite name but leaves the sprite disabled.
                            // _DrabonBallEffect enables it after its delays.
                            BallSprite.spriteName = "icon_quest_stone_01";
                            Transform yellowFx = parent.Find("FX_UI_QuestStoneGet_Yellow");
                            if (yellowFx) {
                                StartCoroutine(_DrabonBallEffect(yellowFx.gameObject, BallSprite));
                            }
                            break;
                        case 2:
                            BallSprite.spriteName = "icon_quest_stone_02";
                            Transform PurpleFx = parent.Find("FX_UI_QuestStoneGet_PurPle");
                            if (PurpleFx) {
                                StartCoroutine(_DrabonBallEffect(PurpleFx.gameObject, BallSprite));
                            }
                            break;
                        default:
                            break;
                    }
                }           
            }        
        }
    }

    /// <summary>
    /// Shows the effect object after 2 seconds and the bead sprite 2 seconds after that, so a bead
    /// appears about 4 seconds after it is set.
    /// </summary>
    public IEnumerator _DrabonBallEffect(GameObject fx_obj, UISprite effectSprite)
    {
        yield return new WaitForSeconds(2.0f);
        fx_obj.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        effectSprite.enabled = true;
    }

    /// <summary>
    /// After the delay it shows the full-set effect and hides slot 0 after 0.01 seconds and slots 1
    /// to 4 after 0.03 seconds each. All of these start together, so the delays are not cumulative.
    /// </summary>
    public IEnumerator _WaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        FXDragonball_Full.SetActive(true);
        StartCoroutine(_DrabonBall_DisappearEffect(0, 0.01f));
        StartCoroutine(_DrabonBall_DisappearEffect(1, 0.03f));
        StartCoroutine(_DrabonBall_DisappearEffect(2, 0.03f));
        StartCoroutine(_DrabonBall_DisappearEffect(3, 0.03f));
        StartCoroutine(_DrabonBall_DisappearEffect(4, 0.03f));
    }
    public void DisappearEffect() {
        //last Dragon ball 획득 후 Full effect
        StartCoroutine(_WaitTime(4f));
    }

    /// <summary>
    /// Hides both get effects and the sprite of one slot without touching dragonball or
    /// CurBallTotal. ResetBead in _Item_AppearEffect clears those.
    /// </summary>
    public IEnumerator _DrabonBall_DisappearEffect(int ballIndex, float time)
    {
        yield return new WaitForSeconds(time);

        Transform root = transform.Find("Info");
        if (root)
        {
            string name = "spt_QuestStone_" + ballIndex;
            Transform parent = root.Find(name.ToString());
            if (parent)
            {
                UISprite ball_Sprite = parent.GetComponent<UISprite>();
                if (ball_Sprite)
                {
                    Transform fx_purple = parent.Find("FX_UI_QuestStoneGet_PurPle");
                    fx_purple.gameObject.SetActive(false);
                    Transform fx_yellow = parent.Find("FX_UI_QuestStoneGet_Yellow");
                    fx_yellow.gameObject.SetActive(false);
                    ball_Sprite.enabled = false;
                }
            }
        }
    }

    public void DisappearEffect2()
    {
        // Starts the 6-second timer, which ends 2 seconds after the 4-second full-effect timer
        // that DisappearEffect started.
        StartCoroutine(_Item_AppearEffect(6.0f));
    }
    public IEnumerator _Item_AppearEffect(float time)
    {
        yield return new WaitForSeconds(time);
        // ResetBead runs before the flag is cleared and the buffer is replayed. This makes
        // CurBallTotal zero, so ReceivedPacket does not defer the replayed packet again.
        UI_Inven_mmo.instance.Display_ReceivedItem();
        ResetBead();
        FXDragonball_Full.SetActive(false);
        bFx_Playing = false;
        ReceivedPacket(Delay_BeadInfo);
    }

    public void Display_PartyHost(bool _visible) {
        // Looks up the host marker under Info and shows or hides it.
        GameObject obj = transform.Find("Info/spt_host").GetComponent<Transform>().gameObject;
        if (obj == null) {
            return;
        }

        obj.SetActive(_visible);
    }

    public void BtnPKModeChange(int _pkMode) {
        // Only sends the request. The display changes when the reply reaches ReceivePKModeChange.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Hero_PKMode(MMO.WorldMap_CM_Protocol.FIELD_CM_HERO_PKMODE, _pkMode));        
    }

    public void ReceivePKModeChange(int _pkMode) {
        // Quits the application when no local player controller exists. Otherwise it updates the
        // display.
        WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
        if (pc == null) {
            Application.Quit();
            return;
        }
        ChangePKMode(_pkMode);
    }

    public void ChangePKMode(int _pkMode) {
        // Each missing piece logs a warning and stops. The icon is set before the label lookup, so
        // a missing label leaves the new icon shown with the old text and cursor.
        Transform btn = this.transform.Find("PK_Mode/btn_ModeChange");
        if (btn == null) {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Pk Mode State Button. path = {Pk_Mode/spt_Background/lbl_CurrentMode}");
            return;
        }

        Transform sptCurrentMode = btn.Find("spt_PKModeIcon");
        if (sptCurrentMode == null) {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Mode Icon Transform.");
            return;
        }

        UISprite sprite = sptCurrentMode.GetComponent<UISprite>();
        if (sprite == null) {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Mode Icon Sprite");
            return;
        }

        sprite.spriteName = GetPKModeSpriteName(_pkMode);

        UILabel lblState = btn.GetComponentInChildren<UILabel>();
        if (lblState == null) {
            LogMgr.LogWarning(LogEnum.Default, "Not Found UILabel");
            return;
        }

        lblState.color = GetPkStateColor(_pkMode);
        lblState.text = GetPkStateText(_pkMode);

        PkModeSelectCurser(_pkMode);
    }
    /// <summary>
    /// Unknown modes fall back to the Normal_Mode icon.
    /// </summary>
    private string GetPKModeSpriteName(int _pkMode) {
        string spriteName = string.Empty;
        switch (_pkMode) {
            case (int)WorldMap_PlayData.PKMode.Normal_Mode:
                spriteName = "icon_status_01";
                break;
            case (int)WorldMap_PlayData.PKMode.Judge_Mode:
                spriteName = "icon_status_02";
                break;
            case (int)WorldMap_PlayData.PKMode.Party_Mode:
                spriteName = "icon_status_03";
                break;
            case (int)WorldMap_PlayData.PKMode.Murderer_Mode:
                spriteName = "icon_status_04";
                break;
            default:
                spriteName = "icon_status_01";
                break;
        }

        return spriteName;
    }

    private Color GetPkStateColor(int _pkMode) {
        switch (_pkMode) {
            // Judge_Mode uses the party color and Party_Mode uses the guild color.
            case (int)WorldMap_PlayData.PKMode.Normal_Mode:
                return CommonData.color_pk_state_normal;
            case (int)WorldMap_PlayData.PKMode.Judge_Mode:
                return CommonData.color_pk_state_party;
            case (int)WorldMap_PlayData.PKMode.Party_Mode:
                return CommonData.color_pk_state_guild;
            case (int)WorldMap_PlayData.PKMode.Murderer_Mode:
                return CommonData.color_pk_state_murderer;
            default:
                return CommonData.color_pk_state_normal;
        }
    }

    private string GetPkStateText(int _pkMode) {
        // Returns a fixed label per mode, and unknown modes get the Normal_Mode label.
        switch (_pkMode) {
            case (int)WorldMap_PlayData.PKMode.Normal_Mode:
                return "평화";
            case (int)WorldMap_PlayData.PKMode.Judge_Mode:
                return "심판";
            case (int)WorldMap_PlayData.PKMode.Party_Mode:
                return "결의";
            case (int)WorldMap_PlayData.PKMode.Murderer_Mode:
                return "살의";
            default:
                return "평화";
        }
    }

    private void PkModeSelectCurser(int _pkMode) {
        // Unknown modes leave findPath empty.
        string findPath = string.Empty;
        switch (_pkMode) {
            case (int)WorldMap_PlayData.PKMode.Normal_Mode:
                findPath = "PK_Mode/SelectWindow/btn_PKMode_Normal";
                break;
            case (int)WorldMap_PlayData.PKMode.Judge_Mode:
                findPath = "PK_Mode/SelectWindow/btn_PKMode_Judgement";
                break;
            case (int)WorldMap_PlayData.PKMode.Party_Mode:
                findPath = "PK_Mode/SelectWindow/btn_PKMode_ParyAndGuild";
                break;
            case (int)WorldMap_PlayData.PKMode.Murderer_Mode:
                findPath = "PK_Mode/SelectWindow/btn_PKMode_Murderer";
                break;
            default:
                break;
        }

        Transform trShowPos = this.transform.Find(findPath);
        if (trShowPos == null) {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Child Transform. path = {0}", findPath);
            return;
        }

        Transform trSelectFrame = this.transform.Find("PK_Mode/SelectWindow/spt_SelectFrame");
        if (trSelectFrame == null) {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Curser Transform");
            return;
        }

        // Moves the selection frame to the world position of the chosen mode's button.
        trSelectFrame.transform.position = trShowPos.position;
    }

    public void OnClickPkStateChange() {
        // Loads the PkMode prefab through the asset bundle manager, parents it under UI_WorldMap,
        // resets its position and scale, then calls Initialize. A null load returns before any of
        // that.
        GameObject inst = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/PkMode")) as GameObject;
        if (inst == null) {
            return;
        }

        inst.transform.parent = UI_WorldMap.instance.transform;
        inst.transform.position = Vector3.zero;
        inst.transform.localScale = Vector3.one;

        UI_WorldMap_PK pk = inst.GetComponent<UI_WorldMap_PK>();
        pk.Initialize();
    }

    public void OnClickPKModePeaceMode() {
        // Each of the four click handlers sends one fixed mode through BtnPKModeChange.
        BtnPKModeChange((int)WorldMap_PlayData.PKMode.Normal_Mode);
    }
    public void OnClickPKModeJudgementMode() {
        BtnPKModeChange((int)WorldMap_PlayData.PKMode.Judge_Mode);
    }
    public void OnClickPKModePartyAndGuild() {
        BtnPKModeChange((int)WorldMap_PlayData.PKMode.Party_Mode);
    }
    public void OnClickPKModeMurdererMode() {
        BtnPKModeChange((int)WorldMap_PlayData.PKMode.Murderer_Mode);
    }
}
