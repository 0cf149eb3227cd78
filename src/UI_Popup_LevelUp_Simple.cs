/*
 * Plays a level-up popup sequence when an open event arrives: the new level, ability gains, status
 * and skill points, and a combat-power gain that counts up. Awake caches the child tweens and
 * widgets by path and stores the point groups' home positions. Start then disables the tweens,
 * hides the content and registers open and close handlers with the event manager. EventOpenPopup
 * stores the event data, which every content and combat method reads, fills the ability labels and
 * shows the effect. It then runs Trigger_Process, which starts the three animations together and
 * fades the ability and point parts out two seconds later. EventClosePopup invokes the stored
 * confirm callback, rewinds the tweens and deactivates the popup.
 */
using System.Collections;
using UnityEngine;

public class UI_Popup_LevelUp_Simple : MonoBehaviour
{
    // LevelUp
    UILabel label_level;
    TweenAlpha tween_alpha_bg;

    // LevelUp - Ability
    TweenAlpha tween_alpha_panel_Ability = null;
    TweenScale tween_scale_textbg_ability;
    TweenPosition tween_pos_frameup_ability;
    TweenPosition tween_pos_framedown_ability;
    TweenAlpha tween_alpha_textbg_ability;
    TweenAlpha tween_alpha_frameup_ability;
    TweenAlpha tween_alpha_framedown_ability;
    TweenAlpha tween_alpha_strength_spt;
    TweenAlpha tween_alpha_strength_lbl;
    TweenAlpha tween_alpha_dexterous_spt;
    TweenAlpha tween_alpha_dexterous_lbl;
    TweenAlpha tween_alpha_intellect_spt;
    TweenAlpha tween_alpha_intellect_lbl;
    TweenAlpha tween_alpha_vitality_spt;
    TweenAlpha tween_alpha_vitality_lbl;
    
    UISprite spt_plus_strength;
    UISprite spt_plus_dexterous;
    UISprite spt_plus_intellect;
    UISprite spt_plus_vitality;
    UILabel lbl_strength;
    UILabel lbl_dexterous;
    UILabel lbl_intellect;
    UILabel lbl_vitality;

    // LevelUp - Point
    TweenPosition tween_pos_panel_Point = null;
    TweenAlpha tween_alpha_panel_Point = null;
    /// <summary>
    /// Anchor whose local position a lone status or skill group is moved to by SetContent_Point.
    /// </summary>
    Transform tranCenter;
    Transform Status_Point;
    Transform Skill_Point;
    UILabel lbl_status_point;
    UILabel lbl_skill_point;
    UILabel lbl_description;

    // CombatPower
    private const string LB_COMBAT_POWER_LEVELUP = "LabelCombatPower_LevelUP";
    private const string LB_INCREASED_COMBAT_POWER_LEVELUP = "LabelIncreasedCombatPower_LevelUP";
    private const string TS_FRAME_LEVELUP = "SpriteFrame_LevelUP";
    private const string TA_FRAME_LEVELUP = "SpriteFrame_LevelUP/Label_LevelUP";
    private const string TA_FRAME_TOTALPOWER = "SpriteFrame_LevelUP/Label_LevelUP/TotalPower";
    /// <summary>
    /// Path of the child whose DirectSkip component is started with SKIPTYPE.LEVELUP each time the
    /// popup opens.
    /// </summary>
    private const string DIRECTSKIP = "SpriteBG";
    /// <summary>
    /// Created in Awake over this transform and queried by path for every combat-power widget.
    /// </summary>
    private NGUIContainer ui_container;

    // 그외 변수
    private Vector3 status_org_pos;
    private Vector3 skill_org_pos;
    private Transform fx_lvUp = null;
    /// <summary>
    /// Parameter of the latest open event; SetContent_Ability, SetContent_Point, MainEffectProcess
    /// and OnStart_CombatPower read it, and EventClosePopup invokes its confirm callback.
    /// </summary>
    private EventParamPopupLevelUpSimple data = null;
    private const float EFFECT_TIME1 = 0f;
    private const float EFFECT_TIME2 = 0f;
    private const float EFFECT_TIME3 = 2f;
    private const float EFFECT_TIME4 = 2f;

