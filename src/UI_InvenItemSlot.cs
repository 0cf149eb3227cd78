/*
 * Fills one inventory slot's sprites and labels from an owned item record or from table data, and
 * turns clicks into selection changes for whichever management screen is open. Awake and every
 * setter first link child objects through InitObjectLink if isInit is still false, so a slot can
 * be filled before Awake. OnClick routes by tabType or skill_tab_type to handlers that check
 * selection caps, flip IsSelected through TouchItem and ShowSelectMark, and pass the shared
 * selection list to the active panel. After SetViewOnly runs, isDontTouch makes every click return
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_InvenItemSlot : MonoBehaviour
{

    public UILabel lbLevel;
    public UISprite imgIcon;
    public UISprite bgGrade;
    public UISprite bg_gradeText;
    public UILabel lb_grade;
    public UILabel lb_MaxGemCnt;
    public UISprite IconGemOn;
    public GameObject GemInfo;
    public GameObject SelectCheck;
    public UILabel lb_quality;
    public UILabel lb_name;
    public GameObject deco_Obj;
    public GameObject iconNewMark;
    private UISprite img_deco_LT;
    private UISprite img_deco_RT;
    private UISprite img_deco_LB;
    private UISprite img_deco_RB;

    private GameObject obj_level;
    private GameObject obj_grade;

    public ItemKind partType;
    public long uniqueItemId;
    public int tableItemId;
    public CommonClass.ItemInfo itemInfo;
    /// <summary>
    /// Gates selection: when false, TouchItem clears the mark instead of flipping it. Each click
    /// handler sets this before touching.
    /// </summary>
    private bool IsShowTouchImage;
    /// <summary>
    /// Selection state of this slot; ShowSelectMark keeps it in step with the SelectCheck object.
    /// </summary>
    private bool IsSelected;
    private CHAR_MANAGEMENT_TAB tabType;
    private ItemSlotSize slotSize;
    /// <summary>
    /// SetViewOnly sets this whatever its argument, and nothing in this class sets it back to
    /// false.
    /// </summary>
    private bool isDontTouch;
    private NGUIContainer ui_container = null;
    private bool isInit = false;

    public SkillBook_InvenTab skill_tab_type;

    /// <summary>
    /// The isInit guard makes the links only once, even when a setter already ran before Awake.
    /// </summary>
    public void Awake() {
        //++ 구조상 Start에서 초기화를 하면 일부 문제가 발생함. UI에 최초 세팅하기 전에 object가 할당되어야 한다.
        if (!isInit) {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Chooses which handler OnClick_Inven runs; tabs other than INVEN, REINFORCE, COMBINE and
    /// SELL_ITEM make clicks do nothing.
    /// </summary>
    public void SettingSlot(CHAR_MANAGEMENT_TAB tab) {
        tabType = tab;        
    }

    //가방아이템 정보 세팅
    public void SetSlotData(CommonClass.ItemInfo _item, ItemSlotSize _size = ItemSlotSize.Small) {
        // Links children lazily because a slot can be filled before its Awake has run.
        if (!isInit) {
            InitObjectLink();
        }

        itemInfo = _item;
        slotSize = _size;

        // A null item blanks the slot through SetEmptySlot(true), which also leaves the slot
        // ignoring clicks.
        if(null == _item) {
            LogMgr.Log(LogEnum.Default, "Inven Item Null");
            SetEmptySlot(true);
            return;
        }

        // Only a Big slot asks for big icon art; any other size uses small art.
        CommonClass.ItemInfo.IconSize size_ = CommonClass.ItemInfo.IconSize.Small;
        if (ItemSlotSize.Big == _size) {
            size_ = CommonClass.ItemInfo.IconSize.Big;
        }

        uniqueItemId = _item.unique_id;
        tableItemId = _item.table_id;
        // Grade widgets are switched back on here because an earlier SetEmptySlot may have hidden
        // them.
        if(null != obj_grade) obj_grade.SetActive(true);
        if(null != lb_grade) lb_grade.gameObject.SetActive(true);
        
        // Icon, grade name, grade tag background and grade background each ask GameItem with the
        // same type, id and icon size.
        SetIcon(_item.item_type, _item.table_id, size_);
        // Owned items show no level badge; the 1 is never displayed because active_ is false.
        SetLevelText(1, false);
        SetGradeName(_item.item_type, _item.table_id, size_);
        SetBgGradeText(_item.item_type, _item.table_id, size_);
        SetBgGrade(_item.item_type, _item.table_id, size_);

        // Only equipment shows grade decorations; other items hide them and take their own kind as
        // partType, so a reused slot keeps nothing of its last item.
        if (ProductType.Equip == _item.item_type) {
            // Both SetGemViewSlot calls pass false, so gem info is hidden for every item set this
            // way, and a null equip_item is harmless because the method returns before reading it.
            SetPartsType((int)_item.item_kind);
            SetGemViewSlot(_item.equip_item, false);
            // The decoration is left as it was when the table has no row for this id.
            TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(_item.table_id);
            if (data != null) {
                SetGradeDeco(data.grade);
            }
        }
        else {
            SetPartsType((int)_item.item_kind);
            SetGemViewSlot(null, false);
            SetGradeDeco(0);
        }

        // Names appear only on Big slots, coloured by the item's grade.
        if ( ItemSlotSize.Big == slotSize ) {
            SetName(true, GameItem.instance.GetItemName(_item.item_type, _item.table_id), GameItem.instance.GetItemGrade(_item.item_type, _item.table_id));
        } else {
            SetName(false);
        }

        SetNewMark(false);
    }



    //뷰전용(강화 ,합성인겐)
    public void SetSlotData_View(int _id, int _level, ItemSlotSize _size = ItemSlotSize.Small) {
        if (!isInit) {
            InitObjectLink();
        }

        // Fills the slot from the table row alone. itemInfo and uniqueItemId keep whatever they
        // held, the level badge is shown and the icon is resized to its sprite.
        slotSize = _size;
        tableItemId = _id;
        TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData(tableItemId);
                
        SetIconImage(data.spriteName, true);
        SetLevelText(_level);
        // Grade sprites and label come from SetGrade, which builds sprite names from the grade
        // number instead of asking GameItem as SetSlotData does.
        SetGrade(data.grade);

        // partType here is taken from the table's item_type, not from an item kind.
        SetPartsType(data.item_type);
        if (null != GemInfo) {
            GemInfo.SetActive(false);
        }

        if (ItemSlotSize.Big == slotSize) {
            SetName(true, data.name_kor, data.grade );
        }
        else {
            SetName(false);
        }

        SetGradeDeco(data.grade);
        SetNewMark(false);
    }

    public void SetEmptySlot(bool isEmpty) {
        if (!isInit) {
            InitObjectLink();
        }

        // Hides the level, gem and grade roots for an empty slot and shows them otherwise;
        // unassigned widgets are skipped.
        if(null != obj_level) obj_level.SetActive(!isEmpty);
        if(null != GemInfo) GemInfo.SetActive(!isEmpty);
        if(null != obj_grade) obj_grade.SetActive(!isEmpty);

        // Grade visuals are reset to grade 1 and the decoration is hidden, because grade 1 is in
        // the undecorated 0 to 3 range.
        SetGrade(1);
        SetGradeDeco(1);
        SetName(false);

        if(null != imgIcon) imgIcon.gameObject.SetActive(!isEmpty);
        if(null != lb_grade) lb_grade.gameObject.SetActive(!isEmpty);
        // The quality label is hidden in both cases.
        if ( null != lb_quality ) lb_quality.gameObject.SetActive(false);

        // Passes !isEmpty, so an empty slot keeps its collider and button enabled while a filled
        // one has them disabled; either way isDontTouch ends up true.
        SetViewOnly(!isEmpty);
    }

    public void SetViewOnly(bool isView) {
        // Clears the touch gate, the select mark (and with it IsSelected) and the new mark before
        // changing input.
        IsShowTouchImage = false;
        ShowSelectMark(false);
        SetNewMark(false);

		// Both components are fetched without checks, so the slot object must carry a BoxCollider
		// and a UIButton.
		gameObject.GetComponent<BoxCollider>().enabled = !isView;
		gameObject.GetComponent<UIButton>().enabled = !isView;
        isDontTouch = true;
    }
    
    void InitObjectLink()
    {
        // Every child looked up here is optional; a missing one leaves its field null, and the
        // code that uses these fields checks for null.
        Transform iconLevel = this.transform.Find("Level");
        if (iconLevel != null)
        {
            obj_level = iconLevel.gameObject;
        }

        Transform iconGrade = this.transform.Find("Grade");
        if (iconGrade != null)
        {
            obj_grade = iconGrade.gameObject;
        }

        if (null != deco_Obj) {
            Transform imgDeco = deco_Obj.transform.Find("deco_LT");
            if (imgDeco != null) {
                img_deco_LT = imgDeco.GetComponent<UISprite>();
            }

            imgDeco = deco_Obj.transform.Find("deco_RT");
            if (imgDeco != null) {
                img_deco_RT = imgDeco.GetComponent<UISprite>();
            }

            imgDeco = deco_Obj.transform.Find("deco_LB");
            if (imgDeco != null) {
                img_deco_LB = imgDeco.GetComponent<UISprite>();
            }

            imgDeco = deco_Obj.transform.Find("deco_RB");
            if (imgDeco != null) {
                img_deco_RB = imgDeco.GetComponent<UISprite>();
            }
        }

        // Set even when children are missing, so the lookup is not repeated; SetGradeDeco retries
        // the decoration corners on its own.
        isInit = true;
    }

    void SetGradeDeco(int _grade)
    {
        if (null == deco_Obj) {
            return;
        }

        // Maps grade to a decoration image. Grades 0 to 3 show none and 4 to 7 use images 1 to 4.
        // Any other value, such as 8 or a negative grade, falls through with isDeco false and
        // hides the decoration.
        int imgIndex = 0;
        bool isDeco = false;

        switch(_grade) {
            case 0: case 1: case 2: case 3:
                isDeco = false;
                break;
            case 4:
                imgIndex = 1;
                isDeco = true;
                break;
            case 5:
                imgIndex = 2;
                isDeco = true;
                break;
            case 6:
                imgIndex = 3;
                isDeco = true;
                break;
            case 7:
                imgIndex = 4;
                isDeco = true;
                break;
        }

        deco_Obj.SetActive(isDeco);
        // Corners not found when the links were set up are looked up again each time a decoration
        // is shown.
        if(isDeco) {
            if (null == img_deco_LT) {
                Transform imgDeco = deco_Obj.transform.Find("deco_LT");
                if (imgDeco != null) {
                    img_deco_LT = imgDeco.GetComponent<UISprite>();
                }
            }

            if (null == img_deco_RT) {
                Transform imgDeco = deco_Obj.transform.Find("deco_RT");
                if (imgDeco != null) {
                    img_deco_RT = imgDeco.GetComponent<UISprite>();
                }
            }

            if (null == img_deco_LB) {
                Transform imgDeco = deco_Obj.transform.Find("deco_LB");
                if (imgDeco != null) {
                    img_deco_LB = imgDeco.GetComponent<UISprite>();
                }
            }

            if (null == img_deco_RB) {
                Transform imgDeco = deco_Obj.transform.Find("deco_RB");
                if (imgDeco != null) {
                    img_deco_RB = imgDeco.GetComponent<UISprite>();
                }
            }

            if (null != img_deco_LT) {
                // All four corners share one sprite; grade 6 gives index 3 and the name
                // item_deco_grade_03.
                img_deco_LT.spriteName = "item_deco_grade_0" + imgIndex;
            }
            if (null != img_deco_RT) {
                img_deco_RT.spriteName = "item_deco_grade_0" + imgIndex;
            }
            if (null != img_deco_LB) {
                img_deco_LB.spriteName = "item_deco_grade_0" + imgIndex;
            }
            if (null != img_deco_RB) {
                img_deco_RB.spriteName = "item_deco_grade_0" + imgIndex;
            }
        }
    }

    void SetPartsType(int _itemType)
    {
        // The int is cast straight to ItemKind with no range check.
        partType = (ItemKind)_itemType;
    }

    void SetGemViewSlot(BaseEquipItem item, bool active_ = true)
    {
        // GemInfo, IconGemOn and lb_MaxGemCnt are used without null checks, so they must be
        // assigned. With active_ false all three are hidden and item is never read, so null is
        // allowed.
        GemInfo.SetActive(active_);
        IconGemOn.gameObject.SetActive(active_);
        lb_MaxGemCnt.gameObject.SetActive(active_);

        if ( !active_ )
            return;

        // QualityGrade serves as the gem capacity; zero or less hides the gem panel entirely.
        int max_cnt = item.QualityGrade;
        if (max_cnt <= 0) {
            GemInfo.SetActive(false);
        } else {
            GemInfo.SetActive(true);

            //valueList이 null일 수 있음.
            if ( item.Jewels == null ) {
                // A null Jewels is replaced with an empty list on the item itself, so displaying
                // the item changes it.
                item.Jewels = new List<VInfoInt>();                
            }

            // The gem-on icon shows whether at least one jewel is set; the label always shows the
            // capacity, e.g. 3 for QualityGrade 3 with or without jewels.
            if (item.Jewels.Count <= 0) {
                IconGemOn.gameObject.SetActive(false);
            }
            else {
                IconGemOn.gameObject.SetActive(true);
            }

            lb_MaxGemCnt.text = max_cnt.ToString();
        }
    }

    void TouchItem()
    {
        // With the gate off the mark is cleared, which also sets IsSelected false; otherwise the
        // selection flips, e.g. selected becomes unselected.
        if (IsShowTouchImage == false)
        {
            ShowSelectMark(false);
            return;
        }
        IsSelected = !IsSelected;
        ShowSelectMark(IsSelected);
    }
    /// <summary>
    /// Sets the selection to a given state instead of flipping it, under the same gate.
    /// </summary>
    void TouchItem(bool _isTouch)
    {
        if (IsShowTouchImage == false)
        {
            ShowSelectMark(false);
            return;
        }
        IsSelected = _isTouch;
        ShowSelectMark(_isTouch);
    }

    void SetIcon( ProductType _type, int _id, CommonClass.ItemInfo.IconSize _size, bool _isMakePixelPerfect = false) {
        if(null != imgIcon) {
            imgIcon.gameObject.SetActive(true);

            // GameItem resolves the sprite path from type, id and size; the sprite is resized only
            // when asked.
            string spritePath = GameItem.instance.GetItemIconPath( _type, _id, CommonClass.ItemInfo.IconProperty.Icon, _size );
            CommonMethod.SetSprite( imgIcon, spritePath );

            if ( _isMakePixelPerfect ) {
                imgIcon.MakePixelPerfect();
            }
        }
    }
    
    void SetGradeName(ProductType _type, int _id, CommonClass.ItemInfo.IconSize _size) {
        if ( null != lb_grade ) {
            // The grade label text comes from GetItemIconPath with the GradeName property.
            lb_grade.text = GameItem.instance.GetItemIconPath( _type, _id, CommonClass.ItemInfo.IconProperty.GradeName, _size );
            int grade = GameItem.instance.GetItemGrade( _type, _id );
            if ( grade < 0 ) {
                grade = 0;
            }
            // The colour index is grade - 1, so grade 3 reads index 2; a negative grade is first
            // raised to 0 and reads index -1.
            lb_grade.color = GameItem.instance.GetItemGradeColor( grade-1 );
        }
    }

    void SetBgGrade( ProductType _type, int _id, CommonClass.ItemInfo.IconSize _size ) {
        if ( null != bgGrade ) {
            string spritePath = GameItem.instance.GetItemIconPath( _type, _id, CommonClass.ItemInfo.IconProperty.Background, _size );
            CommonMethod.SetSprite( bgGrade, spritePath );
        }
  
    }

    void SetBgGradeText( ProductType _type, int _id, CommonClass.ItemInfo.IconSize _size ) {
        if ( null != bg_gradeText ) {
            string spritePath = GameItem.instance.GetItemIconPath( _type, _id, CommonClass.ItemInfo.IconProperty.GradeBGPath, _size );
            CommonMethod.SetSprite( bg_gradeText, spritePath );
        }
    }

    void SetGrade(int _grade, bool active_ = true) {
        // With active_ false the three grade widgets are hidden and nothing else changes.
        bgGrade.gameObject.SetActive(active_);
        bg_gradeText.gameObject.SetActive(active_);
        lb_grade.gameObject.SetActive(active_);

        if ( !active_ ) {
            return;
        }

        // Sprite names are built by appending the grade to a fixed prefix. Grade 5 on a Small slot
        // gives item_bg_grade_05 and item_tag_grade_05; on a Big slot it gives the _large_
        // variants.
        if (slotSize == ItemSlotSize.Big) {
            bgGrade.spriteName = "item_bg_grade_large_0" + _grade;
        }
        else {
            bgGrade.spriteName = "item_bg_grade_0" + _grade;
        }

        if ( null != bg_gradeText ) {
            if ( ItemSlotSize.Big == slotSize ) {
                bg_gradeText.spriteName = "item_tag_grade_large_0" + _grade;
            } else {
                bg_gradeText.spriteName = "item_tag_grade_0" + _grade;
            }
        }


        if ( null != lb_grade ) {
            // The clamp to 0 applies only to the label text and colour, after the sprites were
            // already named from the raw grade.
            if ( _grade < 0 ) {
                _grade = 0;
            }
            // Text comes from the localisation key IDS_Item_Grade_ plus the grade, e.g.
            // IDS_Item_Grade_4; the colour uses grade - 1 as in SetGradeName.
            lb_grade.text = CommonMethod.GetLocalText( "IDS_Item_Grade_" + _grade.ToString() ); ;
            lb_grade.color = GameItem.instance.GetItemGradeColor( _grade - 1 );
        }
    }

    void SetName(bool enabled, string _name = "", int _grade = 0) {
        if(null == lb_name) {
            return;
        }

        // Disabling hides the label and leaves its text unchanged.
        if(false == enabled) {
            lb_name.gameObject.SetActive(false);
            return;
        }

        if(false == lb_name.gameObject.activeSelf) {
            lb_name.gameObject.SetActive(true);
        }

        lb_name.text = _name;
        // The default grade 0 passes colour index -1.
        lb_name.color = GameItem.instance.GetItemGradeColor(_grade - 1);
    }

    public void ShowSelectMark(bool isShow)
    {
        // Keeps IsSelected and the check mark in step; every selection change in this class ends
        // here. SelectCheck must be assigned.
        IsSelected = isShow;
        SelectCheck.SetActive(isShow);
    }

    public void SetIconImage(string _spriteName, bool _isMakePixelPerfect = false) {
        if(null != imgIcon) {
            CommonMethod.SetSprite(imgIcon, _spriteName);

            if ( _isMakePixelPerfect ) {
                imgIcon.MakePixelPerfect();
            }        
        }
    }

    public void SetLevelText(int lv, bool active_ = true) {
        if (active_) {
            // UnityEngine.Object's bool conversion is false for an unassigned or destroyed label,
            // and then neither the text nor the level root changes.
            if (lbLevel) {
                if (null != obj_level) {
                    obj_level.SetActive(true);
                }
                lbLevel.text = lv.ToString();
            }
        }
        else {
            if ( null != obj_level ) {
                obj_level.SetActive(false);
            }
        }
    }

    public void SetNewMark(bool isNew) {
        if (null != iconNewMark) {
            iconNewMark.SetActive(isNew);
        }
    }

    void SetMultiSelectItem()
    {
        // Flips first, so IsSelected already holds the new state when choosing whether to add or
        // remove the item from the shared selection list. Outside the inventory the list is not
        // touched.
        TouchItem();

        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            if (IsSelected)
            {
                UI_CharManagement.instance.AddMultiSelectItem(itemInfo);
            }
            else
            {
                UI_CharManagement.instance.SubtractMultiSelectItem(itemInfo);
            }            
        }
    }

    void SetSingleSelectItem()
    {
        // When this slot is not yet selected, the shared multi-selection is cleared before the
        // flip.
        if (IsSelected == false && UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory)
        {
            UI_CharManagement.instance.ClearMultiSelectItem();
        }

        TouchItem();
    }

    //가방에서 하방에 레벨 아래에 장착, 판매 표기 할때
    void SelectItem_Inventory()
    {
        if ( UI_CharManagement.instance == null )
        {
            return;
        }

        if ( !UI_CharManagement.instance.IsInventory ) {
            return;
        }

        // The inventory tab never shows a select mark; a click opens the item popup for this
        // slot's item.
        IsShowTouchImage = false;
        if (IsSelected == false && UI_CharManagement.instance != null)
        {
            UI_CharManagement.instance.OpenSelectPopup(itemInfo);
        }
    }

    void SelectItem_Reinforce()
    {
        if ( UI_CharManagement.instance == null ) {
            return;
        }


        // This local hides the field, so the checks below concern the item being reinforced, taken
        // from UI_CharManagement, not the item in this slot.
        CommonClass.ItemInfo itemInfo = UI_CharManagement.instance.SelectedItem;
        TableDataBaseItem data = TableManager.instance.tableBaseItemInfo.GetData( itemInfo.table_id );

        if ( null == data ) {
            return;
        }

        // A target at or above its table maxlv refuses every material click, deselection included.
        if ( itemInfo.level >= data.maxlv ) {
            string text = CommonMethod.GetLocalText( "IDS_Inventory_Msg_ReachLimit" );
            CommonMethod.CreateEventOpenTooltip( text );
            return;
        }

        bool isReachedMaxLv = UI_CharManagement.instance.reinforcePanel.GetSelectMaterialMaxLv();
        // Caps are checked only when adding; removing a selected material is always allowed.
        if ( !IsSelected ) {
            if ( isReachedMaxLv == true ) {
                string text = CommonMethod.GetLocalText( "IDS_Inventory_Msg_SelectLimit" );
                CommonMethod.CreateEventOpenTooltip( text );
                return;
            }

            int nCount = UI_CharManagement.instance.listMultiSelectedItems.Count;

            // The count is taken before this item is added, so with a cap of N the (N+1)th pick is
            // refused.
            if ( nCount >= UI_CharManagement.REMAIN_ITEM_SELECT_MAX ) {
                string text = CommonMethod.GetLocalText( "IDS_Inventory_Msg_SelectLimit" );
                CommonMethod.CreateEventOpenTooltip( text );
                return;
            }

        }

        IsShowTouchImage = true;

        SetMultiSelectItem();

        // The panel receives the whole updated selection list, not just this item.
        UI_CharManagement.instance.reinforcePanel.SetMaterialItem( UI_CharManagement.instance.listMultiSelectedItems );
    }

    void SelectItem_Combine()
    {
        if ( UI_CharManagement.instance == null ) {
            return;
        }

        if (IsSelected == false) {
            int nEquipCnt = 0;
            // Equipment is capped by counting selected items of the same item_category. For
            // anything else the count is of selected UPGRADE_SUB_STONE items, whatever this item's
            // own kind.
            if (itemInfo.item_type == ProductType.Equip ) {

                for (int i = 0; i < UI_CharManagement.instance.listMultiSelectedItems.Count; i++) {
                    if (UI_CharManagement.instance.listMultiSelectedItems[i].item_category == itemInfo.item_category) {
                        nEquipCnt += 1;
                    }
                }

                if (nEquipCnt >= UI_CharManagement.REMAIN_COMBINE_EQUIP_ITEM_SELECT_MAX) {
                    string text = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit");
                    CommonMethod.CreateEventOpenTooltip(text);
                    return;
                }

                nEquipCnt = 0;
            } else {
                for (int i = 0; i < UI_CharManagement.instance.listMultiSelectedItems.Count; i++) {
                    if (UI_CharManagement.instance.listMultiSelectedItems[i].item_kind == ItemKind.UPGRADE_SUB_STONE) {
                        nEquipCnt += 1;
                    }
                }

                if (nEquipCnt >= UI_CharManagement.REMAIN_COMBINE_SUB_STONE_SELECT_MAX) {
                    string text = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit");
                    CommonMethod.CreateEventOpenTooltip(text);
                    return;
                }
            }
        }

        IsShowTouchImage = true;

        SetMultiSelectItem();

        UI_CharManagement.instance.combinePanel.ChangeCombineMaterialItem( UI_CharManagement.instance.listMultiSelectedItems );
    }

    void SelectItem_SellItem()
    {
        if ( UI_CharManagement.instance == null ) {
            return;
        }

        if (IsSelected == false) {
            int nCount = UI_CharManagement.instance.listMultiSelectedItems.Count;

            // Selling caps the total number of selected items regardless of type.
            if (nCount >= UI_CharManagement.REMAIN_SELL_ITEM_SELECT_MAX) {
                string text = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit");
                CommonMethod.CreateEventOpenTooltip(text);
                return;
            }

        }

        IsShowTouchImage = true;

        SetMultiSelectItem();

        UI_CharManagement.instance.panel_SellItem.ChangeSelectSellItem( UI_CharManagement.instance.listMultiSelectedItems );
    }

    public void OnClick_Inven()
    {
        if ( isDontTouch ) {
            return;
        }

        switch ( tabType ) {
            case CHAR_MANAGEMENT_TAB.INVEN:
                SelectItem_Inventory();
                break;
            case CHAR_MANAGEMENT_TAB.REINFORCE:
                SelectItem_Reinforce();
                break;
            case CHAR_MANAGEMENT_TAB.COMBINE:
                SelectItem_Combine();
                break;
            case CHAR_MANAGEMENT_TAB.SELL_ITEM:
                SelectItem_SellItem();
                break;
        }
    }

    public void OnClick_SkillBook() {
        if (isDontTouch) {
            return;
        }

        switch(skill_tab_type) {
            case SkillBook_InvenTab.INVEN:
                SelectItem_Inventory_SkillBook();
                break;
            case SkillBook_InvenTab.SELL:
                SelectItem_SellItem_SkillBook();
                break;
        }
    }

    public void OnClick() {
        if(isDontTouch) {
            return;
        }


        //++ 아이템 관리(강화, 합성, 판매)
        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory) {
            OnClick_Inven();
        }


        //++ 스킬북 관리
        if ( UI_SkillManagement.instance != null && UI_SkillManagement.instance.IsSkillManagement ) {
            OnClick_SkillBook();
        }



    }

    //++ 스킬북
    public void SetSkillBookTabType(SkillBook_InvenTab _tab) {
        skill_tab_type = _tab;
    }

    public void SelectItem_Inventory_SkillBook() {
        // Opens the gate and flips the selection. On select, the panel's multi-selection is
        // cleared, TouchItem(true) marks this slot again, and the book is added, shown and
        // compared. On deselect the book is removed and the detail and compare views are emptied.
        IsShowTouchImage = true;
        TouchItem();

        if(IsSelected) {
            if (UI_PanelSkillBook.instance != null) {
                UI_PanelSkillBook.instance.ClearMultiSelectItem();
            }
            

            TouchItem(true);
            if (UI_PanelSkillBook.instance != null) {
                UI_PanelSkillBook.instance.AddMultiSelectItem(itemInfo.skill_book);
                UI_PanelSkillBook.instance.ShowSelectItem(itemInfo.skill_book);
                UI_PanelSkillBook.instance.ShowCompare(true, itemInfo.skill_book);
            }
        }
        else {
            if (UI_PanelSkillBook.instance != null) {
                UI_PanelSkillBook.instance.SubtractMultiSelectItem(itemInfo.skill_book);
                UI_PanelSkillBook.instance.ShowSelectItem(null);
                UI_PanelSkillBook.instance.ShowCompare(false, null);
            }
        }
    }

    public void SelectItem_SellItem_SkillBook() {
        IsShowTouchImage = true;
        TouchItem();

        // Selling keeps a multi-selection, so nothing is cleared, and the sell cost is recomputed
        // after every click whether the book was added or removed.
        if (IsSelected) {
            if (UI_PanelSkillBook.instance != null) {
                UI_PanelSkillBook.instance.AddMultiSelectItem(itemInfo.skill_book);
            }
        }
        else {
            if (UI_PanelSkillBook.instance != null) {
                UI_PanelSkillBook.instance.SubtractMultiSelectItem(itemInfo.skill_book);
            }
        }

        if (null != UI_PanelSkillBook.instance) {
            UI_PanelSkillBook.instance.UpdateSellCost();
        }
    }
}
