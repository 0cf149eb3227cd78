/*
 * Keeps the client-side inventory in a Unity game. Server item packets become CommonClass.ItemInfo
 * entries, stored in one list per table category. A nested dictionary records which items still
 * carry a "new" marker, and a third map lists the item ids held in each quick equip set. Add and
 * remove paths look up an item's category in the item tables, change that category's list, and
 * then push the fill percent to the shortcut UI and refresh the support manager's craftable-item
 * data. Quick equip entries hold only ids, so every read goes back through the inventory lookups,
 * and the isEquip flag on stored items is kept in step with the set lists. The rest covers table
 * lookups for names, icons, grades and id ranges, comparers for sorting, reward and PK packet
 * conversion, and the gacha box state.
 */
#define ENABLE_LOGS2
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 아이템관련 데이터관리 스크립트. 아이템 습득 및 제거, 
/// </summary>
public class GameItem : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake. Other components reach the inventory through it, so it
    /// holds nothing until this component has woken, and if more than one GameItem wakes, the last
    /// one to do so is what it holds.
    /// </summary>
    public static GameItem instance;

	/// <summary>
	/// Inventory entries keyed by item_category from the item tables. ClearInventoryItemData replaces
	/// this with an empty dictionary, and the two category Add methods recreate it if it is null.
	/// </summary>
	Dictionary<int, List<CommonClass.ItemInfo>> dicCategoryItems = new Dictionary<int, List<CommonClass.ItemInfo>>();
    /// <summary>
    /// Quick equip sets keyed by set number. Each entry keeps only a unique id and a table id, so
    /// the item itself is read back from dicCategoryItems with GetInventoryItem. An entry whose
    /// item has left the inventory stays in the set but is skipped by those reads.
    /// </summary>
    Dictionary<int, List<QuickEquipInfo>> quick_equip_data = new Dictionary<int, List<QuickEquipInfo>>();

    /// <summary>
    /// New-item markers nested as category, then ItemKind cast to int, then a list of ids. Through
    /// AddNewItem(ItemInfo), equipment and secret books are stored by unique_id and stackable items
    /// by table_id, so a check or removal must pass the same kind of id that was stored.
    /// </summary>
    Dictionary<int, Dictionary<int, List<long>>> dicNewItemIds = new Dictionary<int, Dictionary<int, List<long>>>();
    /// <summary>
    /// Fill percent seen by the last ShowInvenSizeMessage call that reached 50 or more. A band
    /// message is sent only when the previous value here was below that band's lower edge.
    /// </summary>
    int preInvenPercent = 0;

    /// <summary>
    /// One tint per grade, read through GetItemGradeColor with grade minus one as the index.
    /// Indexes outside the eight entries are clamped to the first or last entry rather than
    /// throwing.
    /// </summary>
    private Color[] gradeColor = new Color[]
    {
        new Color(0.77254903f, 0.87058824f, 0.9137255f),
        new Color(0.7058824f, 0.9254902f, 0.69803923f),
        new Color(0.72156864f, 0.9098039f, 0.94509804f),
        new Color(0.9607843f, 0.7411765f, 0.972549f),
        new Color(0.972549f, 0.8980392f, 0.6431373f),
        new Color(1f, 0.76862746f, 0.5803922f),
        new Color(1f, 0.6156863f, 0.60784316f),
        new Color(1f, 0.6156863f, 0.60784316f)
    };

    void Awake()
    {
        // Registers this component as the shared instance as soon as Unity wakes it, before any
        // Start runs on this object.
        instance = this;
    }

    #region ItemInfo

    /// <summary>
    /// Gacha box state, replaced whole by SetGachaInventoryInfo. AddBead, OpenGacha and OpenSlot
    /// copy it into a local, change one field and assign it back through the private setter, so
    /// only this class writes it.
    /// </summary>
    public GachaInventoryInfo userGachaInventoryInfo
    {
        get;
        private set;
    }
    #endregion

    #region 아이템 관련 함수
    /// <summary>
    /// 입력된 모든 아이템을 추가해준다.
    /// </summary>
    /// <param name="_equip_items"></param>
    /// <param name="_count_items"></param>
    /// <param name="_skillbook_items"></param>
    public List<CommonClass.ItemInfo> AddInventoryItemData(List<MMO.CSPACKET_EQUIPITEMINFO> _equip_items, List<MMO.CSPACKET_INVEN_COUNT_INFO> _count_items, List<MMO.CSPACKET_SKILLBOOKITEMINFO> _skillbook_items)
    {
        // Builds the result list in a fixed order: equipment, then count items, then skill books.
        // A null packet list contributes nothing, and the returned list is new on every call.
        List<CommonClass.ItemInfo> lst = new List<CommonClass.ItemInfo>();
        // The same ItemInfo object that goes into the inventory is appended to lst, so later
        // changes to a stored entry show through the returned list as well.
        AddInventoryItemData(_equip_items, ref lst);
        AddInventoryItemData(_count_items, ref lst);
        AddInventoryItemData(_skillbook_items, ref lst);

        return lst;
    }

    /// <summary>
    /// 입력 아이템들 포인트에 복사 및 새로운 포인트 생성
    /// 추가된 인벤토리 데이터 lst 금액 수량 아직 입력 안된 상태임
    /// </summary>
    public void AddInventoryItemData(List<MMO.CSPACKET_EQUIPITEMINFO> _itemlist, ref List<CommonClass.ItemInfo> lst)
    {
        #region 유효성 체크
        // A null packet list returns at once and leaves lst as it was.
        if (_itemlist == null)
            return;
        #endregion

        CommonClass.ItemInfo newInfo = null;
        for (int i = 0; i < _itemlist.Count; ++i)
        {
            // Each packet entry becomes a fresh ItemInfo. lst receives it even when the inventory
            // refuses it (goods kind, zero unique_id, or no category in the tables), so lst can
            // hold more entries than were stored.
            newInfo = new CommonClass.ItemInfo(_itemlist[i]);
            AddInventoryItemData(newInfo);
            // A null lst is allowed: the items are still stored and nothing is collected.
            if (lst != null)
            {
                lst.Add(newInfo);
            }
        }
    }

    /// <summary>
    /// 입력 아이템들 포인트에 복사 및 새로운 포인트 생성
    /// 아이템 결과 값이 리턴되지 않으며 일반적으로 사용하는 아이템 추가 용도
    /// </summary>
    public void AddInventoryItemData(List<MMO.CSPACKET_EQUIPITEMINFO> _itemlist)
    {
        #region 유효성 체크
        // Null input is ignored.
        if (_itemlist == null)
            return;
        #endregion

        CommonClass.ItemInfo newInfo = null;
        for (int i = 0; i < _itemlist.Count; ++i)
        {
            // No result list here. The item is placed by category lookup and gets a new marker,
            // because _isNewItem keeps its default of true.
            newInfo = new CommonClass.ItemInfo(_itemlist[i]);
            AddInventoryItemData(newInfo);
        }
    }

    /// <summary>
    /// 입력 아이템들 포인트에 복사 및 새로운 포인트 생성
    /// 추가된 인벤토리 데이터 lst 
    /// </summary>
    public void AddInventoryItemData(List<MMO.CSPACKET_INVEN_COUNT_INFO> _itemlist, ref List<CommonClass.ItemInfo> lst)
    {
        #region 유효성 체크
        // Null input is ignored.
        if (_itemlist == null)
            return;
        #endregion

        CommonClass.ItemInfo newInfo = null;
        for (int i = 0; i < _itemlist.Count; ++i)
        {
            // Each count entry becomes an ItemInfo that is appended to lst when lst is non-null.
            newInfo = new CommonClass.ItemInfo(_itemlist[i]);
            if (lst != null)
            {
                lst.Add(newInfo);
            }
        }
    }

    /// <summary>
    /// 입력 아이템들 포인트에 복사 및 새로운 포인트 생성
    /// 추가된 인벤토리 데이터 lst 
    /// </summary>
    public void AddInventoryItemData(List<MMO.CSPACKET_SKILLBOOKITEMINFO> _itemlist, ref List<CommonClass.ItemInfo> lst)
    {
        #region 유효성 체크
        // Null input is ignored.
        if (_itemlist == null)
            return;
        #endregion

        CommonClass.ItemInfo newInfo = null;
        for (int i = 0; i < _itemlist.Count; ++i)
        {
            // As in the equipment overload, the stored object and the one in lst are the same
            // instance.
            newInfo = new CommonClass.ItemInfo(_itemlist[i]);
            AddInventoryItemData(newInfo);
            if (lst != null)
            {
                lst.Add(newInfo);
            }
        }
    }

    /// <summary>
    /// 입력 아이템들 포인트에 복사 및 새로운 포인트 생성
    /// 아이템 결과 값이 리턴되지 않으며 일반적으로 사용하는 아이템 추가 용도
    /// </summary>
    public void AddInventoryItemData(List<MMO.CSPACKET_SKILLBOOKITEMINFO> _itemlist)
    {
        #region 유효성 체크
        // Null input is ignored.
        if (_itemlist == null)
            return;
        #endregion

        CommonClass.ItemInfo newInfo = null;
        for (int i = 0; i < _itemlist.Count; ++i)
        {
            // Each skill book becomes an ItemInfo. It is placed by category and marked new by
            // default.
            newInfo = new CommonClass.ItemInfo(_itemlist[i]);
            AddInventoryItemData(newInfo);
        }
    }

    /// <summary>
    /// 카테고리가 결정된 후에 아이템 정보 복사 및 추가
    /// </summary>
    public void AddInventoryItemData(int _category, CommonClass.ItemInfo _item, bool _isNewItem = true)
    {
        #region 유효성 체크
        // Null items, a zero unique_id and goods-kind items are all turned away before any state
        // changes. Nothing is created, removed or refreshed for them.
        if (_item == null)
            return;
        // The unique-id lookups skip entries whose unique_id is 0, so such an entry could never be
        // found again. It is logged and dropped instead.
        if (_item.unique_id == 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "Add Item DB Idx == 0");
            return;
        }

        if (_item.item_kind == ItemKind.GOODS)
            return;
        #endregion

        // The dictionary is rebuilt if something set it to null, so a store never fails on a
        // missing map.
        if (dicCategoryItems == null)
            dicCategoryItems = new Dictionary<int, List<CommonClass.ItemInfo>>(new IntegerCompare());

        // The category list is created before the amount check, so even a call that ends in a
        // removal leaves an empty list for a category that was new.
        if (dicCategoryItems.ContainsKey(_category) == false)
            dicCategoryItems.Add(_category, new List<CommonClass.ItemInfo>());



        // An amount of zero or less means the item is gone. Example: a stack update carrying
        // item_amount 0 deletes the stored stack through RemoveInventoryItemData, which looks the
        // category up again from the item's own type and table id.
        if (_item.item_amount <= 0)
        {
            RemoveInventoryItemData(_item);
            return;
        }

        // Journal items add a dot to the collection book for the journal's base map, found through
        // linkIdx. This runs before the search below, so it happens both for a new entry and for a
        // replaced one.
        if (_item.item_kind.Equals(ItemKind.JOURNAL))
        {
            TableDataJournalStat tableJournalData = TableManager.instance.tableDataJournalStat.GetData(_item.linkIdx);

            if (tableJournalData != null)
            {
                SupportManager.instance.CollectionBookDotAdd(tableJournalData.basemap_id, _item.table_id, _item.item_amount);
            }
        }

        // Search for an existing entry. Equipment and secret books match on unique_id, because
        // each piece is its own item. Everything else matches on table_id, which keeps one entry
        // per stackable table id.
        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            // Null slots in the list are passed over rather than compared.
            if (dicCategoryItems[_category][i] == null)
                continue;

            if (_item.item_type == ProductType.Equip || _item.item_type == ProductType.SecretBook)
            {
                // The same unique item already stored is overwritten by the incoming object. It
                // gets no new marker and no slot refresh, because the number of entries does not
                // change.
                if (dicCategoryItems[_category][i].unique_id == _item.unique_id)
                {
                    dicCategoryItems[_category][i] = _item;
                    return;
                }
            }
            else
            {
                // For a stackable item the incoming object replaces the stored stack whole, so its
                // item_amount becomes the total. Example: stored 10 and incoming 12 leaves 12, not
                // 22; AddInventoryItemData_InsertAmount is the path that adds amounts instead.
                if (dicCategoryItems[_category][i].table_id == _item.table_id)
                {
                    // A refilled stack can be marked new again. AddNewItem returns early for an id
                    // that is already marked, so repeats do not pile up.
                    if (_isNewItem)
                        AddNewItem(_item);

                    dicCategoryItems[_category][i] = _item;

                    // The craftable-item data is refreshed for this table id, since the owned
                    // amount has changed.
                    if (SupportManager.instance != null)
                        SupportManager.instance.CanMakeItemListDataSetting(_item.table_id);

                    return;
                }
            }
        }

        // No match, so the item takes a new entry. This changes the slot count, which is why the
        // fill percent is pushed to the shortcut UI right after.
        dicCategoryItems[_category].Add(_item);

        // Marking new also runs the fill-level message check inside AddNewItem.
        if (_isNewItem)
            AddNewItem(_item);
            
        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

        // The craftable-item list is refreshed for this table id after the new entry exists.
        if (SupportManager.instance != null)
            SupportManager.instance.CanMakeItemListDataSetting(_item.table_id);
    }

    /// <summary>
    /// 카테고리가 결정된 후에 아이템 정보 복사 및 수량만큼 추가
    /// </summary>
    public void AddInventoryItemData_InsertAmount(int _category, CommonClass.ItemInfo _item, bool _isNewItem = true)
    {
        #region 유효성 체크
        // Same guards as the replacing add: null, zero unique_id and goods kind change nothing.
        if (_item == null)
            return;
        if (_item.unique_id == 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "Add Item DB Idx == 0");
            return;
        }

        if (_item.item_kind == ItemKind.GOODS)
            return;
        #endregion

        // The dictionary is rebuilt if it was set to null.
        if (dicCategoryItems == null)
            dicCategoryItems = new Dictionary<int, List<CommonClass.ItemInfo>>();

        // The category list is created before the search so the indexing below cannot miss a key.
        if (dicCategoryItems.ContainsKey(_category) == false)
            dicCategoryItems.Add(_category, new List<CommonClass.ItemInfo>());

        // The journal dot is added with the incoming amount before it is merged with any stored
        // amount.
        if (_item.item_kind.Equals(ItemKind.JOURNAL))
        {
            TableDataJournalStat tableJournalData = TableManager.instance.tableDataJournalStat.GetData(_item.linkIdx);

            if (tableJournalData != null)
            {
                SupportManager.instance.CollectionBookDotAdd(tableJournalData.basemap_id, _item.table_id, _item.item_amount);
            }
        }

        // Matching follows the same rule as the replacing add: unique_id for equipment and secret
        // books, table_id for the rest.
        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (dicCategoryItems[_category][i] == null)
                continue;

            if (_item.item_type == ProductType.Equip || _item.item_type == ProductType.SecretBook)
            {
                // Example: stored amount 3 plus incoming -3 gives 0, and the entry is then
                // removed.
                if (dicCategoryItems[_category][i].unique_id == _item.unique_id)
                {
                    //중복되어 받게 될 경우 인벤에 있는 수치에 _item의 값이 수치에 추가됨
                    dicCategoryItems[_category][i].item_amount += _item.item_amount;

                    if (dicCategoryItems[_category][i].item_amount <= 0)
                    {
                        // Removal uses the incoming item's ids, which equal the stored entry's, so
                        // the stored entry is the one deleted. The early return skips the UI
                        // refresh, while the removal path runs its own.
                        RemoveInventoryItemData(_item);
                    }
                    return;
                }
            }
            else
            {
                // Example: stored 10 plus incoming 5 gives 15. A negative incoming amount works as
                // a consume, and reaching 0 or less removes the stack.
                if (dicCategoryItems[_category][i].table_id == _item.table_id)
                {
                    //중복되어 받게 될 경우 인벤에 있는 수치에 _item의 값이 수치에 추가됨
                    dicCategoryItems[_category][i].item_amount += _item.item_amount;

                    if (dicCategoryItems[_category][i].item_amount <= 0)
                    {
                        RemoveInventoryItemData(_item);
                    }
                    return;
                }
            }
        }

        // An unmatched item is appended with the amount it arrived with. The amount is not checked
        // on this path, unlike the replacing add.
        dicCategoryItems[_category].Add(_item);

        // A new marker is added only for a new entry, not when an amount is merged into an
        // existing one.
        if (_isNewItem)
            AddNewItem(_item);

        // The slot count changed, so the fill percent is sent to the shortcut UI.
        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

        if (SupportManager.instance != null)
            SupportManager.instance.CanMakeItemListDataSetting(_item.table_id);
    }

    /// <summary>
    /// 아이템 공격력 등의 수치값 미설정으로 _item_db_idx값을 통해 카테고리 검색 작업
    /// 얻은 카테고리를 이용해서 아이템 정보를 변경한다.
    /// </summary>
    public void AddInventoryItemData(CommonClass.ItemInfo _item, bool _isNewItem = true)
    {
        if (_item == null)
            return;

        // The category comes from the item tables by item_type and table_id. If the table has no
        // row, the result is -1 and the item is dropped without a log entry.
        int _category = -1;
        _category = GetCategory(_item.item_type, _item.table_id);
        if (_category != -1)
            AddInventoryItemData(_category, _item, _isNewItem);
    }

    /// <summary>
    /// 아이템 수량만큼 추가해주기
    /// </summary>
    public void AddInventoryItemData_InsertAmount(CommonClass.ItemInfo _item, bool _isNewItem = true)
    {
        // Null is ignored.
        if (_item == null)
            return;
        int _category = -1;
        // The category lookup works as in AddInventoryItemData(ItemInfo). A -1 result drops the
        // item without a log entry.
        _category = GetCategory(_item.item_type, _item.table_id);
        if (_category != -1)
            AddInventoryItemData_InsertAmount(_category, _item, _isNewItem);
    }

    /// <summary>
    /// 인벤 아이템 전체 삭제
    /// </summary>
    public void ClearInventoryItemData()
    {
        // Only the item lists are wiped. New-item markers and quick equip sets keep their ids.
        if (dicCategoryItems != null)
        {
            // Each list is emptied before the map is dropped, so a caller still holding a list
            // from GetFindItem_Category also sees it empty.
            var etr = dicCategoryItems.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Value != null)
                    etr.Current.Value.Clear();
            }
            dicCategoryItems.Clear();
            // Replaced with an empty dictionary so later lookups and counts still work.
            dicCategoryItems = new Dictionary<int, List<CommonClass.ItemInfo>>();
        }
        else
        {
            // Clearing a null map only logs a warning. Nothing is rebuilt on this path.
            LogMgr.LogWarning(LogEnum.Default, "[GameItem : ClearInventoryItemData()], dicCategoryItems is null");
        }
    }

    /// <summary>
    /// 카테고리를 알고 있을때 쓰는 함수이며, 대입한 아이템과 같은 아이템을 삭제해준다.
    /// </summary>
    public void RemoveInventoryItemData(int _category, CommonClass.ItemInfo _item)
    {
        #region 유효성 체크
        // A null item or a category with no list returns early, and no UI refresh happens in that
        // case.
        if (_item == null)
            return;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return;

        // The journal dot is removed before the search, so it goes away even if no matching entry
        // is found below.
        if (_item.item_kind.Equals(ItemKind.JOURNAL))
        {
            TableDataJournalStat tableJournalData = TableManager.instance.tableDataJournalStat.GetData(_item.linkIdx);

            if (tableJournalData != null)
            {
                SupportManager.instance.CollectionBookDotDel(tableJournalData.basemap_id, _item.table_id);
            }
        }

        #endregion
        // The count is read once. Each branch breaks right after Remove, so the shrinking list is
        // never indexed past its end.
        int category_count = dicCategoryItems[_category].Count;
        for (int i = 0; i < category_count; ++i)
        {
            // Item
            if (_item.item_type == ProductType.Equip)
            {
                // Equipment is matched by unique_id. Its new marker is cleared, and if it sits in
                // a quick equip set it is taken out of that set. That step also reports the
                // unequip to NetworkData.UserInfo.
                if (dicCategoryItems[_category][i].unique_id == _item.unique_id)
                {
                    // The marker is looked up with the stored entry's own category, kind and
                    // unique id.
                    RemoveNewItem((int)dicCategoryItems[_category][i].item_category, (int)dicCategoryItems[_category][i].item_kind, dicCategoryItems[_category][i].unique_id);

                    int set_num = GetEquipItem_SlotNum(dicCategoryItems[_category][i].unique_id);
                    // A set number of -1 means the item is in no quick equip set, so the set
                    // cleanup is skipped.
                    if (set_num != -1)
                        RemoveQuickEquipItem(set_num, dicCategoryItems[_category][i].unique_id);

                    // The entry is removed by reference, which takes out the matched object
                    // itself.
                    dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);
                    break;
                }
            }
            // Weapon
            else if (_item.item_type == ProductType.SecretBook)
            {
                // Secret books also match by unique_id. They are not looked up in quick equip
                // sets.
                if (dicCategoryItems[_category][i].unique_id == _item.unique_id)
                {
                    RemoveNewItem((int)dicCategoryItems[_category][i].item_category, (int)dicCategoryItems[_category][i].item_kind, dicCategoryItems[_category][i].unique_id);
                    dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);
                    break;
                }
            }
            // Cost Item
            else
            {
                // Other items match by table_id, so one call removes the whole stack whatever its
                // amount.
                if (dicCategoryItems[_category][i].table_id == _item.table_id)
                {
                    RemoveNewItem((int)dicCategoryItems[_category][i].item_category, (int)dicCategoryItems[_category][i].item_kind, dicCategoryItems[_category][i].unique_id);
                    dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);
                    break;
                }
            }
        }

        // The fill percent is refreshed even when no entry matched.
        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

        // The craftable data is refreshed for the removed item's table id.
        if (SupportManager.instance != null)
            SupportManager.instance.CanMakeItemListDataSetting(_item.table_id);
    }

    /// <summary>
    /// index를 통해 얻어지는 정수값만 평가하여 카테고리를 얻는 함수
    /// 얻어진 카테고리안에서 unique_id(아이템 인덱스)와 대입한 unique_id(아이템 인덱스)와 table_id(아이템 테이블 id) 동일하점만 평가하여 아이템 대입
    /// </summary>
    public void RemoveInventoryItemData(CommonClass.ItemInfo _item)
    {
        if (_item == null)
            return;
        int _category = -1;
        // The category is resolved from the item's type and table id. A result of -1 means the
        // tables have no row, and nothing is removed.
        _category = GetCategory(_item.item_type, _item.table_id);
        if (_category != -1)
            RemoveInventoryItemData(_category, _item);
    }

    /// <summary>
    /// 카테고리를 알고 있고, 해당 카테고리 종류 타입안의 대입한 값의 아이템의 아이템 정보를 삭제함
    /// </summary>
    public void RemoveInventoryItemData(long _item_DB_index)
    {
        // Only the unique id is known, so every category is scanned. The first match is removed
        // and the method returns at once, which ends the loops before they can touch the changed
        // list again.
        foreach (var _category in dicCategoryItems)
        {
            for (int i = 0; i < _category.Value.Count; ++i)
            {
                if (_category.Value[i].unique_id == _item_DB_index)
                {
                    // The new marker is cleared using the stored entry's category, kind and unique
                    // id.
                    RemoveNewItem((int)_category.Value[i].item_category, (int)_category.Value[i].item_kind, _category.Value[i].unique_id);

					// The table id is saved first because the craftable refresh below runs after
					// the entry has been removed.
					int table_id = _category.Value[i].table_id;
					// Journal entries remove their collection book dot, using the table id saved
					// above.
					if(_category.Value[i].item_kind.Equals(ItemKind.JOURNAL))
					{
						TableDataJournalStat tableJournalData = TableManager.instance.tableDataJournalStat.GetData(_category.Value[i].linkIdx);

						if (tableJournalData != null)
						{
							SupportManager.instance.CollectionBookDotDel(tableJournalData.basemap_id, table_id);
						}
					}

					// Only equipment is checked against quick equip sets, matching the
					// category-based removal.
					if (_category.Value[i].item_type == ProductType.Equip)
                    {
                        int set_num = GetEquipItem_SlotNum(_category.Value[i].unique_id);
                        if (set_num != -1)
                            RemoveQuickEquipItem(set_num, _category.Value[i].unique_id);
                    }

                    // Removal is by reference, so exactly the matched entry goes.
                    _category.Value.Remove(_category.Value[i]);

                    // The slot count changed, so the fill percent is pushed before returning.
                    if (UI_Shortcut_MMO.instance != null)
                        UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

					if (SupportManager.instance != null)
						SupportManager.instance.CanMakeItemListDataSetting(table_id);

					return;
                }
            }
        }
    }

    /// <summary>
    /// 아이템의 테이블 인덱스와 table상의 아이템 카테고리를 이용하여 대입한 값의 아이템 정보를 삭제함 : 서버에서 받아온 아이템 index와 table 인덱스(어떤 아이템인지 아이디값
    /// </summary>
    public void RemoveInventoryItemData(long _item_DB_index, int _table_id)
    {
        // The product type is inferred from the numeric range of the table id. MAX means the id
        // falls outside every range, and nothing is removed.
        ProductType productType = GetItemType_ProductType(_table_id);
        if (productType == ProductType.MAX)
            return;

        int _category = -1;
        // The category comes from the table row for that type and id.
        _category = GetCategory(productType, _table_id);

        // A category with no list, including -1 from a missing row, ends the call with no change.
        if (dicCategoryItems.ContainsKey(_category) == false)
            return;

        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            // This path matches on unique_id for every product type, so a stackable entry is found
            // only when its stored unique id equals the argument.
            if (dicCategoryItems[_category][i].unique_id == _item_DB_index)
            {
                RemoveNewItem((int)dicCategoryItems[_category][i].item_category, (int)dicCategoryItems[_category][i].item_kind, dicCategoryItems[_category][i].unique_id);
                // Equipment is also taken out of any quick equip set that holds it.
                if (dicCategoryItems[_category][i].item_type == ProductType.Equip)
                {
                    int set_num = GetEquipItem_SlotNum(dicCategoryItems[_category][i].unique_id);
                    if (set_num != -1)
                        RemoveQuickEquipItem(set_num, dicCategoryItems[_category][i].unique_id);
                }
                // The slot count drops, so the fill percent is pushed afterward. The craftable
                // data is not refreshed on this path.
                dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);

                if (UI_Shortcut_MMO.instance != null)
                    UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

                return;
            }
        }
    }

    /// <summary>
    /// 아이템의 테이블 인덱스와 table상의 아이템 카테고리를 이용하여 대입한 값의 아이템 정보를 삭제함 : 서버에서 받아온 아이템 index와 table 인덱스(어떤 아이템인지 아이디값)를 이용해 아이템 정보를 찾아 삭제하고 해당 아이템 정보를 리스트 포인트에 추가해줌
    /// </summary>
    public void RemoveInventoryItemData(long _item_DB_index, int _table_id, ref List<CommonClass.ItemInfo> _lst)
    {
        // The table id's numeric range gives the product type. MAX ends the call.
        ProductType productType = GetItemType_ProductType(_table_id);
        if (productType == ProductType.MAX)
            return;

        int _category = -1;
        // A missing table row gives -1, and the list check below then returns.
        _category = GetCategory(productType, _table_id);

        if (dicCategoryItems.ContainsKey(_category) == false)
            return;

        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (dicCategoryItems[_category][i].unique_id == _item_DB_index)
            {
                // The new marker is cleared before the entry is captured and removed.
                RemoveNewItem((int)dicCategoryItems[_category][i].item_category, (int)dicCategoryItems[_category][i].item_kind, dicCategoryItems[_category][i].unique_id);
                if (dicCategoryItems[_category][i].item_type == ProductType.Equip)
                {
                    int set_num = GetEquipItem_SlotNum(dicCategoryItems[_category][i].unique_id);
                    if (set_num != -1)
                        RemoveQuickEquipItem(set_num, dicCategoryItems[_category][i].unique_id);
                }
                // A new ItemInfo built from the stored entry is added to _lst. The lookup must run
                // before the Remove below, while the entry is still in the list; otherwise
                // GetInventoryItem would find nothing.
                if (_lst != null)
                {
                    CommonClass.ItemInfo _item = GetInventoryItem(_item_DB_index, _table_id);
                    if (_item != null)
                        _lst.Add(new CommonClass.ItemInfo(_item));
                }
                // The entry is removed only after it has been captured for _lst.
                dicCategoryItems[_category].Remove(dicCategoryItems[_category][i]);

                if (UI_Shortcut_MMO.instance != null)
                    UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

                return;
            }
        }
    }

    /// <summary>
    /// 아이템 타입을 이용하여 카테고리 획득
    /// </summary>
    public int GetCategory(ProductType _type, int _tableId)
    {
        // Each product type reads item_category from its own table. Every type other than Equip,
        // SecretBook and UpgradeItem falls back to the material table, and a missing row leaves
        // -1.
        int result = -1;
        if (_type == ProductType.Equip)
        {
            TableDataBaseItem tableBaseItemData = TableManager.instance.tableBaseItemInfo.GetData(_tableId);
            if (tableBaseItemData != null)
                result = tableBaseItemData.item_category;
        }
        else if(_type == ProductType.SecretBook)
        {
            TableDataSkillSecretBook tableSkillSecretBookData = TableManager.instance.tableDataSkillSecretBook.GetData(_tableId);
            if (tableSkillSecretBookData != null)
                result = tableSkillSecretBookData.item_category;
        }
        else if (_type == ProductType.UpgradeItem)
        {
            TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(_tableId);
            if (tableUpgradeItem != null)
                result = tableUpgradeItem.item_category;
        }
        else
        {
            TableDataMaterialItem tableDataMaterialItem = TableManager.instance.tableMaterialItem.GetData(_tableId);
            if (tableDataMaterialItem != null)
                result = tableDataMaterialItem.item_category;
        }
        return result;
    }

    //! 테이블 아이디에서 타입을 정수값을 뽑아와서 테이블 정보 참조
    public int GetCategory(int _tableId)
    {
        // Same lookup as the overload above, with the type taken from the id's range. Example:
        // 150000 falls in the 100000 to 999999 equipment range, so it is read from the base item
        // table.
        int result = -1;
        ProductType type = GetItemType_ProductType(_tableId);
        if (type == ProductType.Equip)
        {
            TableDataBaseItem tableBaseItemData = TableManager.instance.tableBaseItemInfo.GetData(_tableId);
            if (tableBaseItemData != null)
                result = tableBaseItemData.item_category;
        }
        else if (type == ProductType.SecretBook)
        {
            TableDataSkillSecretBook tableSkillSecretBookData = TableManager.instance.tableDataSkillSecretBook.GetData(_tableId);
            if (tableSkillSecretBookData != null)
                result = tableSkillSecretBookData.item_category;
        }
        else if (type == ProductType.UpgradeItem)
        {
            TableDataUpgradeItem tableUpgradeItemData = TableManager.instance.tableDataUpgradeItem.GetData(_tableId);
            if (tableUpgradeItemData != null)
                result = tableUpgradeItemData.item_category;
        }
        else
        {
            TableDataMaterialItem tableMaterialItemData = TableManager.instance.tableMaterialItem.GetData(_tableId);
            if (tableMaterialItemData != null)
                result = tableMaterialItemData.item_category;
        }
        return result;
    }

    public CommonClass.ItemInfo GetFirstFindMaterialItem(int tableID)
    {
        // The material table gives the item's category and kind, which narrow the search to
        // entries of that kind before matching the table id.
        TableDataMaterialItem table = TableManager.instance.tableMaterialItem.GetData(tableID);

        if(table != null)
        {
            int category  = table.item_category;
            int type = table.type;

            // A category with no list returns null from GetFindItems_Kind, so that case is caught
            // before the loop.
            List<CommonClass.ItemInfo> list_items = GetFindItems_Kind(category, (ItemKind)type);
            if (list_items == null)
                return null;

            for(int i=0; i<list_items.Count; ++i)
            {
                if(list_items[i].table_id == tableID)
                {
                    // The stored entry itself is returned, so changing its fields changes the
                    // inventory.
                    return list_items[i];
                }
            }


        }

        // Null means there is no table row or no owned entry with this table id.
        return null;
    }

    /// <summary>
    /// 카테고리 값로 해당 카테고리의 아이템 리턴
    /// </summary>
    public List<CommonClass.ItemInfo> GetFindItem_Category(int _category)
    {
        // The live list from the map is returned, not a new list. Adding to or removing from it
        // changes the inventory directly. The result is null when the map or the category is
        // missing.
        if (dicCategoryItems == null)
            return null;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return null;

        return dicCategoryItems[_category];
    }

    /// <summary>
    /// 카테고리에 속한 아이템 중 특정 종류(강화재료 등...) 리스트 반환
    /// </summary>
    public List<CommonClass.ItemInfo> GetFindItems_Kind(int _category, ItemKind _kind)
    {
        // The result holds references to the stored entries. Callers must handle two empty cases:
        // an empty list when the map is null, and null when the category has no list.
        List<CommonClass.ItemInfo> lst = new List<CommonClass.ItemInfo>();

        if (dicCategoryItems == null)
            return lst;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return null;

        // Entries are returned in stored order, filtered by item_kind only.
        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (dicCategoryItems[_category][i].item_kind == _kind)
                lst.Add(dicCategoryItems[_category][i]);
        }

        return lst;
    }

    /// <summary>
    /// 카테고리에 상관없이 특정 종류의 아이팀 호출
    /// </summary>
    public List<CommonClass.ItemInfo> GetFindItems_Kind(ItemKind _kind, bool _isIgnore_equip = false)
    {
        // A new list is returned every time. With no map it is simply empty.
        List<CommonClass.ItemInfo> lst = new List<CommonClass.ItemInfo>();
        if (dicCategoryItems == null)
            return lst;

        // Every category is walked. With _isIgnore_equip set, equipped entries are left out before
        // the kind is compared.
        var etr = dicCategoryItems.GetEnumerator();
        while (etr.MoveNext())
        {
            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (_isIgnore_equip == true)
                {
                    if (etr.Current.Value[i].isEquip == true)
                        continue;
                }

                if (etr.Current.Value[i].item_kind == _kind)
                    lst.Add(etr.Current.Value[i]);
            }
        }

        return lst;
    }

    /// <summary>
    /// id 는 무관하게 장착된 아이템 중 종류가 맞는 아이템 정보를 리턴함
    /// </summary>
    public CommonClass.ItemInfo GetFindEquipItem_Kind(ItemKind _kind, int _table_id)
    {
        // Null is returned when the map is missing or no equipped entry of the kind exists.
        CommonClass.ItemInfo find_item = null;
        if (dicCategoryItems == null)
            return find_item;

        var etr = dicCategoryItems.GetEnumerator();
        while (etr.MoveNext())
        {
            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (etr.Current.Value[i].item_kind.Equals(_kind) == false)
                    continue;

                if (etr.Current.Value[i].isEquip == false)
                    continue;

                // The value returned is a new ItemInfo object constructed from the matching stored
                // entry, not the stored reference itself.
                find_item = new CommonClass.ItemInfo(etr.Current.Value[i]);
                break;
            }
        }

        return find_item;
    }

    /// <summary>
    /// 입력한 카테고리의 개수 리턴 _isIgnore_equip = true 이면 착용중인 아이템 미포함 개수
    /// </summary>
    public int GetCategoryItemCount(int _category, bool _isIgnore_equip, bool ignoreLockItem = true)
    {
        // A missing map or category counts as 0.
        if (dicCategoryItems == null)
            return 0;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return 0;

        // When equipped entries are excluded, locked entries are also skipped while ignoreLockItem
        // is true. Example: five entries with one equipped and one locked give 3, or 4 with
        // ignoreLockItem false.
        if (_isIgnore_equip == true)
        {
            int _count = dicCategoryItems[_category].Count;
            _count = 0;

            for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
            {
                if (ignoreLockItem && dicCategoryItems[_category][i].isLock)
                    continue;
                if (dicCategoryItems[_category][i].isEquip == false)
                    ++_count;
            }

            return _count;
        }
        else
        {
            // Without the equip filter the raw list length is returned, with locked and equipped
            // entries included: 5 in the example above.
            return dicCategoryItems[_category].Count;
        }
    }

    /// <summary>
    /// Counts unequipped entries flagged isTrade. Each entry counts once, whatever its item_amount.
    /// </summary>
    public int GetTradeItemCount(int _category)
    {
        if (dicCategoryItems == null)
            return 0;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return 0;

        int count = 0;

        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (dicCategoryItems[_category][i].isEquip == false && dicCategoryItems[_category][i].isTrade == true)
                ++count;
        }

        return count;
    }

    /// <summary>
    /// 인벤토리에 있는 모든 아이템의 개수 반환
    /// </summary>
    public int GetInventoryAllItemCount()
    {
        // Slots in use: each category's unequipped entries, with locks included because
        // ignoreLockItem is false. A stack of 50 counts as one slot, and equipped gear takes none.
        int _count = 0;
        var etr = dicCategoryItems.GetEnumerator();
        while (etr.MoveNext())
        {
            _count += GetCategoryItemCount(etr.Current.Key, true, false);
        }

        return _count;
    }

    /// <summary>
    /// 해당 아이템의 _unique_id에 해당하는 아이템의 수량 반환
    /// </summary>
    public int GetItemAmount_UniqueID(long _unique_id)
    {
        // The item is found by unique_id across all categories. The result is 0 when nothing
        // matches, and also for an id of 0, since such entries are skipped.
        CommonClass.ItemInfo item_info = GetInventoryItem(_unique_id);

        if (item_info != null)
            return item_info.item_amount;

        return 0;
    }

    /// <summary>
    /// 카테고리안에서 특정 종류의 Item 아이템의 개수 반활
    /// </summary>
    public int GetItemCount(int _category, ItemKind _kind, bool _isIgnore_equip, bool ignoreLockItem = true)
    {
        // Counts entries, not amounts: an unequipped, unlocked stack of 20 adds 1. Equipped and
        // locked entries can each be excluded by their flags.
        int _count = 0;
        if (dicCategoryItems == null)
            return _count;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return _count;

        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (_isIgnore_equip == true)
            {
                if (dicCategoryItems[_category][i].isEquip == true)
                    continue;
            }

            if (dicCategoryItems[_category][i].item_kind != _kind)
                continue;


            if (ignoreLockItem)
            {
                if (dicCategoryItems[_category][i].isLock)
                    continue;
            }

            ++_count;
        }
        return _count;
    }

    /// <summary>
    /// 카테고리안에서 특정 GRADE 정보의 Item 아이템의 개수 반활
    /// </summary>
    public int GetItemCount(int _category, int _grade, bool _isIgnore_equip, bool ignoreLockItem = true)
    {
        // Same counting as the kind overload, with the filter on grade.
        int _count = 0;
        if (dicCategoryItems == null)
            return _count;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return _count;

        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (_isIgnore_equip == true)
            {
                if (dicCategoryItems[_category][i].isEquip == true)
                    continue;
            }

            if (dicCategoryItems[_category][i].grade != _grade)
                continue;

            if (ignoreLockItem)
            {
                if (dicCategoryItems[_category][i].isLock)
                    continue;
            }

            ++_count;
        }
        return _count;
    }

    /// <summary>
    /// 카테고리안에서 특정 Variety 정보의 Item 아이템의 개수 반활
    /// </summary>
    public int GetItemCount(int _category, ItemVariety _variety, bool _isIgnore_equip, bool ignoreLockItem = true)
    {
        // Same counting, with the filter on item_variety.
        int _count = 0;
        if (dicCategoryItems == null)
            return _count;
        if (dicCategoryItems.ContainsKey(_category) == false)
            return _count;

        for (int i = 0; i < dicCategoryItems[_category].Count; ++i)
        {
            if (_isIgnore_equip == true)
            {
                if (dicCategoryItems[_category][i].isEquip == true)
                    continue;
            }

            if (dicCategoryItems[_category][i].item_variety != _variety)
                continue;

            if (ignoreLockItem)
            {
                if (dicCategoryItems[_category][i].isLock)
                    continue;
            }

            ++_count;
        }
        return _count;
    }

    /// <summary>
    /// 카테고리안에서 특정 ITEM_TYPE 의 ITEM 개수 반활 
    /// </summary>
    public int GetItemCount(ProductType _type, int _table_id, bool _isIgnore_equip = true, bool ignoreLockItem = true)
    {
        // Unlike the other overloads, this one sums item_amount. Example: two unlocked, unequipped
        // entries of the table id holding 3 and 4 give 7. Equipped and locked entries are excluded
        // by default.
        int _count = 0;
        if (dicCategoryItems == null)
            return _count;

        // A table id with no row gives category -1, which has no list, so the result is 0.
        int category = GetCategory(_type, _table_id);
        if (dicCategoryItems.ContainsKey(category) == false)
            return _count;

        for (int i = 0; i < dicCategoryItems[category].Count; ++i)
        {
            if (_isIgnore_equip == true)
            {
                if (dicCategoryItems[category][i].isEquip == true)
                    continue;
            }

            if (ignoreLockItem)
            {
                if (dicCategoryItems[category][i].isLock)
                    continue;
            }

            if (dicCategoryItems[category][i].table_id.Equals(_table_id))
            {
                _count += dicCategoryItems[category][i].item_amount;
            }
        }
        return _count;
    }

    /// <summary>
    /// 아이템의 아이템 정보의 인덱스로 카테고리를 모르는 상태에서 해당 아이템 정보 획득
    /// </summary>
    public CommonClass.ItemInfo GetInventoryItem(long _unique_id)
    {
        // Returns the stored object from the first category whose list holds this unique_id. A
        // query for 0 returns null, because zero ids are skipped.
        var etr = dicCategoryItems.GetEnumerator();
        while (etr.MoveNext())
        {
            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (etr.Current.Value[i].unique_id == 0)
                    continue;

                if (etr.Current.Value[i].unique_id == _unique_id)
                    return etr.Current.Value[i];
            }
        }

        return null;
    }

    public CommonClass.ItemInfo GetInventoryItem(long _unique_id, int _table_id)
    {
        // The search is narrowed to one category using the type inferred from the table id. Ids
        // outside every range return null without any search.
        ProductType productType = GetItemType_ProductType(_table_id);
        if (productType == ProductType.MAX)
            return null;
        return GetInventoryItem(productType, _unique_id, _table_id);
    }

    /// <summary>
    /// 퀘스트 id값 탐색 해당 아이템 정보 획득
    /// </summary>
    public CommonClass.ItemInfo GetInventoryItem_QuestID(int _quest_id = 0)
    {
        //유효성 검사 _quest_id = 0
        if (_quest_id == 0)
            return null;

        // Returns the first entry whose questID matches. Entries with unique_id 0 or questID 0 are
        // passed over, so a questID of 0 can never match.
        var etr = dicCategoryItems.GetEnumerator();
        while (etr.MoveNext())
        {
            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                //유효성 검사 unique_id = 0
                if (etr.Current.Value[i].unique_id == 0)
                    continue;

                //유효성 검사 questID = 0
                if (etr.Current.Value[i].questID == 0)
                    continue;

                //questID 일치
                if (etr.Current.Value[i].questID == _quest_id)
                    return etr.Current.Value[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 아이템 정보의 인덱스로 카테고리를 알고 있는 상태에서 해당 아이템 정보 획득
    /// </summary>
    public CommonClass.ItemInfo GetInventoryItem(ProductType _product_type, long _unique_id, int _table_id)
    {
        // Only one category is searched, so an item stored under a different category than the
        // tables give for _table_id is not found.
        int category = -1;
        category = GetCategory(_product_type, _table_id);
        if (category == -1)
            return null;
        if (dicCategoryItems.ContainsKey(category) == false)
            return null;
        if (dicCategoryItems[category] == null)
            return null;

        for (int i = 0; i < dicCategoryItems[category].Count; ++i)
        {
            if (dicCategoryItems[category][i].unique_id == 0)
                continue;

            if (dicCategoryItems[category][i].unique_id == _unique_id)
                return dicCategoryItems[category][i];
        }

        return null;
    }

    /// <summary>
    /// unique_id에 해당하는 아이템 정보의 장착여부 설정
    /// </summary>
    public void SetInventoryItem_EquipInfo(long _unique_id, bool _isEquip)
    {
        // Sets isEquip on the first entry with this unique_id and stops. An unknown id, or 0,
        // changes nothing. The quick equip methods use it to keep the flag in step with their set
        // lists.
        var etr = dicCategoryItems.GetEnumerator();
        while (etr.MoveNext())
        {
            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (etr.Current.Value[i].unique_id == 0)
                    continue;

                if (etr.Current.Value[i].unique_id == _unique_id)
                {
                    etr.Current.Value[i].isEquip = _isEquip;
                    return;
                }
            }
        }
    }
    #endregion

    #region 퀵슬롯 장착 관련 함수
    /// <summary>
    /// 장비(장착)아이템 정보 획득후 데이터 추가
    /// </summary>
    public void InitEquipItemList(List<MMO.CSPACKET_EQUIPITEMINFO> _listEquipItems)
    {
        // Equipment categories are emptied and every quick equip set is cleared first. The
        // character's equip list and the craftable data are then reset before the packet list is
        // loaded.
        ClearEquipItemList();
        ClearQuickEquipItemData();

        NetworkData.UserInfo.instance.Character.ClearCharacterEquipList();

		if(SupportManager.instance != null)
			SupportManager.instance.ResetCanMakeItemListData();

        // Items that belong to a set (equipSet above 0) are put in the set before they are stored.
        // SetQuickEquipItemData sets isEquip on the object itself, since the inventory lookup
        // inside it cannot find the item yet.
        for (int i = 0; i < _listEquipItems.Count; ++i)
        {
            CommonClass.ItemInfo equip_item = new CommonClass.ItemInfo(_listEquipItems[i]);
            if (equip_item == null)
                continue;
            if (_listEquipItems[i].equipSet > 0)
                SetQuickEquipItemData((int)_listEquipItems[i].equipSet, equip_item);

            // Passing false means loaded equipment gets no new marker.
            AddInventoryItemData(equip_item, false);
        }

        // The fill percent is pushed once after the whole list has loaded.
        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());
    }

    /// <summary>
    /// 장비 아이템 리스트 전체 삭제
    /// 장비 아이템은 인벤토리에 모두 들어가지 않는다
    /// </summary>
    public void ClearEquipItemList()
    {
        // Only categories 1, 2, 3 and 8 to 11 are emptied. These are the categories
        // GetCategory_equipType maps to equipment kinds. Other lists and all new markers are left
        // as they are.
        if (dicCategoryItems != null)
        {
            var etr = dicCategoryItems.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Key != 1 &&
                    etr.Current.Key != 2 &&
                    etr.Current.Key != 3 &&
                    etr.Current.Key != 8 &&
                    etr.Current.Key != 9 &&
                    etr.Current.Key != 10 &&
                    etr.Current.Key != 11)
                    continue;

                if (etr.Current.Value != null)
                    etr.Current.Value.Clear();
            }
        }

        // The fill percent is refreshed even when the map is null.
        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());
    }
    #endregion

    #region 일반 아이템 관련 함수
    /// <summary>
    /// 일반(소모) 아이템 정보 획득후 데이터 추가
    /// </summary>
    public void InitCostItemList(List<MMO.CSPACKET_INVEN_COUNT_INFO> _list)
    {
		// Collection book dots are cleared first, because loading journal items below adds them
		// back one by one.
		if(SupportManager.instance != null)
			SupportManager.instance.ClearCollectionBookDotData();

		// This clearing keeps equipment categories and skill books, so this method and
		// InitSkillBookList can run in either order without wiping each other's entries.
		ClearCostItemList();

        if (_list != null)
        {
            for (int i = 0; i < _list.Count; ++i)
            {
                CommonClass.ItemInfo cost_item = new CommonClass.ItemInfo(_list[i]);
                if (cost_item == null)
                    continue;

				// Loaded with no new marker, so a full reload does not flag every item as new.
				AddInventoryItemData(cost_item, false);
            }
        }

        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());

		// After the reload, if the collection book's main category has dots, an event is
		// registered under the COLLECTION notice type for the collection book guide.
		if (SupportManager.instance.IsMainCategoryCollectionBookDot() == true)
		{
			EventManager.Event tEventRegisterData = EventManager.instance.CreateEventRegister((int)NoticeType.COLLECTION, (int)GuideManager.eTYPE.COLLECTION_BOOK, EventManager.eEventDisseminate.None);
			// The event parameter records which notice the event stands for.
			tEventRegisterData.event_param.param = NoticeType.COLLECTION_BOOK;
		}
	}

    /// <summary>
    /// 일반(소모) 아이템 리스트 전체 삭제
    /// </summary>
    public void ClearCostItemList()
    {
        // Only non-equipment categories are visited. The check mirrors ClearEquipItemList, with
        // the opposite result.
        if (dicCategoryItems != null)
        {
            var etr = dicCategoryItems.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Key == 1 ||
                    etr.Current.Key == 2 ||
                    etr.Current.Key == 3 ||
                    etr.Current.Key == 8 ||
                    etr.Current.Key == 9 ||
                    etr.Current.Key == 10 ||
                    etr.Current.Key == 11)
                    continue;

                if (etr.Current.Value == null)
                    continue;

                // The loop walks backward so that RemoveAt does not shift entries that are still
                // to be visited.
                for (int count = etr.Current.Value.Count - 1; count >= 0; --count)
                {
                    // 일반 아이템들만 지우기 위한 예외 처리
                    if (etr.Current.Value[count].item_kind == ItemKind.SKILL_BOOK)
                        continue;

                    etr.Current.Value.RemoveAt(count);
                }
            }
        }

        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());
    }
    #endregion

    #region 무공서 관련 함수
    /// <summary>
    /// 무기(무공서)(소모) 아이템 정보 획득후 데이터 추가
    /// </summary>
    public void InitSkillBookList(List<MMO.CSPACKET_SKILLBOOKITEMINFO> _list = null)
    {
        // Existing skill books are removed first, so the new list replaces them rather than
        // merging.
        ClearSkillBookList();

        if (_list != null)
        {
            for (int i = 0; i < _list.Count; ++i)
            {
                CommonClass.ItemInfo skillbook_item = new CommonClass.ItemInfo(_list[i]);
                if (skillbook_item == null)
                    continue;
                // Loaded without new markers.
                AddInventoryItemData(skillbook_item, false);
            }
        }

        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());
    }

    /// <summary>
    /// 무기(무공서) 리스트 전체 삭제
    /// </summary>
    public void ClearSkillBookList()
    {
        // Visits the same non-equipment categories as ClearCostItemList, but removes only skill
        // books.
        if (dicCategoryItems != null)
        {
            var etr = dicCategoryItems.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Key == 1 || 
                    etr.Current.Key == 2 || 
                    etr.Current.Key == 3 ||
                    etr.Current.Key == 8 ||
                    etr.Current.Key == 9 ||
                    etr.Current.Key == 10 ||
                    etr.Current.Key == 11)
                    continue;

                if (etr.Current.Value == null)
                    continue;

                // Walks backward for the same reason as the cost item clearing: removals never
                // skip an entry.
                for (int count = etr.Current.Value.Count - 1; count >= 0; --count)
                {
                    // 무공서만 지우기 위한 예외 처리
                    if (etr.Current.Value[count].item_kind != ItemKind.SKILL_BOOK)
                        continue;

                    etr.Current.Value.RemoveAt(count);
                }
            }
        }

        if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(GetInvenSizePercent());
    }

    #endregion

    #region 인벤토리 슬롯 관련 함수
    /// <summary>
    /// 현재 인벤토리 슬롯 수
    /// </summary>
    public int GetCurInvenItemAmount()
    {
        // Recounts the slots in use and writes the count to the character data when it differs, so
        // reading this value also keeps CurrentInvenSize current.
        int currCount = GetInventoryAllItemCount();

        if (currCount != NetworkData.UserInfo.instance.Character.CurrentInvenSize)
            NetworkData.UserInfo.instance.Character.CurrentInvenSize = currCount;

        return currCount;
    }

    /// <summary>
    /// 인벤토리 최대 슬롯수 지정
    /// </summary>
    public void SetMaxInvenSize(int _max_size)
    {
        // The limit lives on the character data, not here. GetInvenSizePercent reads it back from
        // there.
        NetworkData.UserInfo.instance.Character.MaxInvenSize = _max_size;
    }

    /// <summary>
    /// 인벤토리 최대 슬롯수 반환
    /// </summary>
    public int GetMaxInvenSize()
    {
        return NetworkData.UserInfo.instance.Character.MaxInvenSize;
    }
    /// <summary>
    /// 인벤토리 퍼센트 획득
    /// </summary>
    public int GetInvenSizePercent()
    {
		// Getting the current count also updates the stored current size as a side effect.
		int currCount = GetCurInvenItemAmount();
		int maxCount = GetMaxInvenSize();

		// A maximum of zero or less reports 100, treating the inventory as full and avoiding a
		// division by zero.
		if (maxCount <= 0)
			return 100;

		float rate = (float)currCount / (float)maxCount;
		// The percent is truncated: 37 of 120 gives 30.83, which becomes 30.
		int percent = (int)(rate * (float)100);

		// Any use under one percent still shows 1. Example: 1 of 200 gives 0.5, truncated to 0,
		// then raised to 1, so the gauge is never empty while an item is held.
		if (percent == 0 && rate > 0)
			percent = 1;
		// Clamped to 100 when more slots are used than the maximum, for example 130 of 120.
		if (percent > 100)
			percent = 100;
		return percent;
    }

    /// <summary>
    /// 인벤토리 슬롯 부족 및 기타 안내 메시지 출력
    /// </summary>
    public void ShowInvenSizeMessage()
    {
		// One flag per band. The else-if chain below sets at most one of them.
		bool preMsg50 = false;
		bool preMsg60 = false;
		bool preMsg70 = false;
		bool preMsg80 = false;
		bool preMsg90 = false;
		bool preMsg100 = false;

		// The shortcut UI is updated first, so the gauge changes even when no message follows.
		int percent = GetInvenSizePercent();
		if (UI_Shortcut_MMO.instance != null)
            UI_Shortcut_MMO.instance.SetInvenSize(percent);

        // Returning here leaves preInvenPercent unchanged. Example: going 55, then 40, then 52
        // sends no new 50 percent message, because the stored value is still 55.
        if (percent < 50)
            return;

        // Each band fires only if the previous percent was below its lower edge. Example: 48 to 63
        // sends the 60 message, 63 to 68 sends nothing, and 68 to 55 sends nothing, since 68 is
        // not below 50.
        if (percent >= 50 && percent < 60)
        {
            if (preInvenPercent < 50)
			{
				preMsg50 = true;
			}
        }
        else if (percent >= 60 && percent < 70)
        {
            if (preInvenPercent < 60)
			{
				preMsg60 = true;
			}
        }
        else if (percent >= 70 && percent < 80)
        {
            if (preInvenPercent < 70)
			{
				preMsg70 = true;
			}
        }
        else if (percent >= 80 && percent < 90)
        {
            if (preInvenPercent < 80)
			{
				preMsg80 = true;
			}
        }
        else if (percent >= 90 && percent < 100)
        {
            if (preInvenPercent < 90)
			{
				preMsg90 = true;
			}
        }
        else if (percent >= 100)
		{
			// The full band has no previous-value check, so every call at 100 or more sends the
			// full message again.
			preMsg100 = true;
		}

		// The new percent is recorded only on calls that got past the 50 check.
		preInvenPercent = percent;

		// No band was crossed, so no message is sent.
		if (!(preMsg50 || preMsg60 || preMsg70 || preMsg80 || preMsg90 || preMsg100))
			return;

		#region 안내 메시지
		// Below 100 the band number is put into the localized text. Example: 67 becomes 60.
		if (percent < 100)
        {
            // %단위로 계산
            percent = (percent / 10) * 10;
            // The localized usage string takes the rounded percent as its parameter.
            string noticeText = CommonMethod.GetLocalText("IDS_Notice2_Usage", percent.ToString());

            // The notice is queued through the chat manager as a system notice, not shown
            // directly.
            ChatMessage chat = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(noticeText, e_chat_notice_alarm_type.SYSTEM_NOTICE);
            UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chat);
        }
        else
        {
            // The full-inventory string takes no parameter.
            string noticeText = CommonMethod.GetLocalText("IDS_Notice2_Usage100");

            ChatMessage chat = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(noticeText, e_chat_notice_alarm_type.SYSTEM_NOTICE);
            UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chat);
        }
        #endregion
    }
    #endregion

    #region New Item 관련 함수
    /// <summary>
    /// 장비 아이템 클래스를 New Item에 추가하는 함수
    /// </summary>
    public void AddNewItem(List<BaseEquipItem> _equipItems)
    {
        // Null entries are skipped. The category lookup uses EquipType and ItemID, while the
        // marker stores the entry's ID.
        if (_equipItems != null)
        {
            for (int i = 0; i < _equipItems.Count; ++i)
            {
                if (_equipItems[i] == null)
                    continue;

                ItemCategory category = GetItemCategory((ItemKind)_equipItems[i].EquipType, _equipItems[i].ItemID);

                AddNewItem((int)category,
                    _equipItems[i].EquipType,
                    _equipItems[i].ID);
            }
        }
    }

    /// <summary>
    /// BaseItem 클래스를 New Item에 추가하는 함수
    /// </summary>
    public void AddNewItem(List<BaseItem> _costItems)
    {
        // Goods and gacha entries get no marker. For the rest, the kind comes from the tables,
        // then the category from the kind, and the table ID becomes the marker id.
        if (_costItems != null)
        {
            for (int i = 0; i < _costItems.Count; ++i)
            {
                if (_costItems[i].Type == (int)ProductType.Goods
                    || _costItems[i].Type == (int)ProductType.Gacha)
                    continue;

                // If the table has no row, the kind is ItemKind.MAX. GetItemCategory then falls
                // through to category 0, and the marker is stored under 0.
                ItemKind itemKind = GetItemKind((ProductType)_costItems[i].Type, _costItems[i].ID);
                ItemCategory category = GetItemCategory(itemKind, _costItems[i].ID);

                AddNewItem((int)category, (int)itemKind, _costItems[i].ID);
            }
        }
    }

    /// <summary>
    /// SecretBook 클래스를 New Item에 추가하는 함수
    /// </summary>
    public void AddNewItem(List<SecretBook> _skillbooks)
    {
        // Secret books are marked by UniqueID, the same way AddNewItem(ItemInfo) keys them by
        // unique_id.
        if (_skillbooks != null)
        {
            for (int i = 0; i < _skillbooks.Count; ++i)
            {
                ItemKind itemKind = GetItemKind((ProductType)_skillbooks[i].Type, _skillbooks[i].ID);
                ItemCategory category = GetItemCategory(itemKind, _skillbooks[i].ID);

                AddNewItem((int)category, (int)itemKind, _skillbooks[i].UniqueID);
            }
        }
    }

    /// <summary>
    /// ItemInfo클래스를 New Item 리스트에 추가 해주는 함수
    /// </summary>
    public void AddNewItem(CommonClass.ItemInfo _item)
    {
        // Null is ignored.
        if (_item != null)
        {
            // Equipment and secret books are marked by unique_id, since each piece is separate.
            // Other types are marked by table_id, so a stack keeps one marker however often it
            // grows.
            if (_item.item_type == ProductType.Equip ||_item.item_type == ProductType.SecretBook)
                AddNewItem((int)_item.item_category, (int)_item.item_kind, _item.unique_id);
            else
                AddNewItem((int)_item.item_category, (int)_item.item_kind, _item.table_id);
        }
    }


    /// <summary>
    /// BaseEquipItem 클래스로 New Item 리스트에 추가 해주는 함수
    /// </summary>
    public void AddNewItem(BaseEquipItem _equipItem)
    {
        // The category comes from EquipType and ItemID. The marker uses ID, as in the list
        // overload.
        if (_equipItem != null)
        {
            ItemCategory category = GetItemCategory((ItemKind)_equipItem.EquipType, _equipItem.ItemID);
            AddNewItem((int)category, _equipItem.EquipType, _equipItem.ID);
        }
    }

    /// <summary>
    /// BaseItem 클래스를 New Item에 추가해주는 함수
    /// </summary>
    public void AddNewItem(BaseItem _costItem)
    {
        if (_costItem != null)
        {
            // Goods and gacha items are not marked.
            if (_costItem.Type == (int)ProductType.Goods
            || _costItem.Type == (int)ProductType.Gacha)
                return;

            // A missing table row gives the kind MAX and category 0, so the marker lands under
            // category 0.
            ItemKind itemKind = GetItemKind((ProductType)_costItem.Type, _costItem.ID);
            ItemCategory category = GetItemCategory(itemKind, _costItem.ID);
            AddNewItem((int)category, (int)itemKind, _costItem.ID);
        }
    }

    /// <summary>
    /// SecretBook 클래스를 New Item에 추가해주는 함수
    /// </summary>
    public void AddNewItem_SkillBook(SecretBook _skillbook)
    {
        if (_skillbook != null)
        {
            // The kind and category come from the secret book's type and table ID, and the marker
            // uses UniqueID.
            ItemKind itemKind = GetItemKind((ProductType)_skillbook.Type, _skillbook.ID);
            ItemCategory category = GetItemCategory(itemKind, _skillbook.ID);

            AddNewItem((int)category, (int)itemKind, _skillbook.UniqueID);
        }
    }

    /// <summary>
    /// 카테고리, 종류, 아이템 인덱스를 통해 New Item에 추가되는 함수
    ///  아이템인덱스
    /// </summary>
    public void AddNewItem(int _category, int _kind, long _id)
    {
        // Weapons never get a marker through this method. Every overload above ends here, so they
        // skip weapons as well.
        if (_kind == (int)ItemKind.WEAPON)
            return;

        // The nested map is rebuilt if something set it to null.
        if (dicNewItemIds == null)
        {
            dicNewItemIds = new Dictionary<int, Dictionary<int, List<long>>>();
        }

        // Any missing level is built on the way down. An id that is already present returns before
        // any notice, so repeated adds neither duplicate the id nor repeat the messages.
        if (dicNewItemIds.ContainsKey(_category))
        {
            if (dicNewItemIds[_category].ContainsKey(_kind))
            {
                if (dicNewItemIds[_category][_kind] != null)
                {
                    bool alreadyNew = dicNewItemIds[_category][_kind].Contains(_id);
                    if (alreadyNew)
                        return;
                }
                else
                {
                    // A null kind list is replaced with an empty one before the add below.
                    dicNewItemIds[_category][_kind] = new List<long>();
                }
            }
            else
            {
                dicNewItemIds[_category].Add(_kind, new List<long>());
            }
        }
        else
        {
            // For a new category, both the category map and the kind list are created.
            dicNewItemIds.Add(_category, new Dictionary<int, List<long>>());
            dicNewItemIds[_category].Add(_kind, new List<long>());
        }

        dicNewItemIds[_category][_kind].Add(_id);

        // Each newly marked item re-checks the fill messages and refreshes the ITEM notice.
        ShowInvenSizeMessage();
		NoticeManager.instance.RefreshNotice(NoticeType.ITEM, true, true);
	}

    /// <summary>
    /// 카테고리, 종류, id가 모두 맞는 경우 New Item 리스트에
    /// 미출력되는 함수
    /// </summary>
    public void RemoveNewItem(int _category, int _kind, long _id)
    {
        // Removes one occurrence of the id from the exact category and kind list. A missing level
        // at any depth makes the call a silent no-op.
        if (dicNewItemIds == null)
            return;

        if (dicNewItemIds.ContainsKey(_category) == false)
            return;

        if (dicNewItemIds[_category].ContainsKey(_kind) == false)
            return;

        if (dicNewItemIds[_category][_kind] == null)
            return;

        bool isNew = dicNewItemIds[_category][_kind].Contains(_id);
        if (isNew == false)
            return;

        // List.Remove takes out only the first occurrence, although AddNewItem never stores an id
        // twice in one list.
        dicNewItemIds[_category][_kind].Remove(_id);


    }

    /// <summary>
    /// 카테고리, id가 맞는 경우 New Item 리스트에서 카운트가 되지 않는 함수 : 종류와 상관없이 비교
    /// </summary>
    public void RemoveNewItem(int _category, long _id)
    {
        // Searches every kind in the category and stops after the first removal, leaving any copy
        // under another kind.
        if (dicNewItemIds == null)
            return;

        if (dicNewItemIds.ContainsKey(_category) == false)
            return;

        var etr = dicNewItemIds[_category].GetEnumerator();
        while (etr.MoveNext())
        {
            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (_id == etr.Current.Value[i])
                {
                    etr.Current.Value.Remove(_id);
                    return;
                }
            }
        }

    }

    /// <summary>
    /// id 가 맞는 경우 New Item 리스트에서 카운트가 되지 않도록 하는 함수 : 종류에 상관없이 아이템 인덱스만으로 비교
    /// </summary>
    public void RemoveNewItem(long _id)
    {
        // Searches every category and kind, removes the first occurrence found in enumeration
        // order, and then stops.
        if (dicNewItemIds == null)
            return;

        var etr_category = dicNewItemIds.GetEnumerator();
        while (etr_category.MoveNext())
        {
            var etr = etr_category.Current.Value.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Value == null)
                    continue;

                for (int i = 0; i < etr.Current.Value.Count; ++i)
                {
                    if (_id == etr.Current.Value[i])
                    {
                        etr.Current.Value.Remove(_id);
                        return;
                    }
                }
            }
        }


    }

    /// <summary>
    /// 카테고리, 종류, id로 new 체크
    /// </summary>
    public bool CheckNewItem(int _category, int _kind, long _id)
    {
        // True only when the id is in the exact category and kind list. A missing level at any
        // depth gives false.
        if (dicNewItemIds == null)
            return false;

        if (dicNewItemIds.ContainsKey(_category) == false)
            return false;

        if (dicNewItemIds[_category].ContainsKey(_kind) == false)
            return false;

        if (dicNewItemIds[_category][_kind] == null)
            return false;

        bool isNew = dicNewItemIds[_category][_kind].Contains(_id);
        if (isNew == false)
            return false;

        return true;
    }

    /// <summary>
    /// 종류당 한개씩만 new가 나오도록 체크 : 무기에 한정
    /// </summary>
    public bool CheckNewItem_Kind(int _kind, long _id)
    {
        // The category is ignored: the result is true if the id appears under this kind in any
        // category.
        if (dicNewItemIds == null)
            return false;

        var etr_category = dicNewItemIds.GetEnumerator();
        while (etr_category.MoveNext())
        {
            var etr = etr_category.Current.Value.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Key != _kind)
                    continue;

                if (etr.Current.Value == null)
                    continue;

                if (etr.Current.Value.Contains(_id))
                    return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Enum form of the kind check above.
    /// </summary>
    public bool CheckNewItem_Kind(ItemKind _kind, long _id)
    {
        return CheckNewItem_Kind((int)_kind, _id);
    }

    /// <summary>
    /// 해당 아이템이 new 인지 체크
    /// </summary>
    public bool CheckNewItem(ItemCategory _category, ItemKind _kind, long _id)
    {
        // Enum form of the exact check.
        return CheckNewItem((int)_category, (int)_kind, _id);
    }

    /// <summary>
    /// 카테고리 안에 New Item이 있는지 유무 체크
    /// </summary>
    public bool CheckNewCategory(int _category)
    {
        // True when any kind list in the category holds at least one id.
        int count = GetNewItemCount_Category(_category);
        return (count > 0 ? true : false);
    }

    /// <summary>
    /// 카테고리 안에 New Item이 있는지 유무 체크 : ItemCategory로 입력
    /// </summary>
    public bool CheckNewCategory(ItemCategory _category)
    {
        // Enum form of the category check.
        return CheckNewCategory((int)_category);
    }

    /// <summary>
    /// 특정 카테고리의 New 아이템 개수 획득
    /// </summary>
    public int GetNewItemCount_Category(int _category)
    {
        // Sums the list lengths over every kind in the category. A missing map or category gives
        // 0.
        if (dicNewItemIds == null)
            return (0);

        if (dicNewItemIds.ContainsKey(_category) == false)
            return (0);

        int count = 0;
        var etr = dicNewItemIds[_category].GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Value != null)
                count += etr.Current.Value.Count;
        }

        return (count);
    }

    /// <summary>
    /// 특정 kind의 New 아이템 개수 획득 : 무기한정
    /// </summary>
    public int GetNewItemCount_Kind(int _kind)
    {
        if (dicNewItemIds == null)
            return (0); // 받아온 것이 없는 경우 0 리턴

        // The count for this kind is added up from every category that has it.
        int count = 0;

        var etr_category = dicNewItemIds.GetEnumerator();
        while (etr_category.MoveNext())
        {
            var etr = etr_category.Current.Value.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Key != _kind)
                    continue;

                if (etr.Current.Value == null)
                    continue;

                count += etr.Current.Value.Count;
            }
        }

        return count;
    }

    /// <summary>
    /// 전체 New Item의 개수 획득
    /// </summary>
    public int GetNewItemCount_All()
    {
        // Counts every id in every list. The map is not changed.
        if (dicNewItemIds == null)
            return (0);

        int count = 0;

        var etr_category = dicNewItemIds.GetEnumerator();
        while (etr_category.MoveNext())
        {
            var etr = etr_category.Current.Value.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Value != null)
                    count += etr.Current.Value.Count;
            }
        }

        return count;
    }

    /// <summary>
    /// 특정 카테고리에서 특정 종류 new 개수 초기화
    /// </summary>
    public void ClearNewItemCount(int _category, int _kind)
    {
        // Empties the list but keeps its key, so later AddNewItem calls reuse it.
        if (dicNewItemIds == null)
            return;

        if (dicNewItemIds.ContainsKey(_category) == false)
            return;
        if (dicNewItemIds[_category].ContainsKey(_kind) == false)
            return;

        if (dicNewItemIds[_category][_kind] == null)
        {
            return;
        }
        dicNewItemIds[_category][_kind].Clear();
    }

    /// <summary>
    /// 특정 카테고리에서 특정 종류 new 개수 초기화
    /// </summary>
    public void ClearNewItemCount(ItemCategory _category, ItemKind _kind)
    {
        // Enum form of the kind clear.
        ClearNewItemCount((int)_category, (int)_kind);
    }

    /// <summary>
    /// 특정 카테고리에서 모든 new 개수 초기화
    /// </summary>
    public void ClearNewItemCount(int _category)
    {
        // Removes every kind key from the category. The category key itself stays.
        if (dicNewItemIds == null)
            return;

        if (dicNewItemIds.ContainsKey(_category) == false)
            return;

        dicNewItemIds[_category].Clear();
    }

    /// <summary>
    /// 특정 카테고리에서 모든 new 개수 초기화
    /// </summary>
    public void ClearNewItemCount(ItemCategory _category)
    {
        // Enum form of the category clear.
        ClearNewItemCount((int)_category);
    }

    /// <summary>
    /// 모든 New 아이템 클리어
    /// </summary>
    public void ClearNewItemCount_All()
    {
        // Lists are emptied, then each category's inner map is cleared, while the outer keys
        // remain. Changing the inner maps during the outer walk is allowed, because the outer map
        // itself is not modified.
        var etr_category = dicNewItemIds.GetEnumerator();
        while (etr_category.MoveNext())
        {
            var etr = etr_category.Current.Value.GetEnumerator();
            while (etr.MoveNext())
            {
                if (etr.Current.Value != null)
                    etr.Current.Value.Clear();
            }

            etr_category.Current.Value.Clear();
        }
    }
    #endregion 

    #region 아이템 전반적인 공통 함수
    /// <summary>
    /// 아이템 종류 별로 이름을 리턴해주는 함수
    /// </summary>
    public string GetItemName(ProductType item_type_, int item_id_)
    {
        // The table is chosen by product type and its name key is localized. Secret books use
        // local_name instead of name_kor. Unknown types and missing rows give an empty string,
        // which GetPkDropItemInfo treats as no item.
        string item_name_ = string.Empty;

        switch (item_type_)
        {
            case ProductType.Goods:
                {
                    TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(item_id_);
                    if (tableWealth != null)
                    {
                        item_name_ = CommonMethod.GetLocalText(tableWealth.name_kor);
                    }
                }
                break;
            case ProductType.Equip:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(item_id_);
                    if (tableBaseItem != null)
                    {
                        item_name_ = CommonMethod.GetLocalText(tableBaseItem.name_kor);
                    }
                }
                break;
            case ProductType.MaterialItem:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item_id_);
                    if (tableMaterialItem != null)
                    {
                        item_name_ = CommonMethod.GetLocalText(tableMaterialItem.name_kor);
                    }
                }
                break;
            case ProductType.UpgradeItem:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(item_id_);
                    if (tableUpgradeItem != null)
                    {
                        item_name_ = CommonMethod.GetLocalText(tableUpgradeItem.name_kor);
                    }
                }
                break;
            case ProductType.SecretBook:
                {
                    TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(item_id_);
                    if (tableSkillSecretBook != null)
                    {
                        item_name_ = CommonMethod.GetLocalText(tableSkillSecretBook.local_name);
                    }
                }
                break;
        }

        return item_name_;
    }


    /// <summary>
    /// 아이템 종류 별로 서브이름을 리턴해주는 함수
    /// </summary>
    public string GetItemSubName(ProductType item_type_, int item_id_)
    {
        // Goods have no case here, so they always get an empty sub name.
        string item_subname_ = string.Empty;

        switch (item_type_)
        {
            case ProductType.Equip:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(item_id_);
                    if (tableBaseItem != null)
                    {
                        item_subname_ = CommonMethod.GetLocalText(tableBaseItem.sub_name);
                    }
                }
                break;
            case ProductType.MaterialItem:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item_id_);
                    if (tableMaterialItem != null)
                    {
                        string level = string.Empty;
                        // Scroll kinds pass the table level as the text parameter. Every other
                        // kind localizes the key with no parameter.
                        switch ((ItemKind)tableMaterialItem.type)
                        {
                            case ItemKind.Q_SCROLL:
                            case ItemKind.Q_SCROLL_PARTY:
                                level = tableMaterialItem.level.ToString();
                                item_subname_ = CommonMethod.GetLocalText(tableMaterialItem.sub_name, level);
                                break;
                            default:
                                item_subname_ = CommonMethod.GetLocalText(tableMaterialItem.sub_name);
                                break;
                        }
                    }
                }
                break;
            case ProductType.UpgradeItem:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(item_id_);
                    if (tableUpgradeItem != null)
                    {
                        // Upgrade items put their option text, built from option type and value,
                        // into the sub name.
                        string option = CommonMethod.GetOptionText(tableUpgradeItem.option_type, tableUpgradeItem.option_value);
                        item_subname_ = CommonMethod.GetLocalText(tableUpgradeItem.sub_name, option);
                    }
                }
                break;
            case ProductType.SecretBook:
                {
                    TableDataSkillSecretBook tableDataSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(item_id_);
                    if(tableDataSkillSecretBook != null)
                    {
                        item_subname_ = CommonMethod.GetLocalText(tableDataSkillSecretBook.sub_name);
                    }
                }
                break;
        }

        // A sub name that comes back as the text "0" is shown as empty.
        if (item_subname_.Equals("0"))
        {
            item_subname_ = string.Empty;
        }


        return item_subname_;
    }

    /// <summary>
    /// 아이템 종류 별로 설명을 리턴해주는 함수
    /// </summary>
    public string GetItemDesc(int item_id_)
    {
        // The type is inferred from the id range, so only material and upgrade items can have a
        // description. Every other id returns an empty string.
        ProductType item_type_ = GetItemType_ProductType(item_id_);

        string item_desc_ = string.Empty;

        switch (item_type_)
        {
            case ProductType.MaterialItem:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item_id_);
                    if (tableMaterialItem != null)
                    {
                        string name = string.Empty;
                        switch ((ItemKind)tableMaterialItem.type)
                        {
                            case ItemKind.Q_SCROLL:
                            case ItemKind.Q_SCROLL_PARTY:
                            // Scroll, journal and summon descriptions take the localized item name
                            // as their parameter.
                            case ItemKind.JOURNAL:
                            case ItemKind.SUMMON_ITEM:
                                name = CommonMethod.GetLocalText(tableMaterialItem.name_kor);
                                item_desc_ = CommonMethod.GetLocalText(tableMaterialItem.item_desc, name);
                                break;

                            case ItemKind.GUILD_POINT_ITEM:
                                // Guild point item descriptions take consum_value as text instead.
                                name = tableMaterialItem.consum_value.ToString();
                                item_desc_ = CommonMethod.GetLocalText(tableMaterialItem.item_desc, name);
                                break;


                            default:
                                item_desc_ = CommonMethod.GetLocalText(tableMaterialItem.item_desc);
                                break;
                        }
                    }
                }
                break;
            case ProductType.UpgradeItem:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(item_id_);
                    if (tableUpgradeItem != null)
                    {
                        string level = string.Empty;
                        switch ((ItemKind)tableUpgradeItem.type)
                        {
                            case ItemKind.Q_SCROLL:
                            case ItemKind.Q_SCROLL_PARTY:
                            case ItemKind.JOURNAL:
                            case ItemKind.SUMMON_ITEM:
                                // Upgrade items of those kinds also pass their localized name,
                                // even though the variable is called level.
                                level = CommonMethod.GetLocalText(tableUpgradeItem.name_kor);
                                item_desc_ = CommonMethod.GetLocalText(tableUpgradeItem.item_desc, level);
                                break;
                            default:
                                item_desc_ = CommonMethod.GetLocalText(tableUpgradeItem.item_desc);
                                break;
                        }
                    }
                }
                break;
        }

        // A description that comes back as "0" is shown as empty.
        if (item_desc_.Equals("0"))
        {
            item_desc_ = string.Empty;
        }

        return item_desc_;
    }

    /// <summary>
    /// 아이템 종류 별로 ItemKind를 리턴해주는 함수
    /// </summary>
    public ItemKind GetItemKind(ProductType item_type_, int item_id_)
    {
        // ItemKind.MAX marks an unknown type or a missing row. Goods become GOODS whenever the
        // wealth row exists. The other tables store the kind as an int, which is cast straight to
        // ItemKind.
        ItemKind item_kind_ = ItemKind.MAX;

        switch (item_type_)
        {
            case ProductType.Goods:
                {
                    TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(item_id_);
                    if (tableWealth != null)
                    {
                        item_kind_ = ItemKind.GOODS;
                    }
                }
                break;
            case ProductType.Equip:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(item_id_);
                    if (tableBaseItem != null)
                    {
                        item_kind_ = (ItemKind)tableBaseItem.item_type;
                    }
                }
                break;
            case ProductType.MaterialItem:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item_id_);
                    if (tableMaterialItem != null)
                    {
                        item_kind_ = (ItemKind)tableMaterialItem.type;
                    }
                }
                break;
            case ProductType.UpgradeItem:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(item_id_);
                    if (tableUpgradeItem != null)
                    {
                        item_kind_ = (ItemKind)tableUpgradeItem.type;
                    }
                }
                break;
            case ProductType.SecretBook:
                {
                    TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(item_id_);
                    if (tableSkillSecretBook != null)
                    {
                        item_kind_ = (ItemKind)tableSkillSecretBook.type;
                    }
                }
                break;
        }

        return item_kind_;
    }

    /// <summary>
    /// 아이템 종류를 통해서 카테고리를 리턴해주는 함수
    /// </summary>
    public ItemCategory GetItemCategory(ItemKind _item_kind, int _item_id)
    {
        // Equipment and costume kinds read the base item table, STONE and GEM the upgrade table,
        // scroll, potion, talisman, material, war unit and ticket kinds the material table, and
        // SKILL_BOOK the secret book table. Any other kind, including MAX, or a missing row gives
        // category 0.
        int category = 0;

        switch (_item_kind)
        {
            case ItemKind.HEAD:
            case ItemKind.ARMOR:
            case ItemKind.CLOAK:
            case ItemKind.WEAPON:
            case ItemKind.RING:
            case ItemKind.NECKACE:
            case ItemKind.BOOTS:
            case ItemKind.HANDS:
            case ItemKind.COSTUME_HEAD:
            case ItemKind.COSTUME_ARMOR:
            case ItemKind.COSTUME_CLOAK:
            case ItemKind.COSTUME_WEAPON:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
                    if (tableBaseItem != null)
                    {
                        category = (int)tableBaseItem.item_category;
                    }
                }
                break;
            case ItemKind.STONE:
            case ItemKind.GEM:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(_item_id);
                    if (tableUpgradeItem != null)
                    {
                        category = (int)tableUpgradeItem.item_category;
                    }
                }
                break;
            case ItemKind.Q_SCROLL:
            case ItemKind.Q_SCROLL_PARTY:
            case ItemKind.POTION_DOT:
            case ItemKind.POTION_INSTANT:
            case ItemKind.TALISMAN:
            case ItemKind.MATERIAL:
            case ItemKind.WARUNIT_MERC:
            case ItemKind.WARUNIT_BOSS:
            case ItemKind.WARUNIT_TOWER:
            case ItemKind.TICKET_ENTER:
            case ItemKind.TICKET_WEALTH:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(_item_id);
                    if (tableMaterialItem != null)
                    {
                        category = (int)tableMaterialItem.item_category;
                    }
                }
                break;
            case ItemKind.SKILL_BOOK:
                {
                    TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(_item_id);
                    if (tableSkillSecretBook != null)
                    {
                        category = (int)tableSkillSecretBook.item_category;
                    }
                }
                break;
        }

        return (ItemCategory)category;
    }

    /// <summary>
    /// 아이템 종류 별로 등급 별 색상 정보를 리턴해주는 함수
    /// </summary>
    public Color GetItemGradeColor(ProductType product_type_, int item_id_)
    {
        // The grade defaults to 1 for unknown items, which maps to the first color: grade 1
        // becomes index 0.
        int grade = GetItemGrade(product_type_, item_id_);
        return GetItemGradeColor(grade - 1);
    }

    /// <summary>
    /// 아이템 종류 별로 리소스 스프라이트 네임을 리턴해주는 함수
    /// </summary>
    public string GetItemIconPath(ProductType item_type_, int item_id_,
        CommonClass.ItemInfo.IconProperty icon_property_ = CommonClass.ItemInfo.IconProperty.Icon,
        CommonClass.ItemInfo.IconSize icon_size_ = CommonClass.ItemInfo.IconSize.Small)
    {
        // Product type picks the table, icon_property_ picks the field, and icon_size_ picks small
        // or big where the table has both. Material items use level where the other tables use
        // grade. An unknown type or a missing row returns an empty string.
        string item_icon_ = string.Empty;

        switch (item_type_)
        {
            case ProductType.Goods:
                {
                    TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(item_id_);
                    if (tableWealth != null)
                    {
                        switch (icon_property_)
                        {
                            case CommonClass.ItemInfo.IconProperty.Icon:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            // Icon images use the same field for both sizes. Only
                                            // backgrounds have separate small and big fields.
                                            item_icon_ = tableWealth.IconImage;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableWealth.IconImage;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.Background:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableWealth.small_bg;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableWealth.big_bg;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.ItemName:
                                item_icon_ = CommonMethod.GetLocalText(tableWealth.name_kor);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeName:
                                // Goods have no grade, so the grade-based properties and the deco
                                // leave the result empty.
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeBGPath:
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeRankPath:
                                break;
                            case CommonClass.ItemInfo.IconProperty.Deco:
                                break;
                        }
                    }
                }
                break;
            case ProductType.Equip:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(item_id_);
                    if (tableBaseItem != null)
                    {
                        switch (icon_property_)
                        {
                            case CommonClass.ItemInfo.IconProperty.Icon:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableBaseItem.spriteName;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableBaseItem.spriteName;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.Background:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableBaseItem.bg_small;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableBaseItem.bg_big;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.ItemName:
                                item_icon_ = CommonMethod.GetLocalText(tableBaseItem.name_kor);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeName:
                                // The grade name comes from the localized grade key for the
                                // table's grade.
                                item_icon_ = GetItemGradeName(tableBaseItem.grade);
                                break;

                            case CommonClass.ItemInfo.IconProperty.GradeBGPath:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = GetItemGradeSmallBGSpriteName(tableBaseItem.grade);
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = GetItemGradeLargeBGSpriteName(tableBaseItem.grade);
                                            break;
                                    }
                                }
                                break;

                            case CommonClass.ItemInfo.IconProperty.GradeRankPath:
                                item_icon_ = GetItemGradeRankSpriteName(tableBaseItem.grade);
                                break;

                            case CommonClass.ItemInfo.IconProperty.Deco:
                                item_icon_ = GetItemDecoSpriteName(tableBaseItem.grade);
                                break;
                        }
                    }
                }
                break;
            case ProductType.MaterialItem:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item_id_);
                    if (tableMaterialItem != null)
                    {
                        switch (icon_property_)
                        {
                            case CommonClass.ItemInfo.IconProperty.Icon:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableMaterialItem.spriteName;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableMaterialItem.spriteName;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.Background:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableMaterialItem.sprite_name_bg_small;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableMaterialItem.sprite_name_bg_big;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.ItemName:
                                item_icon_ = CommonMethod.GetLocalText(tableMaterialItem.name_kor);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeName:
                                // Material items pass their level into the grade helpers.
                                item_icon_ = GetItemGradeName(tableMaterialItem.level);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeBGPath:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = GetItemGradeSmallBGSpriteName(tableMaterialItem.level);
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = GetItemGradeLargeBGSpriteName(tableMaterialItem.level);
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeRankPath:
                                item_icon_ = GetItemGradeRankSpriteName(tableMaterialItem.level);
                                break;
                            case CommonClass.ItemInfo.IconProperty.Deco:
                                item_icon_ = GetItemDecoSpriteName(tableMaterialItem.level);
                                break;
                        }
                    }
                }
                break;
            case ProductType.UpgradeItem:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(item_id_);
                    if (tableUpgradeItem != null)
                    {
                        switch (icon_property_)
                        {
                            case CommonClass.ItemInfo.IconProperty.Icon:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            // Upgrade items use their full sprite path as the icon
                                            // for both sizes.
                                            item_icon_ = tableUpgradeItem.sprite_fullpath;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableUpgradeItem.sprite_fullpath;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.Background:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableUpgradeItem.sprite_bg_small;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableUpgradeItem.sprite_bg_big;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.ItemName:
                                item_icon_ = CommonMethod.GetLocalText(tableUpgradeItem.name_kor);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeName:
                                item_icon_ = GetItemGradeName(tableUpgradeItem.grade);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeBGPath:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = GetItemGradeSmallBGSpriteName(tableUpgradeItem.grade);
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = GetItemGradeLargeBGSpriteName(tableUpgradeItem.grade);
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeRankPath:
                                item_icon_ = GetItemGradeRankSpriteName(tableUpgradeItem.grade);
                                break;
                            case CommonClass.ItemInfo.IconProperty.Deco:
                                item_icon_ = GetItemDecoSpriteName(tableUpgradeItem.grade);
                                break;
                        }
                    }
                }
                break;
            case ProductType.SecretBook:
                {
                    TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(item_id_);
                    if (tableSkillSecretBook != null)
                    {
                        switch (icon_property_)
                        {
                            case CommonClass.ItemInfo.IconProperty.Icon:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableSkillSecretBook.icon_name;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableSkillSecretBook.icon_name;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.Background:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = tableSkillSecretBook.bg_small;
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = tableSkillSecretBook.bg_big;
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.ItemName:
                                item_icon_ = CommonMethod.GetLocalText(tableSkillSecretBook.local_name);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeName:
                                item_icon_ = GetItemGradeName(tableSkillSecretBook.grade);
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeBGPath:
                                {
                                    switch (icon_size_)
                                    {
                                        case CommonClass.ItemInfo.IconSize.Small:
                                            item_icon_ = GetItemGradeSmallBGSpriteName(tableSkillSecretBook.grade);
                                            break;
                                        case CommonClass.ItemInfo.IconSize.Big:
                                            item_icon_ = GetItemGradeLargeBGSpriteName(tableSkillSecretBook.grade);
                                            break;
                                    }
                                }
                                break;
                            case CommonClass.ItemInfo.IconProperty.GradeRankPath:
                                item_icon_ = GetItemGradeRankSpriteName(tableSkillSecretBook.grade);
                                break;
                            case CommonClass.ItemInfo.IconProperty.Deco:
                                item_icon_ = GetItemDecoSpriteName(tableSkillSecretBook.grade);
                                break;
                        }
                    }
                }
                break;
        }

        return item_icon_;
    }

    /// <summary>
    /// 아이템 종류 별로 등급을 리턴해주는 함수
    /// </summary>
    public int GetItemGrade(ProductType product_type_, int item_id_)
    {
        // Defaults to 1. Goods and unknown types keep that value, and material items report their
        // level as their grade.
        int grade = 1;

        switch (product_type_)
        {
            case ProductType.Goods:
                {
                    TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(item_id_);
                    if (tableWealth != null)
                    {
                        // 등급 필요 없음
                    }
                }
                break;
            case ProductType.Equip:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(item_id_);
                    if (tableBaseItem != null)
                    {
                        grade = tableBaseItem.grade;
                    }
                }
                break;
            case ProductType.MaterialItem:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(item_id_);
                    if (tableMaterialItem != null)
                    {
                        grade = tableMaterialItem.level;
                    }
                }
                break;
            case ProductType.UpgradeItem:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(item_id_);
                    if (tableUpgradeItem != null)
                    {
                        grade = tableUpgradeItem.grade;
                    }
                }
                break;
            case ProductType.SecretBook:
                {
                    TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(item_id_);
                    if (tableSkillSecretBook != null)
                    {
                        grade = tableSkillSecretBook.grade;
                    }
                }
                break;
        }

        return grade;
    }

    /// <summary>
    ///  등급에 따른 등급별 색상 리턴해주는 함수
    /// </summary>
    public Color GetItemGradeColor(int grade_)
    {
        // Clamps out-of-range indexes. Example: -1 becomes 0, and 9 becomes 7, the last of the
        // eight entries.
        if (grade_ < 0)
        {
            grade_ = 0;
        }
        else if (grade_ >= gradeColor.Length)
        {
            grade_ = gradeColor.Length - 1;
        }

        return gradeColor[grade_];
    }

    /// <summary>
    /// 등급에 따른 UISprite의 SpriteName을 리턴해주는 함수
    /// </summary>
    public string GetItemGradeRankSpriteName(int grade_)
    {
        // Built by appending the grade after a "0". Example: grade 3 gives
        // ...item_tag_grade_large_03, while grade 12 gives ..._012 from the second folder.
        string sprite_path_ = string.Empty;

        if (grade_ <= 7) // 7등급 보물 까지
            sprite_path_ = "UI/prefab/Item_BG/";
        else
            sprite_path_ = "UI/prefab/Item_BG_01/";

        return sprite_path_ + "item_tag_grade_large_0" + grade_;
    }

    public string GetItemGradeHeadLineSpriteName(int grade)
    {
        // Grades up to 7 use the first folder and higher grades the second. The grade is appended
        // after "0", as in the rank sprite name.
        string sprite_path = "";

        if (grade <= 7)
            sprite_path = "UI/prefab/ATL_Common/";
        else
            sprite_path = "UI/prefab/ATL_Common1/";

        string result = sprite_path + "headline_bg_0" + grade;

        return result;
    }

    /// <summary>
    /// 등급에 따른 UISprite의 Grade Name을 리턴해주는 함수
    /// </summary>
    public string GetItemGradeName(int grade_)
    {
        // The localization key is the fixed prefix followed by the grade number.
        return CommonMethod.GetLocalText("IDS_Item_Grade_" + grade_);
    }


    /// <summary>
    /// 등급에 따른 UISprite의 grade color path을 리턴해주는 함수
    /// </summary>
    public string GetItemDecoSpriteName(int grade_)
    {
        string grade = "item_deco_grade_0";
        // Only grades 4 to 7 get a deco: grade 4 gives suffix 1 and grade 7 gives suffix 4. Every
        // other grade returns a single space, not an empty string.
        string result = " ";
        switch (grade_)
        {
            case 4:
                result = grade + 1;
                break;
            case 5:
                result = grade + 2;
                break;
            case 6:
                result = grade + 3;
                break;
            case 7:
                result = grade + 4;
                break;
        }

        return result;
    }

    /// <summary>
    /// 등급에 따른 작은 배경 Sprite Name을 리턴해주는 함수
    /// </summary>
    public string GetItemGradeSmallBGSpriteName(int grade_)
    {
        // Same naming as the rank sprite, without a folder prefix.
        return "item_tag_grade_0" + grade_;
    }

    public string GetItemGradeLargeBGSpriteName(int grade_)
    {
        // Same name as the rank sprite, without the folder prefix.
        return "item_tag_grade_large_0" + grade_;
    }

    /// <summary>
    /// 아이콘코드 얻기
    /// </summary>
    public string GetIconSpritePath(int type_, int id_)
    {
        string item_icon_ = string.Empty;

        // type_ is a plain int here: 0 wealth, 1 base item, 2 material, 3 upgrade, 4 gacha item, 7
        // secret book. Any other value returns an empty string.
        switch (type_)
        {
            case 0:
                {
                    TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(id_);
                    if (tableWealth != null)
                        item_icon_ = tableWealth.IconImage;
                }
                break;
            case 1:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(id_);
                    {
                        if (tableBaseItem != null)
                            item_icon_ = tableBaseItem.spriteName;
                    }
                }
                break;
            case 2:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(id_);
                    if (tableMaterialItem != null)
                        item_icon_ = tableMaterialItem.spriteName;
                }
                break;
            case 3:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(id_);
                    if (tableUpgradeItem != null)
                        item_icon_ = tableUpgradeItem.sprite_fullpath;
                }
                break;
            case 4:
                {
                    TableDataGachaItem tablegachagoods = TableManager.instance.tableDataGachaItem.GetData(id_);
                    if (tablegachagoods != null)
                        item_icon_ = tablegachagoods.sprite_name;
                }
                break;
            case 7:
                {
                    TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(id_);
                    if (tableSkillSecretBook != null)
                        item_icon_ = tableSkillSecretBook.icon_name;
                }
                break;
        }
        return item_icon_;
    }

    /// <summary>
    /// 아이콘코드 얻기
    /// </summary>
    /// <param name="type_">ItemKind(창고는 UI_WorldMap_Inventory.KIND)</param>
    /// <param name="id_">테이블인덱스</param>
    /// <param name="size_">0 : Small, 1 : Big 아이템 배경 크기</param>
    public string GetIconBGSpritePath(int type_, int id_, int size_ = 0)
    {
        string item_icon_ = string.Empty;

        // size_ 0 picks the small background and any other value picks the big one. Gacha items
        // have a single background.
        switch (type_)
        {
            case 0:
                {
                    TableDataWealth tableWealth = TableManager.instance.tableDataWealth.GetData(id_);
                    if (tableWealth != null)
                    {
                        item_icon_ = size_ == 0 ? tableWealth.small_bg : tableWealth.big_bg;
                    }
                }
                break;
            case 1:
                {
                    TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(id_);
                    {
                        if (tableBaseItem != null)
                        {
                            item_icon_ = size_ == 0 ? tableBaseItem.bg_small : tableBaseItem.bg_big;
                        }
                    }
                }
                break;
            case 2:
                {
                    TableDataMaterialItem tableMaterialItem = TableManager.instance.tableMaterialItem.GetData(id_);
                    if (tableMaterialItem != null)
                    {
                        item_icon_ = size_ == 0 ? tableMaterialItem.sprite_name_bg_small : tableMaterialItem.sprite_name_bg_big;
                    }
                }
                break;
            case 3:
                {
                    TableDataUpgradeItem tableUpgradeItem = TableManager.instance.tableDataUpgradeItem.GetData(id_);
                    if (tableUpgradeItem != null)
                    {
                        item_icon_ = size_ == 0 ? tableUpgradeItem.sprite_bg_small : tableUpgradeItem.sprite_bg_big;
                    }
                }
                break;
            case 4:
                {
                    TableDataGachaItem tablegachagoods = TableManager.instance.tableDataGachaItem.GetData(id_);
                    if (tablegachagoods != null)
                        item_icon_ = tablegachagoods.bg_sprite_name;
                }
                break;
            case 7:
                {
                TableDataSkillSecretBook tableSkillSecretBook = TableManager.instance.tableDataSkillSecretBook.GetData(id_);
                    if (tableSkillSecretBook != null)
                    {
                        item_icon_ = size_ == 0 ? tableSkillSecretBook.bg_small : tableSkillSecretBook.bg_big;
                    }
                }
                break;
        }
        return item_icon_;
    }

    #endregion

    #region 아이템 강화 및 기타 계산 함수
    //!  아이템 강화 : 장비 고유 인덱스 가져오기
    public int GetItemEnchantIndex(int _item_id)
    {
        //! 예외처리
        int result_index = 0;

        TableDataBaseItem data_item_table = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
        if (data_item_table == null)
            return result_index;

        // Subtracts 1000 for each grade above 1. Example: id 105123 with grade 3 gives 105123
        // minus 2000, which is 103123. A missing row returns 0.
        result_index = (_item_id - (((data_item_table.grade - 1) * 1000)));

        return result_index;
    }

    /// <summary>
    /// 강화 레벨에 따른 강화 타입 반환
    /// </summary>
    /// <param name="_enchant_level"></param>
    public int GetItemEnchantType(int _enchant_level)
    {
        if(_enchant_level <= 0)
        {
            return 0;
        }
        // Levels are grouped in fives: 1 to 5 give 1, 6 to 10 give 2, and 11 gives 3. Levels of 0
        // or less return 0.
        int enchant_type = ((_enchant_level - 1) / 5) + 1;

        return enchant_type;
    }

    /// <summary>
    /// 강화 레벨에 따른 보정치 반환
    /// </summary>
    /// <param name="_enchant_level"></param>
    /// <returns></returns>
    public float GetItemEnchantCorrentValue(int _enchant_level)
    {
        if (_enchant_level <= 0)
        {
            return 1f;
        }

        // Position inside the group of five, from 1 to 5. Example: level 1 gives 1, 5 gives 5, 6
        // gives 1, and 13 gives 3. Levels of 0 or less return 1.
        float corrent_value = 1 + (((_enchant_level - 1) % 5));

        return corrent_value;
    }

    /// <summary>
    /// n등급의 테이블 아이디로 n-1등급 테이블 아이디 반환
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public int GetLowTableItemGradeID(int _id)
    {
        // One grade lower is 1000 less, the same step GetItemEnchantIndex uses. Example: 103123
        // becomes 102123. There is no bound check.
        int lowItemGrade_id = _id - 1000;
        return lowItemGrade_id;
    }

    #endregion

    #region 아이템 기타 계산용 함수
    /// <summary>
    /// 아이템 카테고리에 따른 lstEquipType 반환
    /// </summary>
    /// <param name="_category"></param>
    /// <returns></returns>
    public List<int> GetCategory_equipType(int _category)
    {
        // Categories 1, 2, 3 and 8 to 11 map to their equipment kinds, the same set
        // ClearEquipItemList empties. Any other category gives an empty list.
        List<int> lstEquipType = new List<int>();
        if (_category == 2)
        {
            lstEquipType.Add((int)ItemKind.HEAD);
            lstEquipType.Add((int)ItemKind.ARMOR);
            lstEquipType.Add((int)ItemKind.HANDS);
            lstEquipType.Add((int)ItemKind.BOOTS);
            lstEquipType.Add((int)ItemKind.CLOAK);
        }
        else if (_category == 1)
        {
            lstEquipType.Add((int)ItemKind.WEAPON);
        }
        else if (_category == 3)
        {
            lstEquipType.Add((int)ItemKind.RING);
            lstEquipType.Add((int)ItemKind.NECKACE);
        }
        else if (_category == 8)
        {
            lstEquipType.Add((int)ItemKind.COSTUME_WEAPON);
        }
        else if (_category == 9)
        {
            lstEquipType.Add((int)ItemKind.COSTUME_HEAD);
        }
        else if (_category == 10)
        {
            lstEquipType.Add((int)ItemKind.COSTUME_ARMOR);
        }
        else if (_category == 11)
        {
            lstEquipType.Add((int)ItemKind.COSTUME_CLOAK);
        }

        return lstEquipType;
    }

    /// <summary>
    /// ITEM ID로 ItemType을 받아오기
    /// </summary>
    /// <param name="_item_id"></param>
    /// <returns></returns>
    public ProductType GetItemType_ProductType(int _item_id)
    {
        // Lower bounds are inclusive. 100 to 9999 is gacha, 10000 to 99999 shop item, 100000 to
        // 999999 and 10000000 to 39999999 equipment, 1000000 to 1999999 secret book, 40000000 to
        // 49999999 upgrade, 50000000 to 50999999 goods, and 51000000 to 59999999 material. Gaps
        // such as 2000000 to 9999999, ids below 100, and ids of 60000000 and up give MAX.
        ProductType product_type = ProductType.MAX;
        if (100 <= _item_id && _item_id < 10000)
            product_type = ProductType.Gacha;
        else if (10000 <= _item_id && _item_id < 100000)
            product_type = ProductType.ShopItem;
        else if (100000 <= _item_id && _item_id < 1000000)
            product_type = ProductType.Equip;
        else if (1000000 <= _item_id && _item_id < 2000000)
            product_type = ProductType.SecretBook;
        else if (10000000 <= _item_id && _item_id < 20000000)
            product_type = ProductType.Equip;
        else if (20000000 <= _item_id && _item_id < 30000000)
            product_type = ProductType.Equip;
        else if (30000000 <= _item_id && _item_id < 40000000)
            product_type = ProductType.Equip;
        else if (40000000 <= _item_id && _item_id < 50000000)
            product_type = ProductType.UpgradeItem;
        else if (50000000 <= _item_id && _item_id < 51000000)
            product_type = ProductType.Goods;
        else if (51000000 <= _item_id && _item_id < 60000000)
            product_type = ProductType.MaterialItem;
        return product_type;
    }

    /// <summary>
    /// 동일한 ItemID와 동일한 캐릭터 타입으로 ITEM의 새로운 ID를 반환
    /// </summary>
    /// <param name="_item_id"></param>
    /// <param name="_char_type"></param>
    /// <returns></returns>
    public int GetItemID_CharacterType(int _item_id, int _char_type)
    {
        // Keeps the digits from the hundred-thousands place up and the last four digits, then sets
        // the ten-thousands digit from the character type. Example: 10123045 with KUNG_FEMALE
        // gives 101 times 100000, plus 40000, plus 3045, which is 10143045.
        int _type = _item_id / 100000;
        int _item = _item_id % 10000;
        // Character types not listed below leave 0 in that digit.
        int _char = 0;

        if (_char_type == (int)CharacterType.KUNG_MALE)
            _char = 10000;
        else if (_char_type == (int)CharacterType.DOSA_FEMALE)
            _char = 20000;
        else if (_char_type == (int)CharacterType.AMSALJA_MALE)
            _char = 30000;
        else if (_char_type == (int)CharacterType.KUNG_FEMALE)
            _char = 40000;

        int new_item_id = (_type * 100000) + _char + _item;

        return new_item_id;
    }

    public string GetItemOptionText(int _id, float _value, bool _add_option_name = true, bool _isSign = true)
    {
        string item_option_text = string.Empty;

        // An unknown status id returns an empty string.
        TableDataStatusID tableStatusID = TableManager.instance.tableDataStatusID.GetData(_id);
        if (tableStatusID == null)
            return item_option_text;


        //! Option에 의해 맵핑될 실제 값 계산 : _value에 
        float option_value = _value;
        // The scale passed to the formatter is 0.01, or 0.001 for status types whose sec_type is
        // PER_TEN.
        float pref = 0.01f;
        if (tableStatusID.sec_type == (int)TextType.PER_TEN)
            pref = 0.001f;

        //! Option의 말머리 지정 : 기본적으로 소스에서 지정
        string option_sign = string.Empty;
        if (_isSign)
        {
            // The sign text comes from the table's ui_notation. For "value" type stats with a
            // negative value it is dropped.
            option_sign = tableStatusID.ui_notation;
            if (tableStatusID.type == "value" && option_value < 0)
                option_sign = string.Empty;
        }

        if (_add_option_name)
        {
            // The option name and the formatted value are joined with one space.
            item_option_text = CommonMethod.GetLocalText(tableStatusID.name_kor) + " " + CommonMethod.ExchangeToString(option_value, tableStatusID.type, pref, 2, option_sign, tableStatusID.sec_type);
        }
        else
        {
            item_option_text = CommonMethod.ExchangeToString(option_value, tableStatusID.type, pref, 2, option_sign, tableStatusID.sec_type);
        }

        return item_option_text;
    }

    public void InitQuickEquipItemData(Dictionary<int, List<CommonClass.ItemInfo>> _quick_equip)
    {
        // Existing sets are dropped and rebuilt from the given lists. Each item gets isEquip set
        // on the passed object and on the matching inventory entry, and only its ids are stored.
        quick_equip_data.Clear();

        var etr = _quick_equip.GetEnumerator();
        while (etr.MoveNext())
        {
            // Keys are unique in the source dictionary and the target was just cleared, so this
            // Add cannot meet an existing key.
            quick_equip_data.Add(etr.Current.Key, new List<QuickEquipInfo>());
            if (etr.Current.Value != null)
            {
                for (int i = 0; i < etr.Current.Value.Count; ++i)
                {
                    etr.Current.Value[i].isEquip = true;
                    SetInventoryItem_EquipInfo(etr.Current.Value[i].unique_id, true);
                    quick_equip_data[etr.Current.Key].Add(new QuickEquipInfo(etr.Current.Value[i].unique_id, etr.Current.Value[i].table_id));
                }

            }
        }

    }

    public void SetQuickEquipItemData(int _equip_slot, CommonClass.ItemInfo _equip_item)
    {
        if (_equip_item == null)
            return;
        if (quick_equip_data == null)
            quick_equip_data = new Dictionary<int, List<QuickEquipInfo>>();

        // The flag is set on the passed object itself, so it holds even when the item is not in
        // the inventory yet, as in InitEquipItemList.
        _equip_item.isEquip = true;

        if (quick_equip_data.ContainsKey(_equip_slot) == true)
        {
            if (quick_equip_data[_equip_slot] == null)
                quick_equip_data[_equip_slot] = new List<QuickEquipInfo>();

            // Looks for an item of the same kind already in the set. That entry is unequipped and
            // overwritten, so through this path a set keeps at most one item per kind.
            int equip_part_index = GetQuickEquipItem_EquipIndex(_equip_slot, (int)_equip_item.item_kind);
            if (equip_part_index.Equals(-1) == false)
            {
                SetInventoryItem_EquipInfo(quick_equip_data[_equip_slot][equip_part_index].unique_id, false);
                quick_equip_data[_equip_slot][equip_part_index] = new QuickEquipInfo(_equip_item.unique_id, _equip_item.table_id);
            }
            else
            {
                // No item of this kind yet, so the item is appended.
                quick_equip_data[_equip_slot].Add(new QuickEquipInfo(_equip_item.unique_id, _equip_item.table_id));
            }
        }
        else
        {
            // An unknown set number gets a new list holding just this item.
            quick_equip_data.Add(_equip_slot, new List<QuickEquipInfo>());
            quick_equip_data[_equip_slot].Add(new QuickEquipInfo(_equip_item.unique_id, _equip_item.table_id));
        }

        // Equipping clears the item's new marker.
        RemoveNewItem((int)_equip_item.item_category, (int)_equip_item.item_kind, _equip_item.unique_id);
        SetInventoryItem_EquipInfo(_equip_item.unique_id, true);
        // NetworkData.UserInfo is told which item now sits in this set.
        NetworkData.UserInfo.instance.UpdateUserInfoEquipInfo_Equip(_equip_slot, _equip_item);
    }

    public void SetQuickEquipItemData(int _equip_slot, long _unique_id, int _table_id)
    {
        if (quick_equip_data == null)
            quick_equip_data = new Dictionary<int, List<QuickEquipInfo>>();

        if (quick_equip_data.ContainsKey(_equip_slot) == true)
        {
            if (quick_equip_data[_equip_slot] == null)
                quick_equip_data[_equip_slot] = new List<QuickEquipInfo>();

            // Here the existing entry is found by unique_id. A different item of the same kind is
            // appended rather than replacing one, and re-equipping the same id rewrites its own
            // entry.
            int equip_part_index = GetQuickEquipItem_EquipIndex(_equip_slot, _unique_id);
            if (equip_part_index.Equals(-1) == false)
            {
                SetInventoryItem_EquipInfo(quick_equip_data[_equip_slot][equip_part_index].unique_id, false);
                quick_equip_data[_equip_slot][equip_part_index] = new QuickEquipInfo(_unique_id, _table_id);
            }
            else
            {
                quick_equip_data[_equip_slot].Add(new QuickEquipInfo(_unique_id, _table_id));
            }
        }
        else
        {
            quick_equip_data.Add(_equip_slot, new List<QuickEquipInfo>());
            quick_equip_data[_equip_slot].Add(new QuickEquipInfo(_unique_id, _table_id));
        }

        // This clears the marker wherever it is, since the category and kind are not known here.
        RemoveNewItem(_unique_id);
        SetInventoryItem_EquipInfo(_unique_id, true);

        // NetworkData.UserInfo is updated only when the item is found in the inventory.
        CommonClass.ItemInfo equip_item = GetInventoryItem(_unique_id, _table_id);
        if (equip_item != null)
        {
            NetworkData.UserInfo.instance.UpdateUserInfoEquipInfo_Equip(_equip_slot, equip_item);
        }
    }

    /// <summary>
    /// 슬롯 A 존재(_before_slot)
    ///            슬롯 B 존재 x (_change_slot)
    /// 슬롯 A 아이템 모두 장착해제, 슬롯 B 아이템 장착
    /// 향후 재사용을 위해 슬롯데이터 유지의 목적
    /// </summary>
    public void ChangeQuickSlotData(int _before_slot, int _change_slot)
    {
        // Every item in the old set is unequipped first, and the old list is kept so the sets can
        // be switched back later. Items found in both sets end up equipped, because the new set is
        // applied second.
        if (quick_equip_data.ContainsKey(_before_slot) == true && quick_equip_data[_before_slot] != null)
        {
            for (int i = 0; i < quick_equip_data[_before_slot].Count; ++i)
                SetInventoryItem_EquipInfo(quick_equip_data[_before_slot][i].unique_id, false);
        }

        List<CommonClass.ItemInfo> lstEquipItem = new List<CommonClass.ItemInfo>();


        if (quick_equip_data.ContainsKey(_change_slot) == true && quick_equip_data[_change_slot] != null)
        {
            for (int i = 0; i < quick_equip_data[_change_slot].Count; ++i)
            {
                SetInventoryItem_EquipInfo(quick_equip_data[_change_slot][i].unique_id, true);
                CommonClass.ItemInfo equip_item = GetInventoryItem(quick_equip_data[_change_slot][i].unique_id, quick_equip_data[_change_slot][i].table_id);
                if (equip_item != null)
                {
                    lstEquipItem.Add(equip_item);
                }
            }
        }
        // The new set's items are sent as one list. Ids no longer in the inventory are left out.
        NetworkData.UserInfo.instance.UpdateUserInfoEquipInfo_Equip(_change_slot, lstEquipItem);
    }

    /// <summary>
    /// 퀵슬롯 데이터 전체 제거
    /// </summary>
    public void ClearQuickEquipItemData()
    {
        // Each listed item is unequipped and each set is emptied. The set keys stay.
        if (quick_equip_data == null)
            return;

        var etr = quick_equip_data.GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Value != null)
            {
                for (int i = 0; i < etr.Current.Value.Count; ++i)
                    SetInventoryItem_EquipInfo(etr.Current.Value[i].unique_id, false);

                etr.Current.Value.Clear();
            }
        }
    }

    /// <summary>
    /// 넘어온 슬롯번호값의 장착 아이템 리스트 모두 삭제
    /// </summary>
    public void ClearQuickEquipItemData(int _equip_slot)
    {
        // Unequips and empties one set. Unknown or null sets are ignored.
        if (quick_equip_data == null)
            return;

        if (quick_equip_data.ContainsKey(_equip_slot) == false)
            return;

        if (quick_equip_data[_equip_slot] == null)
            return;

        for (int i = 0; i < quick_equip_data[_equip_slot].Count; ++i)
            SetInventoryItem_EquipInfo(quick_equip_data[_equip_slot][i].unique_id, false);

        quick_equip_data[_equip_slot].Clear();
    }

    /// <summary>
    /// 해당 슬롯 번호의 해당 장비 부위 아이템 제거
    /// </summary>
    public void RemoveQuickEquipItem_PartType(int _equip_set_num, int _equip_type)
    {
        // NetworkData.UserInfo is updated first, whether or not the set holds an item of this
        // kind.
        NetworkData.UserInfo.instance.UpdateUserInfoEquipInfo_UnEquip(_equip_set_num, _equip_type);

        // The index lookup creates an empty set for an unknown set number as a side effect.
        int equip_part_index = GetQuickEquipItem_EquipIndex(_equip_set_num, _equip_type);
        if (equip_part_index.Equals(-1) == false)
        {
            SetInventoryItem_EquipInfo(quick_equip_data[_equip_set_num][equip_part_index].unique_id, false);
            quick_equip_data[_equip_set_num].RemoveAt(equip_part_index);
        }
    }

    /// <summary>
    /// 해당 슬롯 번호의 해당 장비 부위 아이템 제거
    /// </summary>
    public void RemoveQuickEquipItem(int _equip_set_num, long _unique_id)
    {
        // NetworkData.UserInfo is told about the unequip before the local entry is found.
        NetworkData.UserInfo.instance.UpdateUserInfoEquipInfo_UnEquip(_equip_set_num, _unique_id);

        // The entry is matched by unique id. -1 means the set does not hold it, and the local data
        // is left unchanged.
        int equip_part_index = GetQuickEquipItem_EquipIndex(_equip_set_num, _unique_id);
        if (equip_part_index.Equals(-1) == false)
        {
            SetInventoryItem_EquipInfo(quick_equip_data[_equip_set_num][equip_part_index].unique_id, false);
            quick_equip_data[_equip_set_num].RemoveAt(equip_part_index);
        }

    }

    /// <summary>
    /// 해당 슬롯 번호의 아이템 리스트 전체 반환
    /// </summary>
    public List<CommonClass.ItemInfo> GetQuickEquipList(int _equip_set_num)
    {
        // The set is found by scanning the keys. Inventory objects are returned for ids still
        // held, ids no longer held are skipped, and an unknown set gives an empty list.
        List<CommonClass.ItemInfo> list_equip_items = new List<CommonClass.ItemInfo>();
        if (quick_equip_data == null)
            return list_equip_items;

        CommonClass.ItemInfo inventory_item = null;
        var etr = quick_equip_data.GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Key == _equip_set_num)
            {
                if (etr.Current.Value != null)
                {
                    for (int i = 0; i < etr.Current.Value.Count; ++i)
                    {
                        inventory_item = GetInventoryItem(etr.Current.Value[i].unique_id);
                        if (inventory_item != null)
                            list_equip_items.Add(inventory_item);
                    }
                }
                break;
            }
        }

        return list_equip_items;
    }

    /// <summary>
    /// 해당 번호의 해당 부위 장비 인덱스 호출 : 없으면 -1 리턴
    /// </summary>
    public int GetQuickEquipItem_EquipIndex(int _equip_set_num, int _equip_type)
    {
        // Side effect: a missing map, set or list is created, so a lookup on a new set number adds
        // an empty set.
        if (quick_equip_data == null)
            quick_equip_data = new Dictionary<int, List<QuickEquipInfo>>();

        if (quick_equip_data.ContainsKey(_equip_set_num) == false)
            quick_equip_data.Add(_equip_set_num, new List<QuickEquipInfo>());

        if (quick_equip_data[_equip_set_num] == null)
            quick_equip_data[_equip_set_num] = new List<QuickEquipInfo>();

        int equip_index = -1;
        CommonClass.ItemInfo inventory_item = null;
        for (int i = 0; i < quick_equip_data[_equip_set_num].Count; ++i)
        {
            // The kind can only be read from the stored item, so entries whose item has left the
            // inventory are skipped.
            inventory_item = GetInventoryItem(quick_equip_data[_equip_set_num][i].unique_id, quick_equip_data[_equip_set_num][i].table_id);
            if (inventory_item == null)
                continue;

            if ((int)inventory_item.item_kind == _equip_type)
            {
                equip_index = i;
                break;
            }
        }

        return equip_index;
    }

    /// <summary>
    /// 해당 번호의 해당 부위 장비 인덱스 호출 : 없으면 -1 리턴
    /// </summary>
    public int GetQuickEquipItem_EquipIndex(int _equip_set_num, long _unique_id)
    {
        // Creates missing structures like the kind overload, but compares unique ids directly
        // without reading the inventory.
        if (quick_equip_data == null)
            quick_equip_data = new Dictionary<int, List<QuickEquipInfo>>();

        if (quick_equip_data.ContainsKey(_equip_set_num) == false)
            quick_equip_data.Add(_equip_set_num, new List<QuickEquipInfo>());

        if (quick_equip_data[_equip_set_num] == null)
            quick_equip_data[_equip_set_num] = new List<QuickEquipInfo>();

        int equip_index = -1;
        for (int i = 0; i < quick_equip_data[_equip_set_num].Count; ++i)
        {
            if (quick_equip_data[_equip_set_num][i].unique_id == _unique_id)
            {
                equip_index = i;
                break;
            }
        }

        return equip_index;
    }

    /// <summary>
    /// 해당 슬롯 번호의 해당 부위 장비 호출
    /// </summary>
    public CommonClass.ItemInfo GetQuickEquipItemData(int _equip_set_num, int _equip_type)
    {
        // The inventory object is returned, or null when the set has no item of this kind.
        int equip_index = GetQuickEquipItem_EquipIndex(_equip_set_num, _equip_type);
        CommonClass.ItemInfo inventory_item = null;

        if (equip_index >= 0)
        {
            inventory_item = GetInventoryItem(quick_equip_data[_equip_set_num][equip_index].unique_id, quick_equip_data[_equip_set_num][equip_index].table_id);
        }

        return inventory_item;
    }

    /// <summary>
    /// 해당 아이템 출력
    /// </summary>
    public CommonClass.ItemInfo GetQuickEquipItemData(long _item_DB_index)
    {
        // Returns the inventory object for the first set entry with this id, or null when none has
        // it.
        var etr = quick_equip_data.GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Value == null)
                continue;

            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (etr.Current.Value[i] == null)
                    continue;

                if (etr.Current.Value[i].unique_id == _item_DB_index)
                {
                    return GetInventoryItem(etr.Current.Value[i].unique_id, etr.Current.Value[i].table_id);
                }
            }
        }

        return null;
    }

    public CommonClass.ItemInfo GetQuickEquipItemData(int _equip_set_num, long _item_DB_index)
    {
        // An unknown set returns null. Unlike the index lookups, this one creates nothing.
        if (quick_equip_data.ContainsKey(_equip_set_num) == false)
            return null;

        for (int i = 0; i < quick_equip_data[_equip_set_num].Count; ++i)
        {
            if (quick_equip_data[_equip_set_num][i] == null)
                continue;

            if (quick_equip_data[_equip_set_num][i].unique_id == _item_DB_index)
            {
                return GetInventoryItem(quick_equip_data[_equip_set_num][i].unique_id, quick_equip_data[_equip_set_num][i].table_id);
            }
        }

        return null;
    }

    /// <summary>
    /// 해당 아이템의 슬롯번호 호출
    /// </summary>
    public int GetEquipItem_SlotNum(long _item_DB_index)
    {
        // Returns the number of the first set that holds the id, or -1. The remove paths use -1 to
        // skip the quick equip cleanup.
        var etr = quick_equip_data.GetEnumerator();
        while (etr.MoveNext())
        {
            if (etr.Current.Value == null)
                continue;

            for (int i = 0; i < etr.Current.Value.Count; ++i)
            {
                if (etr.Current.Value[i] == null)
                    continue;

                if (etr.Current.Value[i].unique_id == _item_DB_index)
                {
                    return etr.Current.Key;
                }
            }
        }

        return -1;
    }
    #endregion

    #region 아이템 정렬을 돕는 비교함수

    /// <summary>
    /// Descending by table id, then by unique id. A tie on both ids still returns 1.
    /// </summary>
    private int CompareItem_Basic(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        if (left_.table_id > right_.table_id)
            return -1;
        if (left_.table_id < right_.table_id)
            return 1;

        if (left_.unique_id > right_.unique_id)
            return -1;
        if (left_.unique_id < right_.unique_id)
            return 1;

        return 1;
    }

    /// <summary>
    /// 아이템 테이블 ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_ID(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // Job order comes first, then table id and unique id, both descending.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (left_.table_id > right_.table_id)
            return -1;
        if (left_.table_id < right_.table_id)
            return 1;

        if (left_.unique_id > right_.unique_id)
            return -1;
        if (left_.unique_id < right_.unique_id)
            return 1;

        return 1;
    }

    /// <summary>
    /// 아이템 등급,ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Grade(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_, bool isCheckJob_ = true)
    {
        // Higher grade first, then level, then amount, then the id tiebreak. Passing false skips
        // job order; CompareItem_Type does this after running its own job check.
        if (isCheckJob_)
        {
            int job = CompareItem_Job(left_, right_);
            if (job.Equals(0) == false)
                return job;
        }

        if (left_.grade > right_.grade)
            return -1;
        if (left_.grade < right_.grade)
            return 1;

        if (left_.level > right_.level)
            return -1;
        if (left_.level < right_.level)
            return 1;

        if (left_.item_amount > right_.item_amount)
            return -1;
        if (left_.item_amount < right_.item_amount)
            return 1;

        return CompareItem_Basic(left_, right_);
    }

    /// <summary>
    /// 아이템 레벨,ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Level(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // Order of keys: job, level, grade, amount, then the id tiebreak, all descending.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (left_.level > right_.level)
            return -1;
        if (left_.level < right_.level)
            return 1;

        if (left_.grade > right_.grade)
            return -1;
        if (left_.grade < right_.grade)
            return 1;

        if (left_.item_amount > right_.item_amount)
            return -1;
        if (left_.item_amount < right_.item_amount)
            return 1;

        return CompareItem_Basic(left_, right_);
    }

    /// <summary>
    /// 아이템 수량,ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Amount(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // Order of keys: job, amount, level, grade, then the id tiebreak.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (left_.item_amount > right_.item_amount)
            return -1;
        if (left_.item_amount < right_.item_amount)
            return 1;

        if (left_.level > right_.level)
            return -1;
        if (left_.level < right_.level)
            return 1;

        if (left_.grade > right_.grade)
            return -1;
        if (left_.grade < right_.grade)
            return 1;

        return CompareItem_Basic(left_, right_);
    }

    /// <summary>
    /// 아이템 주능력치 수치,ID 내림차순 비교
    /// </summary>
    public int CompareItem_MainAbility(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // Both items need equip_item set, because MainAbility is read from it. A higher main
        // ability value comes first.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (left_.equip_item.MainAbility.Value > right_.equip_item.MainAbility.Value)
            return -1;
        if (left_.equip_item.MainAbility.Value < right_.equip_item.MainAbility.Value)
            return 1;

        if (left_.level > right_.level)
            return -1;
        if (left_.level < right_.level)
            return 1;

        if (left_.grade > right_.grade)
            return -1;
        if (left_.grade < right_.grade)
            return 1;


        return CompareItem_Basic(left_, right_);
    }

    /// <summary>
    /// 아이템 분류,ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Type(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_, ItemKind _itemType = ItemKind.MAX)
    {
        // An item of _itemType sorts ahead of one of another kind, and MAX turns this step off.
        // Example: with STONE, a STONE sorts before a GEM regardless of grade.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (_itemType != ItemKind.MAX)
        {
            if (left_.item_kind != right_.item_kind)
            {
                if (left_.item_kind == _itemType)
                    return -1;
                if (right_.item_kind == _itemType)
                    return 1;
            }
        }

        return CompareItem_Grade(left_, right_, false);
    }

    /// <summary>
    /// 아이템 분류,ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Type(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_, ItemKind _itemType_1, ItemKind _itemType_2)
    {
        // Items of _itemType_1 come first, then items of _itemType_2, then the rest in grade
        // order.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (_itemType_1 != ItemKind.MAX)
        {
            if (left_.item_kind != right_.item_kind)
            {
                if (left_.item_kind == _itemType_1)
                    return -1;
                if (right_.item_kind == _itemType_1)
                    return 1;
            }
        }

        if (_itemType_2 != ItemKind.MAX)
        {
            if (left_.item_kind != right_.item_kind)
            {
                if (left_.item_kind == _itemType_2)
                    return -1;
                if (right_.item_kind == _itemType_2)
                    return 1;
            }
        }

        return CompareItem_Grade(left_, right_, false);
    }

    /// <summary>
    /// 아이템 판매목적여부,ID 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Sell(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // After job order, the result is -1 when left is a SELL item and 1 otherwise.
        int job = CompareItem_Job(left_, right_);
        if (job.Equals(0) == false)
            return job;

        if (left_.item_variety == ItemVariety.SELL)
            return -1;

        return 1;
    }

    /// <summary>
    /// 아이템 경험치 오름차순/내림차순 비교
    /// </summary>
    public  int CompareItem_Exp(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // Grade is ascending here, unlike the other comparers. At equal grade, a LEVLE item on the
        // left comes before a non-LEVLE item on the right; otherwise the result is 0.
        if (left_.grade < right_.grade)
            return -1;
        if (left_.grade > right_.grade)
            return 1;

        if (left_.item_variety == ItemVariety.LEVLE && right_.item_variety != ItemVariety.LEVLE)
            return -1;

        return 0;
    }

    /// <summary>
    /// 아이템 직업 오름차순/내림차순 비교
    /// </summary>
    public int CompareItem_Job(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {
        // Items for the leader character's job come first, and other jobs follow in ascending job
        // value. The same job returns 0 so the caller moves to its next key. Example: with leader
        // job 2 the order is 2, 1, 3, 4.
        if (left_.equip_job != right_.equip_job)
        {
            if (left_.equip_job == NetworkData.UserInfo.instance.data.LeaderCharater && right_.equip_job != NetworkData.UserInfo.instance.data.LeaderCharater)
                return -1;

            if (left_.equip_job != NetworkData.UserInfo.instance.data.LeaderCharater && right_.equip_job == NetworkData.UserInfo.instance.data.LeaderCharater)
                return 1;

            if (left_.equip_job != NetworkData.UserInfo.instance.data.LeaderCharater && right_.equip_job != NetworkData.UserInfo.instance.data.LeaderCharater)
            {
                if (left_.equip_job > right_.equip_job)
                    return 1;
                if (left_.equip_job < right_.equip_job)
                    return -1;
            }
        }

        return 0;
    }

    /// <summary>
    /// 아이템 등급, 레벨, ID 비교
    /// </summary>
    public int CompareItem(CommonClass.ItemInfo left_, CommonClass.ItemInfo right_)
    {

        // Order of keys: grade, level, table id, unique id, all descending, with no job ordering.
        if (left_.grade > right_.grade)
            return -1;
        if (left_.grade < right_.grade)
            return 1;

        if (left_.level > right_.level)
            return -1;
        if (left_.level < right_.level)
            return 1;

        if (left_.table_id > right_.table_id)
            return -1;
        if (left_.table_id < right_.table_id)
            return 1;

        if (left_.unique_id > right_.unique_id)
            return -1;
        if (left_.unique_id < right_.unique_id)
            return 1;

        return 1;
    }
    #endregion

    #region 기타 함수
    public void Converter_GetItemInfo(MMO.CSPACKET_GUILD_WAR_REWARD _item_entity, ref List<CommonClass.ItemInfo> lst)
    {
        CommonClass.ItemInfo item = null;

        // Each positive reward field becomes one ItemInfo with unique id 0 and a fixed table id
        // inside the goods range of GetItemType_ProductType. A zero field adds nothing. With
        // unique id 0, the inventory add methods would refuse these entries.
        if (_item_entity.nMemberGold > 0)
        {
            item = new CommonClass.ItemInfo(0, 50000001L, 50000001, (long)_item_entity.nMemberGold);
            if (lst != null)
            {
                lst.Add(item);
            }
        }
        if (_item_entity.mMemberContribution > 0)
        {
            item = new CommonClass.ItemInfo(0, 50000053L, 50000053, (long)_item_entity.mMemberContribution);
            if (lst != null)
            {
                lst.Add(item);
            }
        }
        if (_item_entity.nMemberGuildPoint > 0)
        {
            item = new CommonClass.ItemInfo(0, 50000008L, 50000008, (long)_item_entity.nMemberGuildPoint);
            if (lst != null)
            {
                lst.Add(item);
            }
        }
    }

    /// <summary>
    /// pk시 획득시 UI에 보여줄 정보 얻기
    /// </summary>
    public CommonClass.PK_ItemInfo GetPkDropItemInfo(MMO.Receive_PK_DropItem_Get _pkItemGet)
    {
        string name = string.Empty;
        int amount = 0;
        CommonClass.ItemInfo _item = null;

        // Equipment, then consumable, then skill book info is checked, and the first with a
        // positive id is used. Equipment and skill books count as 1, and consumables use item_qty.
        if (0 < _pkItemGet.info.equipItemInfo.itemID)
        {
            _item = new CommonClass.ItemInfo(_pkItemGet.info.equipItemInfo);
            if (_item == null)
                return null;

            amount = 1;
        }
        else if (0 < _pkItemGet.info.consumeItemInfo.item_id)
        {
            _item = new CommonClass.ItemInfo(_pkItemGet.info.consumeItemInfo);
            if (_item == null)
                return null;

            amount = (int)_pkItemGet.info.consumeItemInfo.item_qty;
        }
        else if (0 < _pkItemGet.info.skillbookItemInfo.nID)
        {
            _item = new CommonClass.ItemInfo(_pkItemGet.info.skillbookItemInfo);
            if (_item == null)
                return null;

            amount = 1;
        }

        if (_item == null)
            return null;

        name = GetItemName(_item.item_type, _item.table_id);
        // An empty name means the item could not be looked up, so null is returned.
        if (string.IsNullOrEmpty(name))
            return null;

        return new CommonClass.PK_ItemInfo(name, amount);
    }

	/// <summary>
	/// pk시 손실시 UI에 보여줄 정보 얻기
	/// </summary>
	public CommonClass.PK_ItemInfo GetPkDropItemInfo(MMO.Receive_PK_Item_Drop _pkItemDrop)
	{
		string name = string.Empty;
		int amount = 0;

		// Equipment and skill book drops carry only a table id, so the name is read straight from
		// the base item or secret book table.
		if (0 < _pkItemDrop.info.equipItem)
		{
			name = GetItemName(ProductType.Equip, (int)_pkItemDrop.info.equipItem);
			amount = 1;
		}
		else if(0 < _pkItemDrop.info.consumeItemInfo.item_id)
		{
			CommonClass.ItemInfo _item = new CommonClass.ItemInfo(_pkItemDrop.info.consumeItemInfo);
			if (_item == null)
				return null;

			name = GetItemName(_item.item_type, _item.table_id);
			amount = (int)_pkItemDrop.info.consumeItemInfo.item_qty;
		}
		else if(0 < _pkItemDrop.info.skillBookItem)
		{
			name = GetItemName(ProductType.SecretBook, (int)_pkItemDrop.info.skillBookItem);
			amount = 1;
		}

		// Null when no field is set or the name lookup gives an empty string.
		if (string.IsNullOrEmpty(name))
			return null;

		return new CommonClass.PK_ItemInfo(name, amount);
	}

	/// <summary>
	/// 셋트의 아이템 정보들 얻기
	/// </summary>
	public List<ItemKind> GetSetItemInfos(int _equip_set_num, int _set_item_id)
    {
        // Collects the kinds of the set's items that share _set_item_id. Items no longer in the
        // inventory are skipped, and an unknown set gives an empty list.
        List<ItemKind> list_equip_items = new List<ItemKind>();
        if (quick_equip_data == null)
            return list_equip_items;

        if (quick_equip_data.ContainsKey(_equip_set_num) == false)
            return list_equip_items;

        CommonClass.ItemInfo inventory_item = null;
        for (int i = 0; i < quick_equip_data[_equip_set_num].Count; ++i)
        {
            inventory_item = GetInventoryItem(quick_equip_data[_equip_set_num][i].unique_id);
            if (inventory_item != null && inventory_item.set_item_id == _set_item_id)
                list_equip_items.Add(inventory_item.item_kind);
        }

        return list_equip_items;
    }
	#endregion

	#region 뽑기 인벤토리
public void SetGachaInventoryInfo(int _size, long _time, List<uint> _items, byte[] _beads)
    {
        // Replaces the whole gacha state. AddBead, AddItemBox, OpenGacha and OpenSlot all start
        // from the value stored here.
        userGachaInventoryInfo = new GachaInventoryInfo(_size, _time, _items, _beads);
    }


    public void AddBead(byte[] _bead)
    {
        // The bead array is replaced, not merged, and then passed to the inventory UI.
        GachaInventoryInfo gachaInventoryInfo = userGachaInventoryInfo;
        gachaInventoryInfo.lstBead = _bead;
        userGachaInventoryInfo = gachaInventoryInfo;

        if (UI_WorldMap_Inventory.instance != null)
            UI_WorldMap_Inventory.instance.AddBead(_bead);
    }

    public void AddItemBox(MMO.Receive_ItemGet _itemGet)
    {
        GachaInventoryInfo gachaInventoryInfo = userGachaInventoryInfo;
        // Only positive ids are added to the box list. The UI gets the packet either way, and the
        // fullness check runs after.
        if (_itemGet.itemID > 0)
            gachaInventoryInfo.lstItem.Add(_itemGet.itemID);

        if (UI_WorldMap_Inventory.instance != null)
            UI_WorldMap_Inventory.instance.AddItemBox(_itemGet);

        GachaBoxCheck();
    }

    public void OpenGacha(MMO.Receive_OpenGacha _openGacha)
    {
        // The UI is told first. The next open time is then stored and the item list emptied, so
        // GachaBoxCheck sees an empty box.
        if (UI_WorldMap_Inventory.instance != null)
            UI_WorldMap_Inventory.instance.OpenGacha(_openGacha);

        GachaInventoryInfo gachaInventoryInfo = userGachaInventoryInfo;
        gachaInventoryInfo.preOpenTime = (long)_openGacha.nextOpenTime;

        gachaInventoryInfo.lstItem.Clear();

        userGachaInventoryInfo = gachaInventoryInfo;

        GachaBoxCheck();
    }

    public void OpenSlot(MMO.Receive_GachaInventorySlot_Open _openSlot)
    {
        GachaInventoryInfo gachaInventoryInfo = userGachaInventoryInfo;
        // The new size is stored before the check, so a larger box can clear the full state.
        gachaInventoryInfo.inventorySize = _openSlot.gachaInventorySize;
        userGachaInventoryInfo = gachaInventoryInfo;

        if (UI_WorldMap_Inventory.instance != null)
            UI_WorldMap_Inventory.instance.InventorySlotOpen(_openSlot);

        GachaBoxCheck();
    }

    public void GachaBoxCheck()
    {
        // The full flag turns on when the item count reaches the size. Example: 5 items with size
        // 5 gives true, 4 gives false. Nothing happens when the shortcut UI is missing.
        if (UI_Shortcut_MMO.instance != null)
        {
            if (userGachaInventoryInfo.lstItem.Count >= userGachaInventoryInfo.inventorySize)
            {
                UI_Shortcut_MMO.instance.SetDirty_Gagha(true);
            }
            else
            {
                UI_Shortcut_MMO.instance.SetDirty_Gagha(false);
            }
        }
    }
	#endregion
}
