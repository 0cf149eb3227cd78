using System.Collections.Generic;
using UnityEngine;

#if ENABLE_LOGS
using Text = ProtocolParser.Text;
#endif

public class UI_PanelSellCostItem : MonoBehaviour
{
    private GameObject group_sellCostItem;
    private UI_ItemObjectSlot item_slot;
    private UISlider slider;
    private UILabel lb_title;               // 판매 타입(장비,강화재료)
    private UILabel lb_sellAmount;          // 현재 판매량
    private UILabel lb_costText;
    private UISprite icon_wealth;
    private UILabel lb_itemName;

    private bool isEnabled;
    private CommonClass.ItemInfo itemInfo;
    private int curAmount;
    private int possibleSellAmount;
    private int one_price;

    private void Awake()
    {
        InitObjectLink();
    }

    // Update is called once per frame
    private void Update()
    {
        if (isEnabled)
            UpdateSlider();
    }

    public void OpenPopup(ItemCategory _type, CommonClass.ItemInfo _sellICostItem)
    {
        if (group_sellCostItem != null)
        {
            isEnabled = true;
            group_sellCostItem.SetActive(true);

            // 초기화
            InitSellCostItem(_type, _sellICostItem);
        }
    }

    public void ClosePopup()
    {
        if (group_sellCostItem != null)
        {
            isEnabled = false;
            group_sellCostItem.SetActive(false);
        }
    }

    private void InitObjectLink()
    {
        group_sellCostItem = transform.Find("Group_SellCostItem").gameObject;
        slider = transform.Find("Group_SellCostItem/Frame/InfoGroup_Upgrade/Slider").GetComponent<UISlider>();
        lb_title = transform.Find("Group_SellCostItem/Frame/lb_title").GetComponent<UILabel>();
        lb_sellAmount = transform.Find("Group_SellCostItem/Frame/InfoGroup_Upgrade/UseNum/LB_UseNum").GetComponent<UILabel>();
        lb_costText = transform.Find("Group_SellCostItem/Frame/SellButton/lb_SellText_value").GetComponent<UILabel>();
        icon_wealth = transform.Find("Group_SellCostItem/Frame/SellButton/icon_wealthType").GetComponent<UISprite>();
        lb_itemName = transform.Find("Group_SellCostItem/Frame/InfoGroup_Upgrade/lb_SellItemName").GetComponent<UILabel>();

        var Item_parent = transform.Find("Group_SellCostItem/Frame/InfoGroup_Upgrade/Item_Parent").gameObject;

        if (item_slot == null)
        {
            item_slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
            item_slot.gameObject.SetActive(true);
            if (Item_parent != null)
                item_slot.gameObject.transform.parent = Item_parent.transform;
            item_slot.gameObject.transform.localPosition = Vector3.zero;
            item_slot.gameObject.transform.localRotation = Quaternion.identity;
            item_slot.gameObject.transform.localScale = Vector3.one;
        }
    }

    private void InitSellCostItem(ItemCategory _type, CommonClass.ItemInfo _sellICostItem)
    {
        // 최대량 초기화
        itemInfo = _sellICostItem;
        curAmount = 0;
        string sName = string.Empty;

        if (_sellICostItem.item_type == ProductType.Equip)
        {
             // 판매 가능량
            possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(_sellICostItem.unique_id);
            TableDataBaseItem itemTable = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
            if(itemTable != null)
            {
                one_price = itemTable.price;
                sName = CommonMethod.GetLocalText(itemTable.name_kor);
            }
        }
        else if (_sellICostItem.item_type == ProductType.UpgradeItem)
        {
            possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(_sellICostItem.unique_id);
            TableDataUpgradeItem itemTable = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
            if (itemTable != null)
            {
                one_price = itemTable.price;
                sName = CommonMethod.GetLocalText(itemTable.name_kor);
            }
        }
        else if (_sellICostItem.item_type == ProductType.MaterialItem)
        {
            possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(_sellICostItem.unique_id);
            TableDataMaterialItem itemTable = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
            if (itemTable != null)
            {
                one_price = itemTable.cost_gold;
                sName = CommonMethod.GetLocalText(itemTable.name_kor);
            }
        }
        else if (_sellICostItem.item_type == ProductType.SecretBook)
        {
            possibleSellAmount = GameItem.instance.GetItemAmount_UniqueID(_sellICostItem.unique_id);
            TableDataSkillSecretBook itemTable = TableManager.instance.tableDataSkillSecretBook.GetData(itemInfo.table_id);
            if (itemTable != null)
            {
                one_price = itemTable.sell_value;
                sName = CommonMethod.GetLocalText(itemTable.local_name);
            }
        }

        TableDataWealth wealthData = TableManager.instance.tableDataWealth.GetData(50000001);
        if (wealthData != null)
        {
            SetCostIcon(wealthData.IconImage);
        }

        SetItemName(sName);

        ClearSlider();
        SetCostText(0);
        SetTitle(_type);

        if (item_slot != null)
        {
            item_slot.SetSlotData(_sellICostItem, ItemSlotSize.Small);
            item_slot.SetViewOnly(true);
        }
    }


