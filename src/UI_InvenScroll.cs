/*
 * Feeds a list of item records to a recycling list view and hands each visible row to a fill
 * callback supplied by the caller. InitInvenScroll wires the view's count and update callbacks to
 * this object. SetInvenScroll then swaps in the data, callback and slot prototype and initialises
 * the view. The view calls OnGetItemCount and OnUpdateItem as rows appear, so listItemInfo must be
 * set before the first update; later data changes go through UpdateScroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_InvenScroll : MonoBehaviour
{
    public CUIListView listView = new CUIListView();

    private ItemSlotSize curSlotSize;

    private UpdateScrollItemFunc update_func;

    public List<CommonClass.ItemInfo> listItemInfo = new List<CommonClass.ItemInfo>();

    Vector3 big_slot_scale = new Vector3( 0.95f, 0.95f, 0.95f );
    Vector3 small_slot_scale = new Vector3( 0.9f, 0.9f, 0.9f );

    #region < PUBLIC METHOD >

    #region < Init Scroll >

    public void InitInvenScroll(GameObject _scroll) {
        if (listView != null) {
            listView.m_ItemList = _scroll;
            listView.OnUpdateItem = OnUpdateItem;
            listView.OnGetItemCount = OnGetItemCount;
        }
    }

    public void SetInvenScroll(List<CommonClass.ItemInfo> listInfo, CHAR_MANAGEMENT_TAB tab,  ItemSlotSize _size = ItemSlotSize.Small, UpdateScrollItemFunc _update_func = null) {
        if (null != listItemInfo) {
            // The previous list is emptied in place before the reference is replaced, so any other
            // holder of that list sees it empty.
            listItemInfo.Clear();
        }
       
        listItemInfo = listInfo;
        update_func = null;
        update_func = _update_func;

        bool isChageInvenSlotSize = false;
        // Only the INVEN and SELL_ITEM tabs also store the size in
        // UI_CharManagement.item_slot_size.
        if ((int)tab == (int)CHAR_MANAGEMENT_TAB.INVEN || tab == CHAR_MANAGEMENT_TAB.SELL_ITEM) {
            isChageInvenSlotSize = true;
        }
                        
        ChangeSlotSize(_size, isChageInvenSlotSize);

        UpdateScroll(INVEN_SCROLL_UPDATE_TYPE.INIT);
    }
    #endregion 

    public void UpdateScroll(List<CommonClass.ItemInfo> listInfo, INVEN_SCROLL_UPDATE_TYPE _update_type = INVEN_SCROLL_UPDATE_TYPE.REFRESH) {
        // Swaps the reference without clearing the old list, unlike SetInvenScroll.
        listItemInfo = listInfo;

        UpdateScroll(_update_type);
    }
    public void UpdateScroll(INVEN_SCROLL_UPDATE_TYPE _update_type) {
        // INIT calls Init(false), REFRESH calls Refresh and RESET calls Reset; any other value
        // does nothing.
        if (INVEN_SCROLL_UPDATE_TYPE.INIT == _update_type) {
            listView.Init(false);
        } else if ( INVEN_SCROLL_UPDATE_TYPE.REFRESH == _update_type) {
            listView.Refresh();
        } else if ( INVEN_SCROLL_UPDATE_TYPE.RESET == _update_type) {
            listView.Reset();
        }
    }

    public void ClearScroll() {
        if (null != listView) {
            listView.Clear();
        }

        if (null != listItemInfo) {
            listItemInfo.Clear();
        }

        // A cleared scroll falls back to Big slot scaling.
        curSlotSize = ItemSlotSize.Big;

        if (null != update_func) {
            update_func = null;
        }
    }

    public CommonClass.ItemInfo GetItemListData(int _index) {
        // Returns null when the list is missing or _index is at or past its count.
        if(null != listItemInfo && listItemInfo.Count > _index) {
            return listItemInfo[_index];
        }

        return null;
    }

    public int GetItemListCount() {
        if (null != listItemInfo) {
            return listItemInfo.Count;
        }

        return 0;
    }

    public UIScrollView GetScrollViewComponent() {
        return listView.GetScrollViewComponent();
    }

    #endregion

    #region < CALLBACK >

    public void OnUpdateItem( int index, GameObject go ) {
        // Rows are scaled each time they are filled, 0.95 for Big slots and 0.9 otherwise. Without
        // a fill callback the row is only scaled.
        if ( curSlotSize == ItemSlotSize.Big ) {
            go.transform.localScale = big_slot_scale;
        } else {
            go.transform.localScale = small_slot_scale;
        }

        UI_ItemObjectSlot itemInvenSlot = go.GetComponent<UI_ItemObjectSlot>();

        if (null != update_func) {
            update_func(listItemInfo[index], itemInvenSlot);
        }

    }

    public int OnGetItemCount() {
        return listItemInfo.Count;
    }

    #endregion

    public void ClearSelect() {
        if (listView == null) {
            return;
        }

        // Clears the mark on every live row that holds a UI_ItemObjectSlot; selection lists kept
        // elsewhere are not changed.
        LinkedList<CListViewItem> viewList = listView.GetList();

        CListViewItem viewItem = null;
        LinkedList<CListViewItem>.Enumerator enumerator = viewList.GetEnumerator();
        while (enumerator.MoveNext()) {
            viewItem = enumerator.Current;
            if (viewItem != null) {
                UI_ItemObjectSlot itemSlot = viewItem.m_GameObject.GetComponent<UI_ItemObjectSlot>();
                if (itemSlot) {
                    itemSlot.ShowSelectMark(false);
                }
            }
        }
    }

    public void ChangeSlotSize(ItemSlotSize _size, bool isChangeInvenSlotSize = true) {
        curSlotSize = _size;

        //가방 탭일때 가방슬롯 세팅을 바꿔준다.
        if (null != UI_CharManagement.instance) {
            if (isChangeInvenSlotSize) {
                UI_CharManagement.instance.item_slot_size = _size;
            }
            
            // Without UI_CharManagement only curSlotSize changes. Otherwise the view's prototype
            // row comes from its slot for this size, with padding (-28, -30) for Big and (-36,
            // -34) for Small, and nothing else changes if it has no such slot.
            GameObject item = UI_CharManagement.instance.GetItemSlot(curSlotSize);
            if (null != item) {

                if (ItemSlotSize.Big == curSlotSize) {
                    listView.m_Item = item;
                    listView.m_ItemPadding = new Vector2(-28, -30);
                }
                else {
                    listView.m_Item = item;
                    listView.m_ItemPadding = new Vector2(-36, -34);
                }
            }
        }
    }
}
