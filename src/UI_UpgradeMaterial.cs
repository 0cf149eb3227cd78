/*
 * Lets the player choose how many upgraded items to make from a held item. Each one costs
 * needOneUpgradeAmount of that item and upgrade_goldcost gold. InitUpgradeInfo sets up the slot,
 * the limits and the text. After that, the slider, which Update polls every frame, and the two
 * buttons all change curAmount within 0..possibleMakeAmount. Each change rewrites the count label,
 * the info text and the gold cost. GetMakeAmount hands the chosen count to callers.
 */
using UnityEngine;

public class UI_UpgradeMaterial : MonoBehaviour {
    private UI_ItemObjectSlot slot;

    public UILabel materialName;
    public UISlider slider;
    public UIButton decreaseBtn;
    public UIButton increaseBtn;
    public UILabel makeAmount;

    public UILabel makeInfo;
    public UILabel lb_costText;
    
    private CommonClass.ItemInfo itemInfo;
    private int needOneUpgradeAmount; // 1개의 아이템을 만들기 위해 필요한 재료 개수
    private int curAmount; // 현재 몇 개의 아이템을 만들것인가?
    private int maxAmount; // 소모 재료템의 최대 보유수
    private int possibleMakeAmount; // 만들 수 있는 최대 아이템 수량
    /// <summary>
    /// Set by ShowSlot; while true, Update stops polling the slider.
    /// </summary>
    private bool isEmpty;
    private string frontInfoText;
    private string backInfoText;

    ItemCategory item_category;
    /// <summary>
    /// Guards InitObjectLink so that InitUpgradeInfo, which may run before Awake, and Awake itself
    /// create only one slot.
    /// </summary>
    private bool isInit;
    private void Awake()
    {
        if (!isInit)
            InitObjectLink();

    }

    // Use this for initialization
	void Start () {
        // The cost label shows 0 until an amount is chosen.
        SetCost(0);
    }
	
	// Update is called once per frame
	void Update () {
        if (isEmpty) return;
        UpdateSlider();
	}


    public void InitUpgradeInfo(ItemCategory _category, CommonClass.ItemInfo info)
    {
        if (!isInit)
            InitObjectLink();

        itemInfo = info;
        item_category = _category;

        // With no item, the panel shows an empty slot and the category's placeholder text, and its
        // controls are disabled.
        if (info == null)
        {
            ShowSlot(false);
            SetMakeInfoText(item_category, null);
            EnableMakeControll(false);
            slot.SetViewOnly(true);
            return;
        }

        TableDataUpgradeItem item_data = TableManager.instance.tableDataUpgradeItem.GetData(info.table_id);

        // A non-positive upgrade_id is shown as the top grade: the max-grade message appears and
        // the controls are disabled.
        if (item_data.upgrade_id <= 0)
        {
            ShowSlot(false);
            SetMakeInfoText_Max();
            EnableMakeControll(false);
            slot.SetViewOnly(true);
            return;
        }


        ShowSlot(true);
        SetMakeInfoText(item_category, info);
        EnableMakeControll(true);

        //재료로 사용할 템 생성, item type ProductType_Item = 3
        CommonClass.ItemInfo materialItem = new CommonClass.ItemInfo(
                                        new BaseItem()
                                        {
                                            ID = item_data.upgrade_id,
                                            Type = 3,
                                            Value = GameItem.instance.GetItemAmount_UniqueID(item_data.upgrade_id)
                                        });
        if (materialItem == null) return;

        // 소모되는 재료 표시
        slot.SetSlotData(materialItem, ItemSlotSize.Small);
        slot.SetViewOnly(true);


        // The material's display name comes from the upgrade table row of the material's own
        // table_id.
        TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(materialItem.table_id);
        if (data != null && materialName != null)
        {
            materialName.text = CommonMethod.GetLocalText(data.name_kor);
        }

        // For example, holding 10 of the item with an upgrade_amount of 3 gives possibleMakeAmount
        // = 10 / 3 = 3 by integer division.
        needOneUpgradeAmount = item_data.upgrade_amount;
        maxAmount = GameItem.instance.GetItemAmount_UniqueID(info.unique_id);
        possibleMakeAmount = maxAmount / needOneUpgradeAmount;
        // curAmount starts at 0, so the next Update refreshes the labels as soon as the slider
        // maps to a count above 0.
        curAmount = 0;

        SetMakeInfoText(item_category, info);
    }

