/*
 * Runs the character inventory panel. It keeps the current item category and slot size, and fills
 * the scroll list with that category's sorted items from UI_CharManagement. It also keeps the tab
 * row, the per-tab counts, the used/max label, the sort button groups and the empty-list text in
 * step. InitInventory builds all of this for a given category and slot size, and UpdateInventory
 * refreshes the same parts for curInvenTab and then clears that category's new-item count in
 * GameItem. The tab handlers clear the new count of the tab being left and switch tabs through
 * ResetInventory. UI_InvenTap tab indexes are always the ItemCategory value minus one.
 */
using System;
using System.Collections.Generic;
using static CommonClass;
using MMO;
using UnityEngine;

public class UI_Inventory : MonoBehaviour
{
    /* item count label start */
    public UILabel lbInvenCount; //버튼 내 캐릭터 인벤토리 보유량
    public List<UISprite> listNewIcons = new List<UISprite>(); //탭 버튼 내 NEW 표시 리스트
    public List<UILabel> listTabCount = new List<UILabel>(); //탭 버튼 내 인벤에 있는 아이템 최대/현재 수량
    public UI_InvenTap invenTap; //아이템 탭
    /* item count label end */

    public UIButton btn_changeSlotSize;
    public UILabel ItemEmptyLabel;


    /* 정렬 버튼 start */
    private GameObject obj_btnGroup_equip; //장비 아이템 버튼 그룹
    private GameObject obj_btnGroup_etc; //장비 외 아이템 버튼 그룹

    private UIButton btn_equip_sort; //Sort 버튼 button
    private GameObject obj_dimmed_equip_sort; //Sort 버튼 disable 이미지 obj

    private UIButton btn_etc_sort; //Sort 버튼 button
    private GameObject obj_dimmed_etc_sort; //Sort 버튼 disable 이미지 obj
    /* 정렬 버튼 end */

    public UI_InvenScroll scroll_item;

    /* etcs */
    public int itemCount = 0; //보유한 아이템의 수
    public int selectItemId = 0; //팝업에서 선택한 재료아이템의 table id
    /// <summary>
    /// Cached used-slot count and maximum, refreshed from GameItem only while UI_CharManagement
    /// exists.
    /// </summary>
    private int curInvenItemAmount = 0;
    private int userInvenSize = 0;
    private bool isInit = false;



    public ItemCategory curInvenTab = ItemCategory.ARMS;
    /// <summary>
    /// Toggled by OnClick_ChangeSlotSize and passed to the scroll and to each slot.
    /// </summary>
    private ItemSlotSize curSlotSize = ItemSlotSize.Big;

    private void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    //인벤 지우기
    public void ClearInven()
    {
        if (scroll_item != null)
        {
            scroll_item.ClearScroll();
        }
    }

    /// <summary>
    /// 파라미터로 들어온 탭에 대한 인벤토리 데이터 생성, 텍스트 초기화 및 생성
    /// </summary>
    /// <param name="tab"></param>
    public void InitInventory(ItemCategory tab, ItemSlotSize _slot_size)
    {
        // The tab row is re-initialised with fixed sprite names. The selected tab index is the
        // category value minus one, matching UpdateInvenTab_NewMark.
        if (invenTap != null)
        {
            invenTap.InitTab("bg_tab_02_on", "bg_tab_02_off");
            invenTap.SetInvenTab((int)tab - 1);

            //인벤 탭에 new 마크 붙이기
            UpdateInvenTab_NewMark();
        }

        if (UI_CharManagement.instance != null)
        {
            UI_CharManagement.instance.category_tab = tab;
        }

        // These must be set before SortListData runs, because SortListData reads curInvenTab.
        curInvenTab = tab;
        curSlotSize = _slot_size;

        //각 탭에 대한 데이터 표시
        if (scroll_item != null)
        {
            // SetSlotData is passed as the per-slot callback. This line reads
            // UI_CharManagement.instance without the null check used just above it.
            scroll_item.SetInvenScroll(SortListData(), UI_CharManagement.instance.CurTap, curSlotSize, SetSlotData);
        }

        if (UI_CharManagement.instance != null)
        {
            UpdateInvenSize(UI_CharManagement.instance.curCharId);
        }

        // Counts, button groups and the empty label are updated after the scroll is filled,
        // because UpdateBtnGroup reads the scroll's item count.
        UpdateItemTabCount();

        UpdateBtnGroup((int)curInvenTab);

        UpdateInvenTabItemEmpty(curInvenTab);
    }

