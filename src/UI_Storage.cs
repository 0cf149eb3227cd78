#define ENABLE_LOGS2

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using MMO;

public class UI_Storage : MonoBehaviour
{
    #region UI 변수
    public UILabel[] TopLabel;
    enum TOP_LABEL
    {
        GOLD,
        DIA,
        DIA2,
        PVP
    }

    public UILabel[] Lables;

    public UI_PanelBuyInvenBag buyInvenPopup;
    
    #region UI : InvenView 변수
    public UI_InvenTap invenTabCom;

    public CUIListView invenlistView;

    public UILabel[] InvenTabCountLabel;

    public UIButton btn_changeSlotSize;

    public UILabel lbInvenCount;
    #endregion

    #region UI : StorageView 변수
    public UILabel StorageGoldLabel;

    public UI_InvenTap storageTabCom;

    public CUIListView storagelistView;

    public UILabel[] storageTabCountLabel;

    public UIButton btn_changeStorageSlotSize;

    public UILabel lbStorageCount;

    public UILabel StorageEmptyLabel;

    #endregion

    #region UI : CountPopup변수
    public GameObject CountPopup = null;

    public UILabel CountPopupTitle = null;

    public UILabel CountPopupItemName = null;

    public UILabel CountPopupInfo = null;

    public UILabel CountPopupItemCount = null;

    public GameObject CountPopupItem_Parent = null;

    public UISlider slider = null;

    public UILabel ButtonLabel = null;

    public UIButton CountPopupBtnCom = null;

    public UIButton MinButton = null;

    public UIButton MaxButton = null;

    #endregion
    #endregion

    #region 변수
    private ItemSlotSize curSlotSize;
    private ItemCategory curInventabType;
    private List<CommonClass.ItemInfo> listInvenInfo = new List<CommonClass.ItemInfo>();
    private int curInvenItemAmount = 0;
    private int userInvenSize = 0;

    private bool InvenFirstOpen = true;
    private bool StorageFirstOpen = true;

    private List<CommonClass.ItemInfo> listStorageInfo = new List<CommonClass.ItemInfo>();
    private ulong StorageGold = 0;
    private ushort MaxStorageSize = 0;
    private int CurStorageCount = 0;

    private Dictionary<int, List<CommonClass.ItemInfo>> dicCategoryItems = new Dictionary<int, List<CommonClass.ItemInfo>>();

    private GameObject ItemClone_Big = null;
    private GameObject ItemClone_Small = null;

    private bool IsItemCountPopup = false;
    private enum COUNT_POPUP_TYPE
    {
        GOLD_KEEP,
        GOLD_TAKE,
        ITEM_KEEP,
        ITEM_TAKE
    }

    private UI_ItemObjectSlot item_slot = null;
    private ulong curAmount = 0;
    private ulong possibleAmount = 0;
    private COUNT_POPUP_TYPE currPopupType = COUNT_POPUP_TYPE.GOLD_KEEP;
    private int CountItemId = 0;
    #endregion


    #region 상태
    private enum CommonState
    {
        Default
    }
    #endregion

    private void Update()
    {
        if (IsItemCountPopup)
        {
            UpdateSlider();
        }
    }

    private void OnDestroy()
    {
        Termi();
    }

    public bool Init(Receive_Awarehouse_Item_Info data)
    {
        EventSetting();
        SlotResourceSetting();
        TopInfoSetting();
        DescriptSetting();

#if ENABLE_LOGS
        Debug.LogError("UI_Storage - Init");
#endif

        if (!NetDataSetting(data))
        {
            LogMgr.Log(LogEnum.Default, "UI_Storage - Init - NetDataSetting Error");
            return false;
        }

        curInventabType = ItemCategory.ARMS;
        StorageSetting();
        if (!InvenDataSetting())
        {
            LogMgr.Log(LogEnum.Default, "UI_Storage - Init - InvenDataSetting Error");
            return false;
        }

#if ENABLE_LOGS
        Debug.LogError("UI_Storage - Init - End!!");
#endif

        SupportManager.instance.OpenUI(UI_STATE.STORAGE,
                                        new EventDelegate(CloseEvnet));

        EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(EventTable.ID.POPUP_STATE_CHANGE_POPUPAREANAME,
                                                                            EventManager.eEventDisseminate.None).event_param.param = false;

        return true;
    }

    private void SlotResourceSetting()
    {
        GameObject obj_big_clone = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Big", false) as GameObject;
        if (obj_big_clone != null)
        {
            ItemClone_Big = Object.Instantiate(obj_big_clone) as GameObject;
            if (ItemClone_Big != null)
            {
                ItemClone_Big.SetActive(false);
                ItemClone_Big.transform.parent = transform;
            }
        }

        GameObject obj_small_clone = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CharacterManagement/ItemObjectSlot_Small", false) as GameObject;
        if (obj_small_clone != null)
        {
            ItemClone_Small = Object.Instantiate(obj_small_clone) as GameObject;
            if (ItemClone_Small != null)
            {
                ItemClone_Small.SetActive(false);
                ItemClone_Small.transform.parent = transform;
            }
        }
    }

    private bool NetDataSetting(Receive_Awarehouse_Item_Info data)
    {
        for (int i = 0; i < data.nEquipItemCount; i++)
        {
            AddStorageItemData(new CommonClass.ItemInfo(data.listEquipItems[i]));
        }
        for (int i = 0; i < data.nCountItemCount; i++)
        {
            AddStorageItemData(new CommonClass.ItemInfo(data.listCountItems[i]));
        }
        for (int i = 0; i < data.nSkillBookItemCount; i++)
        {
            AddStorageItemData(new CommonClass.ItemInfo(data.listSkillBookItems[i]));
        }
        StorageGold = data.nAwarhouseGold;
        MaxStorageSize = data.nAwrehouseSize;
        CurStorageCount = data.nEquipItemCount + data.nCountItemCount + data.nSkillBookItemCount;
        
        return true;
    }

    private bool InvenDataSetting()
    {
        InvenSetting();
        return true;
    }

