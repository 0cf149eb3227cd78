/*
 * Fills one reward slot. On first use it finds its child sprites and labels, then sets the
 * background and icon from the item's product type and id, and the name and amount text. Reward
 * type 0, and type 1 shown as a result, name the item itself. Type 1 outside a result instead
 * shows the raid's extra condition for that slot index. Touching a used slot tells the dungeon
 * result UI which slot was touched, then toggles this slot's name frame.
 */
using UnityEngine;
using MMO;

public class UI_Dungeon_RewardItemSlot : MonoBehaviour
{
    private UISprite bg;
    private UISprite icon;
    private GameObject obj_info;
    private UILabel lb_item_name;
    private UISprite bg_frame_name;
    private UILabel lb_item_amount;

    public int reward_type { get; set; }
    public int slot_index { get; set; }
    /// <summary>
    /// Passed to the result UI's CloseTouchInfo together with reward_type.
    /// </summary>
    public uint object_id { get; set; }

    private bool isEnable;
    private bool isInit;
    /// <summary>
    /// True only when the item id is above zero; touches on a slot where it is false are ignored.
    /// </summary>
    private bool isUseSlot;

    private void Awake()
    {
        // InitSlotInfo can run before Awake, so both guard on isInit and the links are looked up
        // only once.
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    private void Start()
    {
        EnableTouchInfo(false);
    }

    public void InitSlotInfo(int _dungeon_id, bool _isResult, int _product_type, int _item_id, int _item_amount, int _reward_type, int _slotIndex, uint _objectId = 0)
    {
        if (!isInit)
        {
            InitObjectLink();
        }

        if (_item_id > 0)
        {
            isUseSlot = true;
        }
        else
        {
            isUseSlot = false;
        }

        reward_type = _reward_type;
        slot_index = _slotIndex;
        object_id = _objectId;

        if (bg != null)
        {
            bg.enabled = true;
            string bg_path = GameItem.instance.GetItemIconPath((ProductType)_product_type, _item_id, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Small);
            CommonMethod.SetSprite(bg, bg_path);
        }

        if (icon != null)
        {
            icon.enabled = true;
            string icon_path = GameItem.instance.GetItemIconPath((ProductType)_product_type, _item_id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);
            CommonMethod.SetSprite(icon, icon_path);
        }

        // A reward type other than 0 or 1 gets icons but no name or amount.
        if (_reward_type == 0)
        {
            SetName(GameItem.instance.GetItemName((ProductType)_product_type, _item_id));
            if (_item_id > 0)
            {
                SetAmount((ProductType)_product_type, _item_amount);
            }
        }
        else if (_reward_type == 1)
        {
            if (_isResult)
            {
                SetName(GameItem.instance.GetItemName((ProductType)_product_type, _item_id));
                if (_item_id > 0)
                {
                    SetAmount((ProductType)_product_type, _item_amount);
                }
            }
            else
            {
                TableDataWorld_BossRaid table_data = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeon_id);
                // Only slot indices 0 to 4 get condition text, reading addCondition_id at that
                // index.
                if (table_data != null && _slotIndex < 5)
                {
                    TableDataWorld_BossRaidAddCondition table_condition = TableManager.instance.tableDataWorldRaidAddCondition.GetData(table_data.addCondition_id[_slotIndex]);
                    if (table_condition != null)
                    {
                        string type_name = string.Empty;
                        // The condition type decides which table supplies the name. An unknown
                        // type logs an error and leaves the name empty.
                        if (table_condition.type == (int)CommonClass.eBossRaidCondition_Type.CHARACTERID)
                        {
                            TableDataBaseCharacter table_baseCharacter = TableManager.instance.tableBaseCharacter.GetData(table_condition.type_id);
                            if (table_baseCharacter != null)
                            {
                                type_name = CommonMethod.GetLocalText(table_baseCharacter.name_kor);
                            }
                        }
                        else if (table_condition.type == (int)CommonClass.eBossRaidCondition_Type.STATUSID)
                        {
                            TableDataStatusID table_status = TableManager.instance.tableDataStatusID.GetData(table_condition.type_id);
                            if (table_status != null)
                            {
                                type_name = CommonMethod.GetLocalText(table_status.name_kor);
                            }
                        }
                        else
                        {
                            LogMgr.LogError(LogEnum.Default, "Not Find Table Data AddCondition.type ===== " + table_condition.type);
                        }

                        int count = table_condition.type_value;
                        if (table_condition.type_method == (int)CommonClass.eBossRaidCondition_Method.TimerCountPercent)
                        {
                            // For TimerCountPercent the stored value is divided by 1000 and
                            // truncated; for example, 15500 becomes 15.
                            count = (int)(count * 0.001f);
                        }

                        // The localized condition text is formatted with the resolved name and the
                        // count.
                        SetName(CommonMethod.GetLocalText(table_condition.addCondition_local, type_name, count.ToString()));
                        if (_item_id > 0)
                        {
                            SetAmount((ProductType)_product_type, _item_amount);
                        }
                    }
                }
            }
        }

        if (UI_DungeonManager.instance != null)
        {
            // Reports this slot to the result UI with index -1, whereas a touch reports its real
            // slot_index.
            UI_DungeonManager.instance.ui_result.CloseTouchInfo(object_id, reward_type, -1);
        }
    }

