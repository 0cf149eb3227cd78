/*
 * Shows the result of one enchant attempt. OpenPopup opens the frame and fills the title, message,
 * level arrow, item slot and option rows from the item before and after the attempt. A coroutine
 * then plays the effects and sound and reveals the widgets in timed steps. InitObjectLink must run
 * first, and Awake runs it once, because every other method reads the widget and effect references
 * it caches. InitData stores the result, the guard flag and the after item; the skip and confirm
 * handlers reuse them to jump the reveal to its final state or to leave for the inventory or
 * enchant tab. In auto mode a second coroutine presses confirm one second after the confirm button
 * appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every widget path in InitObjectLink is relative to this component's transform and starts at the
/// child Group_Enchant_Result.
/// </summary>
public class UI_PanelEnchantResult : MonoBehaviour
{
    /// <summary>
    /// Root of the popup. Start and ClosePopup hide it and OpenPopup shows it; when the lookup
    /// fails, InitData never runs.
    /// </summary>
    private GameObject obj_frame;

    // 아이템 슬롯
    public GameObject item_parent;
    /// <summary>
    /// Not found in the hierarchy: InitObjectLink creates it at runtime as a big slot under
    /// item_parent.
    /// </summary>
    private UI_ItemObjectSlot itemSlot;

    // 결과 오브젝트
    public GameObject obj_group_ui_info;
    private UILabel lb_result_title;
    private UILabel lb_result_change_value;
    private GameObject obj_arrow_info;
    private UILabel lb_value_arrow;
    private UISprite icon_value_arrow;
    private UILabel lb_protect_arrow;
    private GameObject obj_status_info;
    /// <summary>
    /// Row for option_main, filled by SetOptionText from each item's MainAbility.
    /// </summary>
    private EnchantResultStatus main_ability;
    /// <summary>
    /// Rows for option_1 to option_3, in that order, holding only the rows actually found;
    /// SetOptionText pairs entry i with Abilitys[i] of both items.
    /// </summary>
    private List<EnchantResultStatus> list_sub_ability;

    private UIButton btn_confirm;
    private UIButton btn_skip;

    // 강화 결과 이팩트
    private GameObject fx_fail_bg;
    /// <summary>
    /// Fail background used in place of fx_fail_bg when a fail result is shown in its final state
    /// after a skip.
    /// </summary>
    private GameObject fx_fail_skip_bg;
    private GameObject fx_success_bg;
    private GameObject fx_success;
    private GameObject fx_p_success;
    private GameObject fx_fail;
    private GameObject fx_p_fail;
    /// <summary>
    /// Protection effect, placed above the panel origin; it is shown only for guarded results at
    /// the end of the reveal.
    /// </summary>
    private GameObject fx_protect;

    /// <summary>
    /// Background fade; CoShowResult replays it over one second and OnClick_Skip cuts its duration
    /// to zero.
    /// </summary>
    private TweenAlpha bg_alpha;

    /// <summary>
    /// Set only after all lookups and effect instantiation finish, so Awake does that work once.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// enchant_result, after_item and isGuard are stored by InitData for the button handlers, which
    /// take no arguments; PlayEnchantResultSound also reads isGuard.
    /// </summary>
    private ITEM_ENCHANT_RESULT enchant_result;
    private CommonClass.ItemInfo after_item;
    private bool isGuard = false;

    void Awake()
    {
        // Linking twice would instantiate a second copy of every effect prefab.
        if (false == isInit)
        {
            InitObjectLink();
        }
    }

    void Start()
    {
        // The popup starts hidden until OpenPopup turns the frame on.
        if (obj_frame != null)
        {
            obj_frame.SetActive(false);
        }
    }

    /// <summary>
    /// Expects the item states from just before and just after one enchant attempt. InitData, and
    /// the reveal coroutine it starts, run only when the frame was found. AutoEnchant starts either
    /// way. The escape button is disabled while the popup is open, and ClosePopup turns it back on.
    /// </summary>
    public void OpenPopup(ITEM_ENCHANT_RESULT _result, bool _isGuard, CommonClass.ItemInfo _before_item, CommonClass.ItemInfo _after_item)
    {
        if (obj_frame != null)
        {
            obj_frame.SetActive(true);
            InitData(_result, _isGuard, _before_item, _after_item);
        }
        // Runs alongside the reveal started in InitData; it returns at once unless the enchant
        // panel is in auto mode.
        StartCoroutine(AutoEnchant());

        SupportManager.instance.EscapeButtonState = false;
    }

    /// <summary>
    /// Clears every effect before hiding, so the next OpenPopup starts with no leftover effects
    /// from the previous result.
    /// </summary>
    public void ClosePopup()
    {
        SupportManager.instance.EscapeButtonState = true;

        if (obj_frame != null)
        {
            ResetEffect();
            obj_frame.SetActive(false);
        }
    }

    /// <summary>
    /// Looks up widgets by fixed paths under this transform. Most lookups leave their field null
    /// when the path is missing, and the methods that use a field mostly test it for null first. It
    /// also builds the item slot and instantiates every effect prefab, all left inactive.
    /// </summary>
    private void InitObjectLink()
    {
        Transform TR_find = null;

        TR_find = transform.Find("Group_Enchant_Result");
        if (TR_find != null)
        {
            obj_frame = TR_find.gameObject;
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI");
        obj_group_ui_info = TR_find.gameObject;
        TR_find = null;

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/lb_result_title_text");
        if (TR_find != null)
        {
            lb_result_title = TR_find.gameObject.GetComponent<UILabel>();
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/lb_result_value_text");
        if (TR_find != null)
        {
            lb_result_change_value = TR_find.gameObject.GetComponent<UILabel>();
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Item_Parent/Group_result_arrow");
        if (TR_find != null)
        {
            obj_arrow_info = TR_find.gameObject;
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Item_Parent/Group_result_arrow/lb_result_value");
        if (TR_find != null)
        {
            lb_value_arrow = TR_find.gameObject.GetComponent<UILabel>();
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Item_Parent/Group_result_arrow/icon_result_arrow");
        if (TR_find != null)
        {
            icon_value_arrow = TR_find.gameObject.GetComponent<UISprite>();
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Item_Parent/Group_result_arrow/lb_result_protect");
        if (TR_find != null)
        {
            lb_protect_arrow = TR_find.gameObject.GetComponent<UILabel>();
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Group_Enchant_Item_Info");
        if (TR_find != null)
        {
            obj_status_info = TR_find.gameObject;
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Btn_Confirm");
        if (TR_find != null)
        {
            btn_confirm = TR_find.GetComponent<UIButton>();
            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_BG/Btn_Skip");
        if (TR_find != null)
        {
            btn_skip = TR_find.GetComponent<UIButton>();
            TR_find = null;
        }

        // Four option rows: i = 0 maps to option_main and i = 1..3 map to option_1..option_3. A
        // missing sub row is skipped, so any later rows move down one place in list_sub_ability.
        string obj_name = string.Empty;
        for (int i = 0; i < 4; ++i)
        {
            if (i == 0)
            {
                obj_name = "main";
            }
            else
            {
                obj_name = i.ToString();
            }

            TR_find = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Group_Enchant_Item_Info/option_" + obj_name);
            if (TR_find != null)
            {
                Transform option_find;
                // Each widget in a row is optional; the row methods skip any widget left null.
                EnchantResultStatus temp_ability = new EnchantResultStatus();

                option_find = TR_find.Find("icon_arrow");
                if (option_find != null)
                {
                    temp_ability.icon_arrow = option_find.GetComponent<UISprite>();
                    option_find = null;
                }

                option_find = TR_find.Find("icon_option");
                if (option_find != null)
                {
                    temp_ability.icon_dot = option_find.GetComponent<UISprite>();
                    option_find = null;
                }

                option_find = TR_find.Find("lb_option_name_n_value");
                if (option_find != null)
                {
                    temp_ability.before_text = option_find.GetComponent<UILabel>();
                    option_find = null;
                }

                option_find = TR_find.Find("lb_add_value");
                if (option_find != null)
                {
                    temp_ability.after_text = option_find.GetComponent<UILabel>();
                    option_find = null;
                }

                if (i == 0)
                {
                    main_ability = temp_ability;
                }
                else
                {
                    if (list_sub_ability == null)
                    {
                        list_sub_ability = new List<EnchantResultStatus>();
                    }

                    list_sub_ability.Add(temp_ability);
                }

                TR_find = null;
            }
        }

        // Falls back to the Item_Parent path when no parent was assigned in the inspector.
        if (item_parent == null)
        {
            Transform itemTR = transform.Find("Group_Enchant_Result/Panel_ResultInfo_UI/Item_Parent");
            if (itemTR != null)
            {
                item_parent = itemTR.gameObject;
            }
        }

        // Creates the slot only once. Local position, rotation and scale are reset after
        // reparenting so it sits at the parent's origin at the parent's scale.
        if (item_parent != null && itemSlot == null)
        {
            itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
            itemSlot.gameObject.SetActive(true);
            if (item_parent != null)
            {
                itemSlot.gameObject.transform.parent = item_parent.transform;
            }
            itemSlot.gameObject.transform.localPosition = Vector3.zero;
            itemSlot.gameObject.transform.localRotation = Quaternion.identity;
            itemSlot.gameObject.transform.localScale = Vector3.one;
        }

        //결과 이팩트 로드
        GameObject fx_obj = null;

        // Background effects (fail, fail after skip, success) go under Panel_BG_Effect. Each
        // prefab is loaded from the asset bundle manager, instantiated, zeroed under the panel and
        // left inactive until SetResultEffect turns it on. A prefab that fails to load leaves its
        // field null.
        TR_find = transform.Find("Group_Enchant_Result/Panel_BG_Effect");
        if (TR_find != null)
        {
            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_FailBG") as GameObject;
            if (fx_obj != null)
            {
                fx_fail_bg = Instantiate(fx_obj) as GameObject;
                if (fx_fail_bg != null)
                {
                    fx_fail_bg.transform.parent = TR_find;
                    fx_fail_bg.transform.localPosition = Vector3.zero;
                    fx_fail_bg.transform.localRotation = Quaternion.identity;
                    fx_fail_bg.transform.localScale = Vector3.one;
                    fx_fail_bg.SetActive(false);
                }
                fx_obj = null;
            }

            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_FailBG02") as GameObject;
            if (fx_obj != null)
            {
                fx_fail_skip_bg = Instantiate(fx_obj) as GameObject;
                if (fx_fail_skip_bg != null)
                {
                    fx_fail_skip_bg.transform.parent = TR_find;
                    fx_fail_skip_bg.transform.localPosition = Vector3.zero;
                    fx_fail_skip_bg.transform.localRotation = Quaternion.identity;
                    fx_fail_skip_bg.transform.localScale = Vector3.one;
                    fx_fail_skip_bg.SetActive(false);
                }
                fx_obj = null;
            }

            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_SuccessBG") as GameObject;
            if (fx_obj != null)
            {
                fx_success_bg = Instantiate(fx_obj) as GameObject;
                if (fx_success_bg != null)
                {
                    fx_success_bg.transform.parent = TR_find;
                    fx_success_bg.transform.localPosition = Vector3.zero;
                    fx_success_bg.transform.localRotation = Quaternion.identity;
                    fx_success_bg.transform.localScale = Vector3.one;
                    fx_success_bg.SetActive(false);
                }
                fx_obj = null;
            }
        }

        // Foreground effects (success, perfect success, fail, perfect fail, protection) go under
        // Panel_UI_Effect and are set up the same way as the background ones.
        TR_find = transform.Find("Group_Enchant_Result/Panel_UI_Effect");
        if (TR_find != null)
        {
            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Success001") as GameObject;
            if (fx_obj != null)
            {
                fx_success = Instantiate(fx_obj) as GameObject;
                if (fx_success != null)
                {
                    fx_success.transform.parent = TR_find;
                    fx_success.transform.localPosition = Vector3.zero;
                    fx_success.transform.localRotation = Quaternion.identity;
                    fx_success.transform.localScale = Vector3.one;
                    fx_success.SetActive(false);
                }
                fx_obj = null;
            }

            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Success002") as GameObject;
            if (fx_obj != null)
            {
                fx_p_success = Instantiate(fx_obj) as GameObject;
                if (fx_p_success != null)
                {
                    fx_p_success.transform.parent = TR_find;
                    fx_p_success.transform.localPosition = Vector3.zero;
                    fx_p_success.transform.localRotation = Quaternion.identity;
                    fx_p_success.transform.localScale = Vector3.one;
                    fx_p_success.SetActive(false);
                }

                fx_obj = null;
            }

            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Fail001") as GameObject;
            if (fx_obj != null)
            {
                fx_fail = Instantiate(fx_obj) as GameObject;
                if (fx_fail != null)
                {
                    fx_fail.transform.parent = TR_find;
                    fx_fail.transform.localPosition = Vector3.zero;
                    fx_fail.transform.localRotation = Quaternion.identity;
                    fx_fail.transform.localScale = Vector3.one;
                    fx_fail.SetActive(false);
                }

                fx_obj = null;
            }

            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Fail002") as GameObject;
            if (fx_obj != null)
            {
                fx_p_fail = Instantiate(fx_obj) as GameObject;
                if (fx_p_fail != null)
                {
                    fx_p_fail.transform.parent = TR_find;
                    fx_p_fail.transform.localPosition = Vector3.zero;
                    fx_p_fail.transform.localRotation = Quaternion.identity;
                    fx_p_fail.transform.localScale = Vector3.one;
                    fx_p_fail.SetActive(false);
                }

                fx_obj = null;
            }

            fx_obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_ResultValue") as GameObject;
            if (fx_obj != null)
            {
                fx_protect = Instantiate(fx_obj) as GameObject;
                if (fx_protect != null)
                {
                    fx_protect.transform.parent = TR_find;
                    // The only effect not placed at the panel origin: it is moved 133 units up on
                    // local y.
                    fx_protect.transform.localPosition = new Vector3(0f, 133f, 0f);
                    fx_protect.transform.localRotation = Quaternion.identity;
                    fx_protect.transform.localScale = Vector3.one;
                    fx_protect.SetActive(false);
                }

                fx_obj = null;
            }

            TR_find = null;
        }

        TR_find = transform.Find("Group_Enchant_Result/Panel_BG/bg");
        bg_alpha = TR_find.GetComponent<TweenAlpha>();
        TR_find = null;

        isInit = true;
    }

    /// <summary>
    /// Stores the result for the button handlers, then fills every widget. CoShowResult, started
    /// last, hides them and reveals them over time. The filled text therefore exists before the
    /// reveal begins.
    /// </summary>
    private void InitData(ITEM_ENCHANT_RESULT _result, bool _isGuard, CommonClass.ItemInfo _before_item, CommonClass.ItemInfo _after_item)
    {
        enchant_result = _result;
        after_item = _after_item;
        isGuard = _isGuard;

        SetEnchantResultTitle(_result, _isGuard);
        
        // The slot shows the before item on PERFECT_FAIL and the after item for the other results.
        if (itemSlot)
        {
            //실패했을때에는 기존 before에 들어온 장비로 보여준다.
            if (_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
            {
                itemSlot.SetSlotData(_before_item, ItemSlotSize.Small);
            }
            else
            {
                itemSlot.SetSlotData(_after_item, ItemSlotSize.Small);
            }

            itemSlot.SetViewOnly(true);
        }

        // The level change is kept positive in both directions, and SetEnchantResultLevel adds the
        // sign. A success from +5 to +7 gives 7 - 5 = 2, shown as "+2". A fail from +7 to +5 gives
        // 7 - 5 = 2, shown as "-2". It stays 0 when _after_item is null.
        int change_value = 0;
        if (_result == ITEM_ENCHANT_RESULT.SUCCESS || _result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS)
        {
            if (_after_item != null)
            {
                change_value = _after_item.equip_item.enchant_level - _before_item.equip_item.enchant_level;
                SetEnchantResultMessage(_result, _isGuard, _after_item.equip_item.enchant_level);
            }
            // Called even when _after_item is null; SetOptionText returns early in that case.
            SetOptionText(_result, _before_item, _after_item);
        }
        else if (_result == ITEM_ENCHANT_RESULT.FAIL)
        {
            if (_after_item != null)
            {
                change_value = _before_item.equip_item.enchant_level - _after_item.equip_item.enchant_level;
                SetEnchantResultMessage(_result, _isGuard, _after_item.equip_item.enchant_level);
            }
            SetOptionText(_result, _before_item, _after_item);
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
        {
            // PERFECT_FAIL messages take no level, so 0 is passed. Option rows are filled only
            // when guarded, which matches CoShowResult showing the status panel only in that case.
            SetEnchantResultMessage(_result, _isGuard, 0);
            if (_isGuard)
            {                
                SetOptionText(_result, _before_item, _after_item);
            }
        }

        // Runs for every result; a result value other than the four handled leaves the arrow group
        // as it was.
        SetEnchantResultLevel(_result, change_value, _isGuard);
        StartCoroutine(CoShowResult(_result, _isGuard, _before_item, _after_item));
    }

    /// <summary>
    /// Picks a title key by result and guard flag. Successes are light blue (0, 160/255, 1),
    /// guarded fails are white and unguarded fails are red (1, 25/255, 25/255). It does nothing
    /// without the title label.
    /// </summary>
    private void SetEnchantResultTitle(ITEM_ENCHANT_RESULT _result, bool _isGuard)
    {
        if (lb_result_title == null)
        {
            return;
        }

        if (_result == ITEM_ENCHANT_RESULT.SUCCESS)
        {
            lb_result_title.text = CommonMethod.GetLocalText("IDS_Enchant_SuccessTitle");
            lb_result_title.color = new Color(0f, 160 / 255f, 1f);
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS)
        {
            lb_result_title.text = CommonMethod.GetLocalText("IDS_Enchant_PerfactSuccessTitle");
            lb_result_title.color = new Color(0f, 160 / 255f, 1f);
        }
        else if (_result == ITEM_ENCHANT_RESULT.FAIL)
        {
            if (_isGuard)
            {
                lb_result_title.text = CommonMethod.GetLocalText("IDS_Enchant_ProtectFailTitle");
                lb_result_title.color =  Color.white;
            }
            else
            {
                lb_result_title.text = CommonMethod.GetLocalText("IDS_Enchant_FailTitle");
                lb_result_title.color = new Color(1f, 25 / 255f, 25 / 255f);
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
        {
            if( _isGuard)
            {
                lb_result_title.text = CommonMethod.GetLocalText("IDS_Enchant_Protect_P_FailTitle");
                lb_result_title.color = Color.white;
            }
            else
            {
                lb_result_title.text = CommonMethod.GetLocalText("IDS_Enchant_PerfactFailTitle");
                lb_result_title.color = new Color(1f, 25 / 255f, 25 / 255f);
            }
        }
    }

    /// <summary>
    /// Uses the same colour scheme as the title; only the success message receives the new enchant
    /// level as a format argument.
    /// </summary>
    private void SetEnchantResultMessage(ITEM_ENCHANT_RESULT _result, bool _isGuard, int _new_enchant_level)
    {
        if (lb_result_change_value == null)
        {
            return;
        }

        if (_result == ITEM_ENCHANT_RESULT.SUCCESS || _result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS)
        {
            lb_result_change_value.text = CommonMethod.GetLocalText("IDS_Enchant_SuccessMassge", _new_enchant_level.ToString());
            lb_result_change_value.color = new Color(0f, 160/255f, 1f);
        }
        else if (_result == ITEM_ENCHANT_RESULT.FAIL)
        {
            if (_isGuard)
            {
                lb_result_change_value.text = CommonMethod.GetLocalText("IDS_Enchant_ProtectFailMassge");
                lb_result_change_value.color = Color.white;
            }
            else
            {
                lb_result_change_value.text = CommonMethod.GetLocalText("IDS_Enchant_FailMassge");
                lb_result_change_value.color = new Color(1f, 25 / 255f, 25 / 255f);
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
        {
            if (_isGuard)
            {
                lb_result_change_value.text = CommonMethod.GetLocalText("IDS_Enchant_PGaurdFailMassge");
                lb_result_change_value.color = Color.white;
            }
            else
            {
                lb_result_change_value.text = CommonMethod.GetLocalText("IDS_Enchant_PerfactFailMassge");
                lb_result_change_value.color = new Color(1f, 25 / 255f, 25 / 255f);
            }
        }
    }

    /// <summary>
    /// Tests the message label, not the arrow widgets, so without lb_result_change_value the arrow
    /// group is left untouched. Success shows "+N" and unguarded FAIL shows "-N". Guarded FAIL and
    /// PERFECT_FAIL show only the protect label, and unguarded PERFECT_FAIL hides the whole group.
    /// </summary>
    private void SetEnchantResultLevel(ITEM_ENCHANT_RESULT _result, int _change_value, bool _isGuard)
    {
        if (lb_result_change_value == null)
        {
            return;
        }

        if (_result == ITEM_ENCHANT_RESULT.SUCCESS || _result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS)
        {
            if (obj_arrow_info != null)
            {
                obj_arrow_info.SetActive(true);
            }

            if (icon_value_arrow != null)
            {
                icon_value_arrow.gameObject.SetActive(true);
            }

            if (lb_value_arrow != null)
            {
                lb_value_arrow.gameObject.SetActive(true);
            }

            if (lb_protect_arrow != null)
            {
                lb_protect_arrow.gameObject.SetActive(false);
            }

            // Success uses Btn_Arrow_01_D flipped horizontally; an unguarded fail uses
            // Btn_Arrow_03_D flipped vertically.
            if (icon_value_arrow != null)
            {
                icon_value_arrow.spriteName = "Btn_Arrow_01_D";
                icon_value_arrow.flip = UIBasicSprite.Flip.Horizontally;
            }

            if (lb_value_arrow != null)
            {
                lb_value_arrow.text = "+" + _change_value;
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.FAIL)
        {
            if (obj_arrow_info != null)
            {
                obj_arrow_info.SetActive(true);
            }            

            // A guarded fail hides the icon and number and shows only the protect label.
            if (_isGuard)
            {
                if (icon_value_arrow != null)
                {
                    icon_value_arrow.gameObject.SetActive(false);
                }

                if (lb_value_arrow != null)
                {
                    lb_value_arrow.gameObject.SetActive(false);
                }

                if (lb_protect_arrow != null)
                {
                    lb_protect_arrow.gameObject.SetActive(true);
                }
            }
            else
            {
                if (lb_protect_arrow != null)
                {
                    lb_protect_arrow.gameObject.SetActive(false);
                }

                if (icon_value_arrow != null)
                {
                    icon_value_arrow.gameObject.SetActive(true);
                    icon_value_arrow.spriteName = "Btn_Arrow_03_D";
                    icon_value_arrow.flip = UIBasicSprite.Flip.Vertically;
                }

                if (lb_value_arrow != null)
                {
                    lb_value_arrow.gameObject.SetActive(true);
                    lb_value_arrow.text = "-" + _change_value;
                }
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
        {
            if (_isGuard)
            {
                if (obj_arrow_info != null)
                {
                    obj_arrow_info.SetActive(true);
                }

                if (icon_value_arrow != null)
                {
                    icon_value_arrow.gameObject.SetActive(false);
                }

                if (lb_value_arrow != null)
                {
                    lb_value_arrow.gameObject.SetActive(false);
                }

                if (lb_protect_arrow != null)
                {
                    lb_protect_arrow.gameObject.SetActive(true);
                }
            }
            else
            {
                if (obj_arrow_info != null)
                {
                    obj_arrow_info.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the option rows; both items must be non-null. Each row gets a direction arrow, the
    /// option text built from the after value, and the bracketed change.
    /// </summary>
    private void SetOptionText(ITEM_ENCHANT_RESULT _result, CommonClass.ItemInfo _before_item, CommonClass.ItemInfo _after_item)
    {
        if (_before_item == null || _after_item == null)
        {
            return;
        }

        TableDataBaseItem temp_item = TableManager.instance.tableBaseItemInfo.GetData(_before_item.table_id);
        if (main_ability != null)
        {
            main_ability.SetArrow(_before_item.equip_item.MainAbility.Value, _after_item.equip_item.MainAbility.Value);
            // The main text pairs the before item's option ID with the after item's value.
            main_ability.SetBeforeText(_before_item.equip_item.MainAbility.ID, _after_item.equip_item.MainAbility.Value);
            main_ability.SetAfterText(_result, _before_item.equip_item.MainAbility.ID, _before_item.equip_item.MainAbility.Value, _after_item.equip_item.MainAbility.Value);
        }

        if (list_sub_ability != null)
        {
            // The loop bound is the row count, not the ability count, so Abilitys on both items
            // must have at least as many entries as list_sub_ability.
            for (int i = 0; i < list_sub_ability.Count; ++i)
            {
                // An ID of 0 or below on the before item hides the whole row. SetShowImage(true)
                // runs before SetArrow so that an unchanged value can still hide the arrow
                // afterwards.
                if(_before_item.equip_item.Abilitys[i].ID > 0)
                {
                    list_sub_ability[i].SetShowImage(true);
                    list_sub_ability[i].SetArrow(_before_item.equip_item.Abilitys[i].Value, _after_item.equip_item.Abilitys[i].Value);
                    list_sub_ability[i].SetBeforeText(_before_item.equip_item.Abilitys[i].ID, _after_item.equip_item.Abilitys[i].Value);
                    list_sub_ability[i].SetAfterText(_result, _before_item.equip_item.Abilitys[i].ID, _before_item.equip_item.Abilitys[i].Value, _after_item.equip_item.Abilitys[i].Value);
                }
                else
                {
                    list_sub_ability[i].SetShowImage(false);
                }
            }
        }
    }

    /// <summary>
    /// 강화 결과 이팩트를 출력한다.
    /// isActive = true 일때 이펙트 재생. false 일때 최종 이펙트 상태로 출력한다.
    /// </summary>
    public void SetResultEffect(ITEM_ENCHANT_RESULT _result, bool isActive = true)
    {
        // Success results always turn the background on, and only the foreground effect follows
        // isActive. Fail results swap the animated fail background for fx_fail_skip_bg when
        // isActive is false. This method never switches off effects of other results; ResetEffect
        // does that. For example, skipping a FAIL turns fx_fail_bg off, fx_fail_skip_bg on and
        // fx_fail off.
        if (_result == ITEM_ENCHANT_RESULT.SUCCESS)
        {
            if (fx_success_bg != null)
            {
                fx_success_bg.SetActive(true);
            }

            if (fx_success != null)
            {
                fx_success.SetActive(isActive);
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS)
        {
            if (fx_success_bg != null)
            {
                fx_success_bg.SetActive(true);
            }

            if (fx_p_success != null)
            {
                fx_p_success.SetActive(isActive);
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.FAIL)
        {
            if (fx_fail_bg != null)
            {
                fx_fail_bg.SetActive(isActive);
            }

            if (fx_fail_skip_bg != null)
            {
                fx_fail_skip_bg.SetActive(!isActive);
            }

            if (fx_fail != null)
            {
                fx_fail.SetActive(isActive);
            }
        }
        else if (_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
        {
            if (fx_fail_bg != null)
            {
                fx_fail_bg.SetActive(isActive);
            }

            if (fx_fail_skip_bg != null)
            {
                fx_fail_skip_bg.SetActive(!isActive);
            }
            
            if (fx_p_fail != null)
            {
                fx_p_fail.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Turns off all eight effect objects, including fx_protect, which SetResultEffect never
    /// touches.
    /// </summary>
    public void ResetEffect()
    {
        if (fx_success_bg != null)
        {
            fx_success_bg.SetActive(false);
        }

        if (fx_fail_bg != null)
        {
            fx_fail_bg.SetActive(false);
        }

        if (fx_fail_skip_bg != null)
        {
            fx_fail_skip_bg.SetActive(false);
        }

        if (fx_success != null)
        {
            fx_success.SetActive(false);
        }

        if (fx_p_success != null)
        {
            fx_p_success.SetActive(false);
        }

        if (fx_fail != null)
        {
            fx_fail.SetActive(false);
        }

        if (fx_p_fail != null)
        {
            fx_p_fail.SetActive(false);
        }

        if (fx_protect != null)
        {
            fx_protect.SetActive(false);
        }
    }

    /// <summary>
    /// Reveal timeline. First only the fading background, the effects and the skip button show. At
    /// 3 s the info group appears. After 2 more seconds for perfect results, or 1 more second
    /// otherwise, the labels, slot, status panel and confirm button appear. Confirm therefore shows
    /// at 5 s or 4 s. OnClick_Skip stops this coroutine and sets the same end state directly.
    /// </summary>
    IEnumerator CoShowResult(ITEM_ENCHANT_RESULT _result, bool _isGuard, CommonClass.ItemInfo _before_item, CommonClass.ItemInfo _after_item)
    {
        if (obj_group_ui_info != null)
        {
            obj_group_ui_info.SetActive(false);
        }

        if (bg_alpha != null)
        {
            // Resetting before playing makes each open replay the fade from its start. Restoring
            // the duration to 1 s undoes the zero set by a previous skip.
            bg_alpha.duration = 1f;
            bg_alpha.ResetToBeginning();
            bg_alpha.PlayForward();
        }

        if (btn_skip != null)
        {
            btn_skip.gameObject.SetActive(true);
        }

        if (lb_result_title != null)
        {
            lb_result_title.gameObject.SetActive(false);
        }

        if (lb_result_change_value != null)
        {
            lb_result_change_value.gameObject.SetActive(false);
        }

        if (obj_status_info != null)
        {
            obj_status_info.SetActive(false);
        }

        if (btn_confirm != null)
        {
            btn_confirm.gameObject.SetActive(false);
        }
        
        SetResultEffect(_result, true);

        // The protection effect stays off during the animation and is shown at the end only for
        // guarded results.
        if (fx_protect != null)
        {
            fx_protect.SetActive(false);
        }
        PlayEnchantResultSound(_result, _isGuard);

        // At this point the info group with the item slot is visible, but the labels, status panel
        // and confirm button are still hidden.
        yield return new WaitForSeconds(3f);

        if (obj_group_ui_info != null)
        {
            obj_group_ui_info.SetActive(true);
        }

        if (_result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS || _result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }

        if (lb_result_title != null)
        {
            lb_result_title.gameObject.SetActive(true);
        }

        if (lb_result_change_value != null)
        {
            lb_result_change_value.gameObject.SetActive(true);
        }

        if (obj_status_info != null)
        {
            if (_result == ITEM_ENCHANT_RESULT.SUCCESS || _result == ITEM_ENCHANT_RESULT.PERFECT_SUCCESS)
            {
                if(itemSlot != null)
                {
                    itemSlot.gameObject.SetActive(true);
                }
                obj_status_info.SetActive(true);
            }
            else if (_result == ITEM_ENCHANT_RESULT.FAIL)
            {
                if (itemSlot != null)
                {
                    itemSlot.gameObject.SetActive(true);
                }
                obj_status_info.SetActive(true);
            }
            else if(_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL)
            {
                // For PERFECT_FAIL the slot is hidden first and shown again only when guarded;
                // unguarded leaves both the slot and the status panel hidden.
                if (itemSlot != null)
                {
                    itemSlot.gameObject.SetActive(false);
                }

                if (_isGuard)
                {
                    if (itemSlot != null)
                    {
                        itemSlot.gameObject.SetActive(true);
                    }

                    obj_status_info.SetActive(true);
                }
                else
                {
                    if (itemSlot != null)
                    {
                        itemSlot.gameObject.SetActive(false);
                    }

                    obj_status_info.SetActive(false);
                }
            }
        }

        if (_isGuard && fx_protect != null)
        {
            fx_protect.SetActive(true);
        }

        // Confirm appears last; AutoEnchant waits for exactly this activation.
        if (btn_confirm != null)
        {
            btn_confirm.gameObject.SetActive(true);
        }

        if (btn_skip != null)
        {
            btn_skip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 강화 결과에 따른 사운드 재생
    /// </summary>
    public void PlayEnchantResultSound(ITEM_ENCHANT_RESULT _result, bool _isGuard)
    {
        // Chooses one sound per result. For fails, the protected or unprotected sound is chosen
        // from the isGuard field InitData stored for the current result.
        string sfx = string.Empty;
        switch (_result)
        {
            case ITEM_ENCHANT_RESULT.SUCCESS:
                sfx = SoundDefine.FX.EQUIP_ENCHANT_SUCCESS;
                break;

            case ITEM_ENCHANT_RESULT.PERFECT_SUCCESS:
                sfx = SoundDefine.FX.EQUIP_ENCHANT_BIG_SUCCESS;
                break;

            case ITEM_ENCHANT_RESULT.FAIL:
                if (isGuard)
                {
                    sfx = SoundDefine.FX.EQUIP_ENCHANT_FILA_PROTECTE;
                }
                else
                {
                    sfx = SoundDefine.FX.EQUIP_ENCHANT_FIAL;
                }
                break;

            case ITEM_ENCHANT_RESULT.PERFECT_FAIL:
                if (isGuard)
                {
                    sfx = SoundDefine.FX.EQUIP_ENCHANT_BIG_FAIL_PROTECTE;
                }
                else
                {
                    sfx = SoundDefine.FX.EQUIP_ENCHANT_BIG_FAIL;
                }
                break;

            default:
                break;
        }

        // A result outside the four cases leaves sfx empty, so nothing plays.
        if (string.IsNullOrEmpty(sfx))
        {
            return;
        }

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(sfx));
    }

    #region 장비 오토인첸트
    /// <summary>
    /// Runs only in auto mode. It waits until the confirm button is active, which happens at the
    /// end of CoShowResult or on skip, then waits one second and confirms as if clicked.
    /// </summary>
    IEnumerator AutoEnchant()
    {
        if(!UI_CharManagement.instance.panel_enchantItem.isAutoEnchant)
        {
            yield break;
        }
        yield return new WaitUntil(() => { bool IsactiveSelf = true; return this.btn_confirm.gameObject.activeSelf == IsactiveSelf; });
        yield return new WaitForSeconds(1f);
        OnClick_Confirm();
    }
    #endregion

    #region Button
    /// <summary>
    /// Leaves the result popup. An unguarded PERFECT_FAIL, or a missing after item when unguarded,
    /// closes one UI and opens the inventory tab. Otherwise an after item at or above the table's
    /// maximum level also goes to the inventory, and anything lower goes back to the enchant tab
    /// for another attempt. For example, with a maximum of 15, level 15 opens the inventory and
    /// level 14 opens the enchant tab.
    /// </summary>
    public void OnClick_Confirm()
    {
        // Cleared first, on every path.
        SupportManager.instance.IsAnimation = false;

        if (enchant_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL || after_item == null)
        {
            //실패 했을 때
            if (false == isGuard)
            {
                SupportManager.instance.CloseUI(1);
                UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.INVEN);
                return;
            }
        }

        // When the table has no row for the item, the maximum check is skipped and the enchant tab
        // opens.
        TableDataBaseItem tableData = TableManager.instance.tableBaseItemInfo.GetData(after_item.table_id);
        if (tableData != null && after_item.equip_item.enchant_level >= tableData.enchant_max_level)
        {
            SupportManager.instance.CloseUI(1);
            UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.INVEN);
        }
        else
        {
            UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT);
        }
    }

    /// <summary>
    /// Jumps straight to the state CoShowResult reaches at its end, without the timed waits.
    /// </summary>
    public void OnClick_Skip()
    {
        // This stops both CoShowResult and AutoEnchant. AutoEnchant is restarted so that auto mode
        // still confirms one second after the button is shown below.
        StopAllCoroutines();
        if (UI_CharManagement.instance.panel_enchantItem.isAutoEnchant)
        {
            StartCoroutine(AutoEnchant());
        }

        // Cuts the fade to zero duration; CoShowResult sets it back to one second on the next
        // open.
        bg_alpha.duration = 0f;

        // Clears the enchant panel's slot effect, then shows the final-state effects, which for
        // fails is the skip background.
        UI_CharManagement.instance.panel_enchantItem.ResetSlotEffect();
        SetResultEffect(enchant_result, false);


        if (btn_skip != null)
        {
            btn_skip.gameObject.SetActive(false);
        }

        if (obj_group_ui_info != null)
        {
            obj_group_ui_info.SetActive(true);
        }

        if (lb_result_title != null)
        {
            lb_result_title.gameObject.SetActive(true);
        }

        if (lb_result_change_value != null)
        {
            lb_result_change_value.gameObject.SetActive(true);
        }

        // The slot and stat panel are turned on for every result except an unguarded
        // PERFECT_FAIL, matching the timed path in CoShowResult.
        bool showItemInfo = !(enchant_result == ITEM_ENCHANT_RESULT.PERFECT_FAIL && false == isGuard);
        if (itemSlot != null)
        {
            itemSlot.gameObject.SetActive(showItemInfo);
        }

        if (obj_status_info != null)
        {
            obj_status_info.SetActive(showItemInfo);
        }

        if (btn_confirm != null)
        {
            btn_confirm.gameObject.SetActive(true);
        }

        if (SoundManager.instance != null)
        {
            SoundManager.instance.StopSFX(null);
        }
    }
    #endregion

    /// <summary>
    /// One option row of the result panel. InitObjectLink links its four optional widgets, and
    /// SetOptionText fills them.
    /// </summary>
    public class EnchantResultStatus
    {
        public UILabel before_text;
        public UILabel after_text;
        public UISprite icon_arrow;
        public UISprite icon_dot;

        public EnchantResultStatus()
        {
        }

        /// <summary>
        /// Writes only when the status table knows the ID; otherwise the label keeps its previous
        /// text.
        /// </summary>
        public void SetBeforeText(int _id, float _value)
        {
            if (before_text == null)
            {
                return;
            }

            TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(_id);
            if (data != null)
            {
                before_text.text = GameItem.instance.GetItemOptionText(_id, _value, true, true);
            }
        }

        /// <summary>
        /// The multiplier is -1 on FAIL, so a drop is shown as a positive amount: a FAIL from 120
        /// to 100 gives (100 - 120) * -1 = 20. PERFECT_FAIL keeps 1. Both values are truncated to
        /// int before subtracting, so 10.7 to 12.2 gives 12 - 10 = 2.
        /// </summary>
        public void SetAfterText(ITEM_ENCHANT_RESULT _result, int _id, float _before_value, float _after_value)
        {
            if (after_text == null)
            {
                return;
            }

            TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(_id);
            if (data != null)
            {
                int enchant_result = 1;
                if (_result == ITEM_ENCHANT_RESULT.FAIL)
                {
                    enchant_result = -1;
                }

                int value = ((int)_after_value - (int)_before_value) * enchant_result;
                after_text.text = "(" + GameItem.instance.GetItemOptionText(_id, value, false, false) + ")";
                
                // Colour follows the unrounded float difference, so 10.2 to 10.8 turns green even
                // though the number shows 0. Increases are green, decreases red and unchanged
                // values white.
                if (_after_value - _before_value > 0)
                {
                    after_text.color = new Color(75 / 255f, 1, 100 / 255f);
                }
                else if (_after_value - _before_value < 0)
                {
                    after_text.color = new Color(1f, 25 / 255f, 25 / 255f);
                }
                else
                {
                    after_text.color = Color.white;
                }
            }
        }

        /// <summary>
        /// A decrease shows Btn_Arrow_03 flipped vertically, an increase Btn_Arrow_02 flipped
        /// horizontally, and an unchanged value hides the arrow. For example, 50 to 45 shows the
        /// first.
        /// </summary>
        public void SetArrow(float _before_value, float _after_value)
        {
            if (icon_arrow == null)
            {
                return;
            }

            if (_before_value > _after_value)
            {
                icon_arrow.gameObject.SetActive(true);
                icon_arrow.spriteName = "Btn_Arrow_03";
                icon_arrow.flip = UIBasicSprite.Flip.Vertically;
            }
            else if (_before_value < _after_value)
            {
                icon_arrow.gameObject.SetActive(true);
                icon_arrow.spriteName = "Btn_Arrow_02";
                icon_arrow.flip = UIBasicSprite.Flip.Horizontally;
            }
            else
            {
                icon_arrow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows or hides all four widgets of the row together; SetOptionText uses it on sub rows
        /// to hide empty option slots.
        /// </summary>
        public void SetShowImage(bool _isEnabled)
        {
            if (icon_dot != null)
            {
                icon_dot.gameObject.SetActive(_isEnabled);
            }

            if (before_text != null)
            {
                before_text.gameObject.SetActive(_isEnabled);
            }

            if (after_text != null)
            {
                after_text.gameObject.SetActive(_isEnabled);
            }

            if (icon_arrow != null)
            {
                icon_arrow.gameObject.SetActive(_isEnabled);
            }
        }
    }
}