    private void EventSetting()
    {
        EventManager.instance.CreateEventState(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, (int)CommonState.Default, new EventManager.SetState(() =>
        {
            return true;
        }));

        EventManager.EventObject evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_GOLD_KEEP, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, GoldKeepSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_GOLD_TAKE, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, GoldTakeSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_EQUIP_KEEP, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, EquipKeepSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_EQUIP_TAKE, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, EquipTakeSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_ITEM_KEEP, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, CountItemKeepSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_ITEM_TAKE, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, CountItemTakeSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_SKILLBOOK_KEEP, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, SkillBookKeepSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_SKILLBOOK_TAKE, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, SkillBookTakeSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_SLOT_BUY, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, SlotBuySuccess);
        
        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.RECV_ITEM_CONSUME, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, CountItemQtyChanged);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.UPDATE_INVENTORY_SUCCESS, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, UpdateInventorySuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.INVENTORY_SLOT_CLICK, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, InventorySlotClickSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.STORAGE_SLOT_CLICK, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, StorageSlotClickSuccess);

        evt_recv = EventManager.instance.CreateEventObject(EventTable.ID.UPDATE_INVEN_SIZE, gameObject);
        evt_recv.SetEventFunc(typeof(UI_Storage).GetHashCode(), (int)CommonState.Default, UpdateInventorySize);
    }

    private void Termi()
    {
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_GOLD_KEEP);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_GOLD_TAKE);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_EQUIP_KEEP);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_EQUIP_TAKE);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_SKILLBOOK_KEEP);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_SKILLBOOK_TAKE);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_ITEM_KEEP);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_ITEM_TAKE);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_SLOT_BUY);
        EventManager.instance.ReleaseEventObject(EventTable.ID.RECV_ITEM_CONSUME);
        EventManager.instance.ReleaseEventObject(EventTable.ID.UPDATE_INVENTORY_SUCCESS);
        EventManager.instance.ReleaseEventObject(EventTable.ID.INVENTORY_SLOT_CLICK);
        EventManager.instance.ReleaseEventObject(EventTable.ID.STORAGE_SLOT_CLICK);
        EventManager.instance.ReleaseEventObject(EventTable.ID.UPDATE_INVEN_SIZE);

        EventManager.instance.ReleaseEventState(typeof(UI_Storage).GetHashCode());
    }

    private void CloseEvnet()
    {
        Object.Destroy(gameObject);
        SupportManager.instance.CloseStorage();

        EventManager.instance.CreateEventRegister<EventParamPopupAreaName>(EventTable.ID.POPUP_STATE_CHANGE_POPUPAREANAME,
                                                                            EventManager.eEventDisseminate.None).event_param.param = true;
    }

    private void DescriptSetting()
    {
        StorageEmptyLabel.text = CommonMethod.GetLocalText("IDS_Warehouse_Not_Item");
    }

    private void TabClick(ItemCategory type)
    {
        curInventabType = type;

        InvenTabClick();
        StorageTabClick();
    }
    
    #region View
    #region Top-View
    private void TopInfoSetting()
    {
        if (NetworkData.UserInfo.instance.data != null)
        {
            if (TopLabel[(int)TOP_LABEL.GOLD] != null)
                TopLabel[(int)TOP_LABEL.GOLD].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));

            if (TopLabel[(int)TOP_LABEL.DIA] != null)
                TopLabel[(int)TOP_LABEL.DIA].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));

            if (TopLabel[(int)TOP_LABEL.DIA2] != null)
                TopLabel[(int)TOP_LABEL.DIA2].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));

            if (TopLabel[(int)TOP_LABEL.PVP] != null)
                TopLabel[(int)TOP_LABEL.PVP].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.PKGold));
        }
    }
    #endregion

    #region Bottom-View
    #region Inven
    private void OnClick_ChangeSlotSize()
    {
        if (curSlotSize == ItemSlotSize.Big)
            ChangeSlotSize(ItemSlotSize.Small);
        else
            ChangeSlotSize(ItemSlotSize.Big);

        InitInven();
        InitStorage();
    }

    private void ChangeSlotSize(ItemSlotSize _size)
    {
        curSlotSize = _size;

        GameObject slotPrefab = GetItemSlot(curSlotSize);
        if (slotPrefab != null)
        {
            invenlistView.m_Item = slotPrefab;
            storagelistView.m_Item = slotPrefab;
        }

        if (curSlotSize == ItemSlotSize.Big)
        {
            invenlistView.m_ItemPadding = new Vector2(-28.0f, -30.0f);
            storagelistView.m_ItemPadding = new Vector2(-28.0f, -30.0f);
        }
        else
        {
            invenlistView.m_ItemPadding = new Vector2(-36.0f, -34.0f);
            storagelistView.m_ItemPadding = new Vector2(-36.0f, -34.0f);
        }
        
        SetChangeImage_SlotSizeBtn(curSlotSize);
    }

    private GameObject GetItemSlot(ItemSlotSize _size)
    {
        if (_size == ItemSlotSize.Big)
            return ItemClone_Big;
        else
            return ItemClone_Small;
    }
    
    private void InvenSetting()
    {
        //무기 탭 초기화
        invenTabCom.InitTab("bg_tab_02_on", "bg_tab_02_off");
        listInvenInfo = UI_CharManagement.instance.SortListData((int)curInventabType);

        // 스크롤 부분 초기화
        if (invenlistView != null)
        {
            invenlistView.OnUpdateItem = OnUpdateItem;
            invenlistView.OnGetItemCount = OnGetItemCount;

            if (curSlotSize == ItemSlotSize.Big)
                invenlistView.m_ItemPadding = new Vector2(-28.0f, -30.0f);
            else
                invenlistView.m_ItemPadding = new Vector2(-36.0f, -34.0f);
        }

        // 인벤 갱신
        if (InvenFirstOpen)
        {
            InvenFirstOpen = false;
            UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.INIT);
            UpdateStorage(INVEN_SCROLL_UPDATE_TYPE.INIT);
        }
        else
        {
            UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.RESET);
            UpdateStorage(INVEN_SCROLL_UPDATE_TYPE.RESET);
        }

        //인벤 사이즈 갱신
        UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
    }

    private void InitInven()
    {
        //무기 탭 초기화
        invenTabCom.InitTab("bg_tab_02_on", "bg_tab_02_off");
        listInvenInfo = UI_CharManagement.instance.SortListData((int)curInventabType);

        UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.INIT);

        //인벤 사이즈 갱신
        UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
    }

    private void InvenTabClick()
    {
        UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.RESET);
    }
    
    /// <summary>
    /// 인벤토리 업데이트
    /// </summary>
    private void UpdateInventory(INVEN_SCROLL_UPDATE_TYPE _update_type = INVEN_SCROLL_UPDATE_TYPE.REFRESH)
    {
        invenTabCom.SetInvenTab((int)curInventabType - 1);
        SortListData(curInventabType);

        if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.INIT))
            invenlistView.Init(false);
        else if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.REFRESH))
            invenlistView.Refresh();
        else if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.RESET))
            invenlistView.Reset();

        UpdateItemTabCount();
    }

    /// <summary>
    /// 아이템 갯수 업데이트
    /// </summary>
    public void UpdateItemTabCount()
    {
        for (int i = 0; i < InvenTabCountLabel.Length; ++i )
        {
            if (InvenTabCountLabel[i] == null)
                continue;

            int cnt = GameItem.instance.GetCategoryItemCount(i + 1, true, true);
            InvenTabCountLabel[i].text = cnt.ToString();
        }
    }
    
    private int OnGetItemCount()
    {
        int count = listInvenInfo.Count;
        return count;
    }

    private void OnUpdateItem(int index, GameObject go)
    {
        if (curSlotSize == ItemSlotSize.Big)
            go.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        else
            go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        UI_ItemObjectSlot slot = go.GetComponent<UI_ItemObjectSlot>();

        SetInventorySlotData(listInvenInfo[index], slot);
    }

    /// <summary>
    /// 인벤토리 아이템 슬롯 설정
    /// </summary>
    /// <param name="itemInfo">Item info.</param>
    /// <param name="slot">Slot.</param>
    private void SetInventorySlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
    {
        slot.SetSlotData(itemInfo, curSlotSize);
        slot.SetDissembleImage(itemInfo.isUseWarehouse);
    }

    private void SortListData(ItemCategory tabType)
    {
#if ENABLE_LOGS
        Debug.LogError("SortListData - tabType = [" + tabType + "]");
#endif

        List<CommonClass.ItemInfo> tempList = UI_CharManagement.instance.SortListData((int)tabType);

        listInvenInfo.Clear();
        for (int i = 0; i < tempList.Count; i++)
        {
            listInvenInfo.Add(tempList[i]);
        }
    }

    private void SetChangeImage_SlotSizeBtn(ItemSlotSize _size)
    {
        if (btn_changeSlotSize == null)
            return;
        
        if (_size == ItemSlotSize.Big)
        {
            btn_changeSlotSize.normalSprite = "btn_list_01";
            btn_changeStorageSlotSize.normalSprite = "btn_list_01";
        }
        else
        {
            btn_changeSlotSize.normalSprite = "btn_list_02";
            btn_changeStorageSlotSize.normalSprite = "btn_list_02";
        }
    }

    /// <summary>
    /// 인벤 수량 업데이트
    /// </summary>
    private void UpdateInvenSize(int _char_id)
    {
        if(UI_CharManagement.instance != null)
        {
            curInvenItemAmount = GameItem.instance.GetCurInvenItemAmount();
            userInvenSize = GameItem.instance.GetMaxInvenSize();
        }

        if (lbInvenCount)
        {
            lbInvenCount.text = curInvenItemAmount.ToString() + "/" + userInvenSize.ToString();

            if (curInvenItemAmount >= userInvenSize)
            {
                lbInvenCount.color = new Color(223.0f / 255.0f, 71.0f / 255.0f, 42.0f / 255.0f, 255.0f / 255.0f);
            }
            else
            {
                lbInvenCount.color = Color.white;
            }
        }
    }

    private void ExtendInven()
    {
        int currentInvenCount = GameItem.instance.GetMaxInvenSize();

        int max_inven_size = 0;
        int charID = NetworkData.UserInfo.instance.data.LeaderCharater;
        TableDataBaseCharacter charInfo = TableManager.instance.tableBaseCharacter.GetData(charID);
        if (charInfo != null)
        {
            max_inven_size = charInfo.inven_limit;
        }

        int restCount = max_inven_size - currentInvenCount;
        if (restCount <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_ExpandFull"));
            return;
        }

        OpenBuyInvenPopup(true);
    }
    #endregion

    #region Storage

    #region StorageData
    private void AddStorageItemData(CommonClass.ItemInfo _item)
    {
        if (_item == null)
            return;

        int category = -1;
        category = GameItem.instance.GetCategory(_item.item_type, _item.table_id);
        if (category != -1)
        {
            if (_item == null)
                return;

#if ENABLE_LOGS
            Debug.LogError("Unique id = [" + _item.unique_id + "]");
#endif

            if (_item.unique_id == 0)
            {
                LogMgr.LogWarning(LogEnum.Default, "Add Item DB Idx == 0");
                return;
            }

            if (_item.item_kind == ItemKind.GOODS)
                return;

            if (dicCategoryItems == null)
                dicCategoryItems = new Dictionary<int, List<CommonClass.ItemInfo>>();

            if (!dicCategoryItems.ContainsKey(category))
            {
                dicCategoryItems.Add(category, new List<CommonClass.ItemInfo>());
            }
            
            //없어진 아이템이면 창고에서 제거
            if(_item.item_amount <= 0)
            {
                RemoveStorageItemData(_item);
                return;
            }

            for (int i = 0; i < dicCategoryItems[category].Count; ++i )
            {
                if (dicCategoryItems[category][i] == null)
                    continue;

                if (_item.item_type == ProductType.Equip || _item.item_type == ProductType.SecretBook)
                {
                    if (dicCategoryItems[category][i].unique_id == _item.unique_id)
                    {
                        dicCategoryItems[category][i] = _item;
                        return;
                    }
                }
                else
                {
                    if (dicCategoryItems[category][i].table_id == _item.table_id)
                    {
                        dicCategoryItems[category][i] = _item;
                        return;
                    }
                }
            }
            dicCategoryItems[category].Add(_item);
        }
    }

    private void RemoveStorageItemData(int _category, CommonClass.ItemInfo _item)
    {
        if (_item == null)
            return;

        if (!dicCategoryItems.ContainsKey(_category))
            return;
            
        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (_item.item_type == ProductType.Equip)
            {
#if ENABLE_LOGS
                Debug.LogError("dicCategoryItems[_category][i].unique_id = [" + dicCategoryItems[_category][i].unique_id + "]");
                Debug.LogError("_item.unique_id = [" + _item.unique_id + "]");
#endif

                if (dicCategoryItems[_category][i].unique_id == _item.unique_id)
                {
                    dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);
                    break;
                }
            }
            else if (_item.item_type == ProductType.SecretBook)
            {

#if ENABLE_LOGS
                Debug.LogError("dicCategoryItems[_category][i].unique_id = [" + dicCategoryItems[_category][i].unique_id + "]");
                Debug.LogError("_item.unique_id = [" + _item.unique_id + "]");
#endif

                if (dicCategoryItems[_category][i].unique_id == _item.unique_id)
                {
                    dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);
                    break;
                }
            }
            else
            {
#if ENABLE_LOGS
                Debug.LogError("dicCategoryItems[_category][i].table_id = [" + dicCategoryItems[_category][i].table_id + "]");
                Debug.LogError("_item.table_id = [" + _item.table_id + "]");
#endif
                if (dicCategoryItems[_category][i].table_id == _item.table_id)
                {
                    dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);
                    break;
                }
            }
        }
    }

    private void RemoveStorageItemData(CommonClass.ItemInfo _item)
    {
        if (_item == null)
            return;

        int category = -1;
        category = GameItem.instance.GetCategory(_item.item_type, _item.table_id);
        if (category != -1)
        {
#if ENABLE_LOGS
            Debug.LogError("UnEquip Item ID : " + _item.table_id);
#endif

           RemoveStorageItemData(category, _item);
        }
    }

    private void RemoveStorageItemData(long _item_DB_index)
    {

#if ENABLE_LOGS
        Debug.LogError("_item_DB_index = [" + _item_DB_index + "]");
#endif

        foreach(var i in dicCategoryItems)
        {
            for(int j = 0; j < i.Value.Count; ++j)
            {
                if (i.Value[j].unique_id == _item_DB_index)
                {
                    i.Value.Remove(i.Value[j]);
                    return;
                }
            }
        }
    }

    private CommonClass.ItemInfo GetStorageItem(long _unique_id)
    {
        foreach (var i in dicCategoryItems)
        {
            for (int j = 0; j < i.Value.Count; ++j)
            {
                if (i.Value[j].unique_id == 0)
                {
                    continue;
                }

                if (i.Value[j].unique_id == _unique_id)
                {
                    return i.Value[j];
                }
            }
        }

        return null;
    }

    private void UpdateStorageGold()
    {
        if (StorageGoldLabel != null)
        {
            StorageGoldLabel.text = CommonMethod.GetCommaText((long)StorageGold);
        }
    }

    private void UpdateStorageSize()
    {
        if (lbStorageCount)
        {
            int storageCount = 0;
            foreach(var i in dicCategoryItems)
            {
                storageCount += i.Value.Count;
            }
            CurStorageCount = storageCount;

            lbStorageCount.text = string.Format("{0}/{1}", CurStorageCount, MaxStorageSize);

            if (CurStorageCount >= MaxStorageSize)
            {
                lbStorageCount.color = new Color(223.0f / 255.0f, 71.0f / 255.0f, 42.0f / 255.0f, 255.0f / 255.0f);
            }
            else
            {
                lbStorageCount.color = Color.white;
            }
        }
    }
    #endregion

    #region StorageView

    private void StorageSetting()
    {
        //무기 탭 초기화
        storageTabCom.InitTab("bg_tab_02_on", "bg_tab_02_off");
        if (dicCategoryItems.ContainsKey((int)curInventabType))
        {
            listStorageInfo = dicCategoryItems[(int)curInventabType];
        }
        else
        {
            listStorageInfo = new List<CommonClass.ItemInfo>();
        }

        // 스크롤 부분 초기화
        if (storagelistView != null)
        {
            storagelistView.OnUpdateItem = OnUpdateStorageItem;
            storagelistView.OnGetItemCount = OnGetStorageItemCount;

            if (curSlotSize == ItemSlotSize.Big)
                storagelistView.m_ItemPadding = new Vector2(-28.0f, -30.0f);
            else
                storagelistView.m_ItemPadding = new Vector2(-36.0f, -34.0f);
        }

        // 인벤 갱신
        if (StorageFirstOpen)
        {
            StorageFirstOpen = false;
            UpdateStorage(INVEN_SCROLL_UPDATE_TYPE.INIT);
        }
        else
        {
            UpdateStorage(INVEN_SCROLL_UPDATE_TYPE.RESET);
        }

        UpdateStorageGold();
        UpdateStorageSize();
    }

    private void InitStorage()
    {
        //무기 탭 초기화
        storageTabCom.InitTab("bg_tab_02_on", "bg_tab_02_off");

        UpdateStorage(INVEN_SCROLL_UPDATE_TYPE.INIT);
        UpdateStorageSize();
    }

    private void StorageTabClick()
    {
        UpdateStorage(INVEN_SCROLL_UPDATE_TYPE.RESET);
    }

    /// <summary>
    /// 창고 업데이트
    /// </summary>
    private void UpdateStorage(INVEN_SCROLL_UPDATE_TYPE _update_type = INVEN_SCROLL_UPDATE_TYPE.REFRESH)
    {
        storageTabCom.SetInvenTab((int)curInventabType - 1);

        if (dicCategoryItems.ContainsKey((int)curInventabType))
        {
            listStorageInfo = dicCategoryItems[(int)curInventabType];
        }
        else
        {
            listStorageInfo = new List<CommonClass.ItemInfo>();
        }

        if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.INIT))
            storagelistView.Init(false);
        else if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.REFRESH))
            storagelistView.Refresh();
        else if (_update_type.Equals(INVEN_SCROLL_UPDATE_TYPE.RESET))
            storagelistView.Reset();

        UpdateStorageItemTabCount();
    }

    private void UpdateStorageItemTabCount()
    {
        bool hasItem = false;
        for (int i = 0; i < storageTabCountLabel.Length; ++i)
        {
            if (storageTabCountLabel[i] == null)
                continue;

            int cnt = GetCategoryStorageItemCount(i + 1, true);
            storageTabCountLabel[i].text = cnt.ToString();

            if (hasItem == false && cnt > 0)
                hasItem = true;
        }

        if (hasItem)
        {
            StorageEmptyLabel.gameObject.SetActive(false);
        }
        else
        {
            StorageEmptyLabel.gameObject.SetActive(true);
        }
    }

    private int OnGetStorageItemCount()
    {
        int count = listStorageInfo.Count;
        return count;
    }

    private int GetCategoryStorageItemCount(int _category, bool _isIgnore_equip)
    {
        if (dicCategoryItems == null)
            return 0;

        if (!dicCategoryItems.ContainsKey(_category))
            return 0;

        if (_isIgnore_equip)
        {
            int count = dicCategoryItems[_category].Count;
            count = 0;
            for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
            {
                if (!dicCategoryItems[_category][i].isEquip)
                    ++count;
            }

            return count;
        }
        else
            return dicCategoryItems[_category].Count;
    }

    private void OnUpdateStorageItem(int index, GameObject go)
    {        
        if (curSlotSize == ItemSlotSize.Big)
            go.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        else
            go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        UI_ItemObjectSlot slot = go.GetComponent<UI_ItemObjectSlot>();

        SetStorageSlotData(listStorageInfo[index], slot);
    }

    /// <summary>
    /// 창고 아이템 슬롯 설정
    /// </summary>
    /// <param name="itemInfo">Item info.</param>
    /// <param name="slot">Slot.</param>
    private void SetStorageSlotData(CommonClass.ItemInfo itemInfo, UI_ItemObjectSlot slot)
    {
        slot.SetSlotData(itemInfo, curSlotSize);
        slot.SetStorage();
    }

    private void ExtendStorage()
    {
        int currentInvenCount = MaxStorageSize;

        int max_inven_size = 0;
        int charID = NetworkData.UserInfo.instance.data.LeaderCharater;
        TableDataBaseCharacter charInfo = TableManager.instance.tableBaseCharacter.GetData(charID);
        if (charInfo != null)
        {
            max_inven_size = charInfo.warehouse_limit;
        }

        int restCount = max_inven_size - currentInvenCount;
        if (restCount <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Inventory_ExpandFull"));
            return;
        }

        OpenBuyInvenPopup(false);
    }
    #endregion
    #endregion

    private void OpenBuyInvenPopup(bool value)
    {
        if(buyInvenPopup != null)
        {
            if(value)
            {
                buyInvenPopup.SetInventory();
            }
            else
            {
                buyInvenPopup.SetStorage(MaxStorageSize);
            }

            buyInvenPopup.OpenPopup();
        }
    }

    private void OpenItemCountPopup(CommonClass.ItemInfo itemInfo, COUNT_POPUP_TYPE Type)
    {
        //초기화
        curAmount = 0;

        if (itemInfo == null)
            itemInfo = new CommonClass.ItemInfo(0, 50000001, 50000001, 1);

        ItemIconSetting(itemInfo);

        CountItemId = itemInfo.table_id;

        ClearSlider();

        //타입 구분
        currPopupType = Type;
        if (Type.Equals(COUNT_POPUP_TYPE.GOLD_KEEP))
        {
            #region 골드입금
            //최대 가능 횟수 확인
            long keepGold = (long)StorageGold;
            long haveGold = (long)NetworkData.UserInfo.instance.data.Gold;
            int maxGold = GetInvenItemMaxCnt(itemInfo);
            
            if (keepGold + haveGold > maxGold)
            {
                possibleAmount = (ulong)(haveGold) - ((ulong)(keepGold + haveGold) - (ulong)(maxGold));
            }
            else
            {
                possibleAmount = (ulong)NetworkData.UserInfo.instance.data.Gold;
            }

            CountPopupTitle.text = CommonMethod.GetLocalText("IDS_Warehouse_Gold_Insert");
            CountPopupInfo.text = CommonMethod.GetLocalText("IDS_Warehouse_Gold_Insert_Count");
            ButtonLabel.text = CommonMethod.GetLocalText("IDS_Warehouse_Insert_Confirm");
            #endregion
        }
        else if (Type.Equals(COUNT_POPUP_TYPE.GOLD_TAKE))
        {
            #region 골드 출금
            //최대 가능횟수 확인
            long keepGold = (long)StorageGold;
            long haveGold = (long)NetworkData.UserInfo.instance.data.Gold;
            int maxGold = GetInvenItemMaxCnt(itemInfo);

            if (keepGold + haveGold > maxGold)
            {
                possibleAmount = (ulong)keepGold - ((ulong)(keepGold + haveGold) - (ulong)(maxGold));
            }
            else
            {
                possibleAmount = StorageGold;
            }

            CountPopupTitle.text = CommonMethod.GetLocalText("IDS_Warehouse_Gold_Out");
            CountPopupInfo.text = CommonMethod.GetLocalText("IDS_Warehouse_Gold_Out_Count");
            ButtonLabel.text = CommonMethod.GetLocalText("IDS_Warehouse_Out_Confirm");
            #endregion
        }
        else if (Type.Equals(COUNT_POPUP_TYPE.ITEM_KEEP))
        {
            #region 아이템 입금

            //현재 창고에 동종 아이템 확인
            int currentCount = 0;
            CommonClass.ItemInfo item = GetStorageItem(itemInfo.unique_id);
            if (item != null)
            {
                currentCount = item.item_amount;
            }

            //창고 최대보유량용  보유 아이템 확인
            int keepGold = GameItem.instance.GetItemAmount_UniqueID(itemInfo.unique_id);
            int maxGold = GetInvenItemMaxCnt(itemInfo);

            if (currentCount + keepGold > maxGold)
            {
                possibleAmount = (ulong)((int)(keepGold) - ((int)(currentCount + keepGold) - (int)(maxGold)));
            }
            else
            {
                possibleAmount = (ulong)keepGold;
            }

            CountPopupTitle.text = CommonMethod.GetLocalText("IDS_Warehouse_Item_Insert");
            CountPopupInfo.text = CommonMethod.GetLocalText("IDS_Warehouse_Item_Count");
            ButtonLabel.text = CommonMethod.GetLocalText("IDS_Warehouse_Insert_Confirm");
            #endregion
        }
        else if (Type.Equals(COUNT_POPUP_TYPE.ITEM_TAKE))
        {
            #region 아이템 출고

            //현재 창고에 동종 아이템 확인
            int currentCount = 0;
            CommonClass.ItemInfo item = GetStorageItem(itemInfo.unique_id);
            if (item != null)
            {
                currentCount = item.item_amount;
            }

            //창고 최대보유량용  보유 아이템 확인
            int keepGold = GameItem.instance.GetItemAmount_UniqueID(itemInfo.unique_id);
            int maxGold = GetInvenItemMaxCnt(itemInfo);

            if (currentCount + keepGold > maxGold)
            {
                possibleAmount = (ulong)(int)(currentCount) - ((ulong)(int)(currentCount + keepGold) - (ulong)(int)(maxGold));
            }
            else
            {
                possibleAmount = (ulong)currentCount;
            }

            CountPopupTitle.text = CommonMethod.GetLocalText("IDS_Warehouse_Item_Out");
            CountPopupInfo.text = CommonMethod.GetLocalText("IDS_Warehouse_Item_Count");
            ButtonLabel.text = CommonMethod.GetLocalText("IDS_Warehouse_Find_Confirm");
            #endregion
        }

        CountPopup.SetActive(true);
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.ITEM_COUNT,
                                            new EventDelegate(CloseCountItemPopup));

        IsItemCountPopup = true;
    }

    private int GetInvenItemMaxCnt(CommonClass.ItemInfo itemInfo)
    {
        //최대 보유가능 수량 기준 잡기
        int item_max_count = 0;
        if (itemInfo.item_type == ProductType.UpgradeItem)
        {
            TableDataUpgradeItem UpgradeCount = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
            if (UpgradeCount != null)
            {
                item_max_count = UpgradeCount.max_amount;
            }
        }
        else if (itemInfo.item_type == ProductType.MaterialItem)
        {
            TableDataMaterialItem MaterialCount = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
            if (MaterialCount != null)
            {
                item_max_count = MaterialCount.maxCount;
            }
        }
        else if (itemInfo.item_type == ProductType.Goods)
        {
            TableDataWealth MoneyCount = TableManager.instance.tableDataWealth.GetData(itemInfo.table_id);
            if (MoneyCount != null)
            {
                item_max_count = (int)MoneyCount.max_amount;
            }
        }

        return item_max_count;
    }
    #endregion
    #endregion
    #region Event
    /// <summary>
    /// 버튼 이벤트
    /// </summary>
    #region + - Input
    private void OnClick_IncreaseBtn()
    {
        //금액이 0이면
        if (possibleAmount <= 0)
            return;

        //최대 금액 넘기지 않도록 기준 잡기
        if (possibleAmount > curAmount)
        {
            //골드
            if (currPopupType == COUNT_POPUP_TYPE.GOLD_KEEP
                    || currPopupType == COUNT_POPUP_TYPE.GOLD_TAKE)
            {
                curAmount = curAmount + 100;

                //금액 넘지 않도록 기준 잡기
                if (curAmount >= possibleAmount)
                {
                    curAmount = possibleAmount;
                }
            }
            else
            {
                ++curAmount;
            }
        }
        else if (possibleAmount <= curAmount)
        {
            curAmount = possibleAmount;
        }
        else
        {
            curAmount = 0;
        }


        CountPopupItemCount.text = CommonMethod.GetCommaText((long)curAmount);
        SetSlider(curAmount, possibleAmount);
    }

    private void OnClick_DecreaseBtn()
    {
        //금액이 0이면
        if (possibleAmount <= 0)
            return;

        //최대 금액 넘기지 않도록 기준 잡기
        if (curAmount > 0 && curAmount <= possibleAmount)
        {
            if (currPopupType == COUNT_POPUP_TYPE.GOLD_KEEP
                    || currPopupType == COUNT_POPUP_TYPE.GOLD_TAKE)
            {
                if (curAmount <= 100)
                {
                    curAmount = 0;
                }
                else
                {
                    curAmount = curAmount - 100;
                }
            }
            else
            {
                --curAmount;
            }
        }
        else if (curAmount <= 0)
        {
            curAmount = 0;
        }
        else
        {
            curAmount = possibleAmount;
        }

        CountPopupItemCount.text = CommonMethod.GetCommaText((long)curAmount);
        SetSlider(curAmount, possibleAmount);
    }

    private void OnClick_compirm()
    {
        if (curAmount <= 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Select_number_use"));
            return;
        }

        //타입구분
        if (currPopupType.Equals(COUNT_POPUP_TYPE.GOLD_KEEP))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Gold_Keep(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_GOLD_KEEP, (ulong)curAmount));
        }
        else if (currPopupType.Equals(COUNT_POPUP_TYPE.GOLD_TAKE))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Gold_Take(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_GOLD_TAKE, (ulong)curAmount));
        }
        else if (currPopupType.Equals(COUNT_POPUP_TYPE.ITEM_KEEP))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Count_Keep(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_COUNT_KEEP, (uint)CountItemId, (ushort)curAmount));
        }
        else if (currPopupType.Equals(COUNT_POPUP_TYPE.ITEM_TAKE))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Count_Take(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_COUNT_TAKE, (uint)CountItemId, (ushort)curAmount));
        }

        SupportManager.instance.CloseUI();
    }

    private void OnClick_Helper()
    {
        CommonMethod.CallHelper(HelperType.STORAGE);
    }

    #endregion

    #region Slider 적 조작
    private void OnClick_Min()
    {
        curAmount = 0;

        CountPopupItemCount.text = CommonMethod.GetCommaText((long)curAmount);
        SetSlider(curAmount, possibleAmount);
    }

    private void OnClick_Max()
    {
        curAmount = possibleAmount;

        CountPopupItemCount.text = CommonMethod.GetCommaText((long)curAmount);
        SetSlider(curAmount, possibleAmount);
    }


    private void UpdateSlider()
    {
        //최소값 때문에 보정
        if(possibleAmount > 0 && slider.value * (float)possibleAmount < 0.5f)
        {
            slider.value = 1.0f / (float)possibleAmount;
        }

        //슬라이더 퍼센트 * 최대값 = 슬라이더 보유수량
        float perAmount = slider.value * (float)possibleAmount;
        //최종 수량
        curAmount = (ulong)Mathf.Round(perAmount);
        //UI 수치 변경
        CountPopupItemCount.text = CommonMethod.GetCommaText((long)curAmount);

        if (curAmount <= 0)
        {
            CountPopupBtnCom.enabled = false;
        }
        else
        {
            CountPopupBtnCom.enabled = true;
        }
    }

    /// <summary>
    /// 슬라이더 현재 비율 창
    /// </summary>
    /// <param name="_curAmount"></param>
    /// <param name="_maxAmount"></param>
    private void SetSlider(double _curAmount, double _maxAmount)
    {
        float curVal = (float)(curAmount / _maxAmount);
        slider.value = curVal;
    }

    /// <summary>
    /// 슬라이더 수량 초기화
    /// </summary>
    private void ClearSlider()
    {
        if (slider != null)
        {
            slider.value = 0;
        }

        CountPopupItemCount.text = "0";
    }
    #endregion

    /// <summary>
    /// 아이템 아이콘 설정
    /// </summary>
    /// <param name="itemInfo"></param>
    private void ItemIconSetting(CommonClass.ItemInfo itemInfo)
    {
        if (item_slot == null)
        {
            item_slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
            item_slot.gameObject.SetActive(true);
            if (CountPopupItem_Parent != null)
            {
                item_slot.gameObject.transform.parent = CountPopupItem_Parent.transform;
            }
            item_slot.gameObject.transform.localPosition = Vector3.zero;
            item_slot.gameObject.transform.localRotation = Quaternion.identity;
            item_slot.gameObject.transform.localScale = Vector3.one;
        }

        string name = string.Empty;
        if (itemInfo.item_type == ProductType.Equip)
        {
            TableDataBaseItem item = TableManager.instance.tableBaseItemInfo.GetData(itemInfo.table_id);
            if (item != null)
            {
                name = CommonMethod.GetLocalText(item.name_kor);
            }
        }
        else if (itemInfo.item_type == ProductType.UpgradeItem)
        {
            TableDataUpgradeItem item = TableManager.instance.tableDataUpgradeItem.GetData(itemInfo.table_id);
            if (item != null)
            {
                name = CommonMethod.GetLocalText(item.name_kor);
            }
        }
        else if (itemInfo.item_type == ProductType.MaterialItem)
        {
            TableDataMaterialItem item = TableManager.instance.tableMaterialItem.GetData(itemInfo.table_id);
            if (item != null)
            {
                name = CommonMethod.GetLocalText(item.name_kor);
            }
        }
        else if (itemInfo.item_type == ProductType.SecretBook)
        {
            TableDataSkillSecretBook item = TableManager.instance.tableDataSkillSecretBook.GetData(itemInfo.table_id);
            if (item != null)
            {
                name = CommonMethod.GetLocalText(item.local_name);
            }
        }
        else if (itemInfo.item_type == ProductType.Goods)
        {
            TableDataWealth item = TableManager.instance.tableDataWealth.GetData(itemInfo.table_id);
            if (item != null)
            {
                name = CommonMethod.GetLocalText(item.name_kor);
            }
        }
        CountPopupItemName.text = name;

         
        if (item_slot != null)
        {
            item_slot.SetSlotData(itemInfo, ItemSlotSize.Small);
            item_slot.SetViewOnly(true);

            if (itemInfo.item_type.Equals(ProductType.Goods))
                item_slot.SetItemCount(false, 0, ItemSlotSize.Big);
        }
    }

    private void CloseCountItemPopup()
    {
        CountPopup.SetActive(false);
        IsItemCountPopup = false;
    }
    #endregion

    #region 서버 수신데이터 처리

    private void CountItemQtyChanged(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_CountItem_Qty_Changed data = (Receive_Awarehouse_CountItem_Qty_Changed)event_param.param;

        if (data != null)
        {
            CommonClass.ItemInfo item = GetStorageItem((long)data.nItemId);
            if (item != null)
            {
                if (data.nItemQty == 0)
                {
                    RemoveStorageItemData((long)data.nItemId);
                }
                else
                {
                    item.item_amount = data.nItemQty;
                    AddStorageItemData(item);
                }
            }
            else
            {
                ProductType type = GameItem.instance.GetItemType_ProductType((int)data.nItemId);
                if (type != ProductType.MAX)
                {
                    item = new CommonClass.ItemInfo((int)type, (long)data.nItemId, (int)data.nItemId, (int)data.nItemQty);
                    if (item != null)
                    {
                        AddStorageItemData(item);
                    }
                }
            }

            UpdateInventory();
            UpdateStorage();
            UpdateStorageSize();

            //인벤 사이즈 갱신
            UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
        }
    }


    private void SlotBuySuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Slot_Buy data = (Receive_Awarehouse_Slot_Buy)event_param.param;

        MaxStorageSize = data.nFinalBuySlotQty;
        UpdateStorageSize();

        TopInfoSetting();
    }

    private void GoldKeepSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Gold_Keep data = (Receive_Awarehouse_Gold_Keep)event_param.param;


        if (data != null)
        {
            StorageGold = data.nAwarehouseFinalGold;
            UpdateStorageGold();

            TopInfoSetting();
        }
    }

    private void GoldTakeSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Gold_Take data = (Receive_Awarehouse_Gold_Take)event_param.param;


        if (data != null)
        {
            StorageGold = data.nAwarehouseFinalGold;
            UpdateStorageGold();

            TopInfoSetting();
        }
    }

    private void EquipKeepSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Equip_Keep data = (Receive_Awarehouse_Equip_Keep)event_param.param;


        if (data != null)
        {
            CommonClass.ItemInfo invenItem = GameItem.instance.GetInventoryItem((long)data.nItemDBIdx);
            if (invenItem != null)
            {
                GameItem.instance.RemoveInventoryItemData((long)data.nItemDBIdx);
                AddStorageItemData(invenItem);

                UpdateInventory();
                UpdateStorage();
                UpdateStorageSize();

                //인벤 사이즈 갱신
                UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
            }
        }
    }

    private void EquipTakeSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Equip_Take data = (Receive_Awarehouse_Equip_Take)event_param.param;


        if (data != null)
        {
            CommonClass.ItemInfo storageItem = GetStorageItem((long)data.nItemDBIdx);
            if (storageItem != null)
            {
                RemoveStorageItemData((long)data.nItemDBIdx);
                GameItem.instance.AddInventoryItemData(storageItem, true);

                UpdateInventory();
                UpdateStorage();
                UpdateStorageSize();

                //인벤 사이즈 갱신
                UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
            }
        }
    }

    private void CountItemKeepSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Count_Keep data = (Receive_Awarehouse_Count_Keep)event_param.param;


        if (data != null)
        {

        }
    }

    private void CountItemTakeSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_Count_Take data = (Receive_Awarehouse_Count_Take)event_param.param;


        if (data != null)
        {

        }
    }

    private void SkillBookKeepSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_SkillBook_Keep data = (Receive_Awarehouse_SkillBook_Keep)event_param.param;


        if (data != null)
        {
            CommonClass.ItemInfo invenItem = GameItem.instance.GetInventoryItem((long)data.nItemDBIdx);
            if (invenItem != null)
            {
                GameItem.instance.RemoveInventoryItemData((long)data.nItemDBIdx);
                AddStorageItemData(invenItem);

                UpdateInventory();
                UpdateStorage();
                UpdateStorageSize();

                //인벤 사이즈 갱신
                UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
            }
        }
    }

    private void SkillBookTakeSuccess(EventManager.EventParam event_param)
    {
        Receive_Awarehouse_SkillBook_Take data = (Receive_Awarehouse_SkillBook_Take)event_param.param;


        if (data != null)
        {
            CommonClass.ItemInfo storageItem = GetStorageItem((long)data.nItemDBIdx);
            if (storageItem != null)
            {
                RemoveStorageItemData((long)data.nItemDBIdx);
                GameItem.instance.AddInventoryItemData(storageItem, true);

                UpdateInventory();
                UpdateStorage();
                UpdateStorageSize();

                //인벤 사이즈 갱신
                UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
            }
        }
    }

    private void UpdateInventorySuccess(EventManager.EventParam event_param)
    {
        UpdateInventory();
    }

    private void InventorySlotClickSuccess(EventManager.EventParam event_param)
    {
        if (CurStorageCount >= MaxStorageSize)
        {
            string SystemMessageConfirm = CommonMethod.GetLocalText("IDS_Warehouse_Not_Move");
            string SystemMessageTitle = CommonMethod.GetLocalText("IDS_Warehouse_Slot_Errer");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(SystemMessageTitle, SystemMessageConfirm, ExtendStorage, null);
            return;
        }


        CommonClass.ItemInfo itemInfo = (CommonClass.ItemInfo)event_param.param;

        if (itemInfo.item_type.Equals(ProductType.Equip))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Equip_Keep(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_EQUIP_KEEP, (ulong)itemInfo.unique_id));
        }
        else if (itemInfo.item_type.Equals(ProductType.UpgradeItem) || itemInfo.item_type.Equals(ProductType.MaterialItem))
        {
            //최대 보유가능 수량 기준 잡기
            int item_max_count = GetInvenItemMaxCnt(itemInfo);

            //창고에 동종 아이템 initMax수량 확인
            int currentCount = 0;
            CommonClass.ItemInfo item = GetStorageItem(itemInfo.unique_id);
            if (item != null)
            {
                currentCount = item.item_amount;

                if (currentCount >= item_max_count)
                {
                    string SystemMessageConfirm = CommonMethod.GetLocalText("IDS_Warehouse_Not_Move");
                    string SystemMessageTitle = CommonMethod.GetLocalText("IDS_Warehouse_Max_Count");
                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(SystemMessageTitle, SystemMessageConfirm, null, null);

                    return;
                }
            }

            //만약 itemInfo => 보유량 > 1이면 창호출
            if (itemInfo.item_amount > 1)
            {
                OpenItemCountPopup(itemInfo, COUNT_POPUP_TYPE.ITEM_KEEP);
            }
            else
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Count_Keep(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_COUNT_KEEP, (uint)itemInfo.table_id, 1));
            }
        }
        else if (itemInfo.item_type.Equals(ProductType.SecretBook))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_SkillBook_Keep(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_SKILLBOK_KEEP, (ulong)itemInfo.unique_id));
        }
    }

    private void StorageSlotClickSuccess(EventManager.EventParam event_param)
    {
        int currentInvenCount = GameItem.instance.GetCurInvenItemAmount();
        int max_inven_size = GameItem.instance.GetMaxInvenSize();

        if (currentInvenCount >= max_inven_size)
        {
            string SystemMessageConfirm = CommonMethod.GetLocalText("IDS_Warehouse_Not_Move");
            string SystemMessageTitle = CommonMethod.GetLocalText("IDS_Inven_Slot_Errer");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(SystemMessageTitle, SystemMessageConfirm, ExtendInven, null);
            return;
        }

        CommonClass.ItemInfo itemInfo = (CommonClass.ItemInfo)event_param.param;

        if (itemInfo.item_type.Equals(ProductType.Equip))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Equip_Take(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_EQUIP_TAKE, (ulong)itemInfo.unique_id));
        }
        else if (itemInfo.item_type.Equals(ProductType.UpgradeItem) || itemInfo.item_type.Equals(ProductType.MaterialItem))
        {
            //최대 보유가능 수량 기준 잡기
            int item_max_count = GetInvenItemMaxCnt(itemInfo);

            int currentCount = GameItem.instance.GetItemAmount_UniqueID(itemInfo.unique_id);

            if (currentCount >= item_max_count)
            {
                string SystemMessageConfirm = CommonMethod.GetLocalText("IDS_Warehouse_Not_Move");
                string SystemMessageTitle = CommonMethod.GetLocalText("IDS_Inven_Max_Count");
                CommonMethod.CreateEventOpenTitlePopup_OneBtn(SystemMessageTitle, SystemMessageConfirm, null, null);

                return;
            }

            //만약 itemInfo => 보유량 > 1이면 창호출
            if (itemInfo.item_amount > 1)
            {
                OpenItemCountPopup(itemInfo, COUNT_POPUP_TYPE.ITEM_TAKE);
            }
            else
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_Count_Take(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_COUNT_TAKE, (uint)itemInfo.table_id, 1));
            }
        }
        else if (itemInfo.item_type.Equals(ProductType.SecretBook))
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Awarehouse_SkillBook_Take(MMO.WorldMap_CM_Protocol.CM_AWAREHOUSE_SKILLBOK_TAKE, (ulong)itemInfo.unique_id));
        }
    }

    private void UpdateInventorySize(EventManager.EventParam event_param)
    {
        UpdateInvenSize(NetworkData.UserInfo.instance.data.LeaderCharater);
    }
    #endregion

    #region Unity_Event 처리
    public void BackButtonClick()
    {
        SupportManager.instance.CloseUI();
    }

    public void InvenWeaponTabClick()
    {
        TabClick(ItemCategory.ARMS);
    }
    public void InvenArmorTabClick()
    {
        TabClick(ItemCategory.PROTECTOR);
    }
    public void InvenAccessoryTabClick()
    {
        TabClick(ItemCategory.ACCESSORY);
    }
    public void InvenGemTabClick()
    {
        TabClick(ItemCategory.GEM);
    }
    public void InvenStoneTabClick()
    {
        TabClick(ItemCategory.STONE);
    }
    public void InvenConsumeTabClick()
    {
        TabClick(ItemCategory.CONSUM);
    }
    public void InvenEtcItemTabClick()
    {
        TabClick(ItemCategory.ETC);
    }
    public void InvenSizeButtonClick()
    {
        OnClick_ChangeSlotSize();
    }
    public void InvenExtendButtonClick()
    {
        ExtendInven();
    }

    public void InvenGoldDepositButtonClick()
    {
        long keepGold = (long)StorageGold;
        int maxGold = GetInvenItemMaxCnt(new CommonClass.ItemInfo(0, 50000001, 50000001, 1));
        if (keepGold >= maxGold)
        {
            string SystemMessageConfirm = CommonMethod.GetLocalText("IDS_Gold_Out_Errer");
            string SystemMessageTitle = CommonMethod.GetLocalText("IDS_Warehouse_Gold_Max_Count");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(SystemMessageTitle, SystemMessageConfirm, null, null);

            return;
        }

        OpenItemCountPopup(null, COUNT_POPUP_TYPE.GOLD_KEEP);
    }

    public void StorageGoldWithdrawalButtonClick()
    {
        long haveGold = (long)NetworkData.UserInfo.instance.data.Gold;
        int maxGold = GetInvenItemMaxCnt(new CommonClass.ItemInfo(0, 50000001, 50000001, 1));
        if (haveGold >= maxGold)
        {
            string SystemMessageConfirm = CommonMethod.GetLocalText("IDS_Gold_Out_Errer");
            string SystemMessageTitle = CommonMethod.GetLocalText("IDS_Inven_Gold_Max_Count");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(SystemMessageTitle, SystemMessageConfirm, null, null);

            return;
        }

        OpenItemCountPopup(null, COUNT_POPUP_TYPE.GOLD_TAKE);
    }

    public void StorageExtendButtonClick()
    {
        ExtendStorage();
    }
    
    public void CountPopupCloseButtonClick()
    {
        SupportManager.instance.CloseUI();
    }
    
    public void CountPopupPlusButtonClick()
    {
        OnClick_IncreaseBtn();
    }
    
    public void CountPopupMinusButtonClick()
    {
        OnClick_DecreaseBtn();
    }
    
    public void CountPopupConfirmButtonClick()
    {
        OnClick_compirm();
    }

    public void ShowHelperButtonClick()
    {
        OnClick_Helper();
    }

    public void MinButtonClick()
    {
        OnClick_Min();
    }

    public void MaxButtonClick()
    {
        OnClick_Max();
    }

    #endregion
}