    /// <summary>
    /// 변경된 데이터로 인벤토리 갱신
    /// </summary>
    /// <param name="_update_type"></param>
    public void UpdateInventory(INVEN_SCROLL_UPDATE_TYPE _update_type = INVEN_SCROLL_UPDATE_TYPE.REFRESH)
    {
        //인벤 탭에 new 마크 붙이기
        if (invenTap != null)
        {
            invenTap.SetInvenTab((int)curInvenTab - 1);
            UpdateInvenTab_NewMark();
        }

        if (UI_CharManagement.instance != null)
        {
            UI_CharManagement.instance.category_tab = curInvenTab;
        }

        if (scroll_item != null)
        {
            // Same order as InitInventory, but the scroll updates its existing list using
            // _update_type: RESET on a tab switch, REFRESH by default.
            scroll_item.UpdateScroll(SortListData(), _update_type);
        }

        if (UI_CharManagement.instance != null)
        {
            UpdateInvenSize(UI_CharManagement.instance.curCharId);
        }

        UpdateItemTabCount();
        UpdateBtnGroup((int)curInvenTab);
        UpdateInvenTabItemEmpty(curInvenTab);

        // Clearing comes last, after the tab new marks above were computed, so those marks still
        // reflect this category's new items during this refresh.
        GameItem.instance.ClearNewItemCount(curInvenTab);
    }

    /// <summary>
    /// 탭에 포함된 아이템 갯수 표시
    /// </summary>
    public void UpdateItemTabCount()
    {
        // listTabCount index i shows category value i + 1; for example, entry 0 counts the
        // category with value 1. Null entries are skipped.
        for (int i = 0; i < listTabCount.Count; i++)
        {
            if (listTabCount[i] == null)
            {
                continue;
            }

            int value = GameItem.instance.GetCategoryItemCount(i + 1, true, false);
            listTabCount[i].text = value.ToString();
        }
    }

