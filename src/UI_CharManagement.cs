/*
 * Drives the inventory, equipment and smithy screen and keeps its selection state: the selected
 * item, the worn item it is compared with, a multi-selection, a sort order per category and the
 * equip set in view. Initialize must run first; it sets the singleton, finds the top currency
 * labels and hides the body. OpenInventory then shows the screen and registers CloseCharManagement
 * with SupportManager. Tabs open through ShowTap and close through CloseTapPanel, with CurTap
 * recording which one is up. Each Complete_* reply handler first writes the reply into GameItem
 * and NetworkData.UserInfo, and only while IsInventory is true does it refresh the open tab, the
 * equipment panel and the bag.
 */
using UnityEngine;
using System.Collections.Generic;
using MMO;

/// <summary>
/// Inventory, equipment and smithy controller (prefab Prefabs/OutGame/Inventory/InventoryManager,
/// made by SupportManager.InitializeInventoryManager). It keeps the selection state of the
/// inventory screen, opens its panels and takes every inventory, equipment, smithy and stat
/// result of the packet processes: the data goes to GameItem and NetworkData.UserInfo first, then
/// the open panel is refreshed.
/// </summary>
public class UI_CharManagement : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize and cleared by OnDestroy, but only when the object being destroyed is the
    /// one stored here.
    /// </summary>
    public static UI_CharManagement instance = null;

    #region 상수
    public const int EQUIP_ITEM_MAX = 8;                        // 판매 필터의 장비 부위 수
    public const int ITEM_GRADE_MAX = 7;                        // 판매 필터의 등급 수 (Btn_Grade_1 ~ 7)
    public const int ITEM_RANDOM_OPTION_MAX = 7;                // 랜덤 옵션 슬롯 수 (option_slot[7])
    public const int REMAIN_ITEM_SELECT_MAX = 10;               // 강화 재료 수 (resourceItem_DB_index[10])
    public const int REMAIN_SELL_ITEM_SELECT_MAX = 10;
    public const int REMAIN_COMBINE_EQUIP_ITEM_SELECT_MAX = 2;  // 합성 재료 장비 수 (resourceItem_DB_index[2])
    public const int REMAIN_COMBINE_SUB_STONE_SELECT_MAX = 3;   // 강화석 혹은 보옥은 3개 까지
    // Equip set of the costumes; the equipment sets are 1 to 6 (UI_CharEquip.OnTouch_SetTab_1..6).
    public const int costume_quick_equip = 7;
    #endregion

    #region 패널
    /// <summary>
    /// Every panel reference may be null. Each call below checks it first, so an absent panel only
    /// skips its own refresh.
    /// </summary>
    public UI_Inventory invenPanel = null;
    public UI_CharEquip equipPanel = null;
    public UI_PanelStatusInfo statusPanel = null;
    public UI_PanelReinforce reinforcePanel = null;
    public UI_PanelCombine combinePanel = null;
    public UI_PanelEquipGem equipGemPanel = null;
    public UI_PanelEnchantItem panel_enchantItem = null;
    public UI_PanelEnchantResult panel_enchantResult = null;
    public UI_PanelTranscendence panel_transcendence = null;
    public UI_PanelChangeOption panel_itemChangeOption = null;
    public UI_PanelSellItem panel_SellItem = null;
    public UI_PopupUpgradeCostItem upgradeCostItemPopup = null;
    public UI_PopupItemInfo selectPopup = null;

    /// <summary>
    /// Parent of the screen. It is the search root for the top labels, falling back to this
    /// transform, and is shown and hidden on open and close.
    /// </summary>
    [SerializeField] private GameObject UIBody = null;
    [SerializeField] private UI_PopupItemInfo equipPopup = null;
    [SerializeField] private UI_PopupEtcItemInfo etcItemPopup = null;
    [SerializeField] private UI_PanelSellCostItem sellCostItemPanel = null;
    [SerializeField] private UI_PanelBuyInvenBag buyInvenBagPopup = null;
    [SerializeField] private UI_PanelTranscendenceResult panel_transcendenceResult = null;
    [SerializeField] private UI_PopupSortInfo sortPopup = null;
    /// <summary>
    /// Slot prefabs handed out by GetItemSlot according to ItemSlotSize.
    /// </summary>
    [SerializeField] private GameObject itemSlot_Big = null;
    [SerializeField] private GameObject itemSlot_Small = null;

    /// <summary>
    /// Found once in Initialize. Any label whose path is not found stays null, and TopInfoSetting
    /// then skips it.
    /// </summary>
    private UILabel lbGold = null;
    private UILabel lbCrystal = null;
    private UILabel lbCash = null;
    #endregion

    #region 상태
    [HideInInspector]
    public bool IsInventory = false;
    [HideInInspector]
    public int curCharId = -1;
    [HideInInspector]
    public int select_quick_equip = 1;
    [HideInInspector]
    public ItemCategory category_tab = ItemCategory.NONE;
    [HideInInspector]
    public ItemCategory category_selltab = ItemCategory.NONE;
    [HideInInspector]
    public ItemSlotSize item_slot_size = ItemSlotSize.Big;
    [HideInInspector]
    public eITEM_POPUP_TYPE detailPopupState = eITEM_POPUP_TYPE.NONE;
    [HideInInspector]
    public eINVEN_PACKET_SEND_TYPE sendType = eINVEN_PACKET_SEND_TYPE.NONE;

    /// <summary>
    /// Which tab panel is open. ShowTap, BackButton, the close path and the enchant and
    /// transcendence result handlers change it.
    /// </summary>
    public CHAR_MANAGEMENT_TAB CurTap { get; private set; }

    // 선택한 아이템 (팝업, 강화, 합성, 보석, 인챈트, 초월의 대상)
    [HideInInspector]
    public CommonClass.ItemInfo SelectedItem = null;
    // 선택한 아이템과 같은 부위에 장착된 아이템 (비교용)
    [HideInInspector]
    public CommonClass.ItemInfo SelectEquipItem = null;
    /// <summary>
    /// The stacked item whose sell panel was opened by OpenSellCostItem.
    /// </summary>
    [HideInInspector]
    public CommonClass.ItemInfo SelectedCostItem = null;
    /// <summary>
    /// Holds no duplicates (see AddMultiSelectItem). It is cleared on open, on a tab switch, on
    /// back to the bag and after every sell and smithy reply.
    /// </summary>
    [HideInInspector]
    public List<CommonClass.ItemInfo> listMultiSelectedItems = new List<CommonClass.ItemInfo>();
    /// <summary>
    /// Emptied once the auto-equip reply has been applied.
    /// </summary>
    [HideInInspector]
    public List<long> listAutoEquipList = new List<long>();

    // 인챈트 이펙트 (UI_CharEquip 에서 한번만 생성)
    [HideInInspector]
    public GameObject EnChantNode = null;

    /// <summary>
    /// True after OpenSelectPopup. Closing either popup sets it false, and when it is true
    /// BackButton closes the popups before anything else.
    /// </summary>
    private bool isDetailPopup = false;
    /// <summary>
    /// Per-category sort order. A category with no entry reads as BASIC in GetSortType.
    /// </summary>
    private Dictionary<ItemCategory, ItemSortType> dic_sortType = new Dictionary<ItemCategory, ItemSortType>();

    // 인벤토리 캐릭터 뷰의 모델
    public GameObject curCharModel
    {
        // Null whenever the view manager does not exist.
        get { return (CharacterViewManager.instance != null) ? CharacterViewManager.instance.GetCurrentModel() : null; }
    }
    #endregion

    #region 초기화
    /// <summary>
    /// Must run before OpenInventory, because it fills the labels and hides UIBody. It always
    /// returns true.
    /// </summary>
    public bool Initialize()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            GameObject.Destroy(this);
        }

        // The screen starts with no tab open.
        CurTap = CHAR_MANAGEMENT_TAB.NONE;

        // The label paths are looked up under UIBody when it is set, otherwise under this object.
        Transform root = (UIBody != null) ? UIBody.transform : transform;
        lbGold = FindLabel(root, "Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum");
        lbCrystal = FindLabel(root, "Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum");
        lbCash = FindLabel(root, "Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2");

        // Hidden until OpenInventory shows it.
        if (UIBody != null)
            UIBody.SetActive(false);

        return true;
    }

    private UILabel FindLabel(Transform _root, string _path)
    {
        // Transform.Find takes a slash-separated path relative to the root. A path that is not
        // found logs an error and yields null instead of throwing.
        Transform trans = _root.Find(_path);
        if (trans == null)
        {
            LogMgr.LogError(LogEnum.Default, "UI_CharManagement - TopInfoObjSetting - " + _path + " is null");
            return null;
        }

        // Null when the node has no UILabel, which TopInfoSetting also tolerates.
        return trans.GetComponent<UILabel>();
    }

    private void OnDestroy()
    {
        // Only the registered instance clears the static, so a duplicate being destroyed leaves
        // the live one in place.
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Before each open: the screen works on the leader character and its worn equip set.
    /// </summary>
    public void ObjectSetting()
    {
        // With no user data, curCharId keeps its previous value, which is -1 on the first call.
        if (NetworkData.UserInfo.instance.data != null)
            curCharId = NetworkData.UserInfo.instance.data.LeaderCharater;

        // A set index of 0 or below becomes 1. For example, a stored 0 shows set 1.
        select_quick_equip = NetworkData.UserInfo.instance.GetQuickEquipSlotIndex();
        if (select_quick_equip <= 0)
            select_quick_equip = 1;
    }

    public void TopInfoSetting()
    {
        // No labels change until user data exists. Each amount is formatted with thousands
        // separators by CommonMethod.GetCommaText.
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (lbGold != null)
                lbGold.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            if (lbCash != null)
                lbCash.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
            if (lbCrystal != null)
                lbCrystal.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
        }
    }
    #endregion

    #region 열기, 닫기, 탭
    public void OpenInventory(ItemCategory _tab = ItemCategory.NONE, ItemSortType _sort_type = ItemSortType.NONE)
    {
        // Example: the first open with no tab, while category_tab is still NONE, shows ARMS.
        // category_tab itself is not written here.
        if (_tab == ItemCategory.NONE)
            _tab = (category_tab != ItemCategory.NONE) ? category_tab : ItemCategory.ARMS;

        // The sort preset is stored before InitInventory so that the bag reads it through
        // GetSortType on its first fill.
        if (_sort_type != ItemSortType.NONE)
            dic_sortType[_tab] = _sort_type;

        IsInventory = true;
        CurTap = CHAR_MANAGEMENT_TAB.INVEN;
        // A fresh open never carries a multi-selection over from an earlier session.
        ClearMultiSelectItem();

        if (UIBody != null)
            UIBody.SetActive(true);

        if (SupportManager.instance != null)
        {
            // CloseCharManagement is handed to SupportManager here as the close action of the
            // INVEN state.
            SupportManager.instance.OpenUI(UI_STATE.INVEN, new EventDelegate(CloseCharManagement));
            // Uses curCharId, so ObjectSetting should run before this call or the view gets -1.
            SupportManager.instance.OpenCharacterView(CharacterViewType.UserInfo, curCharId, NetworkData.UserInfo.instance.Character.Equip);
        }

        // Equipment slots are filled first, then the bag for the chosen tab, then the currency
        // labels.
        if (equipPanel != null)
            equipPanel.InitSlotData();

        if (invenPanel != null)
            invenPanel.InitInventory(_tab, item_slot_size);

        TopInfoSetting();
    }

    private void CloseCharManagement()
    {
        // Tab panels, popups and cost panels all close before the state is reset, because
        // CloseTapPanel reads CurTap.
        CloseTapPanel(CurTap);
        CloseDetailPopups();
        CloseEtcItemPopup();
        CloseSellCostItem();
        CloseUpgradeCostItemPopup();
        ClearMultiSelectItem();

        IsInventory = false;
        CurTap = CHAR_MANAGEMENT_TAB.NONE;
        // The selection is dropped so that stale items are not reused on the next open.
        SelectedItem = null;
        SelectEquipItem = null;

        if (UIBody != null)
            UIBody.SetActive(false);

        if (SupportManager.instance != null)
            SupportManager.instance.CloseCharacterView();
    }

    /// <summary>
    /// Does nothing while the screen is closed.
    /// </summary>
    public void GotoLobby()
    {
        if (IsInventory)
            CloseCharManagement();
    }

    /// <summary>
    /// Back: the option reroll first (as Escape), then an open item popup, then the open tab (back to the bag), then the screen.
    /// </summary>
    public void BackButton()
    {
        // An option-change entry on top of SupportManager's popup stack is always closed first,
        // even when item popups are open.
        if (SupportManager.instance != null && SupportManager.instance.UI_POPUP_STACK.Count > 0 && SupportManager.instance.UI_POPUP_STACK.Peek()._uiPopupState == UI_POPUP_STATE.OPTION_CHANGE)
        {
            SupportManager.instance.CloseUI();
            return;
        }

        // An open item popup is the next thing back closes, leaving any tab open.
        if (isDetailPopup)
        {
            CloseDetailPopups();
            return;
        }

        // Any tab other than the bag returns to the bag, with a REFRESH update rather than the
        // RESET that ShowTap(INVEN) uses.
        if (CurTap != CHAR_MANAGEMENT_TAB.INVEN && CurTap != CHAR_MANAGEMENT_TAB.NONE)
        {
            CloseTapPanel(CurTap);
            CurTap = CHAR_MANAGEMENT_TAB.INVEN;
            ClearMultiSelectItem();
            if (invenPanel != null)
                invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);
            return;
        }

        // Nothing of this screen is left open, so back goes to SupportManager.CloseUI.
        if (SupportManager.instance != null)
            SupportManager.instance.CloseUI();
    }

    /// <summary>
    /// Opens the tab for SelectedItem. _isOpenUI also registers the tab with SupportManager, so
    /// the back key comes back here.
    /// </summary>
    public void ShowTap(CHAR_MANAGEMENT_TAB _tab, bool _isOpenUI = false)
    {
        // The old panel and the multi-selection are dropped only on a real switch. Re-opening the
        // same tab keeps the selection.
        if (CurTap != _tab)
        {
            CloseTapPanel(CurTap);
            ClearMultiSelectItem();
        }

        // Item popups are closed for every tab, including a re-opened one.
        CloseDetailPopups();
        CurTap = _tab;

        // Stays NONE for the bag, so that tab never registers a back entry.
        UI_POPUP_STATE popupState = UI_POPUP_STATE.NONE;
        switch (_tab)
        {
            case CHAR_MANAGEMENT_TAB.INVEN:
                if (invenPanel != null)
                    invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.RESET);
                break;
            case CHAR_MANAGEMENT_TAB.REINFORCE:
                if (reinforcePanel != null)
                    reinforcePanel.OpenPopup(SelectedItem);
                popupState = UI_POPUP_STATE.INVEN_REINFORCE;
                break;
            case CHAR_MANAGEMENT_TAB.COMBINE:
                if (combinePanel != null)
                    combinePanel.OpenPopup(SelectedItem);
                popupState = UI_POPUP_STATE.INVEN_COMBINE;
                break;
            case CHAR_MANAGEMENT_TAB.EQUIPGEM:
                if (equipGemPanel != null)
                    equipGemPanel.OpenPopup(SelectedItem);
                popupState = UI_POPUP_STATE.INVEN_EQUIPGEM;
                break;
            case CHAR_MANAGEMENT_TAB.ENCHANT:
                if (panel_enchantItem != null)
                    panel_enchantItem.OpenPopup(SelectedItem);
                popupState = UI_POPUP_STATE.ENCHANT;
                break;
            case CHAR_MANAGEMENT_TAB.TRANSCENDENCE:
                // The select popup's open registers the tab too: the kind's open (UI_PanelTranscendence.OpenPopup) takes off
                // two entries, the select popup's and this one, and registers its own back handling.
                if (panel_transcendence != null)
                    panel_transcendence.OpenPopup(SelectedItem);
                // _isOpenUI survives only when the panel came up in the SELECT kind. Otherwise
                // this method adds no back entry.
                if (panel_transcendence == null || panel_transcendence.transcendenceType != Transcendence_Type.SELECT)
                    _isOpenUI = false;
                popupState = UI_POPUP_STATE.TRANSCENDENCE;
                break;
            case CHAR_MANAGEMENT_TAB.SELL_ITEM:
                if (panel_SellItem != null)
                    panel_SellItem.OpenPopup((category_selltab != ItemCategory.NONE) ? category_selltab : ItemCategory.ARMS, item_slot_size);
                popupState = UI_POPUP_STATE.SELL;
                break;
            case CHAR_MANAGEMENT_TAB.STATUS_INFO:
                if (statusPanel != null)
                    statusPanel.InitStatusInfo(curCharId, true);
                // The reply arrives in Complete_ShowStatusWindow, which refreshes this panel
                // again.
                if (WorldMap_PacketManager.instance != null)
                    WorldMap_PacketManager.instance.SendPacket(new Request_Hero_StatWindow_AllInfos(WorldMap_CM_Protocol.CM_HERO_STATWINDOW_ALLINFOS));
                popupState = UI_POPUP_STATE.STATUS_INFO;
                break;
        }

        // Back handling is registered only when asked for, for a tab with a popup state, and when
        // SupportManager exists.
        if (_isOpenUI && popupState != UI_POPUP_STATE.NONE && SupportManager.instance != null)
            SupportManager.instance.OpenUIPopup(popupState, new EventDelegate(BackButton));
    }

    /// <summary>
    /// The enchant result of one try (also used by the cheats).
    /// </summary>
    public void ShowTap(CHAR_MANAGEMENT_TAB _tab, ITEM_ENCHANT_RESULT _result, bool _isGuard, CommonClass.ItemInfo _before_item, CommonClass.ItemInfo _after_item)
    {
        // CurTap is set even when the panel is null. The enchant panel is not closed here, which
        // is why CloseTapPanel(ENCHANT_RESULT) closes both.
        CurTap = _tab;
        if (_tab == CHAR_MANAGEMENT_TAB.ENCHANT_RESULT && panel_enchantResult != null)
        {
            panel_enchantResult.OpenPopup(_result, _isGuard, _before_item, _after_item);
        }
    }

    private void CloseTapPanel(CHAR_MANAGEMENT_TAB _tab)
    {
        // The bag, the status tab and NONE have no case, so switching away from them closes no
        // panel.
        switch (_tab)
        {
            case CHAR_MANAGEMENT_TAB.REINFORCE:
                if (reinforcePanel != null) reinforcePanel.ClosePopup();
                break;
            case CHAR_MANAGEMENT_TAB.COMBINE:
                if (combinePanel != null) combinePanel.ClosePopup();
                break;
            case CHAR_MANAGEMENT_TAB.EQUIPGEM:
                if (equipGemPanel != null) equipGemPanel.ClosePopup();
                break;
            case CHAR_MANAGEMENT_TAB.ENCHANT:
                if (panel_enchantItem != null) panel_enchantItem.ClosePopup();
                break;
            case CHAR_MANAGEMENT_TAB.ENCHANT_RESULT:
                if (panel_enchantResult != null) panel_enchantResult.ClosePopup();
                if (panel_enchantItem != null) panel_enchantItem.ClosePopup();
                break;
            case CHAR_MANAGEMENT_TAB.TRANSCENDENCE:
            case CHAR_MANAGEMENT_TAB.TRANSCENDENCE_RESULT:
                // The panel's entries (select popup, kind, result) go with it; the result's ClosePopup turns the escape key on again.
                while (SupportManager.instance != null && SupportManager.instance.UI_POPUP_STACK.Count > 0 && IsTranscendenceEntry(SupportManager.instance.UI_POPUP_STACK.Peek()._uiPopupState))
                    SupportManager.instance.CloseUI(1);
                if (panel_transcendenceResult != null) panel_transcendenceResult.ClosePopup();
                if (panel_transcendence != null) panel_transcendence.CloseEvent();
                break;
            case CHAR_MANAGEMENT_TAB.SELL_ITEM:
                if (panel_SellItem != null) panel_SellItem.ClosePopup();
                break;
        }
    }

    /// <summary>
    /// The three popup states that the transcendence panel and its result push.
    /// </summary>
    private static bool IsTranscendenceEntry(UI_POPUP_STATE _state)
    {
        return _state == UI_POPUP_STATE.TRANSCENDENCE_SELECT_POPUP || _state == UI_POPUP_STATE.TRANSCENDENCE || _state == UI_POPUP_STATE.TRANSCENDENCE_RESULT;
    }

    // The status tab's button.
    public void OnClick_StatusInfo()
    {
        ShowTap(CHAR_MANAGEMENT_TAB.STATUS_INFO, true);
    }

    public void GotoCombine()
    {
        ShowTap(CHAR_MANAGEMENT_TAB.COMBINE, true);
    }

    /// <summary>
    /// Potion and buff tutorials open the consumables tab, and the quest tutorial opens weapons.
    /// Any other type does nothing.
    /// </summary>
    public void TutorialItemSetting(TutorialManager.QuestTutorial _type)
    {
        if (SupportManager.instance == null)
            return;

        if (_type == TutorialManager.QuestTutorial.PotionEquip || _type == TutorialManager.QuestTutorial.BuffEquip)
            SupportManager.instance.OpenCharManagement(ItemCategory.CONSUM);
        else if (_type == TutorialManager.QuestTutorial.QuestEquip)
            SupportManager.instance.OpenCharManagement(ItemCategory.ARMS);
    }

    // 튜토리얼 중 가방 스크롤 고정
    public void ScrollVeiwState(bool value)
    {
        // Returns quietly when the bag or its scroll is not built yet.
        if (invenPanel == null || invenPanel.scroll_item == null)
            return;

        UIScrollView scroll = invenPanel.scroll_item.GetScrollViewComponent();
        if (scroll == null)
            return;

        // When locking, the scroll first jumps back to its start so that the tutorial target is in
        // view.
        if (value == false)
            scroll.ResetPosition();

        scroll.enabled = value;
    }

    public GameObject GetItemSlot(ItemSlotSize _size)
    {
        // Any size other than Big gets the small slot.
        return (_size == ItemSlotSize.Big) ? itemSlot_Big : itemSlot_Small;
    }
    #endregion

    #region 팝업
    /// <summary>
    /// An item of the bag was touched: its info, and beside it the item worn on the same part.
    /// </summary>
    public void OpenSelectPopup(CommonClass.ItemInfo _item)
    {
        // A null item changes no state.
        if (_item == null)
            return;

        SelectedItem = _item;
        SelectEquipItem = null;

        // Costumes are compared with the costume set and all other items with the set in view. The
        // worn item is the first of the same item_kind.
        List<CommonClass.ItemInfo> equips = GameItem.instance.GetQuickEquipList(_item.isCostume ? costume_quick_equip : select_quick_equip);
        if (equips != null)
            SelectEquipItem = equips.Find(x => x != null && x.item_kind == _item.item_kind);

        // Example: a worn item shows one EQUIP popup. A bag item with a different item of its kind
        // worn shows COMPARE beside SELECT. Otherwise only SELECT is shown.
        if (_item.isEquip)
        {
            detailPopupState = eITEM_POPUP_TYPE.EQUIP;
            if (equipPopup != null)
                equipPopup.OpenPopupInfo(_item, eITEM_POPUP_TYPE.EQUIP);
        }
        else if (SelectEquipItem != null && SelectEquipItem.unique_id != _item.unique_id)
        {
            detailPopupState = eITEM_POPUP_TYPE.COMPARE;
            if (equipPopup != null)
                equipPopup.OpenPopupInfo(SelectEquipItem, eITEM_POPUP_TYPE.COMPARE);
            if (selectPopup != null)
                selectPopup.OpenPopupInfo(_item, eITEM_POPUP_TYPE.SELECT);
        }
        else
        {
            detailPopupState = eITEM_POPUP_TYPE.SELECT;
            if (selectPopup != null)
                selectPopup.OpenPopupInfo(_item, eITEM_POPUP_TYPE.SELECT);
        }

        // Set for all three layouts, so BackButton closes them before any tab.
        isDetailPopup = true;
    }

    public void CloseSelectPopup()
    {
        if (selectPopup != null)
            selectPopup.ClosePopupInfo();

        isDetailPopup = false;
    }

    public void CloseEquipPopup()
    {
        if (equipPopup != null)
            equipPopup.ClosePopupInfo();

        isDetailPopup = false;
    }

    private void CloseDetailPopups()
    {
        // Both popups close whichever layout is open, and isDetailPopup ends up false.
        CloseSelectPopup();
        CloseEquipPopup();
    }

    // The popup that sent the last equip request (detailPopupState).
    private UI_PopupItemInfo GetDetailPopup()
    {
        // COMPARE, EQUIP and NONE all map to the equip popup. Only SELECT maps to the select
        // popup.
        if (detailPopupState == eITEM_POPUP_TYPE.SELECT)
            return selectPopup;

        return equipPopup;
    }

    public void OpenEtcItemPopup(CommonClass.ItemInfo _item)
    {
        // SelectedItem is replaced even when the popup reference is null.
        SelectedItem = _item;
        if (etcItemPopup != null)
            etcItemPopup.OpenPopup(_item);
    }

    public void CloseEtcItemPopup()
    {
        if (etcItemPopup != null)
            etcItemPopup.ClosePopup();
    }

    public void OpenSellCostItem(ItemCategory _category, CommonClass.ItemInfo _item)
    {
        // Remembered for the sell panel, whose reply is handled in Complete_SellCostItem_MMO.
        SelectedCostItem = _item;
        if (sellCostItemPanel != null)
            sellCostItemPanel.OpenPopup(_category, _item);
    }

    public void CloseSellCostItem()
    {
        if (sellCostItemPanel != null)
            sellCostItemPanel.ClosePopup();
    }

    public void OpenUpgradeCostItemPopup(CommonClass.ItemInfo _item)
    {
        // A null item leaves SelectedItem unchanged.
        if (_item == null)
            return;

        SelectedItem = _item;
        if (upgradeCostItemPopup != null)
            upgradeCostItemPopup.OpenPopup(_item.item_category, _item);
    }

    public void CloseUpgradeCostItemPopup()
    {
        if (upgradeCostItemPopup != null)
            upgradeCostItemPopup.ClosePopup();
    }

    public void OpenBuyInvenPopup()
    {
        if (buyInvenBagPopup == null)
            return;

        // The bag data is set before the popup opens, so it shows the current bag size.
        buyInvenBagPopup.SetInventory();
        buyInvenBagPopup.OpenPopup();
    }
    #endregion

    #region 다중 선택
    public void AddMultiSelectItem(CommonClass.ItemInfo _item)
    {
        // Null items and items already selected are ignored, so the list never holds an item
        // twice.
        if (_item == null || listMultiSelectedItems.Contains(_item))
            return;

        listMultiSelectedItems.Add(_item);
    }

    public void SubtractMultiSelectItem(CommonClass.ItemInfo _item)
    {
        // Removing an item that is not in the list does nothing.
        listMultiSelectedItems.Remove(_item);
    }

    public void ClearMultiSelectItem()
    {
        listMultiSelectedItems.Clear();
    }

    public CommonClass.ItemInfo GetMultiSelectItem(int _index)
    {
        // An index out of range returns null instead of throwing.
        if (_index < 0 || _index >= listMultiSelectedItems.Count)
            return null;

        return listMultiSelectedItems[_index];
    }
    #endregion

    #region 정렬
    public ItemSortType GetSortType(ItemCategory _category)
    {
        ItemSortType sortType;
        if (dic_sortType.TryGetValue(_category, out sortType))
            return sortType;

        return ItemSortType.BASIC;
    }

    /// <summary>
    /// Equipment cycles basic - grade - level, other items basic - grade - amount.
    /// </summary>
    public void ChangeNextSortType(ItemCategory _category)
    {
        // The weapon, armour, accessory and costume categories count as equipment and sort by
        // level. All others sort by amount.
        bool isEquip = _category == ItemCategory.ARMS || _category == ItemCategory.PROTECTOR || _category == ItemCategory.ACCESSORY
            || _category == ItemCategory.COSTUME_ARMS || _category == ItemCategory.COSTUME_HEAD || _category == ItemCategory.COSTUME_ARMOR || _category == ItemCategory.COSTUME_CLOAK;

        ItemSortType next;
        // Example: a fresh weapon tab goes BASIC, GRADE, LEVEL, BASIC. A consumables tab set to
        // GRADE goes to AMOUNT, and any other type such as ID returns to BASIC.
        switch (GetSortType(_category))
        {
            case ItemSortType.BASIC:
                next = ItemSortType.GRADE;
                break;
            case ItemSortType.GRADE:
                next = isEquip ? ItemSortType.LEVEL : ItemSortType.AMOUNT;
                break;
            default:
                next = ItemSortType.BASIC;
                break;
        }

        dic_sortType[_category] = next;
    }

    public void ActivateSortPopup(ItemSortType _type)
    {
        if (sortPopup != null)
            sortPopup.ActivePopup(_type);
    }

    /// <summary>
    /// The items of a category, sorted the way the category is set to.
    /// </summary>
    public List<CommonClass.ItemInfo> SortListData(int _category)
    {
        // Sorting works on a new list, so the list GameItem returned keeps its order.
        List<CommonClass.ItemInfo> list = new List<CommonClass.ItemInfo>();
        List<CommonClass.ItemInfo> items = GameItem.instance.GetFindItem_Category(_category);
        if (items != null)
            list.AddRange(items);

        // The int category is cast straight to ItemCategory, so it must hold a value of that enum.
        return ExecuteSort((ItemCategory)_category, GetSortType((ItemCategory)_category), list);
    }

    public List<CommonClass.ItemInfo> ExecuteSort(ItemCategory _category, ItemSortType _sort_type, List<CommonClass.ItemInfo> _list)
    {
        // Sorts the given list in place and returns it. A null list returns null.
        if (_list == null)
            return null;

        GameItem gameItem = GameItem.instance;
        switch (_sort_type)
        {
            // ID is reached only when a caller passes it, never through ChangeNextSortType.
            case ItemSortType.ID:
                _list.Sort((l, r) => gameItem.CompareItem_ID(l, r));
                break;
            case ItemSortType.GRADE:
                _list.Sort((l, r) => gameItem.CompareItem_Grade(l, r));
                break;
            case ItemSortType.LEVEL:
                _list.Sort((l, r) => gameItem.CompareItem_Level(l, r));
                break;
            case ItemSortType.AMOUNT:
                _list.Sort((l, r) => gameItem.CompareItem_Amount(l, r));
                break;
            // BASIC, NONE and any other value use GameItem.CompareItem.
            default:
                _list.Sort((l, r) => gameItem.CompareItem(l, r));
                break;
        }

        return _list;
    }

    /// <summary>
    /// The best item of a kind in the bag for this character, when it is better than the one
    /// worn in the set (auto equip); null when nothing is better.
    /// </summary>
    public CommonClass.ItemInfo Find_HighRankItem(int _equip_set, ItemKind _kind)
    {
        // The player's level filters out items whose limit_lv is higher.
        int level = NetworkData.UserInfo.instance.GetLevel();
        List<CommonClass.ItemInfo> items = GameItem.instance.GetFindItems_Kind(_kind, true);

        CommonClass.ItemInfo best = null;
        // The search starts from the item of this kind worn in the set, so only bag items that
        // beat it are returned.
        List<CommonClass.ItemInfo> equips = GameItem.instance.GetQuickEquipList(_equip_set);
        if (equips != null)
            best = equips.Find(x => x != null && x.item_kind == _kind);

        CommonClass.ItemInfo found = null;
        // No bag items of the kind gives null, even when something is worn.
        if (items == null)
            return null;

        for (int i = 0; i < items.Count; i++)
        {
            CommonClass.ItemInfo item = items[i];
            // Costumes, items without equipment data, items for another job and items above the
            // player's level are never chosen.
            if (item == null || item.equip_item == null || item.isCostume)
                continue;
            if (item.equip_job != curCharId || item.limit_lv > level)
                continue;

            // Strictly greater wins, so ties keep the earlier item. Example: worn 120, bag 100,
            // 150 and 150 returns the first 150. With nothing worn, the first eligible item wins
            // even at 0.
            if (best == null || GetMainAbilityValue(item) > GetMainAbilityValue(best))
            {
                best = item;
                found = item;
            }
        }

        return found;
    }

    private float GetMainAbilityValue(CommonClass.ItemInfo _item)
    {
        // An item without a main ability counts as 0.
        if (_item == null || _item.equip_item == null || _item.equip_item.MainAbility == null)
            return 0f;

        return _item.equip_item.MainAbility.Value;
    }
    #endregion

    #region 갱신
    private void RefreshInventory()
    {
        // Nothing is redrawn while the screen is closed.
        if (IsInventory == false)
            return;

        if (invenPanel != null)
            invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);

        TopInfoSetting();
    }

    // The equipment panel shows the set a reply changed (the costume set in the costume view), else the selected set.
    private void RefreshEquip(int _equip_set = -1)
    {
        // Example: no argument or -1 shows select_quick_equip, and a costume reply for set 7 shows
        // set 7.
        if (IsInventory == false || equipPanel == null)
            return;

        equipPanel.UpdateEquipItems(_equip_set < 0 ? select_quick_equip : _equip_set);
        // The model is rebuilt from the character's current equip info after the slots are
        // updated.
        equipPanel.UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
    }

    // Sets the amount of a stacked item, removing it at 0 and adding it when it is new.
    private CommonClass.ItemInfo SetCostItemAmount(int _item_id, int _amount)
    {
        // An id of 0 or below means the reply carried no item, so nothing changes.
        if (_item_id <= 0)
            return null;

        // Example: a new id with amount 5 is added with 5. An owned one with 0 is removed and
        // gives null. An owned one with 3 is set to 3.
        CommonClass.ItemInfo item = GameItem.instance.GetFirstFindMaterialItem(_item_id);
        if (item == null)
        {
            if (_amount <= 0)
                return null;

            // A new amount of 0 or below creates nothing.
            item = new CommonClass.ItemInfo((int)GameItem.instance.GetItemType_ProductType(_item_id), _item_id, _item_id, _amount);
            GameItem.instance.AddInventoryItemData(item);
            return item;
        }

        if (_amount <= 0)
        {
            GameItem.instance.RemoveInventoryItemData(item);
            return null;
        }

        item.item_amount = _amount;
        return item;
    }

    private void RemoveItems(ulong[] _items)
    {
        // Zero entries are skipped, so unused material slots of a reply remove nothing.
        if (_items == null)
            return;

        for (int i = 0; i < _items.Length; i++)
        {
            if (_items[i] != 0)
                GameItem.instance.RemoveInventoryItemData((long)_items[i]);
        }
    }

    private void RemoveItems(List<ulong> _items)
    {
        if (_items == null)
            return;

        // Copies to an array and reuses the array path.
        RemoveItems(_items.ToArray());
    }

    public void UpdateMineExp()
    {
        // Only the open status tab redraws.
        if (IsInventory && CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO && statusPanel != null)
            statusPanel.UpdateStatusInfo();
    }

    public void Complete_ExpendInven()
    {
        // The purchase popup closes before the bag redraws with its new size.
        if (buyInvenBagPopup != null)
            buyInvenBagPopup.ClosePopup();

        RefreshInventory();
    }

    /// <summary>
    /// Only the bag redraws.
    /// </summary>
    public void Complete_EquipPotion(int _item_id)
    {
        RefreshInventory();
    }

    public void Complete_UnEquipPotion()
    {
        RefreshInventory();
    }

    public void RefreshLockState(Receive_Inven_Equip_ItemLock _packet)
    {
        // The cached item is updated first, then both popups, then the bag. Any nonzero itemLock
        // means locked.
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.itemIndex);
        if (item != null)
            item.isLock = _packet.itemLock != 0;

        if (selectPopup != null)
            selectPopup.RefreshLockState((long)_packet.itemIndex, _packet.itemLock);
        if (equipPopup != null)
            equipPopup.RefreshLockState((long)_packet.itemIndex, _packet.itemLock);

        RefreshInventory();
    }
    #endregion

    #region 스탯
    public void Complete_ShowStatusWindow(Receive_Hero_StatWindow_AllInfos _packet)
    {
        // The hero's own stats (101-104: base and spent points), which the status tab's reset compares with the table's base.
        List<StatV> stats = NetworkData.UserInfo.instance.Character.Stats;
        // Stats is rebuilt before playerStatusDatas.Activate is called. The four user_select_stat
        // entries are added in index order 0 to 3.
        stats.Clear();
        stats.Add(new StatV(101, _packet.info.strength + _packet.info.user_select_stat[0]));
        stats.Add(new StatV(102, _packet.info.dexterity + _packet.info.user_select_stat[1]));
        stats.Add(new StatV(103, _packet.info.intelligence + _packet.info.user_select_stat[2]));
        stats.Add(new StatV(104, _packet.info.vital + _packet.info.user_select_stat[3]));

        NetworkData.UserInfo.instance.playerStatusDatas.Activate(_packet, NetworkData.UserInfo.instance.Character);

        // The panel redraws only when the status tab is the one open.
        if (IsInventory && CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO && statusPanel != null)
            statusPanel.UpdateStatusUp(curCharId, true);
    }

    public void Complete_Stat_Info_MMO(Receive_Hero_Stat_Info _packet)
    {
        // The stat-point notice is on exactly when points remain.
        NetworkData.UserInfo.instance.Character.StatPoint = (int)_packet.remain_point;

        if (SupportManager.instance != null)
            SupportManager.instance.SetNoticeStatPoint(_packet.remain_point > 0);

        if (IsInventory && CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO && statusPanel != null)
            statusPanel.UpdateStatusInfo();
    }

    // 스탯 초기화: 모든 포인트가 남은 포인트가 된다.
    public void Complete_ChangeStat_MMO(Receive_Hero_Stat_Reset _packet)
    {
        // Example: a reset with all_point 20 leaves 20 points to spend.
        NetworkData.UserInfo.instance.Character.StatPoint = (int)_packet.all_point;
        CompleteChangeStat();
    }

    public void Complete_ChangeStat_MMO(Receive_Hero_Stat_Set _packet)
    {
        NetworkData.UserInfo.instance.Character.StatPoint = (int)_packet.remain_point;
        CompleteChangeStat();
    }

    // The new stats come with the stat window infos, which the status tab then shows.
    private void CompleteChangeStat()
    {
        // Sets the notice, then asks for the stat window. Its reply lands in
        // Complete_ShowStatusWindow.
        if (SupportManager.instance != null)
            SupportManager.instance.SetNoticeStatPoint(NetworkData.UserInfo.instance.Character.StatPoint > 0);

        if (WorldMap_PacketManager.instance != null)
            WorldMap_PacketManager.instance.SendPacket(new Request_Hero_StatWindow_AllInfos(WorldMap_CM_Protocol.CM_HERO_STATWINDOW_ALLINFOS));
    }
    #endregion

    #region 장착
    public void Complete_Equip(Receive_Equip_Equip _packet)
    {
        // The item that was worn in the same part of that set is taken out before the new one is
        // put in. An unknown item changes no set.
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        if (item != null)
        {
            GameItem.instance.RemoveQuickEquipItem_PartType(_packet.info.equip_set, _packet.info.equip_type);
            GameItem.instance.SetQuickEquipItemData(_packet.info.equip_set, item);
        }

        // The popup finishes the request only when an EQUIP request is pending. Otherwise the bag
        // is simply refreshed.
        if (IsInventory)
        {
            RefreshEquip(_packet.info.equip_set);
            UI_PopupItemInfo popup = GetDetailPopup();
            if (popup != null && sendType == eINVEN_PACKET_SEND_TYPE.EQUIP)
                NetworkComplete(popup);
            else
                RefreshInventory();
        }
    }

    // The popup that sent the request finishes it; the request is then done.
    private void NetworkComplete(UI_PopupItemInfo _popup)
    {
        // sendType is cleared before the popup runs, so the popup sees the kind it asked for while
        // the controller is already idle.
        eINVEN_PACKET_SEND_TYPE type = sendType;
        sendType = eINVEN_PACKET_SEND_TYPE.NONE;
        _popup.NetworkComplete(type);
    }

    public void Complete_UnEquip(Receive_EquipItem_UnEquip _packet)
    {
        // The part is emptied even when the screen is closed.
        GameItem.instance.RemoveQuickEquipItem_PartType(_packet.info.equip_set, _packet.info.equip_type);

        if (IsInventory)
        {
            RefreshEquip(_packet.info.equip_set);
            UI_PopupItemInfo popup = GetDetailPopup();
            // Mirrors Complete_Equip, matching the TAKEOFF request.
            if (popup != null && sendType == eINVEN_PACKET_SEND_TYPE.TAKEOFF)
                NetworkComplete(popup);
            else
                RefreshInventory();
        }
    }

    public void Complete_AutoEquip_MMO(Receive_Equip_AutoEquip _packet)
    {
        // Each nonzero index that is found in the bag is put into the set. No part is emptied
        // first here.
        if (_packet.info.item_DB_index != null)
        {
            for (int i = 0; i < _packet.info.item_DB_index.Length; i++)
            {
                if (_packet.info.item_DB_index[i] == 0)
                    continue;

                CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index[i]);
                if (item != null)
                    GameItem.instance.SetQuickEquipItemData(_packet.info.equip_set, item);
            }
        }

        listAutoEquipList.Clear();

        // Without an argument, the set in view is redrawn.
        RefreshEquip();
        RefreshInventory();
    }

    public void Complete_EquipSet_Change_MMO(Receive_EquipItem_Set_Change _packet)
    {
        // The old set index is read from UserInfo before select_quick_equip moves to the new one.
        int before = NetworkData.UserInfo.instance.GetQuickEquipSlotIndex();
        GameItem.instance.ChangeQuickSlotData(before, _packet.equip_set);
        select_quick_equip = _packet.equip_set;

        if (IsInventory && equipPanel != null)
        {
            equipPanel.UpdateCharEquipData(select_quick_equip);
            equipPanel.UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
        }

        // RefreshInventory does nothing itself while the screen is closed.
        RefreshInventory();
    }

    public void Complete_ShowCostume(Receive_Inven_Costume_Setting_Change _packet)
    {
        // The costume view flag is stored for the slot before the panel and the model redraw.
        NetworkData.UserInfo.instance.Character.SetCostumeView(_packet.nSlotId, _packet.nShow);

        if (IsInventory && equipPanel != null)
        {
            equipPanel.UpdateShowCostume(_packet.nSlotId, _packet.nShow);
            equipPanel.UpdateMesh(NetworkData.UserInfo.instance.Character.GetCurrentCharEquipInfo());
        }
    }
    #endregion

    #region 사용, 판매
    public void Complete_UseItem(Receive_Item_Use _packet, bool _isCountItem)
    {
        // item_value is the amount left, handed to SetCostItemAmount, so 0 removes the stack.
        SetCostItemAmount((int)_packet.itemID, (int)_packet.item_value);
        CompleteUseItem();
    }

    public void Complete_UseItem(Receive_Inven_Count_Use _packet, bool _isCountItem)
    {
        // item_final_qty is the amount left after the use.
        SetCostItemAmount((int)_packet.info.item_id, _packet.info.item_final_qty);
        CompleteUseItem();
    }

    private void CompleteUseItem()
    {
        if (IsInventory == false)
            return;

        // The etc popup closes because its item may be gone.
        CloseEtcItemPopup();
        RefreshInventory();
    }

    public void Complete_SellItem_MMO(Receive_Inven_Equip_SellItem _packet)
    {
        // Sold equipment is removed by database index.
        RemoveItems(_packet.item_list);
        CompleteSell();
    }

    public void Complete_SellSkillSecretBook_MMO(Receive_Inven_SkillBook_SellItem _packet)
    {
        RemoveItems(_packet.item_list);
        CompleteSell();
    }

    public void Complete_SellCostItem_MMO(Receive_Inven_Count_SellItem _packet)
    {
        // The stack gets its remaining amount, then both cost panels close.
        SetCostItemAmount((int)_packet.info.item_id, _packet.info.item_value);
        CloseSellCostItem();
        CloseUpgradeCostItemPopup();
        CompleteSell();
    }

    private void CompleteSell()
    {
        // The selection is dropped even when the screen is closed.
        ClearMultiSelectItem();

        if (IsInventory == false)
            return;

        CloseDetailPopups();
        CloseEtcItemPopup();

        // The open sell tab reloads its list after the removal.
        if (CurTap == CHAR_MANAGEMENT_TAB.SELL_ITEM && panel_SellItem != null)
            panel_SellItem.UpdateSellItem();

        RefreshInventory();
    }
    #endregion

    #region 대장간
    public void Complete_ReinforceItem_MMO(Receive_Inven_Equip_LevelUp _packet)
    {
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        if (item != null)
        {
            // Level and experience come straight from the reply.
            item.level = _packet.info.item_level;
            item.item_exp = (int)_packet.info.item_exp;
        }

        // The consumed materials leave the bag.
        RemoveItems(_packet.info.resourceItem_DB_index);
        ClearMultiSelectItem();

        if (IsInventory && item != null)
        {
            // SelectedItem points at the updated item, so the reinforce panel keeps working on it.
            SelectedItem = item;
            if (CurTap == CHAR_MANAGEMENT_TAB.REINFORCE && reinforcePanel != null)
                reinforcePanel.UpdateReinforceInven(item);
        }

        // Both refreshes run because the item may be worn.
        RefreshEquip();
        RefreshInventory();
    }

    public void Complete_CombineEquipItem_MMO(Receive_Inven_Equip_Upgrade _packet)
    {
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        if (item != null)
        {
            // A successful combine changes the item's table id.
            item.table_id = (int)_packet.info.item_new_index;

            // 합성으로 붙은 랜덤 옵션
            CSPACKET_INVEN_EQUIP_OPTION option = _packet.info.item_option;
            // An option_id of 0 means the combine added no option.
            if (option.option_id > 0 && item.equip_item != null)
                SetRandomOption(item.equip_item, option);
        }

        RemoveItems(_packet.info.resourceItem_DB_index);
        // The stone's remaining amount is set, removing the stack at 0.
        SetCostItemAmount((int)_packet.info.upgradeStoneItem_id, _packet.info.upgradeStoneItem_value);
        ClearMultiSelectItem();

        if (IsInventory && item != null)
        {
            SelectedItem = item;
            if (CurTap == CHAR_MANAGEMENT_TAB.COMBINE && combinePanel != null)
                combinePanel.UpdateCombine(item);
        }

        RefreshEquip();
        RefreshInventory();
    }

    public void Complete_EquipGem_MMO(Receive_Inven_Equip_Jewel_Mount _packet)
    {
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        // The gem is written into the given slot of the item.
        if (item != null)
            item.EquipItem_SetGem((int)_packet.info.jewel_item_id, _packet.info.jewel_slot);

        // jewel_item_qty: the gems of this kind left in the bag
        SetCostItemAmount((int)_packet.info.jewel_item_id, _packet.info.jewel_item_qty);
        CompleteGem(item);
    }

    public void Complete_RemoveGem_MMO(Receive_Inven_Equip_Jewel_UnMount _packet)
    {
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        // Only the slot is cleared. The gem's bag amount is not changed here.
        if (item != null)
            item.EquipItem_RemoveGem(_packet.info.jewel_slot);

        CompleteGem(item);
    }

    private void CompleteGem(CommonClass.ItemInfo _item)
    {
        // Shared by mount and unmount: drops the selection, points SelectedItem at the item and
        // redraws the gem tab when it is open.
        ClearMultiSelectItem();

        if (IsInventory && _item != null)
        {
            SelectedItem = _item;
            if (CurTap == CHAR_MANAGEMENT_TAB.EQUIPGEM && equipGemPanel != null)
                equipGemPanel.UpdateEquipGem(_item);
        }

        RefreshInventory();
    }

    public void Complete_ChangeRandomOption_MMO(Receive_Inven_Equip_Option_Change _packet)
    {
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        // Options with id 0 are skipped, and the others are written by slot.
        if (item != null && item.equip_item != null && _packet.info.option != null)
        {
            for (int i = 0; i < _packet.info.option.Length; i++)
            {
                if (_packet.info.option[i].option_id > 0)
                    SetRandomOption(item.equip_item, _packet.info.option[i]);
            }
        }

        if (IsInventory == false)
            return;

        // A pending reroll request goes to its popup. Otherwise the option panel shows the item's
        // new RandomAbility list.
        UI_PopupItemInfo popup = GetDetailPopup();
        if (popup != null && sendType == eINVEN_PACKET_SEND_TYPE.CHANGE_RANDOMOPTION)
            NetworkComplete(popup);
        else if (panel_itemChangeOption != null && item != null && item.equip_item != null)
            panel_itemChangeOption.UpdateOptionData(item.equip_item.RandomAbility);

        RefreshInventory();
    }

    // The option of a slot (RStatV.Extra holds the slot) is replaced, or added.
    private void SetRandomOption(BaseEquipItem _equip, CSPACKET_INVEN_EQUIP_OPTION _option)
    {
        // A null list is created before the lookup.
        if (_equip.RandomAbility == null)
            _equip.RandomAbility = new List<RStatV>();

        // Example: option_slot 2 overwrites the entry whose Extra is 2. With no such entry, a new
        // one is added carrying slot 2.
        RStatV stat = _equip.RandomAbility.Find(x => x.Extra == _option.option_slot);
        if (stat != null)
        {
            stat.ID = _option.option_id;
            stat.Value = _option.option_value;
        }
        else
        {
            _equip.RandomAbility.Add(new RStatV(_option.option_id, _option.option_value, _option.option_slot));
        }
    }

    public void Complete_EnchantItem_MMO(Receive_Inven_Equip_Enchant _packet)
    {
        // result_type is cast to the result enum, and any nonzero guard means guarded.
        ITEM_ENCHANT_RESULT result = (ITEM_ENCHANT_RESULT)_packet.info.result_type;
        bool isGuard = _packet.info.guard != 0;

        CommonClass.ItemInfo after = GameItem.instance.GetInventoryItem((long)_packet.info.item_DB_index);
        // The copy is taken before the level changes, and its old level is then set from the reply
        // for the before/after view.
        CommonClass.ItemInfo before = (after != null) ? new CommonClass.ItemInfo(after) : null;

        if (after != null && after.equip_item != null)
        {
            if (before != null && before.equip_item != null)
                before.equip_item.enchant_level = _packet.info.old_enchant_level;

            after.equip_item.enchant_level = _packet.info.new_enchant_level;

            // An unguarded great failure breaks the item.
            if (result == ITEM_ENCHANT_RESULT.PERFECT_FAIL && isGuard == false)
            {
                // The broken item leaves the bag and the result shows no after item.
                GameItem.instance.RemoveInventoryItemData(after);
                after = null;
            }
        }

        // SelectedItem becomes null when the item broke.
        SelectedItem = after;

        if (IsInventory)
        {
            // Opens the result over the enchant panel and redraws the currency, since the try may
            // have cost gold.
            ShowTap(CHAR_MANAGEMENT_TAB.ENCHANT_RESULT, result, isGuard, before, after);
            TopInfoSetting();
        }

        // RefreshEquip checks IsInventory itself.
        RefreshEquip();
    }

    public void Complete_TranscendenceItem_MMO(Receive_Inven_Item_Transcend _packet)
    {
        // The panel's kind decides how the reply is read. It falls back to SELECT when there is no
        // panel.
        Transcendence_Type type = (panel_transcendence != null) ? panel_transcendence.transcendenceType : Transcendence_Type.SELECT;

        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.nItemDBIndex);
        CommonClass.ItemInfo before = (item != null) ? new CommonClass.ItemInfo(item) : null;

        // Only an nResult of 1 changes the item. Any other result leaves it as it was.
        if (_packet.nResult == 1 && item != null && item.equip_item != null)
        {
            if (type == Transcendence_Type.OPTION && _packet.nAddOptionId > 0)
            {
                if (item.equip_item.RandomAbility == null)
                    item.equip_item.RandomAbility = new List<RStatV>();

                // The new option's slot is the current count. Example: an item with 2 options gets
                // slot 2.
                item.equip_item.RandomAbility.Add(new RStatV((int)_packet.nAddOptionId, _packet.nAddOptionValue, item.equip_item.RandomAbility.Count));
            }
            else if (type == Transcendence_Type.GEMSOCKET)
            {
                if (item.equip_item.Jewels == null)
                    item.equip_item.Jewels = new List<VInfoInt>();

                // Pads the jewel list with empty entries up to nSocketCount, then stores that
                // count as QualityGrade.
                while (item.equip_item.Jewels.Count < (int)_packet.nSocketCount)
                    item.equip_item.Jewels.Add(new VInfoInt(0, 0));
                item.equip_item.QualityGrade = (int)_packet.nSocketCount;
            }
        }

        // The material is removed whatever the result.
        GameItem.instance.RemoveInventoryItemData((long)_packet.nMaterialItemDBIndex);
        CompleteTranscendence(_packet.nResult, before, (int)_packet.nAddOptionId, (int)_packet.nAddOptionValue, (int)_packet.nSocketCount, type, item);
    }

    public void Complete_TranscendenceItem_Enchant_MMO(Receive_Inven_Item_Transcend_Enchant _packet)
    {
        CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem((long)_packet.nItemDBIndex);
        CommonClass.ItemInfo before = (item != null) ? new CommonClass.ItemInfo(item) : null;

        // A success stores the final enchant level.
        if (_packet.nResult == 1 && item != null && item.equip_item != null)
            item.equip_item.enchant_level = _packet.nFinalEnchantLevel;

        GameItem.instance.RemoveInventoryItemData((long)_packet.nMaterialItemDBIndex);
        CompleteTranscendence(_packet.nResult, before, 0, 0, 0, Transcendence_Type.ENCHANT, item);
    }

    private void CompleteTranscendence(int _result, CommonClass.ItemInfo _before, int _add_option_id, int _add_option_value, int _socket_count, Transcendence_Type _type, CommonClass.ItemInfo _after)
    {
        // The selection is dropped and SelectedItem follows the item even when the screen is
        // closed.
        ClearMultiSelectItem();
        SelectedItem = _after;

        if (IsInventory == false)
            return;

        // The tab is marked as the result, which CloseTapPanel closes together with the
        // transcendence entries.
        CurTap = CHAR_MANAGEMENT_TAB.TRANSCENDENCE_RESULT;
        // The result needs the before copy, so an unknown item shows no result popup.
        if (panel_transcendenceResult != null && _before != null)
            panel_transcendenceResult.OpenPopup(_result, _before, _add_option_id, _add_option_value, _socket_count, _type, _after);

        RefreshEquip();
        RefreshInventory();
    }

    public void Complete_UpgradeCostItem_MMO(Receive_Inven_Count_UpgradeItem_Combine _packet)
    {
        // The source stack is updated first, then the created stack, which is added when new.
        SetCostItemAmount((int)_packet.info.item_id, _packet.info.item_value);
        CommonClass.ItemInfo newItem = SetCostItemAmount((int)_packet.info.new_item_id, _packet.info.new_item_value);
        ClearMultiSelectItem();

        if (IsInventory == false)
            return;

        // The upgrade popup switches to the created item only when that item exists.
        if (newItem != null && upgradeCostItemPopup != null)
            upgradeCostItemPopup.UpdateUpgradeCostItem(newItem);

        RefreshInventory();
    }
    #endregion
}
