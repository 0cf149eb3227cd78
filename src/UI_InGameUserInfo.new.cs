/*
 * Drives the in-game profile panel for the active character and its swap partner: icon, level, HP
 * gauges, low-HP warnings, battle power and the swap button. Awake fills two sprite-name maps from
 * the resource table, looks up and hides widgets, and binds one handler per in-game event object,
 * so other code drives this panel only through EventManager events. HP changes go through SetHp or
 * SetHp_Sub, which move the front gauge at once and let a back gauge drain toward it in a
 * coroutine. A swap event slides the swap panel and, half a second later, refreshes both
 * characters, starts the swap cooldown and heals the partner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EventManager_Define;
using static CharacterManager;
using static EventManager;
using static CommonClass;

/// <summary>
/// 파   일 : UI_InGameUserInfo.cs
/// 
/// 기능     : 프로필 이미지, HP, 레벨, Part전투력 
///            프로필 클릭하면 스왑이 일어나게 한다
/// </summary>
public class UI_InGameUserInfo : MonoBehaviour
{
    /// <summary>
    /// Large profile sprite per character. Keys are the five characters added in Awake, so an
    /// indexer lookup with any other E_CHARACTER throws KeyNotFoundException.
    /// </summary>
    Dictionary<E_CHARACTER, string> dic_characterName = new Dictionary<E_CHARACTER, string>();
    /// <summary>
    /// Sprite for the swap icon and swap button. When the table row exists it holds the same name
    /// as dic_characterName; only some fallback names differ.
    /// </summary>
    Dictionary<E_CHARACTER, string> dic_characterNameSwap = new Dictionary<E_CHARACTER, string>();

    NGUIContainer ui_container;

    /// <summary>
    /// Payload for the Swap event. _Swap puts to on the main icon and from on the swap icon and
    /// button.
    /// </summary>
    public class EventParamSwap : EventManager.EventParam
    {
        public E_CHARACTER from;
        public E_CHARACTER to;

        public void SetInfo(E_CHARACTER from_, E_CHARACTER to_)
        {
            from = from_;
            to = to_;
        }
    }

    /// <summary>
    /// Payload for both buff-icon events; id keys the status table and UI_Buff, and the unregister
    /// handler reads only id.
    /// </summary>
    public class EventParamRegisterBuffIcon : EventManager.EventParam
    {
        public int id;
        public float time;
        public float value;


        /// <summary>
        /// time and value default to 0, which suits the unregister event that needs only an id.
        /// </summary>
        public void SetInfo(int id_, float time_ = 0.0f, float value_ = 0.0f)
        {
            id = id_;
            time = time_;
            value = value_;
        }
    }

    /// <summary>
    /// Payload for UpdateBattlePower; sub true writes the swap partner's combat label instead of
    /// the main one.
    /// </summary>
    public class EventParamUpdateBattlePower : EventManager.EventParam
    {
        public int battlePower;
        public bool sub;

        public void SetInfo(int _battlePower, bool _sub)
        {
            battlePower = _battlePower;
            sub = _sub;
        }
    }

    /// <summary>
    /// Child paths resolved by NGUIContainer under this transform. Gauge 1 is the front fill that
    /// jumps to the new HP, and gauge 2 is the back fill that drains after it.
    /// </summary>
    private const string SPT_CHARACTER_ICON = "SpriteCharacterIcon";
    private const string SPT_HP_GAUGE_1 = "SpriteHPGauge1";
    private const string SPT_HP_GAUGE_2 = "SpriteHPGauge2";
    private const string SPT_HP_GAUGE_WARNING = "SpriteHPGaugeWarning";
    private const string SPT_WARNING = "SpriteWarning";

    private const string LB_LEVEL = "LabelLevel";
    private const string LB_HP = "LabelHp";
    private const string LB_COMBAT = "LabelCombat";

    /// <summary>
    /// The matching widgets for the swap partner sit under SwapInfo, with its HP gauges and label
    /// inside SpriteHPFrame.
    /// </summary>
    private const string SPT_HP_SWAP_1 = "SwapInfo/SpriteHPFrame/SpriteHPGauge1";
    private const string SPT_HP_SWAP_2 = "SwapInfo/SpriteHPFrame/SpriteHPGauge2";
    private const string SPT_CHARACTER_ICON_SWAP = "SpriteCharacterIconSwap";
    private const string SPT_COOL_TIME = "SpriteCoolTime";
    private const string SPT_COOL_TIME_BG = "SpriteCoolTimeBG";

    private const string LB_HP_SWAP = "SwapInfo/SpriteHPFrame/LabelHp";
    private const string LB_LEVEL_SWAP = "SwapInfo/SpriteLevel/LabelLevel";
    private const string LB_COMBAT_SWAP = "SwapInfo/SpriteCombat/LabelCombat";
    private const string SPT_WARNING_SWAP = "SwapInfo/SpriteWarning";
    private const string SPT_HP_GAUGE_WARNING_SWAP = "SwapInfo/SpriteHPFrame/SpriteHPGaugeWarning";


    private const string BT_SWAP = "SwapButton";
    private const string TP_INFO = "Info";
    private const string TP_INFO_SWAP = "SwapInfo";



    /// <summary>
    /// Buff register and unregister events are dropped while this is null.
    /// </summary>
    public UI_Buff buffCon = null;

    private void Awake()
    {
        // Each entry uses the table row's spriteName when GetData returns a row, and otherwise a
        // fixed fallback sprite name.
        dic_characterName.Add(E_CHARACTER.BOW, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.BOW_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.BOW_MAIN).spriteName : "character_profile_001_big");
        dic_characterName.Add(E_CHARACTER.LONG_SWARD, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SWORD_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SWORD_MAIN).spriteName : "character_profile_002_big");
        dic_characterName.Add(E_CHARACTER.SHINMU, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ASSASSIN_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ASSASSIN_MAIN).spriteName : "character_profile_003_big");
        dic_characterName.Add(E_CHARACTER.Macho, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ARROIR_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ARROIR_MAIN).spriteName : "character_profile_003_big");
        dic_characterName.Add(E_CHARACTER.SORCERER, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SORCERER_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SORCERER_MAIN).spriteName : "character_profile_003_big");

        dic_characterNameSwap.Add(E_CHARACTER.BOW, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.BOW_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.BOW_MAIN).spriteName : "character_profile_001_mini");
        dic_characterNameSwap.Add(E_CHARACTER.LONG_SWARD, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SWORD_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SWORD_MAIN).spriteName : "character_profile_002_mini");
        dic_characterNameSwap.Add(E_CHARACTER.SHINMU, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ASSASSIN_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ASSASSIN_MAIN).spriteName : "character_profile_003_big");
        dic_characterNameSwap.Add(E_CHARACTER.Macho, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ARROIR_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.ARROIR_MAIN).spriteName : "character_profile_003_big");
        dic_characterNameSwap.Add(E_CHARACTER.SORCERER, (TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SORCERER_MAIN) != null) ? TableManager.instance.tableResources.GetData((int)BUNDLE_ID.SORCERER_MAIN).spriteName : "character_profile_003_big");

        ui_container = new NGUIContainer(transform);
        ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON);
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_1);
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_2);
        ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_1);
        ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_2);
        ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON_SWAP);

        // Warnings, cooldown overlays and both info tweens start hidden or disabled; SetHp,
        // EnableSwapButton and _Swap switch them on when needed.
        ui_container.GetNGUI<UISprite>(SPT_WARNING).enabled = false;
        ui_container.GetNGUI<UISprite>(SPT_WARNING_SWAP).enabled = false;
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING).enabled = false;
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING_SWAP).enabled = false;

        ui_container.GetNGUI<UISprite>(SPT_COOL_TIME).enabled = false;
        ui_container.GetNGUI<UISprite>(SPT_COOL_TIME_BG).enabled = false;

        ui_container.GetNGUI<UIButton>(BT_SWAP);
        ui_container.GetNGUI<TweenPosition>(TP_INFO);
        ui_container.GetNGUI<TweenPosition>(TP_INFO).enabled = false;
        ui_container.GetNGUI<TweenPosition>(TP_INFO_SWAP).enabled = false;

		ui_container.GetNGUI<UILabel>("Info/SpriteCombat/Label").text = CommonMethod.GetLocalText("IDS_Status_Power");
		ui_container.GetNGUI<UILabel>("SwapInfo/SpriteCombat/Label").text = CommonMethod.GetLocalText("IDS_Status_Power");

        // Each event object below gets one handler for InGameManager's Game event, so a sender
        // selects the panel action by the event object id it targets.
        EventManager.EventObject event_object = null;
        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.Swap, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventSwap, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.VisibleSwap, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventVisibleSwap, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.EnableSwapButton, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventEnableSwapButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.SetCurrentUnitInfoData, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventSetCurrentUnitInfoData, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.SetHP, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventSetHP, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.SetHP_Sub, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventSetHP_Sub, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.RegisterBuffIcon, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventRegisterBuffIcon, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.UnRegisterBuffIcon, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventUnRegisterBuffIcon, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.ChangeProfile, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventChangeProfile, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.ChangeProfileDemonForm, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventChangeProfileDemonForm, true);

        event_object = EventManager.instance.CreateEventObject((int)EventManager.RootEventObject.InGame, (int)InGameEventObject.UpdateBattlePower, gameObject);
        event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameEvent.Game, EventUpdateBattlePower, true);
    }


    private void Start()
    {
        if (CharacterManager.instance != null)
        {
            CharacterManager.CharacterInfo info = null;
            // A missing current or swap character gives a blank sprite name instead of a
            // dictionary lookup.
            ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON).spriteName = ((info = CharacterManager.instance.GetCurrentCharacterInfo()) != null) ? dic_characterName[info.e_character] : " ";
            ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON_SWAP).spriteName = ((info = CharacterManager.instance.GetCurrentSwapCharacterInfo()) != null) ? dic_characterName[info.e_character] : " ";
            // info still holds the swap character from the line above, so the button shows the
            // swap partner's small sprite, or a blank if there is none.
            SetBtnSwapSprite((info != null) ? (dic_characterNameSwap[info.e_character]) : " ");

            if (TutorialManager.instance != null)
            {
                if (TutorialManager.instance.IsTutorial() == true)
                {
                    //버프UI를 꺼준다.
                    base.transform.Find("Top_Left/Buff").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the main panel from the current character, and the swap panel from the swap
    /// character if there is one. A null target means the current character. A target that is not
    /// the current character is ignored, so HP or data events for the benched unit change nothing
    /// here.
    /// </summary>
    private void SetCurrentUnitInfoData(GameObject target = null)
    {
        GameObject obj = target;
        if (obj == null)
        {
            obj = CharacterManager.instance.GetCurrentCharacter();
            if (obj == null)
            {
                return;
            }
        }

        if (obj == null || obj != CharacterManager.instance.GetCurrentCharacter())
        {
            return;
        }

        UnitData unitInfo = obj.GetComponent<UnitData>();
        if (unitInfo == null)
        {
            return;
        }

        ui_container.GetNGUI<UILabel>(LB_LEVEL).text = unitInfo.statusData.unitLevel.ToString();
        ui_container.GetNGUI<UILabel>(LB_COMBAT).text = CommonMethod.GetCommaText((int)unitInfo.statusData.GetTotalPower(true));
        // isattack false lets the gauge rise as well as fall, so a refresh also shows healing.
        SetHp(unitInfo.hp, unitInfo.maxHp, false);

        if (CharacterManager.instance.GetSwapCharacter() != null)
        {
            UnitData subInfo = CharacterManager.instance.GetSwapCharacter().GetComponent<UnitData>();
            if (subInfo != null)
            {
                // The swap side sets only its front gauge and texts here; its back gauge and
                // warning sprites keep their previous state.
                ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_1).fillAmount = (float)subInfo.hp / (float)subInfo.maxHp;
                ui_container.GetNGUI<UILabel>(LB_HP_SWAP).text = CommonMethod.GetCommaText(subInfo.hp) + "/" + CommonMethod.GetCommaText(subInfo.maxHp);
                ui_container.GetNGUI<UILabel>(LB_LEVEL_SWAP).text = subInfo.statusData.unitLevel.ToString();
                ui_container.GetNGUI<UILabel>(LB_COMBAT_SWAP).text = CommonMethod.GetCommaText((int)subInfo.statusData.GetTotalPower(true));
            }
        }

        // The Shinmu UI cooldown takes the current unit's demon-form lifetime.
        if (UI_Shinmu.instance != null && unitInfo != null && unitInfo.statusData != null)
            UI_Shinmu.instance.coolTime = unitInfo.statusData.GetDemonformLifeTime ();
    }

    /// <summary>
    /// All four button states share one sprite, so the button looks the same when pressed, hovered
    /// or disabled.
    /// </summary>
    private void SetBtnSwapSprite(string spriteName_)
    {
        ui_container.GetNGUI<UIButton>(BT_SWAP).normalSprite = spriteName_;
        ui_container.GetNGUI<UIButton>(BT_SWAP).pressedSprite = spriteName_;
        ui_container.GetNGUI<UIButton>(BT_SWAP).hoverSprite = spriteName_;
        ui_container.GetNGUI<UIButton>(BT_SWAP).disabledSprite = spriteName_;
    }

    private void EnableSwapButton(bool enable_)
    {
        ui_container.GetNGUI<UIButton>(BT_SWAP).isEnabled = enable_;
        // The cooldown background shows exactly while the button is disabled.
        ui_container.GetNGUI<UISprite>(SPT_COOL_TIME_BG).enabled = !enable_;
    }

    /// <summary>
    /// After a 0.5 s pause, the back gauge drains at 1.0 fill per second until it is no longer
    /// above the front gauge. For example, going from 0.8 to 0.5 takes about 0.3 s, and the last
    /// frame's step can leave it slightly below the front gauge.
    /// </summary>
    IEnumerator ReduceHpGage()
    {
        yield return new WaitForSeconds(0.5f);

        while (ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_2).fillAmount - ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_1).fillAmount > 0)
        {
            ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_2).fillAmount -= Time.deltaTime;

            yield return null;
        }
    }

    /// <summary>
    /// The same delayed drain for the swap partner's back gauge against its front gauge.
    /// </summary>
    IEnumerator ReduceHpGage_Sub()
    {
        yield return new WaitForSeconds(0.5f);

        while (ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_2).fillAmount - ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_1).fillAmount > 0)
        {
            ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_2).fillAmount -= Time.deltaTime;

            yield return null;
        }
    }

    /// <summary>
    /// Shows hp/hpMax as text and as a fraction. back is true when the new fraction is above the
    /// front gauge, and with isattack true such a rise is ignored apart from the label. For
    /// example, with the front at 0.8 and hp 50 of 100, the front and warning fills become 0.5 and
    /// the back gauge drains from 0.8. An hpMax of 0 gives an infinite or NaN fraction in float
    /// division.
    /// </summary>
    void SetHp(int hp, int hpMax, bool isattack = true)
    {
        ui_container.GetNGUI<UILabel>(LB_HP).text = CommonMethod.GetCommaText(hp) + "/" + CommonMethod.GetCommaText(hpMax);
        float percent = (float)hp / (float)hpMax;

        bool back = ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_1).fillAmount < percent;
        if (back && isattack)
        {
            return;
        }

        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_1).fillAmount = percent;
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING).fillAmount = percent;
        // A rise snaps the back gauge up with the front, because there is nothing to drain.
        if (back)
        {
            ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_2).fillAmount = percent;
        }
        else
        {
            // StartCoroutine cannot run on an inactive object, so the drain is skipped then.
            // Stopping first means a new hit restarts the 0.5 s pause instead of stacking a second
            // drain.
            if (gameObject.activeSelf == true)
            {
                StopCoroutine("ReduceHpGage");
                StartCoroutine("ReduceHpGage");
            }
        }

        // The warning icon and overlay show at 30% HP or less; for example, 30 of 100 shows them
        // and 31 of 100 hides them.
        bool visible = percent <= 0.3f ? true : false;
        ui_container.GetNGUI<UISprite>(SPT_WARNING).enabled = visible;
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING).enabled = visible;
    }

    /// <summary>
    /// Mirror of SetHp for the swap partner, using the SwapInfo widgets and ReduceHpGage_Sub.
    /// </summary>
    void SetHp_Sub(int hp, int hpMax, bool isattack = true)
    {
        ui_container.GetNGUI<UILabel>(LB_HP_SWAP).text = CommonMethod.GetCommaText(hp) + "/" + CommonMethod.GetCommaText(hpMax);
        float percent = (float)hp / (float)hpMax;

        bool back = ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_1).fillAmount < percent;
        if (back && isattack)
        {
            return;
        }

        ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_1).fillAmount = percent;
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING_SWAP).fillAmount = percent;
        if (back)
        {
            ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_2).fillAmount = percent;
        }
        else
        {
            if (gameObject.activeSelf == true)
            {
                StopCoroutine("ReduceHpGage_Sub");
                StartCoroutine("ReduceHpGage_Sub");
            }
        }

        bool visible = percent <= 0.3f ? true : false;
        ui_container.GetNGUI<UISprite>(SPT_WARNING_SWAP).enabled = visible;
        ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING_SWAP).enabled = visible;
    }

    /// <summary>
    /// Disables the swap button and replays the swap panel tween from its start. After 0.5 s it
    /// refreshes both panels, then shows the incoming character's large icon on the main slot and
    /// the outgoing character's small sprite on the swap icon and button.
    /// </summary>
    IEnumerator _Swap(E_CHARACTER e_from, E_CHARACTER e_to)
    {
        EnableSwapButton(false);

        ui_container.GetNGUI<TweenPosition>(TP_INFO_SWAP).enabled = true;
        ui_container.GetNGUI<TweenPosition>(TP_INFO_SWAP).ResetToBeginning();
        ui_container.GetNGUI<TweenPosition>(TP_INFO_SWAP).PlayForward();

        yield return new WaitForSeconds(0.5f);

        SetCurrentUnitInfoData();

        ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON).spriteName = dic_characterName[e_to];
        ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON_SWAP).spriteName = dic_characterNameSwap[e_from];
        SetBtnSwapSprite(dic_characterNameSwap[e_from]);

        // unitInfoSwap is whichever unit CharacterManager now reports as the swap partner;
        // StartHeal refills it.
        UnitData unitInfoSwap = CharacterManager.instance.GetSwapCharacter().GetComponent<UnitData>();

        GameObject c = CharacterManager.instance.GetCurrentCharacter();

        if (c != null)
        {
            UnitData unitInfo = c.GetComponent<UnitData>();
            float percent = (float)unitInfo.hp / (float)unitInfo.maxHp;
            // Unlike SetHp, both front and back gauges are set at once, so no drain plays across a
            // swap. The warning threshold here is 10% of HP, not 30%.
            ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_1).fillAmount = percent;
            ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_2).fillAmount = percent;
            ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING).fillAmount = percent;

            bool visible = percent <= 0.1f ? true : false;
            ui_container.GetNGUI<UISprite>(SPT_HP_GAUGE_WARNING).enabled = visible;
            ui_container.GetNGUI<UISprite>(SPT_WARNING).enabled = visible;

            // The cooldown and heal coroutines are handed to Main.instance instead of being
            // started on this component.
            Main.instance.StartCoroutine(StartCoolTime);
            Main.instance.StartCoroutine(StartHeal, unitInfoSwap);

            // 무기교체했을시 신무 변신중지.
            if (UI_Shinmu.instance != null)
            {
                UI_Shinmu.instance.Cancel();
                // The incoming unit's stored demon-form gauge becomes the starting Shinmu charge.
                UI_Shinmu.instance.AccumCharge((float)unitInfo.demonformGauge_amount);
            }

            // 무기교체했을시 스페셜스킬 쿨 초기화.
            UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL1);
            UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL2);
            UI_Buttons.instance.EndSkillSpecialCharge(E_BUTTONS.SKILL3);
            // Each skill's special charge is first ended, then refilled from the incoming unit's
            // stored amount and maximum at indices 0 to 2.
            UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL1, unitInfo.special_skillAmount[0], unitInfo.special_SkillMax[0], false);
            UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL2, unitInfo.special_skillAmount[1], unitInfo.special_SkillMax[1], false);
            UI_Buttons.instance.AccumSkillSpecialCharge(E_BUTTONS.SKILL3, unitInfo.special_skillAmount[2], unitInfo.special_SkillMax[2], false);
        }
    }

    /// <summary>
    /// Shows the cooldown overlay full and empties it at 1/swapCoolTime fill per second, so a
    /// swapCoolTime of 5 takes about 5 s. Afterward the button is re-enabled unless
    /// IsCurrentChracterShimu returns true.
    /// </summary>
    IEnumerator StartCoolTime()
    {
        ui_container.GetNGUI<UISprite>(SPT_COOL_TIME).enabled = true;
        ui_container.GetNGUI<UISprite>(SPT_COOL_TIME).fillAmount = 1.0f;

        while (ui_container.GetNGUI<UISprite>(SPT_COOL_TIME).fillAmount > 0)
        {
            ui_container.GetNGUI<UISprite>(SPT_COOL_TIME).fillAmount -= Time.deltaTime * (1.0f / CharacterManager.instance.swapCoolTime);
            yield return null;
        }

        if (CharacterManager.instance.IsCurrentChracterShimu() == false)
        {
            EnableSwapButton(true);
        }
    }

    /// <summary>
    /// Calls Swap on the benched unit once a second and mirrors its HP on the swap front gauge
    /// while hp is below maxHp. A unit already at full HP gets no call, and the loop ends only when
    /// hp is no longer below maxHp.
    /// </summary>
    IEnumerator StartHeal(UnitData unitInfoSwap)
    {
        WaitForSeconds delay = new WaitForSeconds(1.0f);

        while (unitInfoSwap.hp < unitInfoSwap.maxHp)
        {
            unitInfoSwap.Swap();
            ui_container.GetNGUI<UISprite>(SPT_HP_SWAP_1).fillAmount = (float)unitInfoSwap.hp / (float)unitInfoSwap.maxHp;

            yield return delay;
        }

        yield break;
    }

    void EventSwap(EventParam param_)
    {
        // Payloads that are not EventParamSwap are ignored.
        EventParamSwap event_param = param_ as EventParamSwap;
        if (event_param == null) return;

        StartCoroutine(_Swap(event_param.from, event_param.to));
    }

    void EventVisibleSwap(EventParam param_)
    {
        Transform trans = transform.Find(TP_INFO_SWAP);
        // param must be a boxed bool; the whole SwapInfo child is switched on or off, not just its
        // tween.
        trans.gameObject.SetActive((bool)param_.param);
    }

    void EventEnableSwapButton(EventParam param_)
    {
        EnableSwapButton((bool)param_.param);
    }

    void EventSetCurrentUnitInfoData(EventParam param_)
    {
        // A null param, or one that is not a GameObject, falls back to the current character.
        SetCurrentUnitInfoData(param_.param as GameObject);
    }

    void EventSetHP(EventParam param_)
    {
        GameObject obj = param_.param as GameObject;
        if (obj == null)
        {
            return;
        }

        UnitData unitInfo = obj.GetComponent<UnitData>();
        if (unitInfo == null)
        {
            return;
        }

        // isattack false lets an HP event also show healing; a missing object or UnitData is
        // ignored.
        SetHp(unitInfo.hp, unitInfo.maxHp, false);
    }

    void EventSetHP_Sub(EventParam param_)
    {
        GameObject obj = param_.param as GameObject;
        if (obj == null)
        {
            return;
        }

        UnitData unitInfo = obj.GetComponent<UnitData>();
        if (unitInfo == null)
        {
            return;
        }

        SetHp_Sub(unitInfo.hp, unitInfo.maxHp, false);
    }

    /// <summary>
    /// Builds the buff description from the status table. Type "value" shows the value truncated to
    /// int (12.7 gives 12), and any other type shows it times 0.01 (250 gives 2.5). With no table
    /// row, the icon is still registered with an empty description.
    /// </summary>
    void EventRegisterBuffIcon(EventParam param_)
    {
        var args = param_ as EventParamRegisterBuffIcon;
        if (buffCon != null && args != null)
        {
            string[] args_value = new string[1];
            string data = string.Empty;
            var item = TableManager.instance.tableDataStatusID.GetData(args.id);
            if (item != null)
            {
                if (item.type.Equals("value"))
                {
                    args_value[0] = ((int)args.value).ToString();
                }
                else
                {
                    args_value[0] = (args.value * 0.01f).ToString();
                }

                data = CommonMethod.GetLocalText(item.desc, args_value);
            }

            buffCon.RegisterBuffIcon(args.id, args.time, args.value, data);
        }
    }

    void EventUnRegisterBuffIcon(EventParam param_)
    {
        // Unregistering reuses the register payload type and reads only its id.
        var args = param_ as EventParamRegisterBuffIcon;
        if (buffCon != null && args != null)
        {
            buffCon.UnRegisterBuffIcon(args.id);
        }
    }

    void EventChangeProfile(EventParam param_)
    {
        // param must be a boxed E_CHARACTER that is a key in dic_characterName.
        ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON).spriteName = dic_characterName[(E_CHARACTER)param_.param];
    }

    void EventChangeProfileDemonForm(EventParam param_)
    {
        // param is an int id into the base character table; an unknown id leaves the icon
        // unchanged.
        TableDataBaseCharacter rowData = TableManager.instance.tableBaseCharacter.GetData((int)param_.param);

        if (rowData == null)
        {
            return;
        }

        ui_container.GetNGUI<UISprite>(SPT_CHARACTER_ICON).spriteName = rowData.demonForm_sprite;
    }

    void EventUpdateBattlePower(EventParam parma_)
    {
        // Payloads that are not EventParamUpdateBattlePower are ignored; the power is shown
        // through GetCommaText.
        var args = parma_ as EventParamUpdateBattlePower;
        if (args != null)
        {
            if (args.sub == false)
            {
                ui_container.GetNGUI<UILabel>(LB_COMBAT).text = CommonMethod.GetCommaText(args.battlePower);
            }
            else
            {
                ui_container.GetNGUI<UILabel>(LB_COMBAT_SWAP).text = CommonMethod.GetCommaText(args.battlePower);
            }
        }
    }
}