    private void UpdateInvenTabItemEmpty(ItemCategory tab)
    {
        if (GameItem.instance != null)
        {    
            // The empty label appears with localized text when the count is zero or below, and is
            // hidden otherwise. Nothing changes if GameItem or the label is missing.
            int count = GameItem.instance.GetCategoryItemCount((int)tab, true, false);
            
            if(ItemEmptyLabel != null)
            {
                if(count <= 0)
                {
                    ItemEmptyLabel.gameObject.SetActive(true);
                    ItemEmptyLabel.text = CommonMethod.GetLocalText("IDS_Inven_Not_Item");
                }
                else
                {
                    ItemEmptyLabel.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 인벤 갯수 표시
    /// </summary>
    public void UpdateInvenSize(int _char_id)
    {
        if (UI_CharManagement.instance != null)
        {
            // The _char_id argument is not read; both numbers come from GameItem.
            curInvenItemAmount = GameItem.instance.GetCurInvenItemAmount();
            userInvenSize = GameItem.instance.GetMaxInvenSize();
        }

        if (lbInvenCount)
        {
            lbInvenCount.text = curInvenItemAmount.ToString() + "/" + userInvenSize.ToString();
            // Example: 200/200 or 201/200 turns the label orange-red (223, 71, 42); 199/200 stays
            // white.
            if (curInvenItemAmount >= userInvenSize)
                lbInvenCount.color = new Color(223f / 255f, 71f / 255f, 42f / 255f);
            else
                lbInvenCount.color = Color.white;
        }
    }

    /// <summary>
    /// 버튼 그룹 상태 변경
    /// </summary>
    /// <param name="_category"></param>
    public void UpdateBtnGroup(int _category)
    {
        bool isEnable = false;
        // The sort button is enabled only when the scroll currently holds at least one item.
        if (scroll_item.GetItemListCount() > 0)
        {
            isEnable = true;
        }

        switch (_category)
        {
            // The three equipment categories show the equip group and set its sort button's state.
            case (int)ItemCategory.ARMS:
            case (int)ItemCategory.PROTECTOR:
            case (int)ItemCategory.ACCESSORY:
                {
                    if (obj_btnGroup_equip != null)
                        obj_btnGroup_equip.SetActive(true);

                    if (obj_btnGroup_etc != null)
                        obj_btnGroup_etc.SetActive(false);

                    EnableButton_EquipSort(isEnable);
                }
                break;
            // Gem, stone, consumable and etc categories show the other group instead.
            case (int)ItemCategory.GEM:
            case (int)ItemCategory.STONE:
            case (int)ItemCategory.CONSUM:
            case (int)ItemCategory.ETC:
                {
                    if (obj_btnGroup_equip != null)
                        obj_btnGroup_equip.SetActive(false);

                    if (obj_btnGroup_etc != null)
                        obj_btnGroup_etc.SetActive(true);

                    EnableButton_EtcSort(isEnable);
                }
                break;
            // Costume categories hide both groups and leave the sort buttons untouched. Any
            // category not listed changes nothing.
            case (int)ItemCategory.COSTUME_ARMS:
            case (int)ItemCategory.COSTUME_HEAD:
            case (int)ItemCategory.COSTUME_ARMOR:
            case (int)ItemCategory.COSTUME_CLOAK:
                {
                    if (obj_btnGroup_equip != null)
                        obj_btnGroup_equip.SetActive(false);

                    if (obj_btnGroup_etc != null)
                        obj_btnGroup_etc.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 아이템 스크롤에서 인벤토리 각 item들이 호출하는 설정 함수
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <param name="slot"></param>
    public void SetSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
    {
        // The slot is set up for the inventory tab before its data and size are applied.
        slot.SettingSlot(CHAR_MANAGEMENT_TAB.INVEN);
        slot.SetSlotData(itemInfo, curSlotSize);

        bool isNew = false;
        // Equip and SecretBook items are tracked as new by their unique_id; all other items are
        // tracked by table_id, so every copy of a stackable type shares one new flag.
        if (itemInfo.item_type == ProductType.Equip || itemInfo.item_type == ProductType.SecretBook)
        {
            isNew = GameItem.instance.CheckNewItem(itemInfo.item_category, itemInfo.item_kind, itemInfo.unique_id);
        }
        else
        {
            isNew = GameItem.instance.CheckNewItem(itemInfo.item_category, itemInfo.item_kind, (long)itemInfo.table_id);
        }
        slot.SetNewMark(isNew);

        // The selection mark follows UI_CharManagement's multi-select list, so a rebuilt slot
        // keeps its selected look.
        bool isSelected = UI_CharManagement.instance.listMultiSelectedItems.Contains(itemInfo);
        slot.ShowSelectMark(isSelected);
    }

    /// <summary>
    /// 슬롯 선택한 상태 해제
    /// </summary>
    public void ClearSelect()
    {
        if (scroll_item != null)
        {
            scroll_item.ClearSelect();
        }
    }

    private void InitObjectLink()
    {
        //버튼 그룹
        obj_btnGroup_equip = transform.Find("Group_Btn_Equip").gameObject;
        obj_btnGroup_etc = transform.Find("Group_Btn_Etc").gameObject;

        // 장비
        btn_equip_sort = transform.Find("Group_Btn_Equip/Btn_Sort").GetComponent<UIButton>();
        obj_dimmed_equip_sort = transform.Find("Group_Btn_Equip/Btn_Sort/Btn_Image/img_dimmed").gameObject;

        //장비외
        btn_etc_sort = transform.Find("Group_Btn_Etc/Btn_Sort").GetComponent<UIButton>();
        obj_dimmed_etc_sort = transform.Find("Group_Btn_Etc/Btn_Sort/Btn_Image/img_dimmed").gameObject;

        // When no scroll is assigned, one is added to this object and bound to the "Scroll View"
        // child.
        if(scroll_item == null)
        {
            scroll_item = this.gameObject.AddComponent<UI_InvenScroll>();
            scroll_item.InitInvenScroll(this.transform.Find("Scroll View").gameObject);
        }

        isInit = true;
    }

    private void SetChangeImage_SlotSizeBtn(ItemSlotSize _size)
    {
        if (btn_changeSlotSize == null)
            return;

        // Big size shows "btn_list_01" and Small shows "btn_list_02".
        if (_size == ItemSlotSize.Big)
            btn_changeSlotSize.normalSprite = "btn_list_01";
        else
            btn_changeSlotSize.normalSprite = "btn_list_02";
    }

    /// <summary>
    /// 인벤 보유 수량 표시
    /// </summary>
    private void SetInvenCount()
    {
        // Shows the scroll's item count against a fixed 200, unlike UpdateInvenSize, which uses
        // GameItem's amount and maximum.
        int itemCount = scroll_item.GetItemListCount();
        int maxCount = 200;

        lbInvenCount.text = itemCount.ToString() + "/" + maxCount.ToString();
    }

    /// <summary>
    /// 인벤 탭에 NEW 표시
    /// </summary>
    private void UpdateInvenTab_NewMark()
    {
        if (invenTap == null)
            return;

        // Runs over category values from ARMS up to, but not including, MAX; the mark for value i
        // sits at tab index i - 1.
        for (int i = (int)ItemCategory.ARMS; i < (int)ItemCategory.MAX; ++i)
        {
            bool isNew = GameItem.instance.CheckNewCategory((ItemCategory)i);
            invenTap.SetNewMark(i - 1, isNew);
        }
    }

    #region data
    public List<CommonClass.ItemInfo> SortListData()
    {
        // Sorting and filtering belong to UI_CharManagement, keyed by the current category value.
        return UI_CharManagement.instance.SortListData((int)curInvenTab);
    }
    #endregion


    private void EnableButton_EquipSort(bool _isEnable)
    {
        // The enabled look uses "Btn_Frame_03" and the disabled look uses "Btn_Frame_01". The
        // dimmed overlay is shown only while disabled.
        if (_isEnable)
        {
            if (btn_equip_sort != null)
                btn_equip_sort.normalSprite = "Btn_Frame_03";
        }
        else
        {
            if (btn_equip_sort != null)
                btn_equip_sort.normalSprite = "Btn_Frame_01";
        }

        if (btn_equip_sort != null)
            btn_equip_sort.isEnabled = _isEnable;

        if (obj_dimmed_equip_sort != null)
            obj_dimmed_equip_sort.SetActive(!_isEnable);
    }

    private void EnableButton_EtcSort(bool _isEnable)
    {
        // Same as the equip sort, but the enabled look uses "Btn_Frame_02".
        if (_isEnable)
        {
            if (btn_etc_sort != null)
                btn_etc_sort.normalSprite = "Btn_Frame_02";
        }
        else
        {
            if (btn_etc_sort != null)
                btn_etc_sort.normalSprite = "Btn_Frame_01";
        }

        if (btn_etc_sort != null)
            btn_etc_sort.isEnabled = _isEnable;

        if (obj_dimmed_etc_sort != null)
            obj_dimmed_etc_sort.SetActive(!_isEnable);
    }

    #region TOUCH_EVENT

    public void OnTouch_WeaponTab()
    {
        // In inventory mode, any open upgrade-cost popup is closed and the multi-selection is
        // dropped before switching. ClearNewItemCount runs while curInvenTab is still the tab
        // being left. Each tab handler below follows this pattern with its own category.
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.ARMS);
    }

    public void OnTouch_ArmorTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.PROTECTOR);
    }

    public void OnTouch_AccessoryTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.ACCESSORY);
    }

    public void OnTouch_GemTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.GEM);
    }

