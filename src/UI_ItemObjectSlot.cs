/*
 * Shows one item as an inventory-style slot and turns clicks on it into selections in whichever
 * management window is open. InitObjectLink finds the child widgets by name once and caches them,
 * either from Awake or from the first SetSlotData or SetEmptySlot call. SetSlotData then sets each
 * part of the slot through a Set* helper; each helper switches its widget on or off and returns
 * early when the part is hidden. OnClick picks a route from the manager singletons and the stored
 * tab, and the SelectItem_* handlers check selection limits before TouchItem changes isSelected.
 * The handlers then add the item to, or remove it from, the owning window's multi-select list and
 * refresh that window's panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_ItemObjectSlot : MonoBehaviour
{
    /// <summary>
    /// These widget references are filled only by InitObjectLink, from child object names. Any of
    /// them stays null when the prefab has no such child, so each setter checks for null before
    /// using its widget.
    /// </summary>
    private UISprite icon_item_img;
    private UISprite bg_grade;
    private GameObject obj_name;
    private UILabel lb_name;
    private GameObject obj_level;
    private UILabel lb_level;
    private GameObject obj_item_count;
    private UILabel lb_item_count;
    private GameObject obj_grade;   // 우측 하단 등급(rank)
    private UISprite icon_grade_rank;
    private GameObject obj_deco;
    private UISprite img_deco_LT;    // 꾸밈 Left Top
    private UISprite img_deco_RT;    // 꾸밈 Right Top
    private UISprite img_deco_LB;    // 꾸밈 Left Bottom
    private UISprite img_deco_RB;    // 꾸밈 Right Bottom
    private GameObject icon_new_mark;
    private GameObject obj_select_check;
    private GameObject obj_gemInfo;
    private UILabel lb_MaxGemCnt;
    private UISprite icon_gemOn;
    private UISprite icon_lock;
    private UISprite icon_trade;
    private GameObject obj_tag_side;
    private UILabel lb_tag_side;
    private GameObject obj_tag_center;
    private UILabel lb_tag_center;
    private UILabel lb_enchant_value;
    private GameObject obj_item_sub_name;
    private UILabel lb_item_sub_name;
    private UISprite icon_job;
    private GameObject obj_dissemble;

    /// <summary>
    /// InitObjectLink sets this at its very end. Awake, SetSlotData and SetEmptySlot all test it,
    /// so the child lookup runs once, whichever of them runs first.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Holds the item from the last SetSlotData call, or null after an empty fill. SetItemCount and
    /// every click handler read it, so those calls rely on SetSlotData having run with a real item.
    /// </summary>
    private CommonClass.ItemInfo itemInfo = null;
    /// <summary>
    /// Set by SetSlotData before the null check. SetEmptySlot reads it to choose the large or the
    /// small empty background, so a direct SetEmptySlot call uses the size from the last fill, or
    /// Small if the slot was never filled.
    /// </summary>
    private ItemSlotSize slotSize = ItemSlotSize.Small;

    /// <summary>
    /// Set by SetViewOnly. OnClick and the inventory, market and skill click routes return at once
    /// while it is true.
    /// </summary>
    private bool isDontTouch = false;
    /// <summary>
    /// Mirrors the check mark: ShowSelectMark writes it and TouchItem flips it. Each selection
    /// handler reads it before the flip, so limit checks run only when the click would add the
    /// item.
    /// </summary>
    private bool isSelected = false;
    /// <summary>
    /// Gates TouchItem. While false, a touch clears the mark instead of toggling it. The selection
    /// handlers set it true once a pick is allowed. SetViewOnly and the common inventory tab set it
    /// back to false.
    /// </summary>
    private bool isShowTouchImage = false;
    /// <summary>
    /// Chooses the handler inside OnClick_InvenPage. It is changed only through
    /// SettingSlot(CHAR_MANAGEMENT_TAB) and starts as INVEN.
    /// </summary>
    CHAR_MANAGEMENT_TAB tabType  = CHAR_MANAGEMENT_TAB.INVEN;
    public SkillBook_InvenTab skill_tab_type = SkillBook_InvenTab.INVEN;

    private bool isLockItem = false;
    private bool isTradeItem = false;

    /// <summary>
    /// Set once by SetStorage and never cleared here. It decides whether OnClick_StoragePage raises
    /// the storage-side event or the inventory-side event.
    /// </summary>
    private bool isStorage = false;

    /// <summary>
    /// Unity calls Awake only after the object is first active. A slot filled while inactive
    /// therefore reaches SetSlotData before Awake, which is why the same guard is repeated in the
    /// public setup methods.
    /// </summary>
    void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Each overload only stores the tab that the click routing uses later. Neither one refreshes
    /// the slot, so calling it before or after SetSlotData gives the same result.
    /// </summary>
    public void SettingSlot(CHAR_MANAGEMENT_TAB tab)
    {
        tabType = tab;
    }
    public void SettingSlot(SkillBook_InvenTab _tab)
    {
        skill_tab_type = _tab;
    }

    /// <summary>
    /// 아이템 정보로 슬롯 데이터 구성
    /// </summary>
    public void SetSlotData(CommonClass.ItemInfo _item, ItemSlotSize _size = ItemSlotSize.Small)
    {
        if (isInit == false)
        {
            InitObjectLink();
        }

        //본 아이템 정보
        itemInfo = _item;
        //슬롯 사이즈
        slotSize = _size;

        // itemInfo and slotSize are overwritten before this check. A null item therefore leaves
        // the slot with no item for later clicks, and SetEmptySlot uses the new size to choose the
        // empty background.
        if (_item == null)
        {
            SetEmptySlot();
            return;
        }

        //이미지 사이즈 (이미지 좌상단 아이템 등급 표시 관련 처리....)
        CommonClass.ItemInfo.IconSize iconSize = CommonClass.ItemInfo.IconSize.Small;
        // Only ItemSlotSize.Big maps to the big icon set. Every other slot size gets the small
        // icon, background and rank sprites.
        if (_size == ItemSlotSize.Big)
        {
            iconSize = CommonClass.ItemInfo.IconSize.Big;
        }

        //기본 처리
        SetIcon(true, _item.item_type, _item.table_id, iconSize);           //아이템 아이콘
        // Runs for every non-null item. When the grade part is shown, SetGrade calls SetBgGrade
        // again with the same type, id and size, so the background ends up the same either way.
        SetBgGrade(_item.item_type, _item.table_id, iconSize);              //아이템 아이콘 배경

        // The base item row is looked up by table_id for every item type. It may be null, and that
        // is checked before each use: the grade decoration below and the costume sub-name.
        TableDataBaseItem baseData = TableManager.instance.tableBaseItemInfo.GetData(_item.table_id);

        //장비 아이템
        if (_item.item_type == ProductType.Equip)
        {
            // _isDeco is left at its default of true, so SetGrade also sets the corner decoration
            // from GameItem's grade before showing the rank frame.
            SetGrade(true, _item.item_type, _item.table_id, iconSize);   //등급 처리
            // Costumes hide the level and the whole gem view. Other equips show the level and pass
            // equip_item to SetGemViewSlot, which reads its QualityGrade and Jewels, so equip_item
            // must be set for them.
            if (itemInfo.isCostume == true)
            {
                SetLevelText(_item.level, false);                        // 레벨 처리
                SetGemViewSlot(null, false);
            }
            else
            {
                SetLevelText(_item.level);                               // 레벨 처리
                SetGemViewSlot(_item.equip_item);
            }

            // The slot is not active here, so the size argument is never read; equips never show a
            // count.
            SetItemCount(false, 0, ItemSlotSize.Big);                    // 개수 처리

            // SetGrade has already set the decoration from GameItem's grade. When a base row
            // exists, this call sets it again from baseData.grade, so the table grade decides the
            // final look.
            if (baseData != null)
            {
                //등급 장식 링
                SetGradeDeco(baseData.grade);
            }

            //side
            SetTag_Side(false, string.Empty);
            //center
            SetTag_Center(false, string.Empty);

            //강화
            SetEnchant(true, _item.equip_item.enchant_level);

            //장착 클래스
            SetJobIcon(true, _item.equip_job);
        }
        else //다른 아이템들
        {
            //일단 id가 곧 등급으로 정해져있음. 
            if ((_item.item_type == ProductType.UpgradeItem) || (_item.item_type == ProductType.SecretBook))
            {
                // Only upgrade items and secret books show the rank frame. Every other non-equip
                // item hides it.
                SetGrade(true,_item.item_type, _item.table_id, iconSize);
            }
            else
            {
                // The frame is hidden, but _isDeco is still at its default, so the decoration
                // follows whatever GameItem reports as the grade of Equip id 0.
                SetGrade(false, ProductType.Equip, 0, CommonClass.ItemInfo.IconSize.Big);
            }

            SetLevelText(0, false);      //아이템 레벨은 전부 0


            // Secret books never show a count. Every other non-equip item shows one, formatted for
            // the current slot size.
            if (_item.item_type != ProductType.SecretBook)
            {
                //재화 타입은 wealth_add_value를 
                if (_item.item_type == ProductType.Goods)
                {
                    // For Goods the amount comes from wealth_add_value rather than item_amount.
                    // SetItemCount also leaves the unit suffix off for Goods when the slot is Big.
                    SetItemCount(true, _item.wealth_add_value, _size);
                }
                else
                {
                    // _size is passed through, so a Small slot gets only the formatted number and
                    // a Big slot also gets the unit suffix.
                    SetItemCount(true, _item.item_amount, _size);    //개수는 item_amount
                }
            }
            else
                SetItemCount(false, 0, ItemSlotSize.Big);

            //gem
            SetGemViewSlot(null, false);

            //장비, 재료 전용 - 경고예정, 스크롤
            if (_item.item_type == ProductType.MaterialItem)
            {
                // itemInfo is the same object as _item at this point, because it was assigned at
                // the top of SetSlotData.
                TableDataMaterialItem materialData = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
                if (materialData != null)
                {
                    // Material types 15, 16 and 17 get the side tag, shown only while the user
                    // info reports this table id as equipped. For every other type the side tag is
                    // hidden.
                    if ((materialData.type == 15) || (materialData.type == 16) || (materialData.type == 17))
                    {
                        bool isEquip = NetworkData.UserInfo.instance.GetEquipPotion(itemInfo.table_id);
                        SetTag_Side(isEquip, CommonMethod.GetLocalText("IDS_Inventory_Tag_Epuiped")/*"ビルドアップ中"*/);
                    }
                    else
                    {
                        SetTag_Side(false, string.Empty);
                    }

                    // Type 10 and type 11 each get their own centre tag text. Any other material
                    // type hides the centre tag.
                    if (materialData.type == 10)
                    {
                        SetTag_Center(true, CommonMethod.GetLocalText("IDS_Tag_SingleScroll")/*"単体オプション更新"*/);
                    }
                    else if (materialData.type == 11)
                    {
                        SetTag_Center(true, CommonMethod.GetLocalText("IDS_Tag_PartyScroll")/*"全体オプション更新"*/);
                    }
                    else
                        SetTag_Center(false, string.Empty);
                }
            }
            else
            {
                // Every non-equip item that is not a material item hides both tags.
                SetTag_Side(false, string.Empty);
                SetTag_Center(false, string.Empty);
            }

            //강화
            SetEnchant(false, 0);

            //장착 클래스
            SetJobIcon(false, 0);
        }

        //Name 보여지는 슬롯사이즈 일때만 활성화.
        if (slotSize == ItemSlotSize.Big)
        {
            // The name appears only on Big slots. It is tinted by grade through SetName, which
            // shifts the grade down by one to index the colour.
            SetName(true, GameItem.instance.GetItemName(_item.item_type, _item.table_id), GameItem.instance.GetItemGrade(_item.item_type, _item.table_id));                      //이름 처리                    //이름에 등급 적용
        }
        else
        {
            SetName(false, string.Empty, 0);
        }

        // The sub-name comes from GameItem for every item. On Big slots, costume head, armour,
        // cloak and weapon items may replace it below.
        string strSubName = GameItem.instance.GetItemSubName(_item.item_type, _item.table_id);

        if (slotSize == ItemSlotSize.Big)
        {
            if ((_item.item_kind == ItemKind.COSTUME_HEAD) ||
                (_item.item_kind == ItemKind.COSTUME_ARMOR) ||
                (_item.item_kind == ItemKind.COSTUME_CLOAK) ||
                (_item.item_kind == ItemKind.COSTUME_WEAPON))
            {
                if (baseData != null && baseData.not_equip_rate != 0)
                {
                    // not_equip_rate is read in units of one ten-thousandth. For example, 2500
                    // gives 2500 / 10000f = 0.25, then (int)(0.25 * 100) = 25, which fills the
                    // localized notice. Rates under 100 truncate to 0; for example, 50 gives 0.5,
                    // which becomes 0.
                    float value = (((float)baseData.not_equip_rate) / 10000f);
                    int t = (int)(value * 100);
                    strSubName = CommonMethod.GetLocalText("IDS_Item_Costume_Notic_01", t.ToString());
                }
            }
        }

        // Passing true is fine for any text, because SetItemSubName hides the tag when the string
        // is null or empty.
        SetItemSubName(true, strSubName);

        //NEW - 사용안함
        SetNewMark(false);

        //자물쇠
        SetLock(_item.isLock);

        // Goods never show the trade icon, whatever their isTrade flag says.
        if (_item.item_type == ProductType.Goods)
        {
            SetTrade(false);
        }
        else
        {
            //거래아이템
            SetTrade(_item.isTrade);
        }

        // Every fill hides the dissemble label, so it only shows if another caller turns it on
        // after SetSlotData.
        SetDissembleImage(false);
    }

    /// <summary>
    /// Marks the slot as being on the storage side for OnClick_StoragePage. Nothing in this class
    /// resets it.
    /// </summary>
    public void SetStorage() { isStorage = true; }

    /// <summary>
    /// 비어 있는 아이템 슬롯
    /// </summary>
    public void SetEmptySlot()
    {
        //중복, 시차 조정
        if (isInit == false)
        {
            // SetEmptySlot is public and may be the first call on a slot that is still inactive,
            // so it repeats the link guard.
            InitObjectLink();
        }

        //아이콘 - 사이즈는 보통... 디폴트로 빈 아이콘을 출력
        SetIcon(false, ProductType.Equip, 0, CommonClass.ItemInfo.IconSize.Big);

        //등급 없음.
        if (bg_grade != null)
        {
            // Uses the stored slotSize rather than a parameter. Through SetSlotData(null, size)
            // this is the size just passed; on a direct call it is the size from the last fill.
            if (slotSize == ItemSlotSize.Big)
            {
                CommonMethod.SetSprite(bg_grade, "UI/prefab/Item_BG/item_bg_grade_large_01");
            }
            else
            {
                CommonMethod.SetSprite(bg_grade, "UI/prefab/Item_BG/item_bg_grade_01");
            }
        }

        //레벨 없음.
        SetLevelText(0, false);

        //등급 정보 없음.
        SetGrade(false, ProductType.Equip, 0, CommonClass.ItemInfo.IconSize.Big);

        //gem
        SetGemViewSlot(null, false);

        //개수 정보 없음.
        SetItemCount(false, 0, ItemSlotSize.Big);

        //name     
        SetName(false);
        
        //trade 거래아이템
        SetTrade(false);

        //강화
        SetEnchant(false, 0);
        //item desc
        SetItemSubName(false, string.Empty);

        //장착 클래스
        SetJobIcon(false, 0);

        // Unlike a filled slot, the empty slot also resets the lock icon, both tags, the dissemble
        // label and the selection mark.
        SetNewMark(false);
        SetLock(false);
        SetTag_Side(false, string.Empty);
        SetTag_Center(false, string.Empty);
        SetDissembleImage(false);
        // ShowSelectMark(false) also clears isSelected, so a slot that has been emptied starts the
        // next click as not selected.
        ShowSelectMark(false);
    }

    /// <summary>
    /// NEW 마크 표시 설정
    /// </summary>
    public void SetNewMark(bool isNew)
    {
        if (icon_new_mark != null)
        {
            icon_new_mark.SetActive(isNew);
        }
    }

    /// 뷰만 적용(클릭 이벤트를 막는다)
    public void SetViewOnly(bool isView)
	{
        // These resets run whether isView is true or false, so turning view-only off also clears
        // the mark, the NEW icon and both tags.
        isShowTouchImage = false;
        ShowSelectMark(false);
        SetNewMark(false);
        SetTag_Side(false, string.Empty);
        SetTag_Center(false, string.Empty);

        // Needs a BoxCollider and a UIButton on the same GameObject; GetComponent returns null
        // without them, and the .enabled access then throws. Turning both off stops taps from
        // reaching the collider and button.
        gameObject.GetComponent<BoxCollider>().enabled = !isView;
        gameObject.GetComponent<UIButton>().enabled = !isView;

        isDontTouch = isView;
    }

    public void SetCollider(bool isActive)
    {
        // Only toggles the collider. isDontTouch is left unchanged, so OnClick's own guard does
        // not follow this setting.
        gameObject.GetComponent<BoxCollider>().enabled = isActive;
    }

    public void ShowSelectMark(bool isShow)
    {
        // The flag is written even when the check object is missing, so the selection state stays
        // correct on prefabs that have no SelectCheck child.
        isSelected = isShow;
        if (obj_select_check != null)
        {
            obj_select_check.SetActive(isShow);
        }
    }

    /// <summary>
    /// 아이콘 이미지를 visible설정합니다.
    /// </summary>
    public void ShowIcon(bool isShow)
    {
        if (icon_item_img != null)
        {
            icon_item_img.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 레벨, 또는 업그레이드 텍스트 설정
    /// </summary>
    public void SetLevelText(int lv, bool active_ = true)
    {
        if (active_)
        {
            // The Level object is switched on only when its label exists. When active_ is false,
            // the object is hidden and the old label text is left in place.
            if (lb_level)
            {
                if (obj_level != null)
                    obj_level.SetActive(true);

                lb_level.text = lv.ToString();
            }
        }
        else
        {
            if (obj_level != null)
                obj_level.SetActive(false);
        }
    }

    /// <summary>
    /// 자물쇠 아이콘
    /// </summary>
    /// <param name="_isLock"></param>
    public void SetLock(bool _isLock)
    {
        // Stores the flag and shows the lock icon to match it. A slot without an icon_lock child
        // keeps the flag only.
        isLockItem = _isLock;
        if (icon_lock != null)
            icon_lock.gameObject.SetActive(isLockItem);
    }

    /// <summary>
    /// 거래 아이템인지
    /// </summary>
    /// <param name="_isTrade"></param>
    public void SetTrade(bool _isTrade)
    {
        isTradeItem = _isTrade;
        if (icon_trade != null)
        {
            // Reads system variable 5019. Its value is used as a wealth id whose IconImage becomes
            // the trade icon, except for the two wealth ids checked next, which use fixed sprites
            // from the common atlas.
            TableDataSystemVariable variable = TableManager.instance.tableDataSystemVariable.GetData(5019);
            if (variable != null)
            {
                TableDataWealth aWealth = TableManager.instance.tableDataWealth.GetData(variable.value);
                if (aWealth != null)
                {
                    string ICON_PATH = aWealth.IconImage;

                    if (variable.value == 50000002)
                    {
                        ICON_PATH = "UI/prefab/ATL_Common/indicator_money_icon_3";
                    }
					else if (variable.value == 50000010)
					{
						ICON_PATH = "UI/prefab/ATL_Common/indicator_money_icon_2";
					}


					CommonMethod.SetSprite(icon_trade, ICON_PATH);
                }
            }
            // Visibility is set even if either table lookup fails. In that case the icon keeps
            // whatever sprite it had before.
            icon_trade.gameObject.SetActive(isTradeItem);
        }
    }

    //---------------------------
    // tag Side
    //---------------------------
    public void SetTag_Side(bool _isShow, string _text)
    {
        // The tag object is switched on or off first. The text is written only when the tag is
        // shown, so a hidden tag keeps its old text until it is shown again.
        if (obj_tag_side != null)
            obj_tag_side.SetActive(_isShow);

        if (_isShow == false)
            return;

        if (lb_tag_side != null)
        {
            lb_tag_side.text = _text;//taxt
        }
    }

    //---------------------------
    // tag Center
    //---------------------------
    public void SetTag_Center(bool _isShow, string _text)
    {
        if (obj_tag_center != null)
            obj_tag_center.SetActive(_isShow);

        if (_isShow == false)
            return;

        if (lb_tag_center != null)
        {
            lb_tag_center.text = _text;//taxt
        }
    }

    //---------------------------
    // Enchant
    //---------------------------
    public void SetEnchant(bool _isShow, int _value = 0)
    {
		// Zero or negative values force the label off whatever _isShow says. For example, 3 is
		// shown as "+3", and 0 hides the label.
		if (_value <= 0)
            _isShow = false;

        if (lb_enchant_value != null)
            lb_enchant_value.gameObject.SetActive(_isShow);

        if (_isShow == false)
            return;

        if (lb_enchant_value != null)
        {
            lb_enchant_value.text = "+" + _value.ToString();
        }
    }

    //---------------------------
    // Item Sub Name
    //---------------------------
    public void SetItemSubName(bool _isShow, string _text)
    {
        // An empty or null text forces the tag off, so callers can pass true without checking the
        // string.
        if (string.IsNullOrEmpty(_text))
            _isShow = false;

        if (obj_item_sub_name != null)
            obj_item_sub_name.SetActive(_isShow);

        if (_isShow == false)
            return;

        if (lb_item_sub_name != null)
        {
            lb_item_sub_name.text = _text;
        }
    }

    //---------------------------
    // Item Class Icon
    //---------------------------
    public void SetJobIcon(bool _isShow, int _char_type = 0)
    {
        // Sets spriteName directly within the icon's current atlas, unlike the path-based
        // SetSprite used for the item icon. Four character type ids each map to one of
        // icon_character_01 to icon_character_04.
        if (icon_job != null)
        {
            icon_job.gameObject.SetActive(_isShow);
        }

        if (_isShow == false)
            return;

        string strIconName = string.Empty;
        if (_char_type == 10101001)    //투사
            strIconName = "icon_character_01";
        else if (_char_type == 10103001)   //정찰병
            strIconName = "icon_character_02";
        else if (_char_type == 10102001)  //기술병
            strIconName = "icon_character_03";
        else if (_char_type == 10104001) //의무병
            strIconName = "icon_character_04";

        if (icon_job != null)
        {
            icon_job.spriteName = strIconName;
        }
    }

    //---------------------------
    // Dissemble Icon
    //---------------------------
    public void SetDissembleImage(bool _isShow)
    {
        if (obj_dissemble != null)
            obj_dissemble.SetActive(_isShow);
    }

    /// <summary>
    /// Object Link
    /// </summary>
    private void InitObjectLink()
    {
        // transform.Find looks up children by name or path under this slot. Each miss leaves its
        // field null, and nested labels are looked up only under a parent that was found.
        Transform serch = transform.Find("Icon_Item");//아이콘 이미지
        if (serch != null)
            icon_item_img = serch.GetComponent<UISprite>();

        serch = null;
        serch = transform.Find("Bg_Grade");//등급 배경
        if (serch != null)
            bg_grade = serch.GetComponent<UISprite>();

        serch = null;
        serch = transform.Find("Name");//이름
        if (serch != null)
            obj_name = serch.gameObject;
        // The label lookup runs only when the Name parent exists. With no parent, lb_name stays
        // null and SetName then does nothing.
        if (obj_name != null)
        {
            serch = null;
            serch = obj_name.transform.Find("label_name");//이름
            if (serch != null)
                lb_name = serch.GetComponent<UILabel>();
        }

        serch = null;
        serch = transform.Find("Level");//레벨 오브젝트
        if (serch != null)
            obj_level = serch.gameObject;
        if (obj_level != null)
        {
            serch = null;
            serch = obj_level.transform.Find("LB_Level");//레벨
            if (serch != null)
                lb_level = serch.GetComponent<UILabel>();
        }

        serch = null;
        serch = transform.Find("ItemCount");//개수 오브젝트
        if (serch != null)
            obj_item_count = serch.gameObject;
        if (obj_item_count != null)
        {
            serch = null;
            serch = obj_item_count.transform.Find("LB_Count");//개수
            if (serch != null)
                lb_item_count = serch.GetComponent<UILabel>();
        }

        serch = null;
        serch = transform.Find("Grade");//등급 오브젝트
        if (serch != null)
            obj_grade = serch.gameObject;
        if (obj_grade != null)
        {
            serch = null;
            serch = obj_grade.transform.Find("Icon_Grade");//우측 하단 등급 (게이지 형태)
            if (serch != null)
                icon_grade_rank = serch.GetComponent<UISprite>();
        }

        serch = null;
        // Each of the four corner sprites is looked up on its own, so the corners that are present
        // still get their sprite even when some are missing.
        serch = transform.Find("GradeDeco");//꾸밈
        if (serch != null)
            obj_deco = serch.gameObject;
        if (obj_deco != null)
        {
            serch = null;
            serch = obj_deco.transform.Find("deco_LT");
            if (serch != null)
                img_deco_LT = serch.GetComponent<UISprite>();

            serch = null;
            serch = obj_deco.transform.Find("deco_RT");
            if (serch != null)
                img_deco_RT = serch.GetComponent<UISprite>();

            serch = null;
            serch = obj_deco.transform.Find("deco_LB");
            if (serch != null)
                img_deco_LB = serch.GetComponent<UISprite>();

            serch = null;
            serch = obj_deco.transform.Find("deco_RB");
            if (serch != null)
                img_deco_RB = serch.GetComponent<UISprite>();
        }

        //icon_new_mark
        serch = null;
        serch = transform.Find("icon_new");//new 오브젝트
        if (serch != null)
            icon_new_mark = serch.gameObject;

        //SelectCheck
        serch = null;
        serch = transform.Find("SelectCheck");//SelectCheck 오브젝트
        if (serch != null)
            obj_select_check = serch.gameObject;

        //gem on
        serch = null;
        serch = transform.Find("GemView");
        if (serch != null)
            obj_gemInfo = serch.gameObject;
        if (obj_gemInfo != null)
        {
            serch = null;
            serch = obj_gemInfo.transform.Find("Icon_GemOn");//보석착용
            if (serch != null)
                icon_gemOn = serch.GetComponent<UISprite>();

            serch = null;
            serch = obj_gemInfo.transform.Find("LB_MaxGemCnt");//최대 보석 개수
            if (serch != null)
                lb_MaxGemCnt = serch.GetComponent<UILabel>();
        }

        //자물쇠
        serch = null;
        serch = transform.Find("icon_lock");
        if (serch != null)
            icon_lock = serch.GetComponent<UISprite>();

        //거래가능 여부
        serch = null;
        serch = transform.Find("icon_trade");
        if (serch != null)
            icon_trade = serch.GetComponent<UISprite>();

        //tag Side
        serch = null;
        serch = transform.Find("Tag_Side");
        if (serch != null)
            obj_tag_side = serch.gameObject;
        if (obj_tag_side != null)
        {
            serch = null;
            serch = obj_tag_side.transform.Find("LB_Tag_Side");
            if (serch != null)
                lb_tag_side = serch.GetComponent<UILabel>();
        }

        //tag Center
        serch = null;
        serch = transform.Find("Tag_Center");
        if (serch != null)
            obj_tag_center = serch.gameObject;
        if (obj_tag_center != null)
        {
            serch = null;
            serch = obj_tag_center.transform.Find("LB_Tag_Center");
            if (serch != null)
                lb_tag_center = serch.GetComponent<UILabel>();
        }

        //Enchant
        serch = null;
        serch = transform.Find("label_enchant_value");
        if (serch != null)
            lb_enchant_value = serch.GetComponent<UILabel>();


        //item desc
        serch = null;
        serch = transform.Find("Tag_Item_Desc");
        if (serch != null)
            obj_item_sub_name = serch.gameObject;
        if (obj_item_sub_name != null)
        {
            serch = null;
            serch = obj_item_sub_name.transform.Find("label_tag_item_desc");
            if (serch != null)
                lb_item_sub_name = serch.GetComponent<UILabel>();
        }

        //Job - 장착 클래스
        serch = null;
        serch = transform.Find("icon_job");
        if (serch != null)
            icon_job = serch.GetComponent<UISprite>();

        //폐기 아이콘
        serch = null;
        serch = transform.Find("label_dissemble");
        if (serch != null)
            obj_dissemble = serch.gameObject;

        // Set only after all lookups, so a failure part way through would leave the guard false
        // and a later call would run the lookups again.
        isInit = true;
    }

    /// <summary>
    /// Only the label is switched on or off; the Name parent object is never toggled here. The
    /// colour index is grade - 1, so grade 3 uses colour entry 2 and the default grade 0 passes -1.
    /// </summary>
    void SetName(bool active_, string _name = "", int _grade = 0)
    {
        if (lb_name == null)
            return;

        if (active_)
        {
            if (lb_name.gameObject.activeSelf == false)
                lb_name.gameObject.SetActive(true);
            lb_name.text = _name;//일단은 장비 이름
            lb_name.color = GameItem.instance.GetItemGradeColor(_grade - 1);//이름에 컬러 적용.
        }
        else
        {
            lb_name.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// tableID에 해당하는 아이콘 이미지 설정
    /// </summary>
    private void SetIcon(bool _active = true, ProductType _type = ProductType.Equip, int _id = 0, CommonClass.ItemInfo.IconSize _size = CommonClass.ItemInfo.IconSize.Big, bool _isMakePixelPerfect = false)
    {
        // The icon object's visibility is set before the early return, so passing false hides the
        // icon without loading a sprite.
        if (icon_item_img != null)
            icon_item_img.gameObject.SetActive(_active);

        if (_active == false)
            return;

        //set item icon
        if (icon_item_img != null)
        {
            // GameItem resolves the sprite path from the item type, the table id, the Icon
            // property and the icon size. MakePixelPerfect runs only when requested.
            string spritePath = GameItem.instance.GetItemIconPath(_type, _id, CommonClass.ItemInfo.IconProperty.Icon, _size);
            CommonMethod.SetSprite(icon_item_img, spritePath);
            if (_isMakePixelPerfect)
            {
                icon_item_img.MakePixelPerfect();
            }
        }
    }
    /// <summary>
    /// The decoration is handled before the active check, so it changes even when the rank frame is
    /// hidden. The background and the rank are updated only when _active is true.
    /// </summary>
    private void SetGrade(bool _active = true, ProductType _type = ProductType.Equip, int _id = 0, CommonClass.ItemInfo.IconSize _size = CommonClass.ItemInfo.IconSize.Big, bool _isDeco = true)
    {
        if (_isDeco == true)
        {
            int grade = GameItem.instance.GetItemGrade(_type, _id);
            SetGradeDeco(grade, _isDeco);
        }
        else
        {
            SetGradeDeco(0, _isDeco);
        }

        if (obj_grade != null)
            obj_grade.SetActive(_active);

        if (_active == false)
            return;

        // The background is set before the rank sprite, and both use the same type, id and size
        // that SetSlotData passed in.
        SetBgGrade(_type, _id, _size);
        SetIconGradeRank(_type, _id, _size);
    }
    /// <summary>
    /// 등급 배경 설정
    /// </summary>
    private void SetBgGrade(ProductType _type, int _id, CommonClass.ItemInfo.IconSize _size)
    {
        if (bg_grade != null)
        {
            string spritePath = GameItem.instance.GetItemIconPath(_type, _id, CommonClass.ItemInfo.IconProperty.Background, _size);
            CommonMethod.SetSprite(bg_grade, spritePath);
        }
    }
    /// <summary>
    /// 우측 하단 등급
    /// </summary>
    private void SetIconGradeRank(ProductType _type, int _id, CommonClass.ItemInfo.IconSize _size)
    {
        //우측하단 게이지등급 연동
        if (icon_grade_rank != null)
        {
            // The rank sprite path is built like the icon path but with the GradeRankPath
            // property. This sprite is inside the Grade object that SetGrade switches on or off.
            string spritePath = GameItem.instance.GetItemIconPath(_type, _id, CommonClass.ItemInfo.IconProperty.GradeRankPath, _size);
            CommonMethod.SetSprite(icon_grade_rank, spritePath);
        }
    }
    /// <summary>
    /// 등급에 따른 데코레이션이 추가되는 연출!
    /// </summary>
    private void SetGradeDeco(int _grade, bool active_ = true)
    {
        // Grades 0 to 3 show no decoration, and grades 4 to 7 use colourType grade - 3. For
        // example, grade 5 gives "item_deco_grade_02" on all four corners. Any grade outside 0 to
        // 7 matches no case and hides the decoration.
        if (obj_deco == null)
            return;

        if (active_ == false)
        {
            obj_deco.SetActive(false);
            return;
        }

        int colorType = 0;
        bool isDeco = false;

        switch (_grade)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                {
                    isDeco = false;
                    break;
                }
            case 4:
                {
                    isDeco = true;
                    colorType = 1;
                    break;
                }
            case 5:
                {
                    isDeco = true;
                    colorType = 2;
                    break;
                }
            case 6:
                {
                    isDeco = true;
                    colorType = 3;
                    break;
                }
            case 7:
                {
                    isDeco = true;
                    colorType = 4;
                    break;
                }
        }

        obj_deco.SetActive(isDeco);

        if (isDeco == true)
        {
            if (img_deco_LT != null)
                img_deco_LT.spriteName = "item_deco_grade_0" + colorType;
            if (img_deco_RT != null)
                img_deco_RT.spriteName = "item_deco_grade_0" + colorType;
            if (img_deco_LB != null)
                img_deco_LB.spriteName = "item_deco_grade_0" + colorType;
            if (img_deco_RB != null)
                img_deco_RB.spriteName = "item_deco_grade_0" + colorType;
        }
    }
    /// <summary>
    /// 아이템 개수 오브젝트 설정
    /// </summary>
    public void SetItemCount(bool _active = true, long _count = 0, ItemSlotSize _size = ItemSlotSize.Big)
    {
        // The object is hidden before the early return, so an inactive call never reads itemInfo.
        // That is why SetEmptySlot can call this with no item set.
        if (obj_item_count != null)
            obj_item_count.SetActive(_active);

        if (_active == false)
            return;

        //big 사이즈의 경우만.
        if (_size == ItemSlotSize.Big)
        {
            // On Big slots the count is formatted by CommonMethod.GetCommaText, and the localized
            // unit suffix is added unless the item is Goods. This reads itemInfo.item_type, so a
            // Big active call needs itemInfo to be set.
            string str = string.Empty;
            if (lb_item_count)
            {
                //comma
                str = CommonMethod.GetCommaText(_count);

                if (itemInfo.item_type != ProductType.Goods)
                    str += CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit")/*개*/;

                lb_item_count.text = str;
            }
		}
        else
        {
            if (lb_item_count)
            {
                // Small slots show only the formatted number and never a suffix.
                lb_item_count.text = CommonMethod.GetCommaText(_count);
            }
        }
    }

    /// <summary>
    /// 파츠 타입 설정
    /// </summary>
    /// <param name="_itemType"></param>
    private void SetPartsType(int _itemType)
    {
    }

    /// <summary>
    /// All three gem widgets are switched on or off first. When active, item.QualityGrade is shown
    /// as the max gem count, and a value of zero or less hides the whole gem view.
    /// </summary>
    void SetGemViewSlot(BaseEquipItem item, bool active_ = true)
    {
        if (obj_gemInfo != null)
            obj_gemInfo.SetActive(active_);

        if (icon_gemOn != null)
            icon_gemOn.gameObject.SetActive(active_);

        if (lb_MaxGemCnt != null)
            lb_MaxGemCnt.gameObject.SetActive(active_);

        if (active_ == false)
            return;

        int et = item.QualityGrade;
        if (et <= 0)
        {
            obj_gemInfo.SetActive(false);
            return;
        }

        obj_gemInfo.SetActive(true);

        // A null Jewels list is replaced on the item itself, so the item passed in is changed and
        // keeps the empty list afterwards.
        if (item.Jewels == null)
        {
            item.Jewels = new List<VInfoInt>();
        }

        if (icon_gemOn != null)
        {
            // 보석이 1개라도 장착 되어 있으면 보석마크를 보이게 한다.
            if (item.Jewels.Count > 0)
            {
                bool isOn = false;
                for (int i = 0; i < item.Jewels.Count; i++)
                {
                    // The gem mark appears when at least one jewel has an ID above 0. For example,
                    // IDs [0, 7] show it, and [0, 0] or an empty list hide it.
                    if (item.Jewels[i].ID > 0)
                    {
                        isOn = true;
                        break;
                    }
                }
                icon_gemOn.gameObject.SetActive(isOn);
            }
            else
                icon_gemOn.gameObject.SetActive(false);
        }

        if (lb_MaxGemCnt != null)
            lb_MaxGemCnt.text = et.ToString();
    }

    /// <summary>
    /// 선택된 아이템 처리
    /// </summary>
    private void TouchItem()
    {
        // With touch display off, a tap only clears the mark. Otherwise isSelected is flipped and
        // the mark follows the new value.
        if (isShowTouchImage == false)
        {
            ShowSelectMark(false);
            return;
        }

        isSelected = !isSelected;
        ShowSelectMark(isSelected);
    }

    /// <summary>
    /// 강제로 선택한다.
    /// </summary>
    private void TouchItem(bool _isTouch)
    {
        // Sets the selection to the given value instead of flipping it, but still does nothing
        // beyond clearing the mark while isShowTouchImage is false.
        if (isShowTouchImage == false)
        {
            ShowSelectMark(false);
            return;
        }

        isSelected = _isTouch;
        ShowSelectMark(_isTouch);
    }

    /// <summary>
    /// 아이템 선택 처리 이벤트
    /// </summary>
    public void OnClick()
    {
        // The window checks are separate ifs, except market versus storage. If more than one
        // window reports itself open, each matching handler runs in this order on the same click.
        if (isDontTouch == true)
            return;

        if ((UI_CharManagement.instance != null) && (UI_CharManagement.instance.IsInventory == true))
        {
            OnClick_InvenPage();
        }
        if ((UI_SkillManagement.instance != null) && (UI_SkillManagement.instance.IsSkillManagement == true))
        {
            OnClick_SkillPage();
        }
        if (SupportManager.instance != null)
        {
            if (SupportManager.instance.IsMarket == true)
            {
                OnClick_MarketPage();
            }
            else if (SupportManager.instance.IsStorage == true)
            {
                OnClick_StoragePage();
            }
        }
    }

    /// <summary>
    /// 캐릭터 인벤 페이지에서의 선택
    /// </summary>
    public void OnClick_InvenPage()
    {
        if (isDontTouch == true)
            return;

        // Tabs without a case here do nothing on click.
        switch (tabType)
        {
            case CHAR_MANAGEMENT_TAB.INVEN:
                SelectItem_Inventory_Common();
                break;
            case CHAR_MANAGEMENT_TAB.REINFORCE:
                SelectItem_Inventory_Reinforce();
                break;
            case CHAR_MANAGEMENT_TAB.COMBINE:
                SelectItem_Inventory_Combine();
                break;
            case CHAR_MANAGEMENT_TAB.SELL_ITEM:
                SelectItem_Inventory_SellItem();
                break;
            case CHAR_MANAGEMENT_TAB.EQUIPGEM:
                {
                    SelectItem_Inventory_SelectEquipGem();
                    break;
                }
            case CHAR_MANAGEMENT_TAB.TRANSCENDENCE:
                {
                    SelectItem_Inventory_Transcendence();
                    break;
                }
        }// end switch
    }

    /// <summary>
    /// 마켓페이지에서의 선택
    /// </summary>
    public void OnClick_MarketPage()
    {
        if (isDontTouch == true)
            return;

        // Opens the market item popup through event Market_IteminfoPopup, with this item in the INVEN popup
        // type.
        UI_Market.ItemInfoData _data = new UI_Market.ItemInfoData();
        _data.ItemInfo = itemInfo;
        _data.type = UI_Market.ITEM_POPUP_TYPE.INVEN;

        EventManager.Event _e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_IteminfoPopup, EventManager.eEventDisseminate.None);
        _e.event_param.param = _data;
        return;
    }

    /// <summary>
    /// 창고 페이지에서의 선택
    /// </summary>
    public void OnClick_StoragePage()
    {
        //벌크 아이템일때 클릭 채크 해제
        if (itemInfo.isUseWarehouse == true)
            return;

        // Storage-side slots send STORAGE_SLOT_CLICK and inventory-side slots INVENTORY_SLOT_CLICK, the keys the
        // storage window listens on. Both carry the item.
        if (isStorage == true)
        {
            EventManager.Event _e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.STORAGE_SLOT_CLICK, EventManager.eEventDisseminate.None);
            _e.event_param.param = itemInfo;
        }
        else
        {
            EventManager.Event _e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.INVENTORY_SLOT_CLICK, EventManager.eEventDisseminate.None);
            _e.event_param.param = itemInfo;
        }
    }

    /// <summary>
    /// 스킬관리 페이지에서의 선택
    /// </summary>
    public void OnClick_SkillPage()
    {
        if (isDontTouch == true)
            return;

        switch (skill_tab_type)
        {
            case SkillBook_InvenTab.INVEN:
                SelectItem_Skill_SkillBook_Inven();
                break;
            case SkillBook_InvenTab.SELL:
                SelectItem_Skill_SkillBook_SellItem();
                break;
        }//end switch
    }

    /// <summary>
    /// 코인 룰렛 아이템 
    /// </summary>
    public void OnClickEventRouletteItem()
    {
        // The tooltip uses the count label's current text, so it shows whatever SetItemCount last
        // wrote, followed by the localized unit text.
        string itemName = GameItem.instance.GetItemName(itemInfo.item_type, itemInfo.table_id);

        CommonMethod.CreateEventOpenTooltip(itemName + ", " + lb_item_count.text + CommonMethod.GetLocalText("IDS_Inventory_Msg_Unit")/* "개"*/);

        return;
    }
    /// <summary>
    /// 멀티 선택
    /// </summary>
    private void SetMultiSelectItem()
    {
        // TouchItem runs first so that isSelected already holds the new state. The item is then
        // added to or removed from the character management list, but only while its inventory is
        // open.
        TouchItem();
        if ((UI_CharManagement.instance != null) && (UI_CharManagement.instance.IsInventory == true))
        {
            if (isSelected == true)
            {
                UI_CharManagement.instance.AddMultiSelectItem(itemInfo);
            }
            else
            {
                UI_CharManagement.instance.SubtractMultiSelectItem(itemInfo);
            }
        }
    }

    /// <summary>
    /// 캐릭터관리 인벤 페이지 페이지에서 일반적인 상황.
    /// </summary>
    private void SelectItem_Inventory_Common()
    {
        if (UI_CharManagement.instance == null)
            return;
        if (UI_CharManagement.instance.IsInventory == false)
            return;

        // This tab never shows the check mark through TouchItem. Only the gem and stone bag path
        // below turns it on again.
        isShowTouchImage = false;
        
        if (isSelected == false)
        {
            // When the item is not selected, arms, protectors, accessories and costumes open the
            // select popup. Gem and stone bags go to the upgrade-cost path, and anything else
            // opens the etc popup.
            if (itemInfo.item_category == ItemCategory.ARMS ||
            itemInfo.item_category == ItemCategory.PROTECTOR ||
            itemInfo.item_category == ItemCategory.ACCESSORY ||//장신구
            itemInfo.isCostume == true)
            {
                UI_CharManagement.instance.OpenSelectPopup(itemInfo);
            }
            else if (itemInfo.item_category == ItemCategory.GEM ||
                     itemInfo.item_category == ItemCategory.STONE)//보석 주머니/강화석주머니
            {
                SelectItem_Inventory_SelectUpgradeCostItem();
            }
            else
            {
                UI_CharManagement.instance.OpenEtcItemPopup(itemInfo);
            }
        }
        else
        {
            // A selected slot reacts again only if it is a gem or stone bag. That second click
            // goes through the upgrade-cost path and removes the selection.
            if (itemInfo.item_category == ItemCategory.GEM ||
                     itemInfo.item_category == ItemCategory.STONE)//보석 주머니/강화석주머니
            {
                SelectItem_Inventory_SelectUpgradeCostItem();
            }
        }


        // Every click that gets past the early returns advances the tutorial by one step while a
        // tutorial is running.
        if (TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    /// <summary>
    /// 캐릭터관리에서 강화 페이지에 대한 선택.
    /// </summary>
    private void SelectItem_Inventory_Reinforce()
    {
        if (UI_CharManagement.instance == null)
            return;

        // SelectedItem is the item being reinforced and must be set before this tab is used. Its
        // level is compared with the table's maxlv before any material can be chosen or removed.
        CommonClass.ItemInfo myItemInfo = UI_CharManagement.instance.SelectedItem;

        TableDataBaseItem baseItem = TableManager.instance.tableBaseItemInfo.GetData(myItemInfo.table_id);
        if (baseItem == null)
            return;

        //나의 장비 아이템 강화레벨이 limit로 정해진 만큼이면 안해줌 -> 경고창 출력
        if (myItemInfo.level >= baseItem.maxlv)
        {
            string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_ReachLimit")/*最大レベルに達しました。*/;
            CommonMethod.CreateEventOpenTooltip(message);
            return;
        }

        //선택된 아이템의 레벨중에 가장 큰 값이 10이상이면 더이상 선택 못함 -> 경고창 출력
        bool isLvMax = UI_CharManagement.instance.reinforcePanel.GetSelectMaterialMaxLv();
        // Both limits apply only when adding. Removing a material always gets through, so a full
        // list can still be reduced.
        if (isSelected == false)
        {
            if (isLvMax == true)
            {
                string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit")/*選択制限...*/;
                CommonMethod.CreateEventOpenTooltip(message);
                return;
            }

            //리스트에 10개가 이미 선택됐으면(REMAIN_ITEM_SELECT_MAX) 더이상 처리 하지 않는다 -> 경고창 출력
            int select_max = UI_CharManagement.instance.listMultiSelectedItems.Count;
            if (select_max >= UI_CharManagement.REMAIN_ITEM_SELECT_MAX)
            {
                string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit")/*選択制限...*/;
                CommonMethod.CreateEventOpenTooltip(message);
                return;
            }
        }

        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        //선택 처리 리스트에 데이터 적용
        SetMultiSelectItem();

        //강화 패널에 선택된 리스트 갱신
        UI_CharManagement.instance.reinforcePanel.SetMaterialItem(UI_CharManagement.instance.listMultiSelectedItems);

        // The tutorial is advanced only after the selection list and the reinforce panel have been
        // updated.
        if (TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    /// <summary>
    /// 캐릭터관리에서 조합 페이지에 대한 선택.
    /// </summary>
    private void SelectItem_Inventory_Combine()
    {
        if (UI_CharManagement.instance == null)
            return;

        // When adding an equip, the check counts listed items of the same category as the clicked
        // one. When adding anything else, it counts listed UPGRADE_SUB_STONE entries whatever the
        // clicked item's kind. The count is taken before the add, so the list can reach exactly
        // the limit.
        if (isSelected == false)
        {
            //리스트에 5개가 이미 선택됐으면(REMAIN_ITEM_SELECT_MAX) 더이상 처리 하지 않는다 -> 경고창 출력
            if (itemInfo.item_type == ProductType.Equip)
            {
                int selectCnt = 0;
                for (int i = 0; i < UI_CharManagement.instance.listMultiSelectedItems.Count; ++i)
                {
                    if (UI_CharManagement.instance.listMultiSelectedItems[i].item_category == itemInfo.item_category)
                    {
                        ++selectCnt;
                    }
                }
                if (selectCnt >= UI_CharManagement.REMAIN_COMBINE_EQUIP_ITEM_SELECT_MAX)
                {
                    string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit")/*選択制限...*/;
                    CommonMethod.CreateEventOpenTooltip(message);
                    return;
                }
            }
            else
            {
                //강화석 혹은 보옥은 3개 까지만 제한.
                int selectCnt = 0;
                for (int i = 0; i < UI_CharManagement.instance.listMultiSelectedItems.Count; ++i)
                {
                    if (UI_CharManagement.instance.listMultiSelectedItems[i].item_kind == ItemKind.UPGRADE_SUB_STONE)
                    {
                        ++selectCnt;
                    }
                }
                if (selectCnt >= UI_CharManagement.REMAIN_COMBINE_SUB_STONE_SELECT_MAX)
                {
                    string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit")/*選択制限...*/;
                    CommonMethod.CreateEventOpenTooltip(message);
                    return;
                }

                
            }
        }

        // Runs whether the click adds or removes. When the selected item's random options already
        // reach ITEM_RANDOM_OPTION_MAX, no material can be changed, and the tooltip text depends
        // on whether the clicked item is an equip.
        if ((UI_CharManagement.instance.SelectedItem != null) && (UI_CharManagement.instance.SelectedItem.equip_item.RandomAbility.Count >= UI_CharManagement.ITEM_RANDOM_OPTION_MAX))
        {
            if (itemInfo.item_type == ProductType.Equip)
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Stone_EquipSlotErr"));
            else
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Stone_SubSlotErr"));
            return;
        }

        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        //선택 처리 리스트에 데이터 적용
        SetMultiSelectItem();

        //조합 패널에 선택된 리스트 갱신
        UI_CharManagement.instance.combinePanel.ChangeCombineMaterialItem(UI_CharManagement.instance.listMultiSelectedItems);
    }

    /// <summary>
    /// 캐릭터관리에서 판매 페이지에 대한 선택.
    /// </summary>
    private void SelectItem_Inventory_SellItem()
    {
        // Only additions are counted against REMAIN_SELL_ITEM_SELECT_MAX, so deselecting works
        // even when the list is full.
        if (UI_CharManagement.instance == null)
            return;

        if (isSelected == false)
        {
            //리스트에 10개가 이미 선택됐으면(REMAIN_ITEM_SELECT_MAX) 더이상 처리 하지 않는다 -> 경고창 출력
            int select_max = UI_CharManagement.instance.listMultiSelectedItems.Count;
            if (select_max >= UI_CharManagement.REMAIN_SELL_ITEM_SELECT_MAX)
            {
                string message = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit")/*選択制限...*/;
                CommonMethod.CreateEventOpenTooltip(message);
                return;
            }
        }

        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        //선택 처리 리스트에 데이터 적용
        SetMultiSelectItem();

        //판매 패널에 선택된 리스트 갱신
        UI_CharManagement.instance.panel_SellItem.ChangeSelectSellItem(UI_CharManagement.instance.listMultiSelectedItems);
    }

    /// <summary>
    /// 캐릭터관리에서 보석장착 페이지에 대한 선택.
    /// </summary>
    private void SelectItem_Inventory_SelectEquipGem()
    {
        // Selecting clears every other choice first, so at most one gem-equip item stays selected.
        // The panel is then told the new state along with the item.
        if (isSelected == false)
        {
            //장비착용시 선택된 다른아이템들 제거해준다.
            UI_CharManagement.instance.ClearMultiSelectItem();
        }

        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        //선택 처리 리스트에 데이터 적용(최대 갯수 처리 포함)
        SetMultiSelectItem();

        //보석 장착 패널에 선택된 리스트 갱신
        UI_CharManagement.instance.equipGemPanel.ChangeEquipGemInfo(isSelected, itemInfo);
    }

    /// <summary>
    /// 캐릭터관리에서 보석장착 페이지에서 강화석/보석에 대한 선택.
    /// </summary>
    private void SelectItem_Inventory_SelectUpgradeCostItem()
    {
        // Works like the equip-gem selection, except that it also sets SelectedItem and opens the
        // cost popup on select. It clears SelectedItem and closes the popup on deselect.
        if (isSelected == false)
        {
            //장비착용시 선택된 다른아이템들 제거해준다.
            UI_CharManagement.instance.ClearMultiSelectItem();
        }

        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        //선택 처리 리스트에 데이터 적용(최대 갯수 처리 포함)
        SetMultiSelectItem();

        if (isSelected == true)
        {
            UI_CharManagement.instance.SelectedItem = itemInfo;
            UI_CharManagement.instance.OpenUpgradeCostItemPopup(itemInfo);
        }
        else
        {
            UI_CharManagement.instance.SelectedItem = null;
            UI_CharManagement.instance.CloseUpgradeCostItemPopup();
        }
    }

    /// <summary>
    /// 스킬 관리에서 인벤 슬롯의 선택
    /// </summary>
    public void SelectItem_Skill_SkillBook_Inven()
    {
        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        // The flip comes first, then the panel list is cleared. TouchItem(true) sets the mark
        // again afterwards, so this slot remains the single selected skill book and is shown with
        // its comparison.
        TouchItem();
        if (isSelected == true)
        {
            //장비착용시 선택된 다른아이템들 제거해준다.
            if (UI_PanelSkillBook.instance != null)
                UI_PanelSkillBook.instance.ClearMultiSelectItem();

            //선택된 것 표시 여부
            TouchItem(true);

            if (UI_PanelSkillBook.instance != null)
            {
                //선택 처리 리스트에 데이터 적용
                UI_PanelSkillBook.instance.AddMultiSelectItem(itemInfo.skill_book);

                //selecttem ui setting
                UI_PanelSkillBook.instance.ShowSelectItem(itemInfo.skill_book);

                //compare
                UI_PanelSkillBook.instance.ShowCompare(true, itemInfo.skill_book);
            }
        }
        else if (UI_PanelSkillBook.instance != null)
        {
            UI_PanelSkillBook.instance.SubtractMultiSelectItem(itemInfo.skill_book);

            //null selecttem ui setting
            UI_PanelSkillBook.instance.ShowSelectItem(null);

            //compare null
            UI_PanelSkillBook.instance.ShowCompare(false, null);
        }
    }

    /// <summary>
    /// 스킬 관리에서 버리기 슬롯의 선택
    /// </summary>
    public void SelectItem_Skill_SkillBook_SellItem()
    {
        //선택을 허용했다면 보여지는 UI의 Check표시 true해줌
        isShowTouchImage = true;

        // Each toggle adds or removes the book and then recomputes the sell cost, so the cost
        // always matches the panel's current list.
        TouchItem();
        if (isSelected == true)
        {
            //선택 처리 리스트에 데이터 적용
            if (UI_PanelSkillBook.instance != null)
                UI_PanelSkillBook.instance.AddMultiSelectItem(itemInfo.skill_book);
        }
        else if (UI_PanelSkillBook.instance != null)
        {
            UI_PanelSkillBook.instance.SubtractMultiSelectItem(itemInfo.skill_book);

        }

        //cost text
        if (UI_PanelSkillBook.instance != null)
            UI_PanelSkillBook.instance.UpdateSellCost();
    }

    /// <summary>
    /// 초월 좌측 인벤 정보 선택
    /// </summary>
    public void SelectItem_Inventory_Transcendence()
    {
        if (UI_CharManagement.instance == null)
            return;

        // Checks apply only when adding. The loop walks the list in order and returns on the first
        // match: the same object opens the detail popup at a fixed offset, while a clash of equip
        // category or item kind shows the limit tooltip.
        if (isSelected == false)
        {
            string tooltip_msg = string.Empty;
            List<CommonClass.ItemInfo> listSelectInfo = UI_CharManagement.instance.listMultiSelectedItems;
            for (int i = 0; i < listSelectInfo.Count; i++)
            {
                //선택된 아이템을 선택 시 상세 창 노출
                if (itemInfo == listSelectInfo[i])
                {
                    CommonMethod.CreateEventOpenPopupDetailItem(itemInfo.equip_item, new Vector3(320f, -10f));
                    return;
                }
                
                //동일 카테고리는 선택할 수 없음
                if ((itemInfo.item_type == ProductType.Equip && itemInfo.item_category == listSelectInfo[i].item_category)
                    || itemInfo.item_kind == listSelectInfo[i].item_kind)
                {
                    tooltip_msg = CommonMethod.GetLocalText("IDS_Inventory_Msg_SelectLimit");
                    CommonMethod.CreateEventOpenTooltip(tooltip_msg);
                    return;
                }
            }

            //초월 상태에 따른 아이템 선택 기준 추가
            if (itemInfo.item_type == ProductType.Equip)
            {
                // Equips must also suit the current transcendence mode: OPTION needs at least one
                // random ability, and GEMSOCKET needs a QualityGrade other than 0. Any other mode
                // adds no condition.
                switch (UI_CharManagement.instance.panel_transcendence.transcendenceType)
                {
                    case Transcendence_Type.OPTION:
                        if (itemInfo.equip_item.RandomAbility.Count == 0)
                            tooltip_msg = CommonMethod.GetLocalText("IDS_IDS_Transcendence_Option_Empty");
                        break;
                    case Transcendence_Type.GEMSOCKET:
                        if (itemInfo.equip_item.QualityGrade == 0)
                            tooltip_msg = CommonMethod.GetLocalText("IDS_IDS_Transcendence_Soket_Empty");
                        break;
                }

                // tooltip_msg is still empty when no condition failed, so only a filled message
                // blocks the selection.
                if (!tooltip_msg.Equals(string.Empty))
                {
                    CommonMethod.CreateEventOpenTooltip(tooltip_msg);
                    return;
                }
            }
        }

        //선택 가능한 슬롯 체크 표시
        isShowTouchImage = true;

        //선택 처리 리스트에 데이터 적용
        SetMultiSelectItem();

        //선택 정보 끝에 새로운 정보 적용
        UI_CharManagement.instance.panel_transcendence.ChangeMaterialItem(UI_CharManagement.instance.listMultiSelectedItems);
    }
}
