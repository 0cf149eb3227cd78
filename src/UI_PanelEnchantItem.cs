/*
 * Runs the item enchant popup: it previews an equipped item's stats at the next enchant level,
 * fills four scroll slots with owned counts, turns the table rate plus unlocked scrolls into a
 * success percentage, and sends the enchant request to the world-map server. InitObjectLink must
 * run first to find child widgets and fill the slot and effect lists; Awake and InitData both call
 * it, guarded by isInit. OpenPopup shows the frame and calls InitData, which refreshes preview,
 * slots, rate, cost, buttons and title. A click reaches EnchantStart, then SendEnchant checks
 * scrolls, currency and level before SendPacket. While isAutoEnchant is set, every OpenPopup call
 * starts another attempt, until ten sends have been counted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_PanelEnchantItem : MonoBehaviour
{
    /// <summary>
    /// Root "Group_Enchant" node; activating or deactivating it opens or closes the popup, and
    /// OpenPopup and ClosePopup do nothing while it is null.
    /// </summary>
    GameObject          obj_frame = null;

    UI_ItemStatusInfo   item_status_info = null;
    UI_ItemStatusInfo   item_next_status_info = null;

    /// <summary>
    /// Filled by InitObjectLink with the main value label and then the option 1 to 3 labels, in
    /// that order, skipping any that are not found.
    /// </summary>
    private List<UILabel> list_addValues = new List<UILabel>();

    UILabel             lb_item_name = null;
    UILabel             lb_success_rate = null;
    UILabel             lb_enchant_title = null;
    UILabel             lb_enchant_cost = null;
    UISprite            icon_enchant_cost = null;
    
    /// <summary>
    /// Public, but InitObjectLink overwrites these four with the nodes under Group_Enchant whenever
    /// those nodes exist.
    /// </summary>
    public  UIButton    btn_enchant;
    public  GameObject  obj_dimmed_enchant;
    public  UIButton    btn_enchant_ten;
    public  GameObject  obj_dimmed_enchant_ten;

    /// <summary>
    /// Index 0 is the main scroll, 1 the protect scroll, 2 the plus scroll and 3 the guard scroll,
    /// because InitObjectLink adds them in that order; InitData, CheckEnchantScroll and SendEnchant
    /// rely on these positions.
    /// </summary>
    private List<UI_EnchantScrollSlot>      list_enchant_scroll_slots = new List<UI_EnchantScrollSlot>();
    /// <summary>
    /// One hidden effect instance per slot whose effect prefab loaded; it can be shorter than the
    /// slot list because a slot is added even when its effect is not.
    /// </summary>
    private List<GameObject>                list_enchant_scroll_effects = new List<GameObject>();

    /// <summary>
    /// Set at the end of InitObjectLink so a second call cannot append duplicate labels, slots and
    /// effects to the lists.
    /// </summary>
    private bool        isInit = false;
    /// <summary>
    /// Table enchant rate in hundredths of a percent: 10000 means 100%, and at that level the
    /// protect and plus slots are locked.
    /// </summary>
    private int         base_rate = 0;
    private WealthType  enchant_cost_type;
    private int         enchant_cost;
    /// <summary>
    /// Taken from the same enchant row as base_rate; a value of zero or less locks the guard scroll
    /// slot and removes it from the auto-mode scroll check.
    /// </summary>
    private int         perfect_fail_rate = 0;
    private CommonClass.ItemInfo    item_info = null;
    /// <summary>
    /// Set when the request is handed to the packet manager and cleared only by InitData, so a
    /// second enchant cannot start before the popup is refreshed.
    /// </summary>
    private bool        isPlayingEnchent = false;
    /// <summary>
    /// Half-second click cooldown flag set by SetSendPacket and cleared by _coPacketCoolTime or
    /// InitData.
    /// </summary>
    private bool        isSendPacket = false;

    /// <summary>
    /// Displayed percentage, e.g. a summed rate of 7550 gives 75.5; it is also put into the
    /// confirmation text.
    /// </summary>
    private double      success_rate = 0;
    private float       base_mainAbility = 0f;
    /// <summary>
    /// Per-sub-option value without enchant bonus, rebuilt by InitData for the next-level preview.
    /// </summary>
    private List<float> list_base_Abilitys = new List<float>();

    /// <summary>
    /// Auto mode counts each request sent and is switched off once autoEnchantCount reaches this
    /// value; a pause keeps the count, a full stop resets it.
    /// </summary>
    private const int   MAXAUTOENCHANTCOUNT = 10;
    public  bool        isAutoEnchant = false;
    private int         autoEnchantCount = 0;

    /// <summary>
    /// Links widgets early so InitData can use them even if it is called before Start.
    /// </summary>
    void Awake()
    {
        if (false == isInit)
            InitObjectLink();
    }
    /// <summary>
    /// Start follows Awake, so obj_frame is already linked and the popup begins hidden.
    /// </summary>
    void Start()
    {
        if (null != obj_frame)
            obj_frame.SetActive(false);
    }

    /// <summary>
    /// Entry point for showing the popup for an item; it is also the step that continues auto
    /// enchant.
    /// </summary>
    public void OpenPopup(CommonClass.ItemInfo item)
    {
        if (null != obj_frame)
        {
            obj_frame.SetActive(true);

            // Clears scroll effects left on from the previous attempt before the slots are
            // refilled.
            ResetSlotEffect();

            InitData(item);

            // While auto mode is still on, each reopening immediately triggers the next attempt
            // with the refreshed data.
            if(isAutoEnchant)
            {
                OnClick_EnchantTenStart();
            }
        }
    }

    /// <summary>
    /// Turns auto mode off completely, with the counter reset, so a later open does not resume it.
    /// </summary>
    public void ClosePopup()
    {
        if (null != obj_frame)
        {
            success_rate = 0;
            obj_frame.SetActive(false);
            StopAutoEnchant();
        }
    }

    /// <summary>
    /// Rebuilds every value the popup shows for the given item; it must run before any enchant
    /// path, because item_info, base_rate, the cost and the slot ids all come from here.
    /// </summary>
    public void InitData(CommonClass.ItemInfo _item)
    {
        if (false == isInit)
            InitObjectLink();

        // Clearing both flags here is what lets the next attempt start after a refresh, even
        // inside the 0.5 s cooldown.
        if(isPlayingEnchent)
            isPlayingEnchent = false;

        if (isSendPacket)
            isSendPacket = false;

        item_info = _item;

        if (null != item_status_info)
        {
            item_status_info.InitItemStatusInfo(_item);
            item_status_info.SetAddValue(false);
        }

        if(null != item_next_status_info)
        {
            TableDataBaseItem data_base_item = TableManager.instance.tableBaseItemInfo.GetData(_item.table_id);
            if(data_base_item != null)
            {
                list_base_Abilitys.Clear();

                CommonClass.ItemInfo nextitem = new CommonClass.ItemInfo(_item);
                // The preview level is one above the current level, capped at the table maximum:
                // level 4 with max 10 previews 5, while level 10 with max 10 previews 10 again.
                nextitem.equip_item.enchant_level = _item.equip_item.enchant_level >= data_base_item.enchant_max_level ? _item.equip_item.enchant_level : _item.equip_item.enchant_level + 1;

                int enchant_index = GameItem.instance.GetItemEnchantIndex(_item.table_id);
                int enchant_level = nextitem.equip_item.enchant_level;
                TableDataEnchantItem data_enchant_item = TableDataEnchantItemBuilder.GetData(enchant_index, enchant_level);
                // The level-up row is looked up by the item's ItemID, while the base and enchant
                // rows use table_id.
                TableDataItemLevelUpInfo data_level_up_info = TableManager.instance.tableDataItemLevelUpInfo.GetData(_item.equip_item.ItemID);

                if (data_enchant_item != null && data_level_up_info != null)
                {
                    // Weapons take their main stat from atkDmg_min and every other kind from
                    // option_main_value, both scaled by ItemLevel: base 100, per-level 5 and
                    // ItemLevel 3 give 115.
                    if (_item.item_kind == ItemKind.WEAPON || _item.item_kind == ItemKind.COSTUME_WEAPON)
                    {
                        base_mainAbility = data_base_item.atkDmg_min + data_level_up_info.atkDmg_min * _item.equip_item.ItemLevel;
                    }
                    else
                    {
                        base_mainAbility = data_base_item.option_main_value + data_level_up_info.option_main_value * _item.equip_item.ItemLevel;
                    }

                    for(int i = 0; i < nextitem.equip_item.Abilitys.Count; i++)
                    {
                        // Reads option_sub_value by the same index as Abilitys, so both table
                        // arrays need at least as many entries as the item has sub-options.
                        list_base_Abilitys.Add(data_base_item.option_sub_value[i] + data_level_up_info.option_sub_value[i] * _item.equip_item.ItemLevel);
                    }

                    // WEAPON and COSTUME_WEAPON take the enchant atkDmg_min here, matching the
                    // base used above.
                    nextitem.equip_item.MainAbility.Value = (nextitem.item_kind == ItemKind.WEAPON || nextitem.item_kind == ItemKind.COSTUME_WEAPON) ? base_mainAbility + data_enchant_item.atkDmg_min : base_mainAbility + data_enchant_item.option_main_value;

                    for(int i = 0; i < nextitem.equip_item.Abilitys.Count; i++)
                    {
                        // The preview value is the unenchanted base plus the next level's enchant
                        // bonus, not the current value plus a step: base 115 and enchant 20 give
                        // 135.
                        nextitem.equip_item.Abilitys[i].Value = list_base_Abilitys[i] + data_enchant_item.list_option_sub_value[i];
                    }

                    item_next_status_info.InitItemStatusInfo(nextitem);
                    // Passes the current and the preview main value so the status widget can show
                    // the change between them.
                    item_next_status_info.SetMainAddValue(true,nextitem.equip_item.MainAbility.ID,_item.equip_item.MainAbility.Value,nextitem.equip_item.MainAbility.Value);

                    for (int i = 0; i < nextitem.equip_item.Abilitys.Count; i++)
                    {
                        // A sub-option with ID 0 or less is treated as empty and its add-value row
                        // is turned off.
                        if(nextitem.equip_item.Abilitys[i].ID > 0)
                            item_next_status_info.SetSubAddValue(true,i, nextitem.equip_item.Abilitys[i].ID, _item.equip_item.Abilitys[i].Value, nextitem.equip_item.Abilitys[i].Value);
                        else
                            item_next_status_info.SetSubAddValue(false,i, 0, 0, 0);
                    }
                }
            }
        }
        SetName(_item.table_id);

        TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(_item.table_id);
        if (null != data)
        {
            // Owned counts of the four scroll kinds defined for this item, looked up by the item
            // ids in the base table.
            int base_stuff = GameItem.instance.GetItemAmount_UniqueID(data.enchant_item_id);
            int base_protect = GameItem.instance.GetItemAmount_UniqueID(data.enchant_protect_item_id);
            int plus_stuff = GameItem.instance.GetItemAmount_UniqueID(data.enchant_plus_enchant_item_id);
            int guard_stuff = GameItem.instance.GetItemAmount_UniqueID(data.enchant_guard_item_id);

            // Each slot is filled only if that many slots were linked; only the main scroll slot
            // gets true as the third argument.
            if (list_enchant_scroll_slots.Count >= 1 && null != list_enchant_scroll_slots[0])
                list_enchant_scroll_slots[0].SetSlot(data.enchant_item_id, base_stuff, true, this);
            if (list_enchant_scroll_slots.Count >= 2 && null != list_enchant_scroll_slots[1])
                list_enchant_scroll_slots[1].SetSlot(data.enchant_protect_item_id, base_protect, false, this);
            if (list_enchant_scroll_slots.Count >= 3 && null != list_enchant_scroll_slots[2])
                list_enchant_scroll_slots[2].SetSlot(data.enchant_plus_enchant_item_id, plus_stuff, false, this);
            if (list_enchant_scroll_slots.Count >= 4 && null != list_enchant_scroll_slots[3])
                list_enchant_scroll_slots[3].SetSlot(data.enchant_guard_item_id, guard_stuff, false, this);

            int enchant_index = GameItem.instance.GetItemEnchantIndex(_item.table_id);
            // Same capped next-level rule as the preview, so the rate, guard chance and cost are
            // those of the level being attempted.
            int enchant_level = _item.equip_item.enchant_level >= data.enchant_max_level ? _item.equip_item.enchant_level : _item.equip_item.enchant_level + 1;
            TableDataEnchantItem data_enchant_item = TableDataEnchantItemBuilder.GetData(enchant_index, enchant_level);
            // If no row exists, base_rate, perfect_fail_rate and the cost keep the values set by
            // the previous call.
            if(null != data_enchant_item)
            {
                base_rate = data_enchant_item.enchant_rate;
                perfect_fail_rate = data_enchant_item.perfect_fail_rate;
                SetCost((WealthType)(data_enchant_item.cost_id), data_enchant_item.cost_value);
            }

            // When the base rate already reaches 100%, the protect and plus slots are locked.
            bool isLockScroll = base_rate >= 10000 ? true : false;
            if (list_enchant_scroll_slots.Count >= 2 && null != list_enchant_scroll_slots[1])
                list_enchant_scroll_slots[1].SetSelectLock(isLockScroll);
            if (list_enchant_scroll_slots.Count >= 3 && null != list_enchant_scroll_slots[2])
                list_enchant_scroll_slots[2].SetSelectLock(isLockScroll);

            // With no chance of a perfect fail, the guard scroll slot is locked.
            bool isLockGuardScroll = perfect_fail_rate <= 0 ? true : false;
            if (list_enchant_scroll_slots.Count >= 4 && null != list_enchant_scroll_slots[3])
                list_enchant_scroll_slots[3].SetSelectLock(isLockGuardScroll);

            // Runs after the locks are set because CalculateEnchantRate skips locked slots.
            CalculateEnchantRate();
            SetEnchantButton();
            SetEnchantTitle();
        }
    }

    /// <summary>
    /// Adds plus_enchant_rate of every unlocked slot whose item has a material row to base_rate:
    /// base 6000 plus a 1500 plus scroll gives 7500, shown as 75%.
    /// </summary>
    public void CalculateEnchantRate()
    {
        int plus_rate = 0;
        for (int i = 0; i < list_enchant_scroll_slots.Count; i++)
        {
            // Locked slots add nothing, so locking the plus slot also drops its bonus from the
            // rate.
            if (list_enchant_scroll_slots[i].isLock == true)
                continue;

            TableDataMaterialItem data_material_item = TableManager.instance.tableMaterialItem.GetData(list_enchant_scroll_slots[i].item_id);
            if (null == data_material_item)
                continue;

            plus_rate += data_material_item.plus_enchant_rate;
        }

        SetRate(base_rate + plus_rate);
    }

    /// <summary>
    /// Public so other code can light the scroll effects; it turns on the effect at each slot index
    /// that holds one.
    /// </summary>
    public void ShowSlotEffect()
    {
        if (null == list_enchant_scroll_effects)
            return;

        for (int i = 0; i < list_enchant_scroll_slots.Count; i++)
        {
            if (null == list_enchant_scroll_effects[i])
                continue;

            list_enchant_scroll_effects[i].SetActive(true);
        }
    }

    /// <summary>
    /// Hides every effect instance; null entries are skipped.
    /// </summary>
    public void ResetSlotEffect()
    {
        for (int i = 0; i < list_enchant_scroll_effects.Count; i++)
        {
            if (null == list_enchant_scroll_effects[i])
                continue;

            list_enchant_scroll_effects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Resolves all widgets by fixed paths under this transform; a missing node leaves its field
    /// null and the later null checks skip it.
    /// </summary>
    void InitObjectLink()
    {
        Transform tran = null;

        tran = transform.Find("Group_Enchant");
        if (null != tran) 
        { 
            obj_frame = tran.gameObject;
            tran = null;
        }

        tran = transform.Find("Group_Enchant/StatusGroup");
        if(null != tran)
        {
            item_status_info = tran.GetComponent<UI_ItemStatusInfo>();
            tran = null;
        }

        tran = transform.Find("Group_Enchant/NextStatusGroup");
        if (null != tran) 
        {
            item_next_status_info = tran.GetComponent<UI_ItemStatusInfo>(); 
            tran = null;
        }

        tran = transform.Find("Group_Enchant/NextStatusGroup/AddValue_Main/LB_Value");
        if (null != tran)
        {
            list_addValues.Add(tran.GetComponent<UILabel>());
            tran = null;
        }

        tran = transform.Find("Group_Enchant/NextStatusGroup/AddValue_Option_1/LB_Value");
        if (null != tran)
        {
            list_addValues.Add(tran.GetComponent<UILabel>());
            tran = null;
        }

        tran = transform.Find("Group_Enchant/NextStatusGroup/AddValue_Option_2/LB_Value");
        if (null != tran)
        {
            list_addValues.Add(tran.GetComponent<UILabel>());
            tran = null;
        }

        tran = transform.Find("Group_Enchant/NextStatusGroup/AddValue_Option_3/LB_Value");
        if (null != tran)
        {
            list_addValues.Add(tran.GetComponent<UILabel>());
            tran = null;
        }

        tran = transform.Find("Group_Enchant/lb_item_name");
        if (null != tran) 
        { 
            lb_item_name = tran.GetComponent<UILabel>();
            tran = null;
        }

        tran = transform.Find("Group_Enchant/Group_Enchant_Rate/lb_Enchant_rate_value");
        if (null != tran) 
        { 
            lb_success_rate = tran.GetComponent<UILabel>();
            tran = null;
        }

        tran = transform.Find("Group_Enchant/Group_Enchant_Rate/bg_border_2/lb_Enchant_name");
        if (null != tran) 
        { 
            lb_enchant_title = tran.GetComponent<UILabel>();
            tran = null;
        }

        tran = transform.Find("Group_Enchant/Btn_Enchant/lb_btn_enchant_wealth");
        if (null != tran) 
        {
            lb_enchant_cost = tran.GetComponent<UILabel>();
            tran = null;
        }
        tran = transform.Find("Group_Enchant/Btn_Enchant/icon_btn_enchant_wealth");
        if (null != tran) 
        {
            icon_enchant_cost = tran.GetComponent<UISprite>();
            tran = null;
        }

        // Each of the four scroll slots gets its own instance of the same effect prefab, built
        // with the same steps.
        GameObject obj_effect = null;

        tran = transform.Find("Group_Enchant/Group_Enchant_Scroll_Info/Enchant_Info_Slot_1/item_scroll_main");
        if (null != tran) 
        {
            UI_EnchantScrollSlot scroll = tran.GetComponent<UI_EnchantScrollSlot>();
            if(scroll != null)
            {
                obj_effect = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Stuff", false, false) as GameObject;
                if(null != obj_effect)
                {
                    GameObject obj = Instantiate(obj_effect) as GameObject;
                    if(null != obj)
                    {
                        // The effect is parented to the slot with zero offset, no rotation and
                        // unit scale, so it sits exactly on the slot, and starts hidden.
                        obj.transform.parent = scroll.gameObject.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;
                        obj.SetActive(false);

                        list_enchant_scroll_effects.Add(obj);
                    }
                    obj_effect = null;
                }
                // The slot is added even if its effect failed to load, which keeps the slot order
                // fixed.
                list_enchant_scroll_slots.Add(scroll);
            }
            tran = null;
        }
        tran = transform.Find("Group_Enchant/Group_Enchant_Scroll_Info/Enchant_Info_Slot_2/item_scroll_1");
        if (null != tran) 
        {
            UI_EnchantScrollSlot scroll = tran.GetComponent<UI_EnchantScrollSlot>();
            if (scroll != null)
            {
                obj_effect = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Stuff", false, false) as GameObject;
                if (null != obj_effect)
                {
                    GameObject obj = Instantiate(obj_effect) as GameObject;
                    if (null != obj)
                    {
                        obj.transform.parent = scroll.gameObject.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;
                        obj.SetActive(false);

                        list_enchant_scroll_effects.Add(obj);
                    }
                    obj_effect = null;
                }
                list_enchant_scroll_slots.Add(scroll);
            }
            tran = null;
        }
        tran = transform.Find("Group_Enchant/Group_Enchant_Scroll_Info/Enchant_Info_Slot_3/item_scroll_2");
        if (null != tran)
        {
            UI_EnchantScrollSlot scroll = tran.GetComponent<UI_EnchantScrollSlot>();
            if (scroll != null)
            {
                obj_effect = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Stuff", false, false) as GameObject;
                if (null != obj_effect)
                {
                    GameObject obj = Instantiate(obj_effect) as GameObject;
                    if (null != obj)
                    {
                        obj.transform.parent = scroll.gameObject.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;
                        obj.SetActive(false);

                        list_enchant_scroll_effects.Add(obj);
                    }
                    obj_effect = null;
                }
                list_enchant_scroll_slots.Add(scroll);
            }
            tran = null;
        }
        tran = transform.Find("Group_Enchant/Group_Enchant_Scroll_Info/Enchant_Info_Slot_4/item_scroll_3");
        if (null != tran)
        {
            UI_EnchantScrollSlot scroll = tran.GetComponent<UI_EnchantScrollSlot>();
            if (null != scroll)
            {
                obj_effect = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Stuff", false, false) as GameObject;
                if (null != obj_effect)
                {
                    GameObject obj = Instantiate(obj_effect) as GameObject;
                    if (null != obj)
                    {
                        obj.transform.parent = scroll.gameObject.transform;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.localRotation = Quaternion.identity;
                        obj.transform.localScale = Vector3.one;
                        obj.SetActive(false);

                        list_enchant_scroll_effects.Add(obj);
                    }
                    obj_effect = null;
                }
                list_enchant_scroll_slots.Add(scroll);
            }
            tran = null;
        }


        // Both buttons have a dimmed overlay that EnableButton_Enchant shows while the buttons are
        // disabled.
        tran = transform.Find("Group_Enchant/Btn_Enchant");
        if (null != tran) 
        {
            btn_enchant = tran.GetComponent<UIButton>();
            tran = null;
        }

        tran = transform.Find("Group_Enchant/Btn_Enchant/img_dimmed");
        if (null != tran) 
        { 
            obj_dimmed_enchant = tran.gameObject;
            tran = null;
        }

        tran = transform.Find("Group_Enchant/Btn_Enchant_Ten");
        if (null != tran) 
        {
            btn_enchant_ten = tran.GetComponent<UIButton>();
            tran = null;
        }

        tran = transform.Find("Group_Enchant/Btn_Enchant_Ten/img_dimmed");
        if (null != tran) 
        { 
            obj_dimmed_enchant_ten = tran.gameObject;
            tran = null;
        }


        // Set only after all lookups, so the guarded callers skip a second pass.
        isInit = true;
    }

    /// <summary>
    /// An id of zero or less hides the name label; otherwise the label is shown again if hidden and
    /// filled.
    /// </summary>
    void SetName(int _item_id)
    {
        if (_item_id <= 0)
        {
            if (null != lb_item_name)
                lb_item_name.gameObject.SetActive(false);

            return;
        }

        // The name comes from the icon-path lookup with the ItemName property and the material
        // product type.
        string item_name = GameItem.instance.GetItemIconPath(ProductType.MaterialItem, _item_id, CommonClass.ItemInfo.IconProperty.ItemName, CommonClass.ItemInfo.IconSize.Small);

        if(null != lb_item_name)
        {
            if(false == lb_item_name.gameObject.activeSelf)
                lb_item_name.gameObject.SetActive(true);

            lb_item_name.text = item_name;
        }
    }

    /// <summary>
    /// Reads item_info, so it must be called after InitData has stored the item.
    /// </summary>
    void SetEnchantTitle()
    {
        if (null != lb_enchant_title)
        {
            lb_enchant_title.text = CommonMethod.GetLocalText("IDS_Inventory_EnchantTitle");

            TableDataBaseItem table_item = TableManager.instance.tableBaseItemInfo.GetData(item_info.table_id);
            if(table_item != null)
            {
                // The table maximum level is appended to the localized title, separated by a
                // space.
                lb_enchant_title.text += " " + CommonMethod.GetLocalText("IDS_Equip_Max_Enchant", table_item.enchant_max_level.ToString());
            }
        }
    }

    /// <summary>
    /// Converts hundredths of a percent to a percentage, capping at 10000: 12500 becomes 100 and
    /// 7550 becomes 75.5.
    /// </summary>
    void SetRate(int _rate)
    {
        if(_rate > 10000)
        {
            _rate = 10000;
        }

        success_rate = _rate * 0.01;
        if (null != lb_success_rate)
        {
            lb_success_rate.text = success_rate.ToString() + "%";
        }
    }

    /// <summary>
    /// Stores the currency type and amount that SendEnchant and SetEnchantButton compare with the
    /// player's goods, then updates the cost icon and the comma-formatted label.
    /// </summary>
    void SetCost(WealthType _type, int _cost)
    {
        enchant_cost_type = _type;
        enchant_cost = _cost;

        if (null != icon_enchant_cost)
        {
            // The icon is looked up as a goods product whose id is the numeric currency type.
            string icon_path = GameItem.instance.GetItemIconPath(ProductType.Goods, (int)_type, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
            if (!string.IsNullOrEmpty(icon_path))
            {
                CommonMethod.SetSprite(icon_enchant_cost, icon_path);
            }
        }

        if (null != lb_enchant_cost)
            lb_enchant_cost.text = CommonMethod.GetCommaText(_cost);
    }

    /// <summary>
    /// Checks run in order: main scroll owned, enough currency, below max level, then in auto mode
    /// the optional scrolls; the first failure shows a message and stops.
    /// </summary>
    void SendEnchant()
    {
        // Only slot 0 is required; owning none blocks every attempt.
        int aas = GameItem.instance.GetItemAmount_UniqueID(list_enchant_scroll_slots[0].item_id);
        if (aas <= 0)
        {
            // In auto mode the message offers a jump to the shop and stops auto mode fully; a
            // manual attempt only shows a tooltip.
            if(isAutoEnchant)
            {
                CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Enchant_WanningMsg_02").Replace("[n]",
                                                                              GameItem.instance.GetItemName(ProductType.MaterialItem, list_enchant_scroll_slots[0].item_id)),
                                                                              CommonMethod.GetLocalText("IDS_Shop_Move_Button_01"),
                                                                              CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
                                                                              new UICommonEvent.OnClickConfirm(OpenStore),
                                                                              null);
                StopAutoEnchant();
            }
            else
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Enchant_ScollDesc"));
            }
            
            return;
        }

        // Same pattern for the currency cost, compared with the player's goods of
        // enchant_cost_type.
        if (enchant_cost > NetworkData.UserInfo.instance.GetGoods(enchant_cost_type))
        {
            if(isAutoEnchant)
            {
                CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Enchant_WanningMsg_02").Replace("[n]",
                                                                              CommonMethod.GetLocalText("IDS_Shop_Category_Name_4")),
                                                                              CommonMethod.GetLocalText("IDS_Shop_Move_Button_01"),
                                                                              CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
                                                                              new UICommonEvent.OnClickConfirm(OpenStore),
                                                                              null);
                StopAutoEnchant();
            }
            else
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Enchant_CostDesc"));
            }
            return;
        }

        TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(item_info.table_id);
        if (null != data)
        {
            // At max level only a tooltip is shown and the method returns.
            if (item_info.equip_item.enchant_level >= data.enchant_max_level)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Enchant_MaxDesc"));
                return;
            }
        }

        // A missing optional scroll pauses auto mode, keeping the counter so the popup's continue
        // choice resumes the same run.
        if (isAutoEnchant && !CheckEnchantScroll())
        {
            StopAutoEnchant(true);
            return;
        }

        SendPacket();
    }

    /// <summary>
    /// Builds the request and counts it for auto mode; it does no checks of its own, so callers
    /// must check first.
    /// </summary>
    void SendPacket()
    {
        List<int> item_list = new List<int>();
        for (int i = 0; i < list_enchant_scroll_slots.Count; i++)
        {
            // One entry per slot in slot order; a locked slot sends 0 instead of its item id.
            if (list_enchant_scroll_slots[i].isLock == true)
                item_list.Add(0);
            else
                item_list.Add(list_enchant_scroll_slots[i].item_id);
        }

        if (null != WorldMap_PacketManager.instance)
        {
            // Marked as playing only when the packet manager exists.
            isPlayingEnchent = true;
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Equip_Enchant(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_ENCHANT, item_info.unique_id, item_list));
        }

        if(isAutoEnchant)
        {
            // The count rises per request, so the tenth send ends auto mode and the next OpenPopup
            // does not continue it.
            autoEnchantCount++;

            if(autoEnchantCount >= MAXAUTOENCHANTCOUNT)
            {
                StopAutoEnchant();
            }
        }
    }

    /// <summary>
    /// Returns false and opens a popup when an optional scroll the current row can use is missing.
    /// </summary>
    bool CheckEnchantScroll()
    {
        string scroll_name = string.Empty;
        int guard_scroll = GameItem.instance.GetItemAmount_UniqueID(list_enchant_scroll_slots[3].item_id);
        int protect_scroll = GameItem.instance.GetItemAmount_UniqueID(list_enchant_scroll_slots[1].item_id);
        int plus_scroll = GameItem.instance.GetItemAmount_UniqueID(list_enchant_scroll_slots[2].item_id);

        // Only the first missing scroll is named: guard, checked only when perfect_fail_rate is
        // above 0, then protect, then plus, both only below a 100% base rate.
        if(guard_scroll <= 0 && perfect_fail_rate > 0) 
            scroll_name = GameItem.instance.GetItemName(ProductType.MaterialItem, list_enchant_scroll_slots[3].item_id);
        else if (protect_scroll <= 0 && base_rate < 10000) 
            scroll_name = GameItem.instance.GetItemName(ProductType.MaterialItem, list_enchant_scroll_slots[1].item_id);
        else if (plus_scroll <= 0 && base_rate < 10000) 
            scroll_name = GameItem.instance.GetItemName(ProductType.MaterialItem, list_enchant_scroll_slots[2].item_id);

        bool enchantParams = true;
        if (!string.IsNullOrEmpty(scroll_name))
        {
            enchantParams = false;
            // The first button opens the shop; the second continues the enchant without the
            // missing scroll.
            CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText("IDS_Enchant_WanningMsg_02").Replace("[n]",
                                                                              scroll_name),
                                                                              CommonMethod.GetLocalText("IDS_Shop_Move_Button_01"),
                                                                              CommonMethod.GetLocalText("IDS_Enchant_Continue_Msg"),
                                                                              new UICommonEvent.OnClickConfirm(OpenStore),
                                                                              new UICommonEvent.OnClickCancel(()=>{ 
                                                                                  // Continuing turns auto mode back on and sends
                                                                                  // directly, skipping SendEnchant's checks and the
                                                                                  // cooldown.
                                                                                  isAutoEnchant = true;
                                                                                  SendPacket();
                                                                                  }));
        }

        return enchantParams;
    }

    /// <summary>
    /// Claims the 0.5 s cooldown and returns true, or returns false while a previous claim is still
    /// active.
    /// </summary>
    bool SetSendPacket()
    {
        if (isSendPacket)
            return false;

        isSendPacket = true;

        StartCoroutine(_coPacketCoolTime(0.5f));

        return true;
    }

    /// <summary>
    /// Clears the cooldown after the wait, unless InitData already cleared it.
    /// </summary>
    IEnumerator _coPacketCoolTime(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);

        isSendPacket = false;
    }

    /// <summary>
    /// Gate order: server connection, cooldown, then in-progress flag; since the cooldown is
    /// claimed before the in-progress check, a rejected call still blocks clicks for 0.5 s.
    /// </summary>
    void EnchantStart()
    {
        if (false == Network.ClientNetwork.Instance.WorldMap_IsConnect())
            return;

        if (false == SetSendPacket())
            return;

        if (isPlayingEnchent)
            return;

        SendEnchant();
    }

    /// <summary>
    /// Enables both buttons only when the main scroll is owned, the currency covers the cost and
    /// the item is below max level.
    /// </summary>
    void SetEnchantButton()
    {
        bool isEnchant = true;

        if(isEnchant)
        {
            int base_stuff = GameItem.instance.GetItemAmount_UniqueID(list_enchant_scroll_slots[0].item_id);
            
            if (base_stuff <= 0)
                isEnchant = false;
        }

        if (isEnchant && enchant_cost > NetworkData.UserInfo.instance.GetGoods(enchant_cost_type))
            isEnchant = false;

        if (isEnchant)
        {
            TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(item_info.table_id);
            if (null != data)
            {
                if (item_info.equip_item.enchant_level >= data.enchant_max_level)
                    isEnchant = false;
            }
        }

        EnableButton_Enchant(isEnchant);
    }

    /// <summary>
    /// Both buttons share one state: sprite, isEnabled and the inverse dimmed overlay are set
    /// together.
    /// </summary>
    void EnableButton_Enchant(bool _isEnable)
    {
        if(_isEnable)
        {
            if (null != btn_enchant)
                btn_enchant.normalSprite = "Btn_Frame_02";

            if (null != btn_enchant_ten)
                btn_enchant_ten.normalSprite = "Btn_Frame_02";
        }
        else
        {
            if (null != btn_enchant)
                btn_enchant.normalSprite = "Btn_Frame_01";

            if (null != btn_enchant_ten)
                btn_enchant_ten.normalSprite = "Btn_Frame_01";
        }

        if (null != btn_enchant)
            btn_enchant.isEnabled = _isEnable;

        if (null != obj_dimmed_enchant)
            obj_dimmed_enchant.SetActive(!_isEnable);

        if (null != btn_enchant_ten)
            btn_enchant_ten.isEnabled = _isEnable;

        if (null != obj_dimmed_enchant_ten)
            obj_dimmed_enchant_ten.SetActive(!_isEnable);
    }

    /// <summary>
    /// Pausing only clears the flag; a full stop also resets the counter to 0.
    /// </summary>
    void StopAutoEnchant(bool isPause = false)
    {
        isAutoEnchant = false;
        if (!isPause)
        {
            autoEnchantCount = 0;
        }
    }

    /// <summary>
    /// Closes UI twice through the support manager, sets the shop category from the first parameter
    /// of client command row 2 when that row exists, then opens the shop.
    /// </summary>
    void OpenStore()
    {
        SupportManager.instance.CloseUI(0);
        SupportManager.instance.CloseUI(0);
        TableDataSystemClientCommand table = TableManager.instance.tableDataSystemClientCommand.GetData(2);
        if (table != null)
        {
            CommonMethod.showshopcategory = table.listParams[0];
        }
        SupportManager.instance.OpenShop();
    }

    /// <summary>
    /// Single attempt: shows the current success rate and a warning, and only the confirm button
    /// calls EnchantStart.
    /// </summary>
    public void OnClick_EnchantStart()
    {
        if (isSendPacket)
            return;

        if (isPlayingEnchent)
            return;

        string msg_str = CommonMethod.GetLocalText("IDS_Inventory_EnchantRateValueDesc", new string[]{success_rate.ToString()});
        msg_str = msg_str + "\n\n" + CommonMethod.GetLocalText("IDS_Enchant_WarningMsgDesc");

        CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), msg_str,
                                                                                 CommonMethod.GetLocalText("IDS_Enchant_Button_Enchant"),
                                                                                 CommonMethod.GetLocalText("IDS_System_Button_Cancel"),
                                                                                 new UICommonEvent.OnClickConfirm(EnchantStart),
                                                                                 null);

        // Each click on this button also advances an active tutorial, even when no attempt
        // follows.
        if( TutorialManager.instance.IsTutorial() )
            TutorialManager.instance.TouchTutorialNextStep();
    }

    /// <summary>
    /// Starts auto mode with no confirmation popup; later attempts come from OpenPopup while the
    /// flag stays set.
    /// </summary>
    public void OnClick_EnchantTenStart()
    {
        if (isSendPacket)
            return;

        if (isPlayingEnchent)
            return;

        isAutoEnchant = true;
        EnchantStart();
    }
}