    ////////////////////////////////////
    // Effect Render Queue Management //
    ////////////////////////////////////
    UnityEngine.MeshRenderer[] _renderers_slotFX = null;
    ParticleSystem[] _particles_slotFX = null;
    /// <summary>
    /// Base render queue handed to GlobalUtil.FX_BaseRenderQ for the level-up effect in Start.
    /// </summary>
    const int _baseRenderQ_FX = 3600;

    /// <summary>
    /// 
    /// 초기화 처리
    /// 
    /// </summary>
    /// 
    void Awake()
    {
        // 표지판
        label_level = transform.Find("Group_FX/Group_LvUp/Frame/Label_Level").GetComponent<UILabel>();
        // The TweenAlpha on Group_LvUp is replayed from its beginning by MainEffectProcess on each
        // open.
        tween_alpha_bg = transform.Find("Group_FX/Group_LvUp").GetComponent<TweenAlpha>();

        //레벨업 - Ability
        tween_alpha_panel_Ability = transform.Find("Group_Ability").GetComponent<TweenAlpha>();
        tween_scale_textbg_ability = transform.Find("Group_Ability/Deco/img_BG").GetComponent<TweenScale>();
        tween_pos_frameup_ability = transform.Find("Group_Ability/Deco/img_Line0").GetComponent<TweenPosition>();
        tween_pos_framedown_ability = transform.Find("Group_Ability/Deco/img_Line1").GetComponent<TweenPosition>();
        tween_alpha_textbg_ability = transform.Find("Group_Ability/Deco/img_BG").GetComponent<TweenAlpha>();
        tween_alpha_frameup_ability = transform.Find("Group_Ability/Deco/img_Line0").GetComponent<TweenAlpha>();
        tween_alpha_framedown_ability = transform.Find("Group_Ability/Deco/img_Line1").GetComponent<TweenAlpha>();
        tween_alpha_strength_spt = transform.Find("Group_Ability/Strength/spt_plus_str").GetComponent<TweenAlpha>();
        tween_alpha_strength_lbl = transform.Find("Group_Ability/Strength/lbl_ability_str").GetComponent<TweenAlpha>();
        tween_alpha_dexterous_spt = transform.Find("Group_Ability/Dexterous/spt_plus_dex").GetComponent<TweenAlpha>();
        tween_alpha_dexterous_lbl = transform.Find("Group_Ability/Dexterous/lbl_ability_dex").GetComponent<TweenAlpha>();
        tween_alpha_intellect_spt = transform.Find("Group_Ability/Intellect/spt_plus_int").GetComponent<TweenAlpha>();
        tween_alpha_intellect_lbl = transform.Find("Group_Ability/Intellect/lbl_ability_int").GetComponent<TweenAlpha>();
        tween_alpha_vitality_spt = transform.Find("Group_Ability/Vitality/spt_plus_vit").GetComponent<TweenAlpha>();
        tween_alpha_vitality_lbl = transform.Find("Group_Ability/Vitality/lbl_ability_vit").GetComponent<TweenAlpha>();
        
        spt_plus_strength = transform.Find("Group_Ability/Strength/spt_plus_str").GetComponent<UISprite>();
        lbl_strength = transform.Find("Group_Ability/Strength/lbl_ability_str").GetComponent<UILabel>();
        spt_plus_dexterous = transform.Find("Group_Ability/Dexterous/spt_plus_dex").GetComponent<UISprite>();
        lbl_dexterous = transform.Find("Group_Ability/Dexterous/lbl_ability_dex").GetComponent<UILabel>();
        spt_plus_intellect = transform.Find("Group_Ability/Intellect/spt_plus_int").GetComponent<UISprite>();
        lbl_intellect = transform.Find("Group_Ability/Intellect/lbl_ability_int").GetComponent<UILabel>();
        spt_plus_vitality = transform.Find("Group_Ability/Vitality/spt_plus_vit").GetComponent<UISprite>();
        lbl_vitality = transform.Find("Group_Ability/Vitality/lbl_ability_vit").GetComponent<UILabel>();

        // 레벨업 - Point
        tween_pos_panel_Point = transform.Find("Group_Point").GetComponent<TweenPosition>();
        tween_alpha_panel_Point = transform.Find("Group_Point").GetComponent<TweenAlpha>();
        tranCenter = transform.Find("Group_Point/TranCenter").GetComponent<Transform>();
        Status_Point = transform.Find("Group_Point/Status").GetComponent<Transform>();
        Skill_Point = transform.Find("Group_Point/Skill").GetComponent<Transform>();
        lbl_status_point = transform.Find("Group_Point/Status/lbl_point_status").GetComponent<UILabel>();
        lbl_skill_point = transform.Find("Group_Point/Skill/lbl_point_skill").GetComponent<UILabel>();
        lbl_description = transform.Find("Group_Point/lbl_text").GetComponent<UILabel>();

        // 이펙트
        fx_lvUp = transform.Find("Group_FX/Group_Effect/FX_UI_LevelupNotify").GetComponent<Transform>();

        // 전투력
        ui_container = new NGUIContainer(transform);
        // These lookups use the same path constants that OnStart_CombatPower and
        // CoroutineIncreaseCombatPower query again later.
        ui_container.GetNGUI<UILabel>(LB_COMBAT_POWER_LEVELUP);
        ui_container.GetNGUI<UILabel>(LB_INCREASED_COMBAT_POWER_LEVELUP);
        ui_container.GetNGUI<TweenScale>(TS_FRAME_LEVELUP);
        ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP);
        // The total-power child stays hidden until OnStart_CombatPower starts the count.
        ui_container.GetNGUI<Transform>(TA_FRAME_TOTALPOWER).gameObject.SetActive(false);
        // The TA_FRAME_LEVELUP child holds both this title label and the TweenAlpha that fades the
        // combat-power frame in and out.
        ui_container.GetNGUI<UILabel>(TA_FRAME_LEVELUP).text = CommonMethod.GetLocalText("IDS_INGAME_OPTION_101");

