/*
 * Fills a set-item panel: up to four bonus lines from the set-option table for the item's set id,
 * and up to eight part icons marking which set pieces are worn. The two entry points differ only
 * in where the worn kinds come from. For the current character they come from GameItem for the
 * current equip number, or for costume_quick_equip when the item is a costume. For another
 * character they come from a list the caller passes in. A bonus line is drawn as active when its
 * key, the required piece count, is no more than the number of worn pieces. The first table
 * entry's equip-type list drives the icons. With no set id, all lines and icons are hidden and the
 * none group is shown.
 */
using System;
using System.Collections.Generic;
using static CommonClass;
using UnityEngine;

public class UI_ItemSetOption : MonoBehaviour
{
    private GameObject notSetOption;
    private bool isInit;
    /// <summary>
    /// Labels for SetItemOption_1 to _4, in that order.
    /// </summary>
    private List<UILabel> listSetOption = new List<UILabel>();
    /// <summary>
    /// Icons for spt_set_part_1 to _8, in that order.
    /// </summary>
    private List<UISprite> listSetParts = new List<UISprite>();
    public void InitItemSetOption(CommonClass.ItemInfo _item)
    {
        if (!isInit)
        {
            InitObjectLink();
        }
        if (_item.set_item_id > 0)
        {
            notSetOption.SetActive(false);
            // The equip number picks which equipment set is counted; costume items use the shared
            // costume quick-equip number instead.
            int equipNum = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().EquipNum;
            if (_item.isCostume)
            {
                equipNum = UI_CharManagement.costume_quick_equip;
            }
            // The worn kinds of this set; its Count is the piece count compared against each bonus
            // key.
            List<ItemKind> setItemInfos = GameItem.instance.GetSetItemInfos(equipNum, _item.set_item_id);
            List<ItemKind> list = null;
            for (int i = 0; i < listSetParts.Count; i++)
            {
                listSetParts[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < listSetOption.Count; j++)
            {
                listSetOption[j].gameObject.SetActive(false);
            }
            int count = setItemInfos.Count;
            int optionIndex = 0;
            // Keyed by required piece count. With keys 2 and 4 and three pieces worn, the key-2
            // line is active and the key-4 line is dimmed; lines are filled in dictionary
            // enumeration order.
            Dictionary<int, TableDataSetOption<int>> dictionary = TableManager.instance.tableDataSetOption.GetDictionary(_item.set_item_id);
            if (dictionary != null)
            {
                foreach (KeyValuePair<int, TableDataSetOption<int>> item in dictionary)
                {
                    listSetOption[optionIndex].gameObject.SetActive(true);
                    if (item.Key <= count)
                    {
                        SetOptionColor(optionIndex, true);
                    }
                    else
                    {
                        SetOptionColor(optionIndex, false);
                    }
                    SetOptionStat(optionIndex, item.Key, item.Value.option_id, item.Value.option_value);
                    // Icons are taken from the first entry's equip-type list only.
                    if (list == null)
                    {
                        list = item.Value.list_equip_types;
                    }
                    optionIndex++;
                }
            }
            if (list != null)
            {
                // Icons are filled from the last one backwards, pairing the last equip type with
                // the last icon. With three types and eight icons, the 0-based icons 7, 6 and 5
                // are shown and the first five stay hidden.
                int partIndex = listSetParts.Count - 1;
                for (int kindIndex = list.Count - 1; kindIndex >= 0; kindIndex--)
                {
                    // partIndex only goes down from Count - 1, so this check never skips.
                    if (partIndex >= listSetParts.Count)
                    {
                        continue;
                    }
                    listSetParts[partIndex].gameObject.SetActive(true);
                    bool isWorn = false;
                    ItemKind itemKind = ItemKind.MAX;
                    for (int j = 0; j < setItemInfos.Count; j++)
                    {
                        // The table lists base kinds, so for a costume item HEAD, ARMOR, CLOAK and
                        // WEAPON are compared as their COSTUME_ variants; other kinds are compared
                        // unchanged.
                        itemKind = list[kindIndex];
                        if (_item.isCostume)
                        {
                            if (itemKind == ItemKind.HEAD)
                            {
                                itemKind = ItemKind.COSTUME_HEAD;
                            }
                            else if (itemKind == ItemKind.ARMOR)
                            {
                                itemKind = ItemKind.COSTUME_ARMOR;
                            }
                            else if (itemKind == ItemKind.CLOAK)
                            {
                                itemKind = ItemKind.COSTUME_CLOAK;
                            }
                            else if (itemKind == ItemKind.WEAPON)
                            {
                                itemKind = ItemKind.COSTUME_WEAPON;
                            }
                        }
                        if (setItemInfos[j] == itemKind)
                        {
                            isWorn = true;
                            break;
                        }
                    }
                    if (isWorn)
                    {
                        // The sprite name uses the unmapped base kind's integer value, so a
                        // costume piece shares its base kind's icon; only the _on or _off suffix
                        // reflects whether it is worn.
                        listSetParts[partIndex].spriteName = "item_set_bg_0" + (int)list[kindIndex] + "_on";
                    }
                    else
                    {
                        listSetParts[partIndex].spriteName = "item_set_bg_0" + (int)list[kindIndex] + "_off";
                    }
                    partIndex--;
                }
            }
            // Returning here skips the reset below, which only applies to items without a set.
            return;
        }
        for (int i = 0; i < listSetOption.Count; i++)
        {
            listSetOption[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < listSetParts.Count; i++)
        {
            listSetParts[i].gameObject.SetActive(false);
        }
        notSetOption.SetActive(true);
    }
    public void InitItemSetOption_OtherCharacter(List<ItemKind> findlistSetItems_, CommonClass.ItemInfo _item)
    {
        if (!isInit)
        {
            InitObjectLink();
        }
        if (findlistSetItems_ == null)
        {
            // A null list is treated as nothing worn, so every line is dimmed and every icon uses
            // _off.
            findlistSetItems_ = new List<ItemKind>();
        }
        if (_item.set_item_id > 0)
        {
            notSetOption.SetActive(false);
            List<ItemKind> list = null;
            for (int i = 0; i < listSetParts.Count; i++)
            {
                listSetParts[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < listSetOption.Count; j++)
            {
                listSetOption[j].gameObject.SetActive(false);
            }
            // The piece count comes from the passed list rather than from GameItem.
            int count = findlistSetItems_.Count;
            int optionIndex = 0;
            Dictionary<int, TableDataSetOption<int>> dictionary = TableManager.instance.tableDataSetOption.GetDictionary(_item.set_item_id);
            if (dictionary != null)
            {
                foreach (KeyValuePair<int, TableDataSetOption<int>> item in dictionary)
                {
                    listSetOption[optionIndex].gameObject.SetActive(true);
                    if (item.Key <= count)
                    {
                        SetOptionColor(optionIndex, true);
                    }
                    else
                    {
                        SetOptionColor(optionIndex, false);
                    }
                    SetOptionStat(optionIndex, item.Key, item.Value.option_id, item.Value.option_value);
                    if (list == null)
                    {
                        list = item.Value.list_equip_types;
                    }
                    optionIndex++;
                }
            }
            if (list != null)
            {
                int partIndex = listSetParts.Count - 1;
                for (int kindIndex = list.Count - 1; kindIndex >= 0; kindIndex--)
                {
                    if (partIndex >= listSetParts.Count)
                    {
                        continue;
                    }
                    listSetParts[partIndex].gameObject.SetActive(true);
                    bool isWorn = false;
                    ItemKind itemKind = ItemKind.MAX;
                    for (int j = 0; j < findlistSetItems_.Count; j++)
                    {
                        // The same base-to-costume kind mapping as for the current character.
                        itemKind = list[kindIndex];
                        if (_item.isCostume)
                        {
                            if (itemKind == ItemKind.HEAD)
                            {
                                itemKind = ItemKind.COSTUME_HEAD;
                            }
                            else if (itemKind == ItemKind.ARMOR)
                            {
                                itemKind = ItemKind.COSTUME_ARMOR;
                            }
                            else if (itemKind == ItemKind.CLOAK)
                            {
                                itemKind = ItemKind.COSTUME_CLOAK;
                            }
                            else if (itemKind == ItemKind.WEAPON)
                            {
                                itemKind = ItemKind.COSTUME_WEAPON;
                            }
                        }
                        if (findlistSetItems_[j] == itemKind)
                        {
                            isWorn = true;
                            break;
                        }
                    }
                    if (isWorn)
                    {
                        listSetParts[partIndex].spriteName = "item_set_bg_0" + (int)list[kindIndex] + "_on";
                    }
                    else
                    {
                        listSetParts[partIndex].spriteName = "item_set_bg_0" + (int)list[kindIndex] + "_off";
                    }
                    partIndex--;
                }
            }
            return;
        }
        for (int i = 0; i < listSetOption.Count; i++)
        {
            listSetOption[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < listSetParts.Count; i++)
        {
            listSetParts[i].gameObject.SetActive(false);
        }
        notSetOption.SetActive(true);
    }
    /// <summary>
    /// Writes one bonus line through the localized IDS_SetOption_Desc format, with the piece count,
    /// localized stat name and value as arguments. An out-of-range index or an unknown status id
    /// returns without touching the label text.
    /// </summary>
    private void SetOptionStat(int _index, int set_count, int _id, int _value)
    {
        if (_index >= listSetOption.Count)
        {
            return;
        }
        string valueText = string.Empty;
        TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(_id);
        if (data == null)
        {
            return;
        }
        // Rate stats are stored in hundredths, e.g. 250 becomes "2.5%"; other types show the raw
        // integer.
        valueText = data.type == "rate" ? ((float)_value * 0.01f).ToString() + "%" : _value.ToString();
        listSetOption[_index].gameObject.SetActive(true);
        listSetOption[_index].text = CommonMethod.GetLocalText("IDS_SetOption_Desc", set_count.ToString(), CommonMethod.GetLocalText(data.name_kor), valueText);
    }
    /// <summary>
    /// Active lines get one fixed colour and inactive lines another; an index past the label list
    /// is ignored.
    /// </summary>
    private void SetOptionColor(int _index, bool _isActive)
    {
        if (_index >= listSetOption.Count)
        {
            return;
        }
        if (_isActive)
        {
            listSetOption[_index].color = new Color(0.29411766f, 1f, 0.39215687f);
        }
        else
        {
            listSetOption[_index].color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }
    private void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }
    /// <summary>
    /// Child names are 1-based while list indices are 0-based, and children that aren't found are
    /// skipped.
    /// </summary>
    private void InitObjectLink()
    {
        Transform transform = null;
        if (listSetOption != null)
        {
            listSetOption.Clear();
        }
        else
        {
            listSetOption = new List<UILabel>();
        }
        for (int i = 0; i < 4; i++)
        {
            transform = base.transform.Find("SetItemNumGroup/SetItemOption_" + (i + 1) + "/LB_SetItemOption");
            if (transform != null)
            {
                listSetOption.Add(transform.GetComponent<UILabel>());
                transform = null;
            }
        }
        if (listSetParts != null)
        {
            listSetParts.Clear();
        }
        else
        {
            listSetParts = new List<UISprite>();
        }
        for (int j = 0; j < 8; j++)
        {
            transform = base.transform.Find("PartIcons/spt_set_part_" + (j + 1));
            if (transform != null)
            {
                listSetParts.Add(transform.GetComponent<UISprite>());
                transform = null;
            }
        }
        transform = base.transform.Find("NoneSetItemNumGroup");
        if (transform != null)
        {
            notSetOption = transform.gameObject;
            transform = null;
        }
        isInit = true;
    }
}