    public void OnTouch_StoneTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.STONE);
    }

    public void OnTouch_ConsumTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.CONSUM);

		// Only the consumable tab advances an active tutorial, and it does so after the tab has
		// switched.
		if( TutorialManager.instance.IsTutorial() )
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
    }

    public void OnTouch_EtcTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.ETC);
    }
    
    //코스튬
    public void OnTouch_CostumeWeaponTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.COSTUME_ARMS);
    }
    public void OnTouch_CostumeHeadTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.COSTUME_HEAD);
    }
    public void OnTouch_CostumeArmorTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.COSTUME_ARMOR);
    }
    public void OnTouch_CostumeCloakTab()
    {
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
            UI_CharManagement.instance.ClearMultiSelectItem();
        }
        GameItem.instance.ClearNewItemCount(curInvenTab);
        ResetInventory(ItemCategory.COSTUME_CLOAK);
    }

    public void ResetInventory(ItemCategory tab)
    {
        // The new tab is set first so that UpdateInventory sorts and counts the new category.
        // RESET rebuilds the scroll, and UpdateInventory then clears this tab's new count as well.
        curInvenTab = tab;

        UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.RESET);
    }

    public void OnClick_ChangeSlotSize()
    {
        if (curSlotSize == ItemSlotSize.Big)
            curSlotSize = ItemSlotSize.Small;
        else
            curSlotSize = ItemSlotSize.Big;

        // A full InitInventory is needed because the slot size reaches the scroll only through
        // SetInvenScroll.
        InitInventory(curInvenTab, curSlotSize);
        SetChangeImage_SlotSizeBtn(curSlotSize);
    }

    public void OnClick_SellItem()
    {
        if( !TutorialManager.instance.IsTutorial() )
        {
           
            // Outside a tutorial, selling is blocked with a tooltip until the quest with this id
            // has its reward flag set. If the quest is not found, an error is logged and selling
            // still opens.
            QuestNodeInfo questNode = QuestGuideManager.instance.FindQuest_ID( 11023 );
            if( null == questNode )
            {
                LogMgr.Log(LogEnum.Default, "Error");
            }
            else if( false == questNode._qinfo.Reward ) //튜토리얼을 안깻을 경우
            {
                CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText( "IDS_Quest_Tutorial_NotComplete" ) );
                return;
            }
        }

        if (UI_CharManagement.instance != null)
            UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.SELL_ITEM, true);
    }

    /// <summary>
    /// 확장  별도에 팝업아님
    /// 최대 개수에서 시작했지만.
    /// 최대 개수까지 않늘었을경우 관겨로 뺌.
    /// 이걸 계산하는건.. Limit보다 낮은 숫자로 처리 할 경우 구매 결과하면 아이템 슬롯 개수가 넘어 가버림.
    /// 그래서 여기에서 처리가 필요함.
    /// </summary>
    public void OnClick_ExtendInven()
    {
        //최대 사이즈.
        int nMaxInvenSize = GameItem.instance.GetMaxInvenSize();
        int invenLimit = 0;//남은 개수.
        int charId = UI_CharManagement.instance.curCharId;
        TableDataBaseCharacter baseCharacter = TableManager.instance.tableBaseCharacter.GetData(charId);
        if (baseCharacter != null)
        {
            // Remaining expansion = the character's inven_limit minus the current maximum.
            // Example: limit 300 and max 250 gives 50, so the buy popup opens; max 300 gives 0, so
            // the "full" tooltip shows. Missing character data keeps the value at 0 and also shows
            // the tooltip.
            invenLimit = baseCharacter.inven_limit - nMaxInvenSize;
        }

        if (invenLimit <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_ExpandFull"));
            return;
        }

        if (UI_CharManagement.instance != null)
            UI_CharManagement.instance.OpenBuyInvenPopup();
    }

    public void OnClick_AutoEquip()
    {
        if (!UI_CharManagement.instance)
            return;

        if (!UI_CharManagement.instance.IsInventory)
            return;

        List<long> uniqueIdList = new List<long>();

        // Sums equipment counts over the three equipment categories; if the total is zero, a
        // failure tooltip is shown and no request is sent.
        int listCount = 0;
        listCount += GameItem.instance.GetCategoryItemCount((int)ItemCategory.ARMS, true, true);
        listCount += GameItem.instance.GetCategoryItemCount((int)ItemCategory.PROTECTOR, true, true);
        listCount += GameItem.instance.GetCategoryItemCount((int)ItemCategory.ACCESSORY, true, true);
        
        if (listCount <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_AutoEquipFail"));
            return;
        }

        // Checks ItemKind values 0 to 7 (eight kinds) for the quick-equip character. It keeps the
        // unique_id of each best item found, and only ids above zero are kept.
        for (int i = 0; i <= 7; i++)
        {
            CommonClass.ItemInfo info = UI_CharManagement.instance.Find_HighRankItem(UI_CharManagement.instance.select_quick_equip, (ItemKind)i);
            if (info != null && info.unique_id > 0)
            {
                uniqueIdList.Add(info.unique_id);
            }
        }
        
        if (UI_CharManagement.instance.listAutoEquipList != null)
        {
            // The previous list object is emptied before the new list replaces it.
            UI_CharManagement.instance.listAutoEquipList.Clear();
        }
        
        UI_CharManagement.instance.listAutoEquipList = uniqueIdList;
        
        // A request goes out only when at least one item was found. Otherwise the "complete"
        // tooltip is shown and nothing is sent.
        if (uniqueIdList.Count > 0)
        {
            //패킷 보내기
            int charId = UI_CharManagement.instance.select_quick_equip;
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Equip_AutoEquip(WorldMap_CM_Protocol.CM_INVEN_EQUIP_AUTOEQUIP, charId, uniqueIdList));
            }
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_AutoEquipComp"));
        }
    }

    public void OnClick_Sort()
    {
        // Moves the current category to its next sort type, refreshes with the default REFRESH,
        // then shows the popup for the type now in effect.
        UI_CharManagement.instance.ChangeNextSortType(curInvenTab);
        ItemSortType sortType = UI_CharManagement.instance.GetSortType(curInvenTab);

        UpdateInventory();

        UI_CharManagement.instance.ActivateSortPopup(sortType);
    }
    #endregion
}
