/*
 * Runs the skill book popup for one skill. It keeps the owned books in listScrollItemInfo, which
 * feeds a recycled CUIListView through the OnUpdateItem and OnGetItemCount callbacks. It also
 * keeps a multi-selection in listMultiSelectedItems: equip uses its first entry and sell uses all
 * of them. OpenPopup calls InitSkillBook, which sets the tab, list view, status panel and sell
 * cost, then registers CloseEvent with SupportManager. Closing goes back through SupportManager,
 * so selections are cleared on hide. Equip, unequip and sell only send MMO requests. The book
 * lists change through AddSkillBookInfo, RemoveSkillBookInfo and the UpdateSkillBookList methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelSkillBook : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and set to null in OnDestroy, so other code reaches the panel through it
    /// only while it exists.
    /// </summary>
    public static UI_PanelSkillBook instance;
    public GameObject obj_group_skillBook;
    public GameObject obj_noTouch_bg;

    public UI_SkillBookStatusInfo equipInfo;

    public GameObject group_btn_inven;
    public GameObject group_btn_sell;

    public UIButton btn_equip;
    public UIButton btn_unEquip;

    public UILabel lb_costSell;
    public UISprite icon_costSell;

    // Skill Books
    public SecretBook equipBookInfo { get; set; }

    /// <summary>
    /// Position in this list is the item index the list view passes to OnUpdateItem.
    /// </summary>
    public List<SecretBook> listScrollItemInfo = new List<SecretBook>();
    /// <summary>
    /// AddMultiSelectItem keeps UniqueIDs unique, so each book appears here at most once.
    /// </summary>
    public List<SecretBook> listMultiSelectedItems = new List<SecretBook>();

    public CUIListView listView;

    int curNewCount;
    int skillId;

    /// <summary>
    /// Chooses which button group is visible, and makes EquipBtnState a no-op while in SELL.
    /// </summary>
    SkillBook_InvenTab curTab;

    void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;

        listScrollItemInfo.Clear();
        listScrollItemInfo = null;
    }

    /// <summary> 오픈 기능 </summary>
    public void OpenPopup(int _skillId, SecretBook _equipBook, SkillBook_InvenTab _tab)
    {
        //2022-08-30 비어있거나, 0일때 장착하지 마세요. 네트워크 통신 방식을 수정했습니다
        if (_equipBook == null)
        {
            // With no equipped book, the popup opens only if at least one owned book exists.
            // Otherwise a tooltip shows and nothing is activated or registered with
            // SupportManager.
            int itemCount = GetSkillBookCount();
            if (itemCount <= 0)
            {
                //2022-08-30 비어있으면 장착할 수 없어요 
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SkilBook_Message_None"));
                return;
            }
        }
        
        if (obj_group_skillBook != null)
        {
            obj_group_skillBook.SetActive(true);

            InitSkillBook(_skillId, _equipBook, _tab);
        }

        if (obj_noTouch_bg != null)
            obj_noTouch_bg.SetActive(true);

        // SupportManager invokes CloseEvent when it closes this popup, including through
        // ClosePopup.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SKILL_BOOK, new EventDelegate(CloseEvent));
    }

    /// <summary> 클로즈 콜 </summary>
    public void ClosePopup()
    {
        // Closing through SupportManager rather than hiding objects directly ensures the
        // registered CloseEvent runs.
        SupportManager.instance.CloseUI(0);
    }

    /// <summary> 클로즈 기능 </summary>
    void CloseEvent() //호출
    {
        if (obj_group_skillBook != null)
        {
            // Marks and selections are cleared before hiding, so a reopened popup starts with
            // nothing selected.
            ClearSelect();
            ClearMultiSelectItem();
            
            obj_group_skillBook.SetActive(false);
        }

        if (obj_noTouch_bg != null)
            obj_noTouch_bg.SetActive(false);
    }
    /// <summary> 초기화 기능 </summary>
    public void InitSkillBook(int _skillId, SecretBook _equipBook, SkillBook_InvenTab _tab)
    {
        skillId = _skillId;
        equipBookInfo = _equipBook;

        // The tab is set before the list view is initialised, so slots bound during Init read the
        // new curTab in SetSlotData.
        SetTab(_tab);
        
        if (listView != null)
        {
            var objSrc = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Small") as GameObject;

            if (objSrc != null)
            {
                listView.m_Item = objSrc;
                listView.m_ItemPadding = new Vector2(-58f, -58f);

                listView.OnUpdateItem = OnUpdateItem;
                listView.OnGetItemCount = OnGetItemCount;

                // 여기 Infinite Scroll 사용할때는 false 로 바꿔줘야함
                listView.Init(false);
            }
        }

        if (equipInfo != null)
        {
            equipInfo.InitItemStatusInfo(_equipBook);
        }

        // An equipped book shows the unequip button; none shows the equip button. Neither changes
        // in the SELL tab.
        if (_equipBook != null)
        {
            EquipBtnState(false);
        }
        else
        {
            EquipBtnState(true);
        }

        // Selling Skill Books
        if (icon_costSell != null)
        {
            // The sell currency icon comes from table row 0 only, not from each selected book.
            var skillBookInfo = TableManager.instance.tableDataSkillSecretBook.GetDataByIndex(0);
            if (skillBookInfo != null)
            {
                var iconPath = GameItem.instance.GetItemIconPath(ProductType.Goods, skillBookInfo.sell_type, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);

                CommonMethod.SetSprite(icon_costSell, iconPath);
            }
        }

        // Recomputed here so the label matches the current selection: 0 when nothing is selected.
        UpdateSellCost();
    }

    /// <summary> 보유 스킬북 정보 추가기능 </summary>
    public void AddSkillBookInfo(SecretBook _info) //획득 혹은 업그레이드
    {
        if (listScrollItemInfo == null)
            return;

        // 2022-09-14 path병합 코드. 획득의 경우에 소유하는 skillbook이 추가되어야하는데
        // 코드고장, 획득에서는 리스트에 추가, 레벨업은 리스트 정보 수정
        
        for (int i = 0; i < listScrollItemInfo.Count; ++i)
        {
            //바뀔리 없지만, 뒤에 touch path 병합하면서 리스트 업데이트 해주는 이유가 추가됨.
            if (listScrollItemInfo[i].UniqueID == _info.UniqueID)
            {
                listScrollItemInfo[i] = _info;
                return;
            }
        }
        listScrollItemInfo.Add(_info);
    }

    /// <summary> 보유 스킬북 정보 제거기능 </summary>
    public void RemoveSkillBookInfo(Int64 _item_DB_index) //판매
    {
        if (listScrollItemInfo == null)
            return;

        // Only the first match found from the end is removed, then the method returns.
        for (int i = listScrollItemInfo.Count - 1; i >= 0; --i)
        {
            if (listScrollItemInfo[i].UniqueID == _item_DB_index)
            {
                listScrollItemInfo.RemoveAt(i);
                return;
            }
        }
    }

    public void UpdateSkillBookList_MMO(List<SecretBook> _listData)
    {
        // The list is replaced as given; unlike the web variant, equipped books are not filtered
        // out.
        listScrollItemInfo.Clear();

        for (int i = 0; i < _listData.Count; ++i)
        {
            listScrollItemInfo.Add(_listData[i]);
        }
    }

    public void UpdateSkillBookList_Web(List<CommonClass.ItemInfo> _listData)
    {
        // Null items and items without a skill_book are skipped. Books whose UniqueID equals some
        // skill's SecretBookID are then excluded, with 0 meaning no book. Example: books 10, 11,
        // 12 with a skill holding 11 leave 10 and 12.
        List<SecretBook> listData_MMO = new List<SecretBook>();

        for (int i = 0; i < _listData.Count; ++i)
        {
            if (_listData[i] == null)
                continue;

            if (_listData[i].skill_book == null)
                continue;

            listData_MMO.Add(_listData[i].skill_book);
        }

        listScrollItemInfo.Clear();

        for (int i = 0; i < listData_MMO.Count; ++i)
        {
            bool exist = false;
            for( int j = 0; j < NetworkData.UserInfo.instance.Character.Skills.Count; j++ )
            {
                if (NetworkData.UserInfo.instance.Character.Skills[j].SecretBookID == 0)
                    continue;

                if( listData_MMO[i].UniqueID == NetworkData.UserInfo.instance.Character.Skills[j].SecretBookID )
                {
                    exist = true;
                    break;
                }
            }
            //장착중인건 보유에서 제외
            if (exist == false)
                listScrollItemInfo.Add(listData_MMO[i]);
        }
    }
    /// <summary>
    /// 리스트뷰 구성을 위한 함수
    /// </summary>
    /// <param name="index"></param>
    /// <param name="go"></param>
    public void OnUpdateItem(int index, GameObject go)
    {
        // Each slot is shown at 75% scale because the list view reuses one prefab.
        go.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

        UI_ItemObjectSlot itemObjectSlot = go.GetComponent<UI_ItemObjectSlot>();
        // The list view supplies an index below OnGetItemCount's result, so it indexes
        // listScrollItemInfo directly.
        SetSlotData(listScrollItemInfo[index], itemObjectSlot);
    }

    /// <summary>
    ///  리스트 뷰 스크롤 시 아이템 슬롯 세팅
    /// </summary>
    /// <returns></returns>
    public int OnGetItemCount()
    {
        //리스트 뷰 스크롤 시 슬롯 세팅될 갯수
        var count = listScrollItemInfo.Count;

        return count;
    }
    
    /// <summary>
    /// Returns true only when the book was added; returns false when its UniqueID is already
    /// selected.
    /// </summary>
    public bool AddMultiSelectItem(SecretBook item)
    {
        bool exist = false;

        for(int i = 0; i < listMultiSelectedItems.Count; i++)
        {
            if (listMultiSelectedItems[i].UniqueID == item.UniqueID)
            {
                exist = true;
                break;
            }
        }

        if (exist == false)
        {
            listMultiSelectedItems.Add(item);
            return true;
        }
        return false;
    }

    public bool SubtractMultiSelectItem(SecretBook item)
    {
        bool finded = false;
        SecretBook storedItem = null;

        // The search is by UniqueID and keeps the stored instance, so the exact element in the
        // list is removed even when the passed object is a different one with the same id.
        for (int i = 0; i < listMultiSelectedItems.Count; i++)
        {
            if (listMultiSelectedItems[i].UniqueID == item.UniqueID)
            {
                finded = true;
                storedItem = listMultiSelectedItems[i];
                break;
            }
        }

        if (finded == true)
        {
            listMultiSelectedItems.Remove(storedItem);
            return true;
        }

        return false;
    }

    public void ClearMultiSelectItem()
    {
        // The visible selection marks on list slots are cleared along with the data.
        ClearSelect();

        listMultiSelectedItems.Clear();
    }

    /// <summary>
    /// A null book restores the equipped book with the unequip button; a non-null book previews it
    /// with the equip button.
    /// </summary>
    public void ShowSelectItem(SecretBook _data)
    {
        if (equipInfo != null)
        {
            if (_data != null)
            {
                equipInfo.InitItemStatusInfo(_data);
                EquipBtnState(true);
            }
            else
            {
                equipInfo.InitItemStatusInfo(equipBookInfo);
                EquipBtnState(false);
            }
        }
    }
    /// <summary>
    /// 판매할 가격 갱신
    /// </summary>
    public void UpdateSellCost()
    {
        if (lb_costSell != null)
        {
            var totalCost = 0;
            // Adds each selected book's sell_value, and books missing from the table add 0.
            // Example: values 100 and 250 display "350".
            for(int i = 0; i < listMultiSelectedItems.Count; i++)
            {
                TableDataSkillSecretBook data = TableManager.instance.tableDataSkillSecretBook.GetData(listMultiSelectedItems[i].ID);
                if (data == null)
                    continue;

                totalCost += data.sell_value;
            }
            lb_costSell.text = totalCost.ToString();
        }
    }

    public void ShowCompare(bool _isShow, SecretBook _compareItem = null)
    {
        if (equipInfo != null)
        {
            // The comparison is always made against the currently equipped book.
            equipInfo.SetAddValue(_isShow, equipBookInfo, _compareItem);
        }
    }

    public int GetSkillBookCount()
    {
        if (listScrollItemInfo == null)
            return 0;

        return listScrollItemInfo.Count;
    }

    void EquipBtnState(bool _isEquip)
    {
        // In SELL the buttons are left untouched.
        if (curTab == SkillBook_InvenTab.SELL)
            return;

        if (btn_equip != null)
        {
            btn_equip.gameObject.SetActive(_isEquip);
        }

        if (btn_unEquip != null)
        {
            btn_unEquip.gameObject.SetActive(!_isEquip);
        }
    }

    void SetTab(SkillBook_InvenTab _tab)
    {
        curTab = _tab;

        // Any tab other than INVEN is treated as the sell layout.
        bool isInven = true;
        if (_tab == SkillBook_InvenTab.INVEN)
            isInven = true;
        else
            isInven = false;

        if (group_btn_inven != null)
            group_btn_inven.SetActive(isInven);
        if (group_btn_sell != null)
            group_btn_sell.SetActive(!isInven);
    }

    void SetSlotData(SecretBook itemInfo, UI_ItemObjectSlot slot)
    {
        slot.SettingSlot(curTab);
        slot.SetSlotData(new CommonClass.ItemInfo(itemInfo), ItemSlotSize.Small);

        // The new mark is looked up by book ID, not UniqueID, so all copies sharing an ID get the
        // same mark.
        var existJustAcquired = GameItem.instance.CheckNewItem_Kind(ItemKind.SKILL_BOOK, itemInfo.ID);
        slot.SetNewMark(existJustAcquired);
        if (existJustAcquired)
            curNewCount++;

        // Contains uses SecretBook's default equality rather than comparing UniqueID.
        var slotIntoMultiSelectmode = listMultiSelectedItems.Contains(itemInfo);
        slot.ShowSelectMark(slotIntoMultiSelectmode);
    }

    void UpdateInventory()
    {
        // Callbacks are reassigned before Refresh rebinds the visible slots.
        listView.OnUpdateItem = OnUpdateItem;
        listView.OnGetItemCount = OnGetItemCount;

        listView.Refresh();
    }

    void ClearSelect()
    {
        // Only slots the list view currently holds are unmarked; rebinding sets marks again from
        // listMultiSelectedItems.
        var ll = listView.GetList();

        foreach (var item in ll)
        {
            var slot = item.m_GameObject.GetComponent<UI_ItemObjectSlot>();

            if (slot)
            {
                slot.ShowSelectMark(false);
            }
        }
    }
    //빗자루 변경완료2/23 //네이밍 확인 필요하면 버튼에 직접들어가서 확인합시다.
    // 11/16 변경된 ui에 따른 코드 재정비
    public void OnClick_OpenSell()
    {
        SetTab(SkillBook_InvenTab.SELL);
        // The selection is cleared before the re-init so the sell cost and marks start at zero in
        // the SELL tab.
        ClearMultiSelectItem();
        UpdateInventory();
        InitSkillBook(skillId, equipBookInfo, SkillBook_InvenTab.SELL);
    }

    //빗자루 변경완료2/23
    public void OnClick_EquipBook()
    {
        // Only the first selected book is sent; any other selections are ignored.
        if (listMultiSelectedItems != null && listMultiSelectedItems.Count >= 1)
        {
            //장착ㅇㅇ
            if (WorldMap_PacketManager.instance != null)
            {
                // The request carries the skill and the book's UniqueID; the local lists are not
                // changed here.
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_SkillBook_EquipItem(MMO.WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_EQUIPITEM, skillId, listMultiSelectedItems[0].UniqueID));
            }
        }
        else
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SkilBook_Message_NoneSelect"));
    }

    //빗자루 변경완료2/23
    public void OnClick_UnEquipBook()
    {
        //이미 해당 창 자체가 장착중인 스킬북을 기준으로 띄우는 창이기 때문에,
        //장착중인 스킬북이 없다면, 진작에 창 닫아졌어야함. 방어코드로 일단 남겨둡니다 -_-;;
        if (equipBookInfo != null)
        {
            //true면 해제해라
            if (WorldMap_PacketManager.instance != null)
            {
                // Unequip is identified by skillId alone.
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_SkillBook_UnEquipItem(MMO.WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_UNEQUIPITEM, skillId));
            }
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SkillBook_Message_NoneEquip"));
        }
    }

    //빗자루 변경완료2/23
    public void OnClick_Sell_SkillBook()
    {
        //여기 카운트 0일때 판매버튼 누르지 못하게
        if (listScrollItemInfo.Count <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SkilBook_Message_NoneSell"));
            return;
        }

        //판매할 놈 하나라도 있으면
        if (listMultiSelectedItems.Count > 0)
        {
            if (WorldMap_PacketManager.instance != null)
            {
                // All selected UniqueIDs go in a single sell request.
                List<long> id = new List<long>();
                for (int i = 0; i < listMultiSelectedItems.Count; ++i)
                {
                    id.Add(listMultiSelectedItems[i].UniqueID);
                }
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_SkillBook_SellItem(MMO.WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_SELLITEM, id));
            }

        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_SkilBook_Message_SellNoChoice"));
        }
    }

    //빗자루 변경완료2/23
    public void OnClick_Sell_CancelSkillBook()
    {
        SetTab(SkillBook_InvenTab.INVEN);
        // Returning to INVEN discards the sell selection and resets the cost label through
        // InitSkillBook.
        ClearMultiSelectItem();
        UpdateInventory();
        InitSkillBook(skillId, equipBookInfo, SkillBook_InvenTab.INVEN);
    }

    //빗자루 변경완료2/23
    public void OnClick_ClosePopup()
    {
        ClosePopup();
    }
}