    public void EnableTouchInfo(bool _isEnable)
    {
        isEnable = _isEnable;

        if (obj_info != null)
        {
            obj_info.SetActive(_isEnable);
        }
    }

    private void InitObjectLink()
    {
        // The prefab must contain spt_Grade_Line, spt_Item_Box, and frame_touch_name with an
        // lb_name child; lb_amount is the only child checked before use.
        bg = transform.Find("spt_Grade_Line").GetComponent<UISprite>();
        icon = transform.Find("spt_Item_Box").GetComponent<UISprite>();
        obj_info = transform.Find("frame_touch_name").gameObject;
        if (obj_info != null)
        {
            lb_item_name = obj_info.transform.Find("lb_name").GetComponent<UILabel>();
            // The name frame's own sprite is resized by SetName to fit the label.
            bg_frame_name = obj_info.transform.GetComponent<UISprite>();
        }
        Transform temp = transform.Find("lb_amount");
        if (temp != null)
        {
            lb_item_amount = temp.GetComponent<UILabel>();
        }

        if (lb_item_amount != null)
        {
            // Cleared so a slot that never gets an amount shows no text.
            lb_item_amount.text = string.Empty;
        }

        isInit = true;
    }

    private void SetName(string _name)
    {
        if (lb_item_name != null)
        {
            lb_item_name.text = _name;
            lb_item_name.AssumeNaturalSize();
            int width = lb_item_name.width;
            int height = lb_item_name.height;

            if (bg_frame_name != null)
            {
                // The frame is the label's natural width plus 30; for example, a 120-wide name
                // gives a 150-wide frame.
                bg_frame_name.width = width + 30;
            }
        }
    }

    private void SetAmount(ProductType _product_type, int _amount)
    {
        // Equip and SecretBook items never show an amount, even when one is passed.
        if (_product_type == ProductType.Equip || _product_type == ProductType.SecretBook)
        {
            if (lb_item_amount != null)
            {
                lb_item_amount.text = string.Empty;
            }
        }
        else
        {
            if (lb_item_amount != null)
            {
                lb_item_amount.text = _amount.ToString();
            }
        }
    }

    public void OnClick_TouchInfo_Result()
    {
        if (isUseSlot == false)
        {
            return;
        }

        if (UI_DungeonManager.instance == null)
        {
            return;
        }

        if (UI_DungeonManager.instance.ui_result == null)
        {
            return;
        }

        // The result UI is told about this slot before its own frame is toggled.
        UI_DungeonManager.instance.ui_result.CloseTouchInfo(object_id, reward_type, slot_index);
        EnableTouchInfo(!isEnable);
    }

    /// <summary>
    /// Toggles the name frame without the used-slot check and without telling the result UI.
    /// </summary>
    public void OnClick_ViewName()
    {
        EnableTouchInfo(!isEnable);
    }
}
