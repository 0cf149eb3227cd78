/*
 * Base behaviour for item slot widgets. It fills the icon, grade background, grade tag and grade
 * label from table data, for either an upgrade cost item or an inventory equip item, and toggles a
 * selection check mark. slotItemSize is read to choose large or normal sprite names; the table ids
 * and type are stored on the slot for later use.
 */
using UnityEngine;

public class UI_ItemSlotBase : MonoBehaviour
{
    protected UI_ItemSlotBase.ItemSlotType slotItemType;
    protected ItemSlotSize slotItemSize;
    public long uniqueItemId;
    public int tableItemId;
    public UISprite imgIcon;
    public UISprite bgGrade;
    public UILabel lb_grade;
    public GameObject gemInfo;
    public UILabel lb_GemCnt;
    public UISprite icon_GemOn;
    protected bool IsShowTouchImage;
    public bool IsSelected;
    public GameObject SelectCheck;
    protected bool isDontTouch;
    public UILabel lb_name;
    public UISprite bg_gradeText;
    /// <summary>
    /// Static, so one handler is shared by every slot instance.
    /// </summary>
    protected static UI_ItemSlotBase.ClickSlotEventFunc func;
    private void Start()
    {
    }
    private void Update()
    {
    }
    protected void SetSlotData_CostItem(CommonClass.ItemInfo info)
    {
        // Empty or non-positive ids leave the slot exactly as it was.
        if (info == null || info.table_id <= 0)
        {
            return;
        }
        // Type and id are stored before the table lookup, so they stay set even when the lookup
        // finds nothing.
        slotItemType = UI_ItemSlotBase.ItemSlotType.CostItem;
        tableItemId = info.table_id;
        TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(tableItemId);
        if (data == null)
        {
            return;
        }
        imgIcon.spriteName = data.sprite_name;
        imgIcon.MakePixelPerfect();
        SetGrade(data.grade);
        if (slotItemSize == ItemSlotSize.Big)
        {
            // Grade 3 gives "item_bg_grade_large_03"; the name label is shown only on big slots
            // and hidden otherwise.
            bgGrade.spriteName = "item_bg_grade_large_0" + data.grade;
            if (lb_name != null)
            {
                lb_name.gameObject.SetActive(true);
                lb_name.text = CommonMethod.GetLocalText(data.name_kor);
            }
        }
        else
        {
            bgGrade.spriteName = "item_bg_grade_0" + data.grade;
            if (lb_name != null)
            {
                lb_name.gameObject.SetActive(false);
            }
        }
    }
    protected void SetSlotData_InvenItem(BaseEquipItem item)
    {
        if (item == null)
        {
            return;
        }
        slotItemType = UI_ItemSlotBase.ItemSlotType.InvenItem;
        uniqueItemId = item.ID;
        tableItemId = item.ItemID;
        TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(tableItemId);
        imgIcon.spriteName = data.spriteName;
        imgIcon.MakePixelPerfect();
        // The inventory path always uses the normal-size background name, whatever slotItemSize
        // is.
        bgGrade.spriteName = "item_bg_grade_0" + data.grade;
        lb_grade.text = CommonMethod.GetLocalText("IDS_Item_Grade_" + data.grade);
        lb_grade.color = GameItem.instance.GetItemGradeColor(data.grade - 1);
    }
    /// <summary>
    /// Toggles selection. Selecting shows the check mark only when IsShowTouchImage is set, but
    /// IsSelected becomes true either way; deselecting always hides the mark.
    /// </summary>
    protected void TouchItemImage()
    {
        if (!IsSelected)
        {
            if (IsShowTouchImage)
            {
                SelectCheck.SetActive(true);
            }
            else
            {
                SelectCheck.SetActive(false);
            }
            IsSelected = true;
        }
        else
        {
            SelectCheck.SetActive(false);
            IsSelected = false;
        }
    }
    /// <summary>
    /// The tag sprite uses the raw grade, while the label clamps negative grades to 0. Its colour
    /// uses grade minus one, so grade 1 maps to colour 0 and grade 0 passes -1.
    /// </summary>
    private void SetGrade(int _grade)
    {
        if (bg_gradeText != null)
        {
            if (slotItemSize == ItemSlotSize.Big)
            {
                bg_gradeText.spriteName = "item_tag_grade_large_0" + _grade;
            }
            else
            {
                bg_gradeText.spriteName = "item_tag_grade_0" + _grade;
            }
        }
        if (lb_grade != null)
        {
            if (_grade < 0)
            {
                _grade = 0;
            }
            lb_grade.text = CommonMethod.GetLocalText("IDS_Item_Grade_" + _grade);
            lb_grade.color = GameItem.instance.GetItemGradeColor(_grade - 1);
        }
    }
    protected delegate void ClickSlotEventFunc();
    public enum ItemSlotType
    {
        InvenItem,
        CostItem
    }
}
