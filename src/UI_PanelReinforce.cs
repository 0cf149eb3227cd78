using System.Collections.Generic;
using UnityEngine;

#if ENABLE_LOGS
using Text = ProtocolParser.Text;
#endif

public class UI_PanelReinforce : MonoBehaviour
{
    private GameObject group_reinforce;
    public UI_PopupReinforce popup_reinforce;
    public GameObject ReinforceEff;

    private UILabel lb_no_items;

    public UI_PopupSellItem PopupSelectType;
    private ItemSlotSize curSlotSize = ItemSlotSize.Big;

    private UI_InvenScroll scroll_item;

    public List<CommonClass.ItemInfo> listSelectSellItemInfo = new List<CommonClass.ItemInfo>();
    // 판매 조건 [TEST]
    private Dictionary<SellPage_SlotType, List<int>> dicSellTypeCondition = new Dictionary<SellPage_SlotType, List<int>>();

    private CommonClass.ItemInfo ItemInfo;

    private void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    // Use this for initialization
    private void Start()
    {
        ReinforceEff.SetActive(false);
    }

    public void OpenPopup(CommonClass.ItemInfo item)
    {
        if (group_reinforce != null)
        {
            group_reinforce.SetActive(true);
            InitReinforceInven(item);
            // 판매 설정 초기화 [TEST]
            ClearSellTypeCondition();

            ReinforceEff.SetActive(false);
        }
    }

    public void ClosePopup()
    {
        if (group_reinforce != null)
        {
            // 선택 초기화
            ClearSelect();
            
            ClearSelectData();
            UI_CharManagement.instance.ClearMultiSelectItem();

            group_reinforce.SetActive(false);

            ReinforceEff.SetActive(false);
        }
    }

    public void InitReinforceInven(CommonClass.ItemInfo item)
    {
        ItemInfo = item;

        // 팝업 초기화
        if (popup_reinforce != null)
            popup_reinforce.InitPopup(item);

        // 스크롤뷰 초기화
        if (scroll_item != null)
        {
            scroll_item.SetInvenScroll(SortListData(),
                                       UI_CharManagement.instance.CurTap,
                                       curSlotSize,
                                       SetSlotData);
        }

        // 아이템 없음 라벨 활성화
        if (lb_no_items != null)
        {
            if (scroll_item.GetItemListCount() > 0)
                lb_no_items.gameObject.SetActive(false);
            else
                lb_no_items.gameObject.SetActive(true);
        }

        
        // 선택 타입 팝업 초기화
        ClearSellTypeCondition();
        PopupSelectType.InitPopup(ItemInfo.item_category);
        PopupSelectType.gameObject.SetActive(false);
    }

