using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's list view on NGUI's scroll view. m_ItemList is the scroll view's object; one item
/// object per entry (OnGetItemCount) is made from m_Item under it, laid out along the scroll
/// view's movement m_ItemPadding apart, and filled through OnUpdateItem(index, item).
/// The scroll position is the scroll view's local position, as NGUI moves it.
/// </summary>
[System.Serializable]
public class CUIListView
{
    public delegate void UpdateItemFunc(int index, GameObject item);
    public delegate int GetItemCountFunc();

    public GameObject m_ItemList;
    public GameObject m_Item;
    public Vector2 m_ItemPadding;
    public UpdateItemFunc OnUpdateItem;
    public GetItemCountFunc OnGetItemCount;

    private LinkedList<CListViewItem> m_List = new LinkedList<CListViewItem>();

    public void Init(bool resetPosition = true)
    {
        Clear();
        Refresh();
        if (resetPosition)
        {
            SpringPanel_Target(Vector3.zero, 0f);
        }
    }

    /// <summary>Makes or removes items to match the count, places them and fills each one.</summary>
    public void Refresh()
    {
        if (m_ItemList == null || m_Item == null)
        {
            return;
        }
        int count = OnGetItemCount != null ? OnGetItemCount() : 0;
        while (m_List.Count > count)
        {
            Object.Destroy(m_List.Last.Value.m_GameObject);
            m_List.RemoveLast();
        }
        while (m_List.Count < count)
        {
            GameObject item = NGUITools.AddChild(m_ItemList, m_Item);
            item.transform.localScale = m_Item.transform.localScale;
            item.SetActive(true);
            CListViewItem listItem = new CListViewItem();
            listItem.m_Index = m_List.Count;
            listItem.m_GameObject = item;
            m_List.AddLast(listItem);
        }
        foreach (CListViewItem listItem in m_List)
        {
            listItem.m_GameObject.transform.localPosition = m_Item.transform.localPosition + ItemOffset(listItem.m_Index);
        }
        RefreshOnly();
    }

    /// <summary>Fills the items that exist again, without changing their count or place.</summary>
    public void RefreshOnly()
    {
        if (OnUpdateItem == null)
        {
            return;
        }
        foreach (CListViewItem listItem in m_List)
        {
            OnUpdateItem(listItem.m_Index, listItem.m_GameObject);
        }
    }

    /// <summary>Refreshes and scrolls back to the first item.</summary>
    public void Reset()
    {
        Refresh();
        SpringPanel_Target(Vector3.zero, 0f);
    }

    public void Clear()
    {
        foreach (CListViewItem listItem in m_List)
        {
            Object.Destroy(listItem.m_GameObject);
        }
        m_List.Clear();
    }

    public GameObject GetItem(int index)
    {
        foreach (CListViewItem listItem in m_List)
        {
            if (listItem.m_Index == index)
            {
                return listItem.m_GameObject;
            }
        }
        return null;
    }

    public LinkedList<CListViewItem> GetList()
    {
        return m_List;
    }

    public UIScrollView GetScrollViewComponent()
    {
        return m_ItemList != null ? m_ItemList.GetComponent<UIScrollView>() : null;
    }

    /// <summary>Scrolls so that the item at index comes first in the view, springing when asked.</summary>
    public void SetFocus(int index, bool spring)
    {
        SpringPanel_Target(ScrollPositionOf(index * ItemStep()), spring ? 8f : 0f);
    }

    public void SetFocus(int index, float strength)
    {
        SpringPanel_Target(ScrollPositionOf(index * ItemStep()), strength);
    }

    /// <summary>Scrolls at once to rate (0 = first item, 1 = last) of the scrollable length.</summary>
    public void SetMove(float rate)
    {
        SpringPanel_Target(ScrollPositionOf(rate * ScrollLength()), 0f);
    }

    /// <summary>True when the view shows one of the last `range` items or beyond.</summary>
    public bool BetweenLast(int range)
    {
        return ScrollDistance() + ViewLength() >= (m_List.Count - range) * ItemStep();
    }

    public void SpringPanel_Target(Vector3 target)
    {
        SpringPanel_Target(target, 8f);
    }

    // Moves the scroll view to target: springing with strength, or at once when it is 0.
    private void SpringPanel_Target(Vector3 target, float strength)
    {
        UIScrollView scrollView = GetScrollViewComponent();
        if (scrollView == null)
        {
            return;
        }
        if (strength > 0f)
        {
            SpringPanel.Begin(scrollView.gameObject, target, strength);
            return;
        }
        Vector3 delta = target - scrollView.transform.localPosition;
        scrollView.transform.localPosition = target;
        if (scrollView.panel != null)
        {
            scrollView.panel.clipOffset = scrollView.panel.clipOffset - new Vector2(delta.x, delta.y);
        }
    }

    private bool IsHorizontal()
    {
        UIScrollView scrollView = GetScrollViewComponent();
        return scrollView != null && scrollView.movement == UIScrollView.Movement.Horizontal;
    }

    // Items are sized by their collider, as the game's other scroll lists do.
    private float ItemStep()
    {
        BoxCollider box = m_Item != null ? m_Item.GetComponent<BoxCollider>() : null;
        Vector3 size = box != null ? Vector3.Scale(box.size, m_Item.transform.localScale) : Vector3.zero;
        return IsHorizontal() ? size.x + m_ItemPadding.x : size.y + m_ItemPadding.y;
    }

    private Vector3 ItemOffset(int index)
    {
        float distance = index * ItemStep();
        return IsHorizontal() ? new Vector3(distance, 0f, 0f) : new Vector3(0f, -distance, 0f);
    }

    // A vertical list scrolls its content up; a horizontal one to the left.
    private Vector3 ScrollPositionOf(float distance)
    {
        distance = Mathf.Clamp(distance, 0f, ScrollLength());
        return IsHorizontal() ? new Vector3(-distance, 0f, 0f) : new Vector3(0f, distance, 0f);
    }

    private float ScrollDistance()
    {
        UIScrollView scrollView = GetScrollViewComponent();
        if (scrollView == null)
        {
            return 0f;
        }
        Vector3 position = scrollView.transform.localPosition;
        return IsHorizontal() ? -position.x : position.y;
    }

    private float ViewLength()
    {
        UIScrollView scrollView = GetScrollViewComponent();
        if (scrollView == null || scrollView.panel == null)
        {
            return 0f;
        }
        Vector2 size = scrollView.panel.GetViewSize();
        return IsHorizontal() ? size.x : size.y;
    }

    private float ScrollLength()
    {
        return Mathf.Max(0f, m_List.Count * ItemStep() - ViewLength());
    }
}