    public void UpdateSlider()
    {
        // The slider fraction is scaled to a whole count. For example, 0.4 × 3 = 1.2 rounds to 1.
        int value = (int)Mathf.Round(slider.value*possibleMakeAmount);
        // Returning early when the count is unchanged skips the table lookup and the label
        // rewrites on most frames.
        if (curAmount == value) return;

        curAmount = value;
        makeAmount.text = curAmount.ToString();
        SetMakeInfoText(item_category, itemInfo);

        // Cost is linear. For example, a goldcost of 500 and curAmount of 3 give 1,500.
        TableDataUpgradeItem upgradeCost = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
        if(upgradeCost != null)
            SetCost(upgradeCost.upgrade_goldcost*curAmount);
    }

    /// <summary>
    /// curAmount is not reset here. Unless isEmpty is set, the next Update reads the zero slider,
    /// sets curAmount to 0 and rewrites the labels if it was above 0.
    /// </summary>
    public void ClearSlider()
    {
        slider.value = 0;
        makeAmount.text = "-";
        SetMakeInfoText(item_category, null);
        SetCost(0);
    }

    public void ShowSlot(bool isShow)
    {
        // Hiding the slot also stops slider polling and disables the controls.
        isEmpty = !isShow;
        makeAmount.text = "-";
        materialName.gameObject.SetActive(isShow);
        if (!isShow) slot.SetEmptySlot();
        slot.ShowIcon(isShow);
        EnableMakeControll(isShow);
    }

    private void EnableMakeControll(bool isEnabled)
    {
        // 슬라이더 비활성화 -> Ngui에서 slider의 isEnable이 disable 속성이 아님... 따라서 알수없는 에러가 뜰수있으니 유의
		UIButton _button = slider.thumb.GetComponent<UIButton> ();
		// The slider's interactivity is controlled through the UIButton on its thumb.
		if (_button)
			_button.isEnabled = isEnabled;
		
        // 드래그 못하도록 슬라이더 값을 0으로
        if (!isEnabled) slider.value = 0;

        // 증가감소 버튼 비활성화
        decreaseBtn.isEnabled = isEnabled;
        // When the controls are disabled, the slider is also set to 0, so a later Update maps it
        // to a count of 0.
        increaseBtn.isEnabled = isEnabled;
    }

    public void SetMakeInfoText(ItemCategory _category, CommonClass.ItemInfo info)
    {
        string infoText = string.Empty;

        if (info != null)
        {
            // The four message arguments are the grade name, the gem or soul stone tab name, the
            // total material needed in an NGUI color tag, and the amount needed per item. For
            // example, curAmount 2 with a need of 3 gives "[67FF5DFF]6[-]" and "3".
            string[] tempString = new string[4];
            TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(info.table_id);


            // The grade selects the key. For example, grade 2 reads "IDS_Item_Grade_2".
            tempString[0] = CommonMethod.GetLocalText("IDS_Item_Grade_"+data.grade.ToString());

            if (info.item_kind == ItemKind.GEM)
                tempString[1] = CommonMethod.GetLocalText("IDS_Inventory_Tab_Gem");
            else
                tempString[1] = CommonMethod.GetLocalText("IDS_Inventory_Tab_SoulStone");

            tempString[2] = "[67FF5DFF]" + (curAmount * needOneUpgradeAmount).ToString() + "[-]";
            tempString[3] = needOneUpgradeAmount.ToString();
            infoText = CommonMethod.GetLocalText("IDS_Inventory_Msg_MatNeed", tempString);

        }
        else
        {
            // With no item, a grayed empty message is chosen by category: one for GEM and another
            // for every other category.
            if(_category == ItemCategory.GEM)
                infoText = "[A1A6AEFF]" + CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineGemEmpty2") + "[-]";
            else
                infoText = "[A1A6AEFF]" + CommonMethod.GetLocalText("IDS_Inventory_Msg_CombineStoneEmpty2") + "[-]";
        }
        
        if (makeInfo != null)
            makeInfo.text = infoText;
    }

