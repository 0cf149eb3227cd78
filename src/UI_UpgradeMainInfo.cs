/*
 * Shows one upgradable item: a view-only slot plus its name and description from the upgrade
 * table, looked up by table_id. It also shows the held amount, looked up by unique_id and followed
 * by a localized suffix. The slot is created once in Awake, so InitUpgradeInfo relies on Awake
 * having run.
 */
using UnityEngine;

public class UI_UpgradeMainInfo : MonoBehaviour
{
    private UI_ItemObjectSlot slot;

    public UILabel lb_Name;
    public UILabel lb_Amount;
    public UILabel lb_desc;

    /// <summary>
    /// Set by InitObjectLink so the slot is never created twice.
    /// </summary>
    private bool isInit;

    private void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }

    // Use this for initialization
	private void Start () {
        
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

    /// <summary>
    /// 안에 자식 객체들에 대한 연결을 해주는 함수
    /// </summary>
    private void InitObjectLink()
    {
        

        GameObject Relationparent = (transform.Find("Item_Parent")).gameObject;
        if (slot == null)
        {
            slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
            slot.gameObject.SetActive(true);

            if (Relationparent != null)
                slot.gameObject.transform.parent = Relationparent.transform;

            slot.gameObject.transform.localPosition = Vector3.zero;
            slot.gameObject.transform.localRotation = Quaternion.identity;
            slot.gameObject.transform.localScale = Vector3.one;
        }

        isInit = true;
    }

    public void InitUpgradeInfo(CommonClass.ItemInfo item_info_)
    {
        slot.SetSlotData(item_info_, ItemSlotSize.Small);
        slot.SetViewOnly(true);

        // Name and description stay unchanged when the table has no row for this table_id.
        TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(item_info_.table_id);
        if(lb_Name != null && data != null)
            lb_Name.text = CommonMethod.GetLocalText(data.name_kor);


        if (lb_desc != null && data != null)
            lb_desc.text = CommonMethod.GetLocalText(data.item_desc);

        if(lb_Amount != null)
        {
            int amount = GameItem.instance.GetItemAmount_UniqueID(item_info_.unique_id);
            // For example, a held amount of 12 shows "12" followed by the localized current-amount
            // text.
            lb_Amount.text = amount.ToString() + CommonMethod.GetLocalText("IDS_Inventory_Msg_CurrentAmount");
        }
    }
}
