/*
 * Drives the filter panel that picks items by equipment part and by grade, either for selling or
 * as reinforce material. InitObjectLink collects the category groups, the part slots, up to seven
 * grade slots and the sale and exp slots from fixed child paths. Each slot's index in its list is
 * the order in which it was found. InitPopup gives each slot its list index and slot type, uses
 * the sale or the exp slot depending on UI_CharManagement's current tab, then shows the category
 * group for the tab. The Get and Set methods read and write selection by those same indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PopupSellItem : MonoBehaviour
{
    List<GameObject> listCategoryObjects = new List<GameObject>();
    /// <summary>
    /// Part slots in InitObjectLink order: Btn_Haed, Btn_Armor, Btn_Cloak, Btn_Weapon, Btn_Ring,
    /// Btn_Necklace, Btn_Boots, Btn_Hand. A slot's position here is the index given to InitSlot and
    /// returned by GetMultiSelectIndex_EquipType.
    /// </summary>
    List<UI_SlotSellItem> listBtnType_Equip = new List<UI_SlotSellItem>();
    /// <summary>
    /// Grade slots Btn_Grade_1 to Btn_Grade_7, stored at indices 0 to 6.
    /// </summary>
    List<UI_SlotSellItem> listBtnType_Grade = new List<UI_SlotSellItem>();
    UI_SlotSellItem BtnType_SaleItem = new UI_SlotSellItem();
    UI_SlotSellItem BtnType_ExpItem = new UI_SlotSellItem();

    void Awake()
    {
        InitObjectLink();
    }

    public void InitPopup(ItemCategory _tab)
    {
        for (int i = 0; i < listBtnType_Equip.Count; i++)
        {
            listBtnType_Equip[i].InitSlot(_tab, SellPage_SlotType.ITEM_PARTS, i);
        }

        for (int i = 0; i < listBtnType_Grade.Count; i++)
        {
            listBtnType_Grade[i].InitSlot(_tab, SellPage_SlotType.ITEM_GRADE, i);
        }


        // Only the SELL_ITEM tab uses the sale slot and only the REINFORCE tab uses the exp slot;
        // each tab hides the other slot, and any other tab touches neither.
        if (UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.SELL_ITEM)
        {
            if (BtnType_SaleItem != null)
            {
                BtnType_SaleItem.InitSlot(_tab, SellPage_SlotType.ITEM_SALE, 0);
            }

            if (BtnType_ExpItem != null)
            {
                BtnType_ExpItem.gameObject.SetActive(false);
            }
        }
        else if (UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.REINFORCE)
        {
            if (BtnType_ExpItem != null)
            {
                BtnType_ExpItem.InitSlot(_tab, SellPage_SlotType.ITEM_EXP, 0);
            }

            if (BtnType_SaleItem != null)
            {
                BtnType_SaleItem.gameObject.SetActive(false);
            }
        }

        SetCategory(_tab);
    }

    /// <summary>
    /// Refreshes the part, grade and sale slots; the exp slot is not updated here.
    /// </summary>
    public void UpdatePopup()
    {
        for (int i = 0; i < listBtnType_Equip.Count; i++)
        {
            listBtnType_Equip[i].UpdateSlot();
        }

        for (int i = 0; i < listBtnType_Grade.Count; i++)
        {
            listBtnType_Grade[i].UpdateSlot();
        }

        BtnType_SaleItem.UpdateSlot();
    }

    /// <summary>
    /// Deselects the part, grade and sale slots without touching the exp slot.
    /// </summary>
    public void ClearPopup()
    {
        for (int i = 0; i < listBtnType_Equip.Count; i++)
        {
            listBtnType_Equip[i].SetSelect(false);
        }

        for (int i = 0; i < listBtnType_Grade.Count; i++)
        {
            listBtnType_Grade[i].SetSelect(false);
        }

        BtnType_SaleItem.SetSelect(false);
    }

    public void SetCategory(ItemCategory _tab)
    {
        for (int i = 0; i < listCategoryObjects.Count; i++)
        {
            // The category value is treated as 1-based against this list, which holds Weapon,
            // Protector and Accessory in that order. A value of 1 shows the Weapon group and hides
            // the others, while a value of 0 or above 3 hides all three.
            if (i == (((int)_tab) - 1))
            {
                listCategoryObjects[i].SetActive(true);
            }
            else
            {
                listCategoryObjects[i].SetActive(false);
            }
        }
    }

    public void SetMultiSelectIndex_EquipType(bool _isSelect)
    {
        for (int i = 0; i < listBtnType_Equip.Count; i++)
        {
            listBtnType_Equip[i].SetSelect(_isSelect);
        }
    }

    /// <summary>
    /// Returns the indices of the selected part slots in ascending order, or an empty list when
    /// none are selected.
    /// </summary>
    public List<int> GetMultiSelectIndex_EquipType()
    {
        List<int> indexs = new List<int>();

        for (int i = 0; i < listBtnType_Equip.Count; i++)
        {
            if(listBtnType_Equip[i].isSelected == true)
            {
                indexs.Add(i);
            }
        }

        return indexs;
    }

    public void SetMultiSelectIndex_GradeType(bool _isSelect)
    {
        for (int i = 0; i < listBtnType_Grade.Count; i++)
        {
            listBtnType_Grade[i].SetSelect(_isSelect);
        }
    }

    public List<int> GetMultiSelectIndex_GradeType()
    {
        List<int> indexs = new List<int>();

        for (int i = 0; i < listBtnType_Grade.Count; i++)
        {
            if (listBtnType_Grade[i].isSelected == true)
            {
                indexs.Add(i);
            }
        }

        return indexs;
    }

    /// <summary>
    /// _type must be a valid index into the part list, otherwise the list indexer throws.
    /// </summary>
    public void SetSelect_EquipType(int _type, bool _isSelect)
    {
        listBtnType_Equip[_type].SetSelect(_isSelect);
    }

    public bool GetSelect_EquipType(int _type)
    {
        return listBtnType_Equip[_type].isSelected;
    }

    public void SetSelect_GradeType(int _grade, bool _isSelect)
    {
        // Grades 5 and above are ignored, so only the first five grade slots can be set by index
        // here, even though up to seven are collected.
        if (_grade >= 5)
            return;

        listBtnType_Grade[_grade].SetSelect(_isSelect);
    }

    public void SetSelect_AllType(bool _isSelect)
    {
        if(listBtnType_Equip != null)
        {
            for (int i = 0; i < listBtnType_Equip.Count; i++)
            {
                // Null entries are skipped in both loops of this method.
                if(listBtnType_Equip[i] == null)
                {
                    continue;
                }

                listBtnType_Equip[i].SetSelect(_isSelect);
            }
        }

        if (listBtnType_Grade != null)
        {
            for (int i = 0; i < listBtnType_Grade.Count; i++)
            {
                if (listBtnType_Grade[i] == null)
                {
                    continue;
                }

                listBtnType_Grade[i].SetSelect(_isSelect);
            }
        }
    }

    public bool GetSelect_GradeType(int _grade)
    {
        // Grades 5 and above always read as unselected.
        if (_grade >= 5)
            return false;

        return listBtnType_Grade[_grade].isSelected;
    }

    void InitObjectLink()
    {
        GameObject temp = null;

        // The order of these Find calls fixes each list's indices, which the rest of the class
        // relies on.
        temp = transform.Find("Frame/Category_Btn_Weapon").gameObject;
        if (temp != null)
        {
            listCategoryObjects.Add(temp);
        }

        temp = transform.Find("Frame/Category_Btn_Protector").gameObject;
        if (temp != null)
        {
            listCategoryObjects.Add(temp);
        }

        temp = transform.Find("Frame/Category_Btn_Accessory").gameObject;
        if (temp != null)
        {
            listCategoryObjects.Add(temp);
        }

        UI_SlotSellItem temp2;

        temp2 = transform.Find("Frame/Category_Btn_Protector/Btn_Haed").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }

        temp2 = transform.Find("Frame/Category_Btn_Protector/Btn_Armor").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }

        temp2 = transform.Find("Frame/Category_Btn_Protector/Btn_Cloak").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }
        
        temp2 = transform.Find("Frame/Category_Btn_Weapon/Btn_Weapon").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }

        temp2 = transform.Find("Frame/Category_Btn_Accessory/Btn_Ring").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }
        
        temp2 = transform.Find("Frame/Category_Btn_Accessory/Btn_Necklace").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }

        temp2 = transform.Find("Frame/Category_Btn_Protector/Btn_Boots").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }

        temp2 = transform.Find("Frame/Category_Btn_Protector/Btn_Hand").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            listBtnType_Equip.Add(temp2);
        }

        // Runs for i = 1 through 7, so grade slot names start at 1 while list indices start at 0.
        for (int i = 1; i < 8; i++)
        {
            temp2 = transform.Find("Frame/Group_Btn_Grade/Btn_Grade_" + i).GetComponent<UI_SlotSellItem>();
            if (temp2 != null)
            {
                listBtnType_Grade.Add(temp2);
            }
        }

        temp2 = transform.Find("Frame/Btn_SaleItem").GetComponent<UI_SlotSellItem>();
        if (temp2 != null)
        {
            BtnType_SaleItem = temp2;
        }

        Transform temp3 = null;
        // The exp slot child is optional: when it is absent, BtnType_ExpItem keeps the value from
        // its field initializer.
        temp3 = transform.Find("Frame/Btn_ExpItem");
        if(temp3 != null)
        {
            BtnType_ExpItem = temp3.GetComponent<UI_SlotSellItem>();
        }
    }
}