    public void UpdateReinforceInven(CommonClass.ItemInfo selectItemInfo)
    {
        // 선택한 아이템 갱신
        ItemInfo = selectItemInfo;

        // 팝업 초기화
        popup_reinforce.InitPopup(selectItemInfo);

        // 무조건 초기화 시킨다.
        scroll_item.UpdateScroll(SortListData(), INVEN_SCROLL_UPDATE_TYPE.INIT);

        if(selectItemInfo == null)
        {
            InitReinforceInven(selectItemInfo);
        }

        // 아이템 없음 라벨 활성화
        if (lb_no_items != null)
        {
            if (scroll_item.GetItemListCount() > 0)
                lb_no_items.gameObject.SetActive(false);
            else
                lb_no_items.gameObject.SetActive(true);
        }
            
        //강화 이펙트 출력
        ReinforceEff.SetActive(false);
        ReinforceEff.SetActive(true);

        PopupSelectType.InitPopup(ItemInfo.item_category);

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ITEM_LVUP));
    }



    public void SetMaterialItem(List<CommonClass.ItemInfo> materials)
    {
        popup_reinforce.statusInfo.SetPopupMaterialItem(ItemInfo, materials);

        bool enableButton = false;

        // 수호성 강화에 들어가는 금액 계산
        int cost = 0;
        for (int i = 0; i < materials.Count; ++i)
        {
            TableDataItemLevelUpInfo levelup_info_data = TableManager.instance.tableDataItemLevelUpInfo.GetData(materials[i].table_id);
            if (levelup_info_data != null)
            {
                cost += levelup_info_data.levelup_goldCost;
            }

            if (enableButton == false)
            {
                enableButton = true;
            }
        }

        popup_reinforce.SetCostText(cost);
        popup_reinforce.SetCountText(materials.Count, UI_CharManagement.REMAIN_ITEM_SELECT_MAX);

        // 비용이 부족할 경우 확인 버튼 비활성화
        if (enableButton == true
            && NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) < cost)
        {
            enableButton = false;
        }

        listSelectSellItemInfo = materials;

        popup_reinforce.EnableButton_Reinforce(enableButton);
    }

    public bool GetSelectMaterialMaxLv()
    {
        return popup_reinforce.statusInfo.IsMaxLv;
    }

    public void SetSelectMaterialMaxLv(bool isMax)
    {
        popup_reinforce.statusInfo.IsMaxLv = isMax;
    }

    public List<CommonClass.ItemInfo> SortListData()
    {
        TableDataBaseItem itemTable = TableManager.instance.tableBaseItemInfo.GetData(this.ItemInfo.table_id);

        List<CommonClass.ItemInfo> listData = new List<CommonClass.ItemInfo>();
        List<CommonClass.ItemInfo> listOriginItems = UI_CharManagement.instance.SortListData(itemTable.item_category);
        for (int i = 0; i < listOriginItems.Count; i++)
        {
            if (listOriginItems[i].unique_id == this.ItemInfo.unique_id)
            {
                continue;
            }

            int slotNum = GameItem.instance.GetEquipItem_SlotNum(listOriginItems[i].unique_id);
            
            if (slotNum != -1)
                continue;

            listData.Add(listOriginItems[i]);
        }

        return listData;
    }

    public void SetSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
    {
        slot.SettingSlot(CHAR_MANAGEMENT_TAB.REINFORCE);        
        slot.SetSlotData(itemInfo, curSlotSize);

        bool selectCheck = UI_CharManagement.instance.listMultiSelectedItems.Contains(itemInfo);
        slot.ShowSelectMark(selectCheck);
    }

    public void ClearSelect()
    {
        if (scroll_item != null)
            scroll_item.ClearSelect();
    }

    #region Object Link
    private bool isInit = false;

    private void InitObjectLink()
    {
        if (scroll_item == null)
        {
            scroll_item = gameObject.AddComponent<UI_InvenScroll>();
            scroll_item.InitInvenScroll(transform.Find("Group_Reinforce/Scroll View").gameObject);
        }

        group_reinforce = transform.Find("Group_Reinforce").gameObject;
        lb_no_items = transform.Find("Group_Reinforce/lb_no_items").GetComponent<UILabel>();

        isInit = true;
    }
    #endregion


    #region Event Button
    public void OnClick_StartReinforce()
    {
        CommonClass.ItemInfo ownerItem = UI_CharManagement.instance.SelectedItem;
        if (ownerItem == null)
            return;

        if (UI_CharManagement.instance.listMultiSelectedItems == null || UI_CharManagement.instance.listMultiSelectedItems.Count <= 0)
        {
            string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_NoSelected");
            CommonMethod.CreateEventOpenTooltip(message);
            return;
        }

        List<long> materialUIDList = new List<long>();

        for (int i = 0; i < UI_CharManagement.instance.listMultiSelectedItems.Count; ++i)
        {
            materialUIDList.Add(UI_CharManagement.instance.listMultiSelectedItems[i].unique_id);
        }

        // 강화 비용 처리 
        TableDataBaseItem itemTable = TableManager.instance.tableBaseItemInfo.GetData(ownerItem.table_id);
        if (itemTable == null)
            return;

        // 아이템 레벨 체크
        if (ownerItem.level >= itemTable.maxlv)
        {
            // 최대 레벨입니다.
            string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit");
            CommonMethod.CreateEventOpenTooltip(message);
            return;
        }

        // 수호석 강화에 들어가는 금액 확인
        WealthType wealthType = WealthType.Gold;
        int cost = 0;
        TableDataItemLevelUpInfo item = null;
        for (int i = 0; i < UI_CharManagement.instance.listMultiSelectedItems.Count; ++i)
        {
            item = TableManager.instance.tableDataItemLevelUpInfo.GetData(UI_CharManagement.instance.listMultiSelectedItems[i].table_id);
            if (item != null)
            {
                cost += item.levelup_goldCost;
            }
        }

        if (NetworkData.UserInfo.instance.GetGoods(wealthType) < cost)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Status_Msg_NotEnoughCash"));
            return;
        }

        if (NetworkManager.instance.UseNetwork == false)
        {
            LogMgr.Log(LogEnum.Default, "No Network");
            return;
        }

        int isUseQuickEquip = UI_CharManagement.instance.select_quick_equip;
        if (null != WorldMap_PacketManager.instance)
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Inven_Equip_LevelUp(MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_LEVELUP, ownerItem.unique_id, materialUIDList));

        if (TutorialManager.instance.IsTutorial() == true)
            TutorialManager.instance.TouchTutorialNextStep();
    }

    public void OnClick_GotoCombine()
    {
        if (UI_CharManagement.instance != null)
        {
            TableDataBaseItem itemTable = TableManager.instance.tableBaseItemInfo.GetData(this.ItemInfo.table_id);
            if (itemTable == null)
                return;

            TableDataItemLevelUpInfo upgradeData = TableManager.instance.tableDataItemLevelUpInfo.GetData(this.ItemInfo.table_id);
            if (upgradeData == null)
                return;

            if (this.ItemInfo.level >= itemTable.maxlv && upgradeData.upgrade_id <= 0)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachGradeLimit"));
                return;
            }

            UI_CharManagement.instance.GotoCombine();
        }
    }

    #region [판매 설정]
    public void OnClick_SelectSetting()
    {
        if (PopupSelectType.gameObject.activeSelf == false)
            PopupSelectType.gameObject.SetActive(true);
        else
            PopupSelectType.gameObject.SetActive(false);
    }

    private void InitSellTypeCondition()
    {
        dicSellTypeCondition.Add(SellPage_SlotType.ITEM_PARTS, new List<int>());
        dicSellTypeCondition.Add(SellPage_SlotType.ITEM_GRADE, new List<int>());
        dicSellTypeCondition.Add(SellPage_SlotType.ITEM_EXP, new List<int>());
    }

    public void SetSellTypeCondition(SellPage_SlotType _type, int _value)
    {
        if (dicSellTypeCondition == null)
            dicSellTypeCondition = new Dictionary<SellPage_SlotType, List<int>>();

        if (!dicSellTypeCondition.ContainsKey(_type))
            dicSellTypeCondition.Add(_type, new List<int>());
        
        if (!dicSellTypeCondition[_type].Contains(_value))
            dicSellTypeCondition[_type].Add(_value);
    }

    public void RemoveSellTypeCondition(SellPage_SlotType _type, int _value)
    {
        if (dicSellTypeCondition == null)
            return;

        if (!dicSellTypeCondition.ContainsKey(_type))
            return;

        if (dicSellTypeCondition[_type].Contains(_value))
            dicSellTypeCondition[_type].Remove(_value);
    }

    public void ClearSelectData()
    {
        ClearSelect();
        if(listSelectSellItemInfo != null)
            listSelectSellItemInfo.Clear();
        UI_CharManagement.instance.ClearMultiSelectItem();
    }

    public void ClearSellTypeCondition()
    {
        if (dicSellTypeCondition == null)
            return;

        Dictionary<SellPage_SlotType, List<int>>.Enumerator etr = dicSellTypeCondition.GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Value != null)
                etr.Current.Value.Clear();
        }
    }

    public void SearchItem()
    {
        ClearSelectData();

        if (!dicSellTypeCondition.ContainsKey(SellPage_SlotType.ITEM_PARTS))
            dicSellTypeCondition.Add(SellPage_SlotType.ITEM_PARTS, new List<int>());

        if (!dicSellTypeCondition.ContainsKey(SellPage_SlotType.ITEM_GRADE))
            dicSellTypeCondition.Add(SellPage_SlotType.ITEM_GRADE, new List<int>());

        if (!dicSellTypeCondition.ContainsKey(SellPage_SlotType.ITEM_EXP))
            dicSellTypeCondition.Add(SellPage_SlotType.ITEM_EXP, new List<int>());

        if (dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS].Count <= 0
            && dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE].Count <= 0
            && dicSellTypeCondition[SellPage_SlotType.ITEM_EXP].Count <= 0)
        {
            // 선택한 조건이 없습니다.
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_NotSeletMsg"));
            SetMaterialItem(listSelectSellItemInfo);
            return;
        }

        List<CommonClass.ItemInfo> sellItemList = new List<CommonClass.ItemInfo>();
        List<int> kindConditionList = new List<int>();
        List<int> gradeConditionList = new List<int>();
        bool bookCondition = false;

        if (dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS].Count > 0)
        {
            for (int i = 0; i < dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS].Count; i++)
            {
                kindConditionList.Add(dicSellTypeCondition[SellPage_SlotType.ITEM_PARTS][i]);
            }
        }
        else
        {
            for (int i = 0; i < UI_CharManagement.EQUIP_ITEM_MAX; i++)
                kindConditionList.Add(i);
        }

        if (dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE].Count > 0)
        {
            for (int i = 0; i < dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE].Count; i++)
            {
                gradeConditionList.Add(dicSellTypeCondition[SellPage_SlotType.ITEM_GRADE][i]);
            }
        }
        else
        {
            for (int i = 0; i < UI_CharManagement.ITEM_GRADE_MAX; i++)
                gradeConditionList.Add(i);
        }

        if (dicSellTypeCondition[SellPage_SlotType.ITEM_EXP].Count > 0)
        {
            bookCondition = true;
        }
        else
        {
            bookCondition = false; 
        }

        bool checkItem = false;

        for (int i = 0; i < scroll_item.GetItemListCount(); i++)
        {
            CommonClass.ItemInfo info = scroll_item.GetItemListData(i);
            if (info == null)
                continue;

            for (int j = 0; j < listSelectSellItemInfo.Count; j++)
            {
                if (listSelectSellItemInfo[j].unique_id == info.unique_id)
                    continue;
            }

            if (bookCondition == true)
            {
                if (info.item_variety != ItemVariety.LEVLE)
                    continue;
            }

            for (int k = 0; k < kindConditionList.Count; k++)
            {
                if (kindConditionList[k] == (int)info.item_kind)
                {
                    checkItem = true;
                    break;
                }
            }

            if (checkItem == true)
                checkItem = false;
            else continue;

            for (int k = 0; k < gradeConditionList.Count; k++)
            {
                if (gradeConditionList[k] + 1 == info.grade)
                {
                    checkItem = true;
                    break;
                }
            }

            if (checkItem == true)
                checkItem = false;
            else continue;

            sellItemList.Add(info);
        }

        sellItemList.Sort(delegate (CommonClass.ItemInfo left_, CommonClass.ItemInfo right_) 
        {
            return GameItem.instance.CompareItem_Exp(left_, right_);
        });

        for (int i = 0; i < sellItemList.Count; i++)
        {
            if (UI_CharManagement.instance.listMultiSelectedItems.Count >= UI_CharManagement.REMAIN_SELL_ITEM_SELECT_MAX)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SellLimit"));
                break;
            }

            UI_CharManagement.instance.AddMultiSelectItem(sellItemList[i]);

            if (CalculateMaxLevel())
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit"));
                break;
            }
        }

        listSelectSellItemInfo = UI_CharManagement.instance.listMultiSelectedItems;

        // 선택된 목록을 갱신한다.
        scroll_item.UpdateScroll(INVEN_SCROLL_UPDATE_TYPE.REFRESH);
        SetMaterialItem(listSelectSellItemInfo);
    }


    private bool CalculateMaxLevel()
    {
        TableDataBaseItem itemTable = TableManager.instance.tableBaseItemInfo.GetData(ItemInfo.table_id);
        TableDataLevelUpExpItem itemLevelExpTable = TableManager.instance.tableDataLevelUpExpItem.GetData(itemTable.exp_id + ItemInfo.level);

        int needExp = ItemInfo.item_exp;

        int curNeedExp = itemLevelExpTable.needExp;

        int curGiveExp = 0;

        List<CommonClass.ItemInfo> tempItemList = UI_CharManagement.instance.listMultiSelectedItems;

        // curGiveExp 계산
        for (int i = 0; i < tempItemList.Count; i++)
        {
            TableDataBaseItem itemTable2 = TableManager.instance.tableBaseItemInfo.GetData(tempItemList[i].table_id);
            TableDataLevelUpExpItem itemLevelExpTable2 = TableManager.instance.tableDataLevelUpExpItem.GetData(itemTable2.exp_id + tempItemList[i].level);

            curGiveExp += itemLevelExpTable2.giveExp;
        }

        int checkGiveExp = needExp + curGiveExp;

        int useLevel = 0;

        // 재료로 사용시 최종 증가하는 레벨 계산
        if (checkGiveExp > 0)
        {
            for (int i = ItemInfo.level; i < itemTable.maxlv; i++)
            {
                TableDataLevelUpExpItem expTable = TableManager.instance.tableDataLevelUpExpItem.GetData(itemTable.exp_id + i);

                if (checkGiveExp >= expTable.needExp)
                {
                    checkGiveExp -= expTable.needExp;
                    useLevel++;
                }
                else break;
            }
        }

        // 결과 레벨이 원본 아이템 MAX레벨인지 확인. (강화 후 레벨초기화)
        return (itemTable.maxlv == (ItemInfo.level + useLevel));
    }

    #endregion
    #endregion
}