    public void SetMakeInfoText_Max()
    {
        string infoText = "[A1A6AEFF]" + CommonMethod.GetLocalText("IDS_Inventory_Msg_MaxGrade") + "[-]";
        if (makeInfo != null)
            makeInfo.text = infoText;
    }

    public int GetMakeAmount()
    {
        // Returns the count last set by the slider or the buttons; it is 0 after InitUpgradeInfo.
        return curAmount;
    }

    private void SetCost(int _cost)
    {
        if(lb_costText != null)
        {
            // The cost is shown with thousands separators.
            lb_costText.text = CommonMethod.GetCommaText(_cost);
        }
    }

    private void InitObjectLink()
    {
        GameObject Material_parent = (transform.Find("Item_Parent")).gameObject;

        if (slot == null)
        {
            slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
            slot.gameObject.SetActive(true);

            if (Material_parent != null)
                slot.gameObject.transform.parent = Material_parent.transform;

            slot.gameObject.transform.localPosition = Vector3.zero;
            slot.gameObject.transform.localRotation = Quaternion.identity;
            slot.gameObject.transform.localScale = Vector3.one;
        }

        isInit = true;
    }

    //-------------------- 버튼 이벤트
    // 증가 버튼 클릭
    public void OnClick_IncreaseBtn()
    {
        // With nothing makeable, both buttons do nothing, which also keeps the percent below from
        // dividing by zero.
        if (possibleMakeAmount <= 0) return;

        // Steps up by one, capped at possibleMakeAmount. For example, with a max of 3, the counts
        // go 1, 2, 3, 3.
        if (possibleMakeAmount > curAmount)
            curAmount++;
        else if (possibleMakeAmount <= curAmount)
            curAmount = possibleMakeAmount;
        else curAmount = 0;

        // 만들 수 있는 개수 표기
        makeAmount.text = curAmount.ToString();

        // 설명 태그 변경
        SetMakeInfoText(item_category, itemInfo);

        // 슬라이더값 변경
        float persent = (float)curAmount / (float)possibleMakeAmount;
        // The slider is synced to the count, so the next Update computes the same value and
        // returns early.
        slider.value = persent;

        TableDataUpgradeItem upgradeCost = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
        if (upgradeCost != null)
            SetCost(upgradeCost.upgrade_goldcost * curAmount);
    }
    // 감소 버튼 클릭
    public void OnClick_DecreaseBtn()
    {
        if (possibleMakeAmount <= 0) return;

        // Steps down by one and stops at 0; a count above the max snaps back to the max.
        if (curAmount > 0 && curAmount <= possibleMakeAmount)
            curAmount--;
        else if (curAmount <= 0)
            curAmount = 0;
        else curAmount = possibleMakeAmount;

        // 만들 수 있는 개수 표시
        makeAmount.text = curAmount.ToString();

        // 설명 태그 변경
        SetMakeInfoText(item_category, itemInfo);

        // 슬라이더값 변경
        float persent = (float)curAmount / (float)possibleMakeAmount;
        slider.value = persent;

        TableDataUpgradeItem upgradeCost = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
        if (upgradeCost != null)
            SetCost(upgradeCost.upgrade_goldcost * curAmount);
    }
}