        // 기타
        status_org_pos = Status_Point.localPosition;
        skill_org_pos = Skill_Point.localPosition;
        fx_lvUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs once after Awake: puts the popup into its hidden, rewound state, then subscribes to the
    /// open and close events.
    /// </summary>
    void Start()
    {
        Initialize();
        RegisterEventObject();

        if (fx_lvUp != null)
        {
            // Passes the effect hierarchy and the base queue 3600 to the render queue helper
            // before the effect is hidden again below.
            GlobalUtil.FX_BaseRenderQ(fx_lvUp, _baseRenderQ_FX);
        }
        fx_lvUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Disabled tweens hold their current value; OnStart_Ability and OnStart_Point enable and play
    /// them, so a tween left enabled here could animate before the sequence starts.
    /// </summary>
    private void Initialize()
    {
        //레벨업 - Ability
        tween_alpha_panel_Ability.enabled = false;
        tween_scale_textbg_ability.enabled = false;
        tween_pos_frameup_ability.enabled = false;
        tween_pos_framedown_ability.enabled = false;

        //레벨업 - Point
        tween_pos_panel_Point.enabled = false;

        tween_alpha_textbg_ability.enabled = false;
        tween_alpha_frameup_ability.enabled = false;
        tween_alpha_framedown_ability.enabled = false;
        tween_alpha_strength_spt.enabled = false;
        tween_alpha_strength_lbl.enabled = false;
        tween_alpha_dexterous_spt.enabled = false;
        tween_alpha_dexterous_lbl.enabled = false;
        tween_alpha_intellect_spt.enabled = false;
        tween_alpha_intellect_lbl.enabled = false;
        tween_alpha_vitality_spt.enabled = false;
        tween_alpha_vitality_lbl.enabled = false;

        spt_plus_strength.gameObject.SetActive(false);
        spt_plus_dexterous.gameObject.SetActive(false);
        spt_plus_intellect.gameObject.SetActive(false);
        spt_plus_vitality.gameObject.SetActive(false);
        lbl_strength.gameObject.SetActive(false);
        lbl_dexterous.gameObject.SetActive(false);
        lbl_intellect.gameObject.SetActive(false);
        lbl_vitality.gameObject.SetActive(false);

        Status_Point.gameObject.SetActive(false);
        Skill_Point.gameObject.SetActive(false);
        lbl_description.gameObject.SetActive(false);

        // Returns both point groups to their home positions in case an earlier layout moved one to
        // tranCenter.
        Status_Point.transform.localPosition = status_org_pos;
        Skill_Point.transform.localPosition = skill_org_pos;
    }

    /// <summary>
    /// Binds EventOpenPopup and EventClosePopup to the Popup-type OpenLevelupPopup and
    /// CloseLevelupPopup events for this gameObject; the handlers are bound only once Start has
    /// run.
    /// </summary>
    private void RegisterEventObject()
    {
        EventManager.EventObject eo = EventManager.instance.CreateEventObject(
            (int)UICommonEvent.EventTypeDefine.Popup,
            (int)UICommonEvent.EventNameDefine.OpenLevelupPopup,
            gameObject);
        eo.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)COMMAND.NONE, this.EventOpenPopup);

