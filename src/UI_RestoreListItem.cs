/*
 * Displays one restorable item row: a view-only item slot, the item's localized name, a restore
 * price read from system variables 5001 (cost item) and 5002 (amount), and the time left until
 * expiry. SetSlot is the entry point. It links child objects once, rebuilds the slot only for a
 * different item, and updates the timer on every call. Buying asks for confirmation, then sends a
 * restore request carrying the item's guid.
 */
using MMO;
using System;
using UnityEngine;

public class UI_RestoreListItem : MonoBehaviour
{
    private UILabel ItemName;

    private UILabel ItemRemineTime;

    private UISprite BuyCostIcon;

    private UILabel BuyCost;

    private UI_ItemObjectSlot ItemSlot;

    private CommonClass.ItemInfo ItemData;

    private bool IsInit;

    /// <summary>
    /// The slot is rebuilt only when the item code or guid changes, so a different item with the
    /// same code still refreshes ItemData.
    /// </summary>
    public void SetSlot(CSPACKET_RESTOREBOX_ITEM_INFO item)
    {
        if (ItemData == null || (ItemData != null && (ItemData.table_id != (int)item.itemCode || ItemData.equip_item.ID != (long)item.itemGuid)))
        {
            InitObjectLink();
            SetItem(item);
            SetUIObject((int)item.itemCode);
        }
        // expireDate is a count of seconds since the Unix epoch, and SetTime compares it against
        // UtcNow.
        DateTime expireDate = new DateTime(1970, 1, 1).AddSeconds(item.expireDate);
        SetTime(expireDate);
    }

    /// <summary>
    /// Formats the time left as localized days plus hh:mm:ss of the remainder. For example, 1 day 2
    /// h 3 min 4 s gives the day text with [n1] set to 1, then 02:03:04. Past expiry every part
    /// becomes negative.
    /// </summary>
    public void SetTime(DateTime expireDate)
    {
        if (ItemRemineTime != null)
        {
            TimeSpan timeSpan = expireDate - DateTime.UtcNow;
            string dayText = CommonMethod.GetLocalText("IDS_Time_Day").Replace("[n1]", timeSpan.Days.ToString());
            ItemRemineTime.text = string.Format("{0} {1:00}:{2:00}:{3:00}", dayText, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
    }

    /// <summary>
    /// Nothing happens unless both cost variables exist. The confirm callback reads ItemData when
    /// it runs, so it sends the guid of whatever item this row holds at that moment.
    /// </summary>
    public void OnClickBuyItem()
    {
        TableDataSystemVariable costItemVariable = TableManager.instance.tableDataSystemVariable.GetData(5001);
        TableDataSystemVariable costAmountVariable = TableManager.instance.tableDataSystemVariable.GetData(5002);
        if (costItemVariable != null && costAmountVariable != null)
        {
            CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_Restore_Button_Title"), CommonMethod.GetLocalText("IDS_Restore_Button_Desc"), costAmountVariable.value, costItemVariable.value, string.Empty, delegate
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Inven_Equip_Restore(WorldMap_CM_Protocol.CM_INVEN_EQUIP_RESTORE, ItemData.equip_item.ID));
            }, null, UI_Common.CostType.RESTORE_ITEM, false);
        }
    }

    /// <summary>
    /// Runs once per instance. A missing child leaves its field null, and later code skips null
    /// labels and icons. The slot is created only under an existing ItemParent, which SetItem
    /// relies on.
    /// </summary>
    private void InitObjectLink()
    {
        if (IsInit)
        {
            return;
        }
        Transform transform = base.transform.Find("SpriteFrame/LabelItemName");
        if (transform != null)
        {
            ItemName = transform.GetComponent<UILabel>();
            transform = null;
        }
        transform = base.transform.Find("SpriteFrame/LabelRemineTime");
        if (transform != null)
        {
            ItemRemineTime = transform.GetComponent<UILabel>();
            transform = null;
        }
        transform = base.transform.Find("SpriteFrame/BuyButton/SpriteCost");
        if (transform != null)
        {
            BuyCostIcon = transform.GetComponent<UISprite>();
            transform = null;
        }
        transform = base.transform.Find("SpriteFrame/BuyButton/LabelCost");
        if (transform != null)
        {
            BuyCost = transform.GetComponent<UILabel>();
            transform = null;
        }
        transform = base.transform.Find("SpriteFrame/ItemParent");
        if (transform != null && ItemSlot == null)
        {
            ItemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
            ItemSlot.gameObject.SetActive(value: true);
            ItemSlot.transform.parent = transform;
            ItemSlot.transform.localPosition = Vector3.zero;
            ItemSlot.transform.localRotation = Quaternion.identity;
            ItemSlot.transform.localScale = Vector3.one;
        }
        IsInit = true;
    }

    /// <summary>
    /// The name comes from the base item table keyed by the item code. The cost icon and amount
    /// come from the same two system variables that OnClickBuyItem uses.
    /// </summary>
    private void SetUIObject(int itemIdx)
    {
        if (ItemName != null)
        {
            TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(itemIdx);
            if (data != null)
            {
                ItemName.text = CommonMethod.GetLocalText(data.name_kor);
            }
        }
        if (BuyCostIcon != null)
        {
            TableDataSystemVariable costItemVariable = TableManager.instance.tableDataSystemVariable.GetData(5001);
            if (costItemVariable != null)
            {
                TableDataMaterialItem costItem = TableManager.instance.tableMaterialItem.GetData(costItemVariable.value);
                // costItem is used without a null check, so the material table must contain the item
                // id from variable 5001.
                CommonMethod.SetSprite(BuyCostIcon, costItem.spriteName);
            }
        }
        if (BuyCost != null)
        {
            TableDataSystemVariable costAmountVariable = TableManager.instance.tableDataSystemVariable.GetData(5002);
            if (costAmountVariable != null)
            {
                BuyCost.text = CommonMethod.GetCommaText(costAmountVariable.value);
            }
        }
    }

    /// <summary>
    /// Starts from the table defaults for the item code, then overwrites level, guid, quality,
    /// enchant level and belong from the packet before showing the slot view-only.
    /// </summary>
    private void SetItem(CSPACKET_RESTOREBOX_ITEM_INFO item)
    {
        CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo((int)item.itemCode);
        itemInfo.level = item.itemLevel;
        itemInfo.equip_item.ID = (long)item.itemGuid;
        itemInfo.equip_item.QualityGrade = item.qualityGrade;
        itemInfo.equip_item.enchant_level = item.enchantLevel;
        itemInfo.equip_item.belong = item.belong;
        ItemData = itemInfo;
        ItemSlot.SetSlotData(ItemData, ItemSlotSize.Big);
        ItemSlot.SetViewOnly(true);
    }
}
