/*
 * Small item tooltip toggled by clicks on items. Clicking the item it already shows closes it;
 * clicking another item fills the slot and name for that item index and moves the tooltip just
 * above the clicked transform. Closing is handed to UI_Common.ClosePopupSimpleItemInfoUI.
 */
using UnityEngine;

public class UI_Popup_SimpleItemInfo : MonoBehaviour {

    private UI_ItemObjectSlot itemSlot;
    private UILabel itemDesc;
    Transform currItemTr;
    private bool isInit;

    /// <summary>
    /// 프리팹에 붙어있는 클릭이벤트 콜백용 함수
    /// </summary>
    public void Open(int itemIdx, Transform itemTr)
    {

        // Comparing against the last shown transform makes a second click on the same item act as
        // a toggle.
        if (currItemTr == itemTr)
        {
            Close();
        }
        else
        {
            currItemTr = itemTr;
            InitObjectSetting();
            ItemInfoUISetting(itemIdx, itemTr);
        }
    }

    void Close()
    {
        UI_Common.instance.ClosePopupSimpleItemInfoUI();
    }

    /// <summary>
    /// 오브젝트 파싱
    /// </summary>
    void InitObjectSetting()
    {
        if (isInit == false)
        {
            Transform tempTrs = transform.Find("ItemObjectSlot_Small");
            if (tempTrs != null)
            {
                itemSlot = tempTrs.GetComponent<UI_ItemObjectSlot>();
                tempTrs = null;
            }

            tempTrs = transform.Find("ItemDesc");
            if (tempTrs != null)
            {
                itemDesc = tempTrs.GetComponent<UILabel>();
                tempTrs = null;
            }
        }
    }

    /// <summary>
    /// 파싱한 오브젝트에 데이터 기입
    /// </summary>
    void ItemInfoUISetting(int itemIdx, Transform itemTr)
    {
        CommonClass.ItemInfo tempInfo = new CommonClass.ItemInfo(itemIdx);
        itemSlot.SetSlotData(tempInfo, ItemSlotSize.Small);
        // The count display is turned off, so the slot shows only the item's icon.
        itemSlot.SetItemCount(false, 0L, ItemSlotSize.Big);
        itemDesc.text = GameItem.instance.GetItemName(tempInfo.item_type, tempInfo.table_id);

        // Subtracting a negative y offset lifts the tooltip: an item at world y 1.0 puts it at y
        // 1.2.
        Vector3 tempVec = new Vector3(0f, -0.2f, 0f);
        transform.position = itemTr.position - tempVec;
    }



    /// <summary>
    /// 유저가 팝업UI 끌 때 타도록
    /// </summary>
    public void OnClickPanel()
    {
        Close();
    }
}
