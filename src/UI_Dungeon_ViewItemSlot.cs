/*
 * Fills one preview slot on the dungeon sign board from the raid localize table, where the slot
 * index picks entries from the view item sprite, background and description arrays. A sprite entry
 * of "0" marks the slot as empty: its background and icon are hidden and touches are ignored.
 * Touching a used slot asks the sign board to close other slots' info, then toggles this slot's
 * name frame.
 */
using UnityEngine;
using MMO;

public class UI_Dungeon_ViewItemSlot : MonoBehaviour
{
    private UISprite bg;
    private UISprite icon;
    private GameObject obj_info;
    private UILabel lb_item_name;
    private UISprite bg_frame_name;

    public int slot_index { get; set; }

    private bool isEnable;
    private bool isInit;
    private bool isUseSlot;

    private void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    private void Start()
    {
        EnableTouchInfo(false);
    }

    public void InitSlotInfo(int _dungeon_id, int _slotIndex)
    {
        if (!isInit)
        {
            InitObjectLink();
        }

        slot_index = _slotIndex;
        TableDataWorld_BossRaidLocalize table_bossRaid = TableManager.instance.tableDataWorldRaidLocal.GetData(_dungeon_id);
        if (table_bossRaid == null)
        {
            // With no table row, only slot_index changes; the sprites, name and isUseSlot keep
            // their previous values.
            return;
        }

        string empty_itemInfo = "0";
        // _slotIndex must be a valid index into all three view arrays of the row.
        if (empty_itemInfo.Equals(table_bossRaid.view_item_sprite[_slotIndex]))
        {
            isUseSlot = false;
        }
        else
        {
            isUseSlot = true;
        }

        if (bg != null)
        {
            // The background and icon objects are hidden for an empty slot and shown for a used
            // one.
            bg.gameObject.SetActive(isUseSlot);

            if (isUseSlot)
            {
                bg.enabled = true;
                CommonMethod.SetSprite(bg, table_bossRaid.view_item_bg_sprite[_slotIndex]);
            }
        }

        if (icon != null)
        {
            icon.gameObject.SetActive(isUseSlot);

            if (isUseSlot)
            {
                icon.enabled = true;
                CommonMethod.SetSprite(icon, table_bossRaid.view_item_sprite[_slotIndex]);
            }
        }

        // The description text is set even for an empty slot.
        SetName(CommonMethod.GetLocalText(table_bossRaid.view_item_desc[_slotIndex]));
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
        bg = transform.Find("spt_Grade_Line").GetComponent<UISprite>();
        icon = transform.Find("spt_Item_Box").GetComponent<UISprite>();
        obj_info = transform.Find("frame_touch_name").gameObject;
        if (obj_info != null)
        {
            lb_item_name = obj_info.transform.Find("lb_name").GetComponent<UILabel>();
            bg_frame_name = obj_info.transform.GetComponent<UISprite>();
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
                // The frame is the label's natural width plus 30; for example, an 80-wide name
                // gives a 110-wide frame.
                bg_frame_name.width = width + 30;
            }
        }
    }

    public void OnClick_TouchInfo_Ready()
    {
        if (isUseSlot == false)
        {
            return;
        }

        // The sign board comes from the world map instance, which must exist when a used slot is
        // touched.
        UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
        if (dungeonSignBoard != null)
        {
            dungeonSignBoard.CloseTouchInfo(slot_index);
        }
        EnableTouchInfo(!isEnable);
    }
}