        eo = EventManager.instance.CreateEventObject(
            (int)UICommonEvent.EventTypeDefine.Popup,
            (int)UICommonEvent.EventNameDefine.CloseLevelupPopup,
            gameObject);
        eo.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)COMMAND.NONE, this.EventClosePopup);
    }

    /// <summary>
    ///
    /// 팝업을 연다.
    ///
    /// EventParamPopupLevelUpSimple : 팝업에 사용될 정보를 파라미터로 받는다.
    ///
    /// </summary>
    ///
    private void EventOpenPopup(EventManager.EventParam event_param_)
    {
        // Direct cast, so a parameter of any other EventParam type throws InvalidCastException.
        // The field is set before SetContent_Ability because that method returns early when the
        // field is null.
        data = (EventParamPopupLevelUpSimple)event_param_;
        // Activation comes first because Unity cannot start the coroutine below on an inactive
        // GameObject.
        gameObject.SetActive(true);

        SoundManager.instance.PlaySFX(
            SoundManager.instance.Load(SoundDefine.FX.STAGECLEARLVUP, false), 0f);

        // Ability text is written before Trigger_Process fades it in.
        SetContent_Ability(data);

        // 딤 처리
        DirectSkip ds = transform.Find(DIRECTSKIP).GetComponent<Transform>().GetComponent<DirectSkip>();
        ds.StartSkip(SKIPTYPE.LEVELUP);

        MainEffectProcess();
        StartCoroutine(Trigger_Process());
    }

    /// <summary>
    /// Runs the stored confirm callback first, then rewinds the tweens for the next open;
    /// deactivating the object also stops coroutines still running here, such as the combat-power
    /// count.
    /// </summary>
    private void EventClosePopup(EventManager.EventParam event_param_)
    {
        if (data != null && data.onConfirmMethod != null) data.onConfirmMethod();

        OnEnd_AbilityPoint();
        gameObject.SetActive(false);
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    /// <summary>
    /// Restarts the Group_LvUp fade from its beginning, writes the new level from
    /// data.levelupInfo.after_lv, and shows the level-up effect that Start left hidden.
    /// </summary>
    private void MainEffectProcess()
    {
        // 표지판
        if (tween_alpha_bg != null)
        {
            tween_alpha_bg.ResetToBeginning();
            tween_alpha_bg.PlayForward();
        }

        if (label_level != null)
        {
            label_level.text = data.levelupInfo.after_lv.ToString();
        }

        // UI 레벨업 FX(배경, 폭탄, 숫자)
        if (fx_lvUp != null)
        {
            fx_lvUp.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// For each of strength, dexterity, intellect and vitality the label is always shown, while its
    /// plus sprite appears only for a positive gain; a gain of 0 or less is written as "0".
    /// Example: up_ability_str 3 and up_ability_dex 0 give a strength label built from "3" with its
    /// plus sprite, and a dexterity label built from "0" with none.
    /// </summary>
    private void SetContent_Ability(EventParamPopupLevelUpSimple _data)
    {
        if (data == null)
        {
            return;
        }
    
        // One-slot argument array reused for every label and overwritten before each GetLocalText
        // call.
        string[] strings = new string[1];
        strings[0] = string.Empty;
    
        if (_data.levelupInfo.up_ability_str > 0)
        {
            spt_plus_strength.gameObject.SetActive(true);

            strings[0] = _data.levelupInfo.up_ability_str.ToString();
            lbl_strength.text = CommonMethod.GetLocalText("IDS_LevelUP_Strength", strings);
            lbl_strength.gameObject.SetActive(true);
        }
        else
        {
            spt_plus_strength.gameObject.SetActive(false);

            strings[0] = "0";
            lbl_strength.text = CommonMethod.GetLocalText("IDS_LevelUP_Strength", strings);
            lbl_strength.gameObject.SetActive(true);
        }

        if (_data.levelupInfo.up_ability_dex > 0)
        {
            spt_plus_dexterous.gameObject.SetActive(true);

            strings[0] = _data.levelupInfo.up_ability_dex.ToString();
            lbl_dexterous.text = CommonMethod.GetLocalText("IDS_LevelUP_Dexterous", strings);
            lbl_dexterous.gameObject.SetActive(true);
        }
        else
        {
            spt_plus_dexterous.gameObject.SetActive(false);

            strings[0] = "0";
            lbl_dexterous.text = CommonMethod.GetLocalText("IDS_LevelUP_Dexterous", strings);
            lbl_dexterous.gameObject.SetActive(true);
        }

        if (_data.levelupInfo.up_ability_int > 0)
        {
            spt_plus_intellect.gameObject.SetActive(true);

            strings[0] = _data.levelupInfo.up_ability_int.ToString();
            lbl_intellect.text = CommonMethod.GetLocalText("IDS_LevelUP_Intellect", strings);
            lbl_intellect.gameObject.SetActive(true);
        }
        else
        {
            spt_plus_intellect.gameObject.SetActive(false);

            strings[0] = "0";
            lbl_intellect.text = CommonMethod.GetLocalText("IDS_LevelUP_Intellect", strings);
            lbl_intellect.gameObject.SetActive(true);
        }

        if (_data.levelupInfo.up_ability_vit > 0)
        {
            spt_plus_vitality.gameObject.SetActive(true);

            strings[0] = _data.levelupInfo.up_ability_vit.ToString();
            lbl_vitality.text = CommonMethod.GetLocalText("IDS_LevelUP_Vitality", strings);
            lbl_vitality.gameObject.SetActive(true);
        }
        else
        {
            spt_plus_vitality.gameObject.SetActive(false);

            strings[0] = "0";
            lbl_vitality.text = CommonMethod.GetLocalText("IDS_LevelUP_Vitality", strings);
            lbl_vitality.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Chooses one of four layouts from point_skill and point_status. Both positive shows both
    /// groups at their home positions with the combined description. Exactly one positive while the
    /// other is 0 moves that group to tranCenter and uses its own description. Any other pair, such
    /// as both 0 or a negative value, hides both groups and the description. Example: point_skill 1
    /// and point_status 0 center the skill group and show "+1".
    /// </summary>
    private void SetContent_Point(EventParamPopupLevelUpSimple _data)
    {
        if (data == null)
        {
            return;
        }

        Status_Point.transform.localPosition = status_org_pos;
        Skill_Point.transform.localPosition = skill_org_pos;

        if (_data.levelupInfo.point_skill > 0 && _data.levelupInfo.point_status > 0)
        {
            lbl_status_point.text = "+" + _data.levelupInfo.point_status.ToString();
            lbl_skill_point.text = "+" + _data.levelupInfo.point_skill.ToString();
            lbl_description.text = CommonMethod.GetLocalText("IDS_LevelUP_Text_StatusSkill");
            Status_Point.gameObject.SetActive(true);
            Skill_Point.gameObject.SetActive(true);
            lbl_description.gameObject.SetActive(true);
        }
        else if (_data.levelupInfo.point_skill > 0 && _data.levelupInfo.point_status == 0)
        {
            // Recentring is undone at the top of this method each time the point content is set.
            Skill_Point.transform.localPosition = tranCenter.localPosition;
            lbl_skill_point.text = "+" + _data.levelupInfo.point_skill.ToString();
            lbl_description.text = CommonMethod.GetLocalText("IDS_LevelUP_Text_Skill");
            Status_Point.gameObject.SetActive(false);
            Skill_Point.gameObject.SetActive(true);
            lbl_description.gameObject.SetActive(true);
        }
        else if (_data.levelupInfo.point_skill == 0 && _data.levelupInfo.point_status > 0)
        {
            Status_Point.transform.localPosition = tranCenter.localPosition;
            lbl_status_point.text = "+" + _data.levelupInfo.point_status.ToString();
            lbl_description.text = CommonMethod.GetLocalText("IDS_LevelUP_Text_Status");
            Status_Point.gameObject.SetActive(true);
            Skill_Point.gameObject.SetActive(false);
            lbl_description.gameObject.SetActive(true);
        }
        else
        {
            Status_Point.gameObject.SetActive(false);
            Skill_Point.gameObject.SetActive(false);
            lbl_description.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the ability, point and combat-power animations in the same frame, holds for two
    /// seconds, then fades the ability and point parts out; the combat-power frame fades on its own
    /// timing in CoroutineIncreaseCombatPower.
    /// </summary>
    private IEnumerator Trigger_Process()
    {
        OnStart_Ability();
        OnStart_Point();
        OnStart_CombatPower();
        yield return new WaitForSeconds(2f);
        OnAlphaReverse();
        yield return null;
    }

    //어빌리티 포인트 연출.
    public void OnStart_Ability()
    {
        // Each tween is enabled before PlayForward because Initialize disabled them all; the null
        // checks let a missing component skip its part of the animation.
        if (tween_alpha_panel_Ability != null)
        {
            tween_alpha_panel_Ability.enabled = true;
            tween_alpha_panel_Ability.PlayForward();
        }

        if (tween_pos_frameup_ability != null)
        {
            tween_pos_frameup_ability.enabled = true;
            tween_pos_frameup_ability.PlayForward();
        }

        if (tween_pos_framedown_ability != null)
        {
            tween_pos_framedown_ability.enabled = true;
            tween_pos_framedown_ability.PlayForward();
        }

        if (tween_scale_textbg_ability != null)
        {
            tween_scale_textbg_ability.enabled = true;
            tween_scale_textbg_ability.PlayForward();
        }

        if (tween_alpha_textbg_ability != null)
        {
            tween_alpha_textbg_ability.enabled = true;
            tween_alpha_textbg_ability.PlayForward();
        }

        if (tween_alpha_frameup_ability != null)
        {
            tween_alpha_frameup_ability.enabled = true;
            tween_alpha_frameup_ability.PlayForward();
        }

        if (tween_alpha_framedown_ability != null)
        {
            tween_alpha_framedown_ability.enabled = true;
            tween_alpha_framedown_ability.PlayForward();
        }

        if (tween_alpha_strength_spt != null)
        {
            tween_alpha_strength_spt.enabled = true;
            tween_alpha_strength_spt.PlayForward();
        }

        if (tween_alpha_strength_lbl != null)
        {
            tween_alpha_strength_lbl.enabled = true;
            tween_alpha_strength_lbl.PlayForward();
        }

        if (tween_alpha_dexterous_spt != null)
        {
            tween_alpha_dexterous_spt.enabled = true;
            tween_alpha_dexterous_spt.PlayForward();
        }

        if (tween_alpha_dexterous_lbl != null)
        {
            tween_alpha_dexterous_lbl.enabled = true;
            tween_alpha_dexterous_lbl.PlayForward();
        }

        if (tween_alpha_intellect_spt != null)
        {
            tween_alpha_intellect_spt.enabled = true;
            tween_alpha_intellect_spt.PlayForward();
        }

        if (tween_alpha_intellect_lbl != null)
        {
            tween_alpha_intellect_lbl.enabled = true;
            tween_alpha_intellect_lbl.PlayForward();
        }

        if (tween_alpha_vitality_spt != null)
        {
            tween_alpha_vitality_spt.enabled = true;
            tween_alpha_vitality_spt.PlayForward();
        }

        if (tween_alpha_vitality_lbl != null)
        {
            tween_alpha_vitality_lbl.enabled = true;
            tween_alpha_vitality_lbl.PlayForward();
        }
    }

    //스테이터스 포인트,스킬 포인트 연출.
    public void OnStart_Point()
    {
        // Point texts and layout are set before the fade starts.
        SetContent_Point(data);
        
        if (tween_alpha_panel_Point != null)
        {
            // Rewound here because OnEnd_AbilityPoint does not rewind this alpha tween.
            tween_alpha_panel_Point.ResetToBeginning();
            tween_alpha_panel_Point.PlayForward();
        }

        if (tween_pos_panel_Point != null)
        {
            tween_pos_panel_Point.enabled = true;
            tween_pos_panel_Point.PlayForward();
        }
    }

    //리셋 시켜준다.
    private void OnEnd_AbilityPoint()
    {
        //어빌리티
        tween_alpha_panel_Ability.ResetToBeginning();
        tween_scale_textbg_ability.ResetToBeginning();
        tween_pos_frameup_ability.ResetToBeginning();
        tween_pos_framedown_ability.ResetToBeginning();
        tween_alpha_textbg_ability.ResetToBeginning();
        tween_alpha_frameup_ability.ResetToBeginning();
        tween_alpha_framedown_ability.ResetToBeginning();
        tween_alpha_strength_spt.ResetToBeginning();
        tween_alpha_strength_lbl.ResetToBeginning();

        //포인트
        tween_pos_panel_Point.ResetToBeginning();

        tween_alpha_dexterous_spt.ResetToBeginning();
        tween_alpha_dexterous_lbl.ResetToBeginning();
        tween_alpha_intellect_spt.ResetToBeginning();
        tween_alpha_intellect_lbl.ResetToBeginning();
        tween_alpha_vitality_spt.ResetToBeginning();
        tween_alpha_vitality_lbl.ResetToBeginning();
    }
   
    //Alpha처리 Ability + Point
    private void OnAlphaReverse()
    {
        // Only alpha tweens are reversed, fading the ability and point parts out; the position and
        // scale tweens keep their end values until OnEnd_AbilityPoint rewinds them.
        tween_alpha_panel_Ability.PlayReverse();
        tween_alpha_textbg_ability.PlayReverse();
        tween_alpha_frameup_ability.PlayReverse();
        tween_alpha_framedown_ability.PlayReverse();
        tween_alpha_strength_spt.PlayReverse();
        tween_alpha_strength_lbl.PlayReverse();
        tween_alpha_panel_Point.PlayReverse();
        tween_alpha_dexterous_spt.PlayReverse();
        tween_alpha_dexterous_lbl.PlayReverse();
        tween_alpha_intellect_spt.PlayReverse();
        tween_alpha_intellect_lbl.PlayReverse();
        tween_alpha_vitality_spt.PlayReverse();
        tween_alpha_vitality_lbl.PlayReverse();
    }
    
    #region // 전투 정투력
    /// <summary>
    /// Handle of the running count so a new open can stop it before starting another.
    /// </summary>
    private IEnumerator IncreaseCoroutine = null;
    void OnStart_CombatPower()
    {
        LogMgr.LogWarning(LogEnum.Default, "[LevelUP_Simple] Old = {0} New = {1}", data.levelupInfo.totalpower_old, data.levelupInfo.totalpower_current);
        // 초기화
        {
            // The base label shows the old total, truncated to int; the increase is counted in a
            // separate label.
            ui_container.GetNGUI<UILabel>(LB_COMBAT_POWER_LEVELUP).text = ((int)data.levelupInfo.totalpower_old).ToString();
        }

        // 1. 고정된 전투력 연출 처리
        {
            // Stops an unfinished count so two coroutines never write the increase label at once.
            if (IncreaseCoroutine != null) StopCoroutine(IncreaseCoroutine);
            // Absolute difference, so a drop in power is also counted up as a positive number.
            // Example: old 1200 and new 1505 give 305.
            int value = (int)Mathf.Abs(data.levelupInfo.totalpower_current - data.levelupInfo.totalpower_old);
            IncreaseCoroutine = CoroutineIncreaseCombatPower(value);
            StartCoroutine(IncreaseCoroutine);

            // 증가된 총 전투력 표시
            ui_container.GetNGUI<Transform>(TA_FRAME_TOTALPOWER).gameObject.SetActive(true);
        }

        // 2. 전투력 정보 표시
        {
            // Rewinds both frame tweens before playing so a second open replays the pop-in from
            // its start.
            ui_container.GetNGUI<TweenScale>(TS_FRAME_LEVELUP).ResetToBeginning();
            ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP).ResetToBeginning();
            ui_container.GetNGUI<TweenScale>(TS_FRAME_LEVELUP).PlayForward();
            ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP).PlayForward();
        }
    }

    /// <summary>
    /// Counts the increase label up one decimal digit at a time, lowest digit first, with 0.05
    /// seconds per step, then waits two seconds and fades the frame out. Example: 305 shows 1, 2,
    /// 3, 4, 5, then 105, 205, 305, eight steps in about 0.4 seconds.
    /// </summary>
    IEnumerator CoroutineIncreaseCombatPower(int increase_, bool _IsLevelUp = false)
    {
        int _value = 0;
        int _count = 0;
        int _a = 0;
        int _temp = 0;
        WaitForSeconds delay = new WaitForSeconds(0.05f);

        // An increase of 0 skips the loop and goes straight to the two-second hold.
        while (_value < increase_)
        {
            // _temp is the place value 10 to the power _count and _a the digit there; a zero
            // digit, like the tens of 305, adds no steps.
            _temp = (int)Mathf.Pow(10, _count);
            _a = increase_ / _temp % 10;

            for (int i = 0; i < _a; i++)
            {
                _value += _temp;
                ui_container.GetNGUI<UILabel>(LB_INCREASED_COMBAT_POWER_LEVELUP).text = _value.ToString();
                yield return delay;
            }

            _count += 1;
        }

        yield return new WaitForSeconds(2f);
        // Fades out the frame that OnStart_CombatPower faded in.
        ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP).PlayReverse();
    }
    #endregion
}