    private void UpdateSlider()
    {
        curAmount = (int)Mathf.Round(slider.value * (float)possibleSellAmount);
        SetAmount(curAmount);
        SetCostText(one_price * curAmount);
    }

    private void ClearSlider()
    {
        if(slider != null)
            slider.value = 0f;

        SetAmount(0);
    }

    private void SetSlider(float _curAmount, float _maxAmount)
    {
        float setValue = (float)curAmount / (float)possibleSellAmount;
        slider.value = setValue;
    }

    private void SetTitle(ItemCategory _type)
    {
        if (lb_title != null)
        {
            lb_title.text = CommonMethod.GetLocalText("IDS_Inventory_Button_Sell");
        }
    }

    private void SetCostIcon(string _name)
    {
        if (icon_wealth != null)
            CommonMethod.SetSprite(icon_wealth, _name);
    }

    private void SetCostText(int _cost)
    {
        if (lb_costText != null)
            lb_costText.text = CommonMethod.GetCommaText(_cost);
    }

    private void SetAmount(int _amount)
    {
        if (lb_sellAmount != null)
            lb_sellAmount.text = _amount.ToString();
    }

    private void SetItemName(string _name)
    {
        if (lb_itemName != null)
            lb_itemName.text = _name;
    }

    public void OnClick_IncreaseBtn()
    {
        if (possibleSellAmount <= 0)
        {
            return;
        }

        if (possibleSellAmount > curAmount)
        {
            curAmount++;
        }
        else if (possibleSellAmount <= curAmount)
        {
            curAmount = possibleSellAmount;
        }
        else
        {
            curAmount = 0;
        }

        SetAmount(curAmount);
        SetSlider(curAmount, possibleSellAmount);
        SetCostText(one_price * curAmount);
    }

    public void OnClick_DecreaseBtn()
    {
        if (possibleSellAmount <= 0)
        {
            return;
        }

        if (curAmount > 0 && curAmount <= possibleSellAmount)
        {
            curAmount--;
        }
        else if (curAmount <= 0)
        {
            curAmount = 0;
        }
        else
        {
            curAmount = possibleSellAmount;
        }

        SetAmount(curAmount);
        SetSlider(curAmount, possibleSellAmount);
        SetCostText(one_price * curAmount);
    }

    public void OnClick_Close()
    {
        if (UI_CharManagement.instance != null)
            UI_CharManagement.instance.CloseSellCostItem();
    }

    public void OnClick_SellCostItem()
    {
        if (curAmount <= 0)
        {
            string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_SellNoSelected");
            CommonMethod.CreateEventOpenTooltip(message);

            // 선택한 아이템이 없어.
            return;
        }

        WealthType wealthType = WealthType.Gold;
        TableDataWealth wealthTable = TableManager.instance.tableDataWealth.GetData((int)WealthType.Gold);
        if (wealthTable == null)
            return;

        long tableAmount = one_price * curAmount;
        if (wealthType == WealthType.Gold)    // 골드
        {
            tableAmount += NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
        }
        else if (wealthType == WealthType.Crystal)    // 크리스탈
        {
            tableAmount += NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal);
        }

        if (tableAmount > wealthTable.max_amount)
        {
            // 획득 가능한 골드 수량을 초과했습니다.
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_GoldLimit"));
            return;
        }

        CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_Inventory_Button_Sell"),
                                                       CommonMethod.GetLocalText("IDS_Inventory_Msg_SellExecute"),
                                                       one_price * curAmount,
                                                       (int)WealthType.Gold,
                                                       CommonMethod.GetLocalText("IDS_System_Msg_SellPopup"),
                                                       ClickedConfirm_Sell,
                                                       ClickedCancel_Sell,
                                                       UI_Common.CostType.WEALTH);
    }

    public void ClickedConfirm_Sell()
    {
        // 판매한다.
        if (itemInfo.item_type == ProductType.Equip)
        {
            List<long> uid_list = new List<long>();
            uid_list.Add(itemInfo.unique_id);

            if (null != WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(
                    new MMO.Request_Inven_Equip_SellItem(
                        MMO.WorldMap_CM_Protocol.CM_INVEN_EQUIP_SELLITEM, uid_list));
            }


        }
        else if (itemInfo.item_type == ProductType.SecretBook)
        {
            if (null != WorldMap_PacketManager.instance)
            {
                List<long> uid_list = new List<long>();
                uid_list.Add(itemInfo.unique_id);

                WorldMap_PacketManager.instance.SendPacket(
                    new MMO.Request_Inven_SkillBook_SellItem(
                        MMO.WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_SELLITEM, uid_list));
            }
        }
        else
        {
            if (null != WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(
                    new MMO.Request_Inven_Count_SellItem(
                        MMO.WorldMap_CM_Protocol.CM_INVEN_COUNT_SELLITEM
                        , itemInfo.table_id
                        , curAmount));
            }
        }

        CommonMethod.CreateEventClosePopupTwoButtonCost();

        if (UI_CharManagement.instance != null)
            UI_CharManagement.instance.CloseSellCostItem();

    }

    private void ClickedCancel_Sell()
    {
        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }
}
