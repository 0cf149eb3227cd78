/*
 * Shows the transcendence screen for one selected equipment item: first a chooser with three modes
 * (option, gem socket, enchant), then a list of scrolls and material items for the chosen mode.
 * OpenPopup stores the item in selectItem, which InitSelectPopupObject, SortListData and
 * InitObject all read, so it must be called before any of them. The chooser buttons lead to
 * InitObject, which sets transcendenceType before SortListData filters by it. CloseEvent clears
 * the shared state when the popup is dismissed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelTranscendence : MonoBehaviour
{
    public GameObject Popup_selectTranscendence;

    public GameObject Group_Transcendence;

    public UI_PopupTranscendence popup_transcendence;

    public UILabel lb_scroll_noItem;

    private UILabel lb_Option_Title;

    private UI_InvenScroll scroll_item;

    /// <summary>
    /// Filled once by InitObjectLink in a fixed order: option, socket, enchant.
    /// InitSelectPopupObject relies on that order through its index.
    /// </summary>
    private List<PopupObjectGroup> list_PopupObject = new List<PopupObjectGroup>();

    /// <summary>
    /// Item being transcended. It is set by OpenPopup and cleared by CloseEvent, so the init
    /// methods need OpenPopup to have run first.
    /// </summary>
    private CommonClass.ItemInfo selectItem;

    private bool isInit;

    public Transcendence_Type transcendenceType
    {
        get;
        set;
    }

    private void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Caches child widgets by hierarchy path; a missing child leaves its field null. Because
    /// PopupObjectGroup is a struct, each Add stores a copy, so reusing one local variable still
    /// gives three separate entries.
    /// </summary>
    private void InitObjectLink()
    {
        if (isInit)
        {
            return;
        }
        Transform transform = null;
        if (list_PopupObject.Count == 0)
        {
            PopupObjectGroup item = new PopupObjectGroup();
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/OptionGroup/Btn_Option");
            if (transform != null)
            {
                item.btn_Obj = transform.GetComponent<UIButton>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/OptionGroup/Btn_Option/Sprite");
            if (transform != null)
            {
                item.btn_Sprite = transform.GetComponent<UISprite>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/OptionGroup/Btn_Option/Label");
            if (transform != null)
            {
                item.btn_Label = transform.GetComponent<UILabel>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/OptionGroup/LB_OptionInfo");
            if (transform != null)
            {
                item.lbl_Info = transform.GetComponent<UILabel>();
                transform = null;
            }
            list_PopupObject.Add(item);
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/SocketGroup/Btn_Socket");
            if (transform != null)
            {
                item.btn_Obj = transform.GetComponent<UIButton>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/SocketGroup/Btn_Socket/Sprite");
            if (transform != null)
            {
                item.btn_Sprite = transform.GetComponent<UISprite>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/SocketGroup/Btn_Socket/Label");
            if (transform != null)
            {
                item.btn_Label = transform.GetComponent<UILabel>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/SocketGroup/LB_SocketInfo");
            if (transform != null)
            {
                item.lbl_Info = transform.GetComponent<UILabel>();
                transform = null;
            }
            list_PopupObject.Add(item);
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/EnchantGroup/Btn_Enchant");
            if (transform != null)
            {
                item.btn_Obj = transform.GetComponent<UIButton>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/EnchantGroup/Btn_Enchant/Sprite");
            if (transform != null)
            {
                item.btn_Sprite = transform.GetComponent<UISprite>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/EnchantGroup/Btn_Enchant/Label");
            if (transform != null)
            {
                item.btn_Label = transform.GetComponent<UILabel>();
                transform = null;
            }
            transform = base.transform.Find("Popup_SelectTranscendence/Group_SelectTranscendence/EnchantGroup/LB_EnchantInfo");
            if (transform != null)
            {
                item.lbl_Info = transform.GetComponent<UILabel>();
                transform = null;
            }
            list_PopupObject.Add(item);
            transform = base.transform.Find("Group_Transcendence/icon_equipItem_title/LB_option_title");
            if (transform != null)
            {
                lb_Option_Title = transform.GetComponent<UILabel>();
                transform = null;
            }
        }
        // The scroll component is added at runtime only once. The "Scroll View_EquipItem" child
        // must exist, since its gameObject is read without a null check.
        if (scroll_item == null)
        {
            scroll_item = base.gameObject.AddComponent<UI_InvenScroll>();
            scroll_item.InitInvenScroll(base.transform.Find("Group_Transcendence/Scroll_EquipItem/Scroll View_EquipItem").gameObject);
        }
    }

    /// <summary>
    /// A type other than the enum's zero value skips the chooser and opens that mode's list
    /// directly, with a back action through UI_CharManagement. Otherwise the chooser is shown and
    /// CloseEvent is registered as its close callback.
    /// </summary>
    public void OpenPopup(CommonClass.ItemInfo item)
    {
        selectItem = item;
        if (transcendenceType != 0)
        {
            Popup_selectTranscendence.SetActive(false);
            Group_Transcendence.SetActive(true);
            InitObject(transcendenceType);
            SupportManager.instance.CloseUI(1);
            SupportManager.instance.CloseUI(1);
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.TRANSCENDENCE, new EventDelegate(delegate
            {
                UI_CharManagement.instance.BackButton();
            }), null);
        }
        else
        {
            Popup_selectTranscendence.SetActive(true);
            transcendenceType = Transcendence_Type.SELECT;
            InitSelectPopupObject();
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.TRANSCENDENCE_SELECT_POPUP, new EventDelegate(CloseEvent), null);
        }
    }

    /// <summary>
    /// Hides only whichever layer is showing, checking the chooser first. Leaving the list resets
    /// the type to SELECT. The item is cleared in both cases.
    /// </summary>
    public void CloseEvent()
    {
        if (Popup_selectTranscendence.activeSelf)
        {
            Popup_selectTranscendence.SetActive(false);
        }
        else if (Group_Transcendence.activeSelf)
        {
            Group_Transcendence.SetActive(false);
            transcendenceType = Transcendence_Type.SELECT;
        }
        selectItem = null;
    }

    public void ClosePopup()
    {
        SupportManager.instance.CloseUI(0);
    }

    /// <summary>
    /// The three OnClick handlers differ only in the mode passed to InitObject. Each one swaps the
    /// chooser for the list and activates the transcendence tab.
    /// </summary>
    public void OnClick_OptionTranscendence()
    {
        Popup_selectTranscendence.SetActive(false);
        Group_Transcendence.SetActive(true);
        InitObject(Transcendence_Type.OPTION);
        UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.TRANSCENDENCE, true);
    }

    public void OnClick_GemTranscendence()
    {
        Popup_selectTranscendence.SetActive(false);
        Group_Transcendence.SetActive(true);
        InitObject(Transcendence_Type.GEMSOCKET);
        UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.TRANSCENDENCE, true);
    }

    public void OnClick_EnchantTranscendence()
    {
        Popup_selectTranscendence.SetActive(false);
        Group_Transcendence.SetActive(true);
        InitObject(Transcendence_Type.ENCHANT);
        UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.TRANSCENDENCE, true);
    }

    /// <summary>
    /// Cases 1 to 3 map to list indices 0 to 2, matching the order in which InitObjectLink added
    /// the groups.
    /// </summary>
    private void InitSelectPopupObject()
    {
        for (int i = 0; i < list_PopupObject.Count; i++)
        {
            bool isEnabled = true;
            switch (i + 1)
            {
                case 1:
                    CommonMethod.SetSprite(list_PopupObject[i].btn_Sprite, "UI/prefab/ATL_Common/Btn_Equip_Plus");
                    list_PopupObject[i].btn_Label.text = CommonMethod.GetLocalText("IDS_Transcendence_Button2");
                    list_PopupObject[i].lbl_Info.text = CommonMethod.GetLocalText("IDS_Transcendence_Desc2");
                    // The option button is disabled once the item already holds the maximum number
                    // of random abilities. For example, if the count equals
                    // ITEM_RANDOM_OPTION_MAX, the button is greyed out.
                    if (selectItem.equip_item.RandomAbility.Count >= UI_CharManagement.ITEM_RANDOM_OPTION_MAX)
                    {
                        isEnabled = false;
                    }
                    break;
                case 2:
                    CommonMethod.SetSprite(list_PopupObject[i].btn_Sprite, "UI/prefab/ATL_Common/Btn_Equip_Socket");
                    list_PopupObject[i].btn_Label.text = CommonMethod.GetLocalText("IDS_Transcendence_Button3");
                    list_PopupObject[i].lbl_Info.text = CommonMethod.GetLocalText("IDS_Transcendence_Desc3");
                    // The socket button is disabled for a QualityGrade of 4 or more. The enchant
                    // case sets no condition, so that button always stays enabled.
                    if (selectItem.equip_item.QualityGrade >= 4)
                    {
                        isEnabled = false;
                    }
                    break;
                case 3:
                    CommonMethod.SetSprite(list_PopupObject[i].btn_Sprite, "UI/prefab/ATL_Common1/Btn_Equip_success");
                    list_PopupObject[i].btn_Label.text = CommonMethod.GetLocalText("IDS_Restore_Title");
                    list_PopupObject[i].lbl_Info.text = CommonMethod.GetLocalText("IDS_Message_Enchant_Title");
                    break;
            }
            // Disabling the UIButton stops clicks. The grey tint of 0.392 per channel (100/255)
            // marks the button as unavailable, and white restores it.
            if (!isEnabled)
            {
                list_PopupObject[i].btn_Obj.enabled = false;
                list_PopupObject[i].btn_Sprite.color = new Color(0.39215687f, 0.39215687f, 0.39215687f);
                list_PopupObject[i].btn_Label.color = new Color(0.39215687f, 0.39215687f, 0.39215687f);
            }
            else
            {
                list_PopupObject[i].btn_Obj.enabled = true;
                list_PopupObject[i].btn_Sprite.color = new Color(1f, 1f, 1f);
                list_PopupObject[i].btn_Label.color = new Color(1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// The type is stored first because SortListData reads it. Only SELECT, GEMSOCKET and ENCHANT
    /// set a title; any other mode, OPTION included, leaves the title empty.
    /// </summary>
    private void InitObject(Transcendence_Type selectType)
    {
        transcendenceType = selectType;
        string titleText = string.Empty;
        switch (selectType)
        {
            case Transcendence_Type.SELECT:
                titleText = CommonMethod.GetLocalText("IDS_Transcendence_List1");
                break;
            case Transcendence_Type.GEMSOCKET:
                titleText = CommonMethod.GetLocalText("IDS_Transcendence_List2");
                break;
            case Transcendence_Type.ENCHANT:
                titleText = CommonMethod.GetLocalText("IDS_Restore_Title_List");
                break;
        }
        lb_Option_Title.text = titleText;
        // The scroll selection and the shared multi-select list are cleared before the rebuild, so
        // marks from a previous mode do not carry over.
        scroll_item.ClearScroll();
        scroll_item.ClearSelect();
        UI_CharManagement.instance.ClearMultiSelectItem();
        scroll_item.SetInvenScroll(SortListData(), UI_CharManagement.instance.CurTap, ItemSlotSize.Big, SetSlotData);
        // The "no item" label appears only when the rebuilt scroll holds zero entries.
        if (lb_scroll_noItem != null)
        {
            if (scroll_item.GetItemListCount() > 0)
            {
                lb_scroll_noItem.gameObject.SetActive(false);
            }
            else
            {
                lb_scroll_noItem.gameObject.SetActive(true);
            }
        }
        popup_transcendence.InitPopup(selectType, selectItem);
    }

    /// <summary>
    /// Builds the list shown in the scroll: first the inventory scrolls for the mode (enchant
    /// scrolls for ENCHANT, otherwise rate scrolls then protect scrolls), then the material items
    /// that pass every filter below.
    /// </summary>
    private List<CommonClass.ItemInfo> SortListData()
    {
        List<CommonClass.ItemInfo> list = new List<CommonClass.ItemInfo>();
        if (transcendenceType == Transcendence_Type.ENCHANT)
        {
            list.AddRange(GameItem.instance.GetFindItems_Kind(ItemKind.TRANSCENDENCE_ENCHANT_SCROLL, true));
        }
        else
        {
            list.AddRange(GameItem.instance.GetFindItems_Kind(ItemKind.TRANSCENDENCE_RATE_SCROLL, true));
            list.AddRange(GameItem.instance.GetFindItems_Kind(ItemKind.TRANSCENDENCE_PROTECT_SCROLL, true));
        }
        TableDataBaseItem selectItemData = TableManager.instance.tableBaseItemInfo.GetData(selectItem.table_id);
        // Candidates come from the same item category as the selected item. They skip the selected
        // item itself and anything currently equipped, where a slot number other than -1 means
        // equipped.
        List<CommonClass.ItemInfo> candidates = UI_CharManagement.instance.SortListData(selectItemData.item_category);
        for (int i = 0; i < candidates.Count; i++)
        {
            if (candidates[i].unique_id == selectItem.unique_id)
            {
                continue;
            }
            int equipItem_SlotNum = GameItem.instance.GetEquipItem_SlotNum(candidates[i].unique_id);
            if (equipItem_SlotNum != -1)
            {
                continue;
            }
            TableDataBaseItem materialData = TableManager.instance.tableBaseItemInfo.GetData(candidates[i].table_id);
            int transcendence_condition_type = materialData.transcendence_condition_type;
            // A transcendence_condition_type of zero excludes the candidate from use as material.
            if (transcendence_condition_type == 0)
            {
                continue;
            }
            // The grade must lie within the selected item's inclusive rank range. For example,
            // with a min of 3 and a max of 5, grades 3, 4 and 5 pass.
            if (selectItemData.transcendence_rank_min > candidates[i].grade || candidates[i].grade > selectItemData.transcendence_rank_max)
            {
                continue;
            }
            if (candidates[i].item_variety == ItemVariety.SELL || candidates[i].item_variety == ItemVariety.LEVLE)
            {
                continue;
            }
            // Enchant mode adds two checks from system variables 5010 and 5011, each skipped if
            // its row is missing. For the first, with a candidate at enchant 12 and a value of 2,
            // the result is 10; it is rejected if that exceeds enchant_max_level.
            if (transcendenceType == Transcendence_Type.ENCHANT)
            {
                TableDataSystemVariable maxEnchantVariable = TableManager.instance.tableDataSystemVariable.GetData(5010);
                if (maxEnchantVariable != null && candidates[i].equip_item.enchant_level - maxEnchantVariable.value > selectItemData.enchant_max_level)
                {
                    continue;
                }
                TableDataSystemVariable minGapVariable = TableManager.instance.tableDataSystemVariable.GetData(5011);
                // The candidate's enchant level must exceed the selected item's level by more than
                // the gap value. For example, with the selected item at 5 and a gap of 2, a
                // candidate at 7 gives 5 >= 5 and is skipped, while a candidate at 8 gives 5 >= 6
                // and is kept.
                if (minGapVariable != null && selectItem.equip_item.enchant_level >= candidates[i].equip_item.enchant_level - minGapVariable.value)
                {
                    continue;
                }
            }
            list.Add(candidates[i]);
        }
        return list;
    }

    /// <summary>
    /// Called by the scroll for each slot it fills. The select mark follows membership in
    /// UI_CharManagement's multi-select list, so marks stay correct when slots are refreshed.
    /// </summary>
    private void SetSlotData(CommonClass.ItemInfo item, UI_ItemObjectSlot slot)
    {
        slot.SettingSlot(CHAR_MANAGEMENT_TAB.TRANSCENDENCE);
        slot.SetSlotData(item, ItemSlotSize.Big);
        bool isShow = UI_CharManagement.instance.listMultiSelectedItems.Contains(item);
        slot.ShowSelectMark(isShow);
    }

    /// <summary>
    /// Forwards the chosen materials to the popup's material slots, and does nothing if no popup is
    /// assigned.
    /// </summary>
    public void ChangeMaterialItem(List<CommonClass.ItemInfo> materials)
    {
        if (popup_transcendence != null)
        {
            popup_transcendence.ChangeMaterialItemSlot(materials);
        }
    }

    /// <summary>
    /// Holds one chooser row: its button, the button's sprite and label, and the description label
    /// beside it.
    /// </summary>
    private struct PopupObjectGroup
    {
        public UIButton btn_Obj;

        public UISprite btn_Sprite;

        public UILabel btn_Label;

        public UILabel lbl_Info;
    }
}
