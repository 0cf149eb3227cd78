/*
 * Shows a long list of ScrollInfo records in an NGUI scroll view by reusing a fixed pool of prefab
 * instances instead of one object per record. CoroutineInitialize measures the item prefab's
 * collider and the panel, sizes the pool and creates it, and SetListInfo then supplies the data.
 * Each frame, Update turns the component's position into a first-row index. When that index
 * changes, ResetList moves every pooled item to its row and column and rebinds it through
 * SetScrollItem. Update also fires onScrollEnd once each time the content is dragged past its end.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENNOTIA;
using UnityEngine;

/// <summary>
/// Base for pooled items; ResetList passes each one its record as object, so overrides cast it to
/// the type they expect.
/// </summary>
public class UI_ScrollItem : MonoBehaviour
{
    public virtual void SetScrollItem(object info_)
    {
    }
}

/// <summary>
/// ScrollItem is the component looked up on each pooled object to receive data; ScrollInfo is the
/// record type held in lst_infos.
/// </summary>
public class UI_ScrollView<ScrollItem, ScrollInfo> : MonoBehaviour where ScrollItem : UI_ScrollItem
{
    public List<ScrollInfo> lst_infos;

    protected NGUIContainer ui_container;
    protected UIScrollView scroll_view;
    /// <summary>
    /// Pool of item instances; slot i shows the record at curr_scroll_column_index * column_limit +
    /// i.
    /// </summary>
    protected List<GameObject> lst_scroll_item;

    private GameObject scroll_item_prefab;
    private int item_capacity_count;
    private int item_total_count;
    /// <summary>
    /// Item footprint: the prefab's BoxCollider size multiplied by its local scale.
    /// </summary>
    private Vector2 scroll_item_size;

    private float scroll_view_offset;

    /// <summary>
    /// -1 marks that no window has been laid out yet, which makes ResetList compute one first.
    /// </summary>
    private int curr_scroll_column_index = -1;
    private int next_scroll_column_index;

    /// <summary>
    /// Items per row in vertical mode, or per column in horizontal mode; the index fields count
    /// rows or columns, not items.
    /// </summary>
    protected int column_limit = 1;

    private float panel_size;
    private float capacity_size;
    /// <summary>
    /// Minimum spare length (5 * 144 = 720) kept beyond the panel, unless four items are longer.
    /// </summary>
    private float default_capacity_size = 5 * 144 + 0;
    private int default_capacity_count = 4;
    private float update_offset;

    protected string scroll_view_name;
    protected string scroll_item_prefab_name;

    protected VoidVoidDelegate onScrollEnd;
    /// <summary>
    /// Latch that keeps onScrollEnd from firing every frame while the content stays past the end.
    /// </summary>
    protected bool ended;
    /// <summary>
    /// Passed to AssetBundleManager.Load together with the prefab name.
    /// </summary>
    protected bool not_unload;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Initialize();
    }

    public virtual void Update()
    {
        // The index computed from the current position feeds the window update, so items are moved
        // in the same frame the panel moves.
        CalculateNextScrollItemIndex();
        CalculateScollItemPosition();

        CheckScrollEndAndCallback();
    }

    protected void Initialize()
    {
        // The coroutine runs on the AssetBundleManager instance rather than on this component.
        AssetBundleManager.instance.StartCoroutine(CoroutineInitialize());
    }

    protected IEnumerator CoroutineInitialize()
    {
        LogMgr.Log(LogEnum.Default, "Scrollview Init");
        LogMgr.Log(LogEnum.Default, "Name : {0}", scroll_view_name);
        LogMgr.Log(LogEnum.Default, "scroll_item_prefab_name : {0}", scroll_item_prefab_name);
        
        ui_container = new NGUIContainer(transform);

        // 스크롤 뷰 찾기
        scroll_view = GetComponent<UIScrollView>();
        if (scroll_view == null)
        {
            scroll_view = ui_container.GetNGUI<UIScrollView>(scroll_view_name);
        }

        // 아이템 크기 체크
        scroll_item_prefab = AssetBundleManager.instance.Load(scroll_item_prefab_name, not_unload) as GameObject;
        if (scroll_item_prefab != null)
        {
            scroll_item_size.x = scroll_item_prefab.GetComponent<BoxCollider>().size.x * scroll_item_prefab.transform.localScale.x;
            scroll_item_size.y = scroll_item_prefab.GetComponent<BoxCollider>().size.y * scroll_item_prefab.transform.localScale.y;
        }
        else
        {
            LogMgr.LogWarning(LogEnum.Default, "scroll_item_prefab is null");
        }

        float _scroll_item_size = 0;

        // The panel may not exist yet, so this polls once per frame and delays every size read
        // until it does.
        while (scroll_view.panel == null)
        {
            yield return null;
        }
		if (scroll_view.movement == UIScrollView.Movement.Vertical) 
        {
            panel_size = scroll_view.panel.GetViewSize().y;
            // Panel position shifted by half the view and the clip centre; Reset places the panel
            // here plus whole rows.
            scroll_view_offset = scroll_view.transform.localPosition.y + panel_size * 0.5f + scroll_view.panel.finalClipRegion.y;
            _scroll_item_size = scroll_item_size.y;
		} 
		else if (scroll_view.movement == UIScrollView.Movement.Horizontal) 
		{
            panel_size = scroll_view.panel.GetViewSize().x;
            scroll_view_offset = scroll_view.transform.localPosition.x - panel_size * 0.5f - scroll_view.panel.finalClipRegion.x;
			_scroll_item_size = scroll_item_size.x;
		}

		// The margin is four items or 720, whichever is larger. For example, with panel 600 and
		// item 144: 576 < 720, so capacity is 1320, giving (int)(1320/144)+1 = 10 rows, times
		// column_limit 2 = 20 objects.
		if (default_capacity_size < _scroll_item_size * default_capacity_count) 
		{
			capacity_size = panel_size + _scroll_item_size * default_capacity_count; 
		} 
		else 
		{
			capacity_size = panel_size + default_capacity_size;
		}
        item_capacity_count = (int)(capacity_size / _scroll_item_size) + 1;
        item_capacity_count = item_capacity_count * column_limit;

        if (scroll_view.movement == UIScrollView.Movement.Vertical)
        {
            // The index starts advancing only after scrolling past half the spare margin, so
            // pooled rows remain both before and after the view; in the example above,
            // update_offset = scroll_view_offset + 360.
            update_offset = scroll_view_offset + (capacity_size - panel_size) * 0.5f;
        }
        else if (scroll_view.movement == UIScrollView.Movement.Horizontal)
        {
            update_offset = scroll_view_offset - (capacity_size - panel_size) * 0.5f;
        }

        // 아이템 생성 
        if (scroll_item_prefab != null)
        {
            lst_scroll_item = new List<GameObject>();

            GameObject temp = null;
            for (int i = 0; i < item_capacity_count; i++)
            {
                temp = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
                temp.transform.localScale = scroll_item_prefab.transform.localScale;
                lst_scroll_item.Add(temp);
            }
        }

        // Reset needs scroll_view_offset and the item size, so it runs only after both are set.
        Reset();
        LogMgr.Log(LogEnum.Default, "item_capacity_count : {0}", item_capacity_count);
        LogMgr.Log(LogEnum.Default, "scroll_item_size : {0}", scroll_item_size);
        LogMgr.Log(LogEnum.Default, "scroll_view_offset : {0}", scroll_view_offset);
        LogMgr.Log(LogEnum.Default, "panel_size : {0}", panel_size);
        LogMgr.Log(LogEnum.Default, "capacity_size : {0}", capacity_size);
        LogMgr.Log(LogEnum.Default, "update_offset : {0}", update_offset);
    }

    // 스크롤 인덱스 계싼
    protected void CalculateNextScrollItemIndex()
    {
        if (scroll_view.movement == UIScrollView.Movement.Vertical)
        {
            // For example, with item height 144 and the component 660 past update_offset, the
            // index is (int)4.58 = 4.
            next_scroll_column_index = (int)((base.transform.localPosition.y - update_offset) / scroll_item_size.y);
        }
        else if (scroll_view.movement == UIScrollView.Movement.Horizontal)
        {
            // The sign is reversed because advancing horizontally lowers x.
            next_scroll_column_index = (int)((update_offset - base.transform.localPosition.x) / scroll_item_size.x);
        }

        // Positions before update_offset give 0, so the first rows stay in place.
        next_scroll_column_index = next_scroll_column_index < 0 ? 0 : next_scroll_column_index;
    }

    // 스크롤뷰 위치 계산
    protected void CaculateScollViewAndClipping()
    {
		// Moves the panel by whole rows from scroll_view_offset and sets clipOffset to the negated
		// position, so the clip region shifts opposite to the panel.
		if (scroll_view.movement == UIScrollView.Movement.Vertical) 
		{
			// 스크롤 뷰 위치 조절
			scroll_view.transform.localPosition = new Vector3(scroll_view.transform.localPosition.x, scroll_view_offset + scroll_item_size.y * next_scroll_column_index, scroll_view.transform.localPosition.z);
			scroll_view.GetComponent<UIPanel>().clipOffset = new Vector2(scroll_view.GetComponent<UIPanel>().clipOffset.x, -scroll_view.transform.localPosition.y);
		} 
		else if (scroll_view.movement == UIScrollView.Movement.Horizontal) 
		{
            // 스크롤 뷰 위치 조절
            scroll_view.transform.localPosition = new Vector3(scroll_view_offset - scroll_item_size.x * next_scroll_column_index, scroll_view.transform.localPosition.y, scroll_view.transform.localPosition.z);
            scroll_view.GetComponent<UIPanel>().clipOffset = new Vector2(-scroll_view.transform.localPosition.x, scroll_view.GetComponent<UIPanel>().clipOffset.y);
		}
    }

    /// <summary>
    /// Must run after CoroutineInitialize has created lst_scroll_item; a null list is replaced by
    /// an empty one, which hides every item.
    /// </summary>
    protected void SetListInfo(List<ScrollInfo> lst_infos_)
    {
        if (scroll_item_prefab == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "ScrollItem is Null, ScrollView Name is {0}, ScrollItem name is {1}", base.name, scroll_item_prefab_name);
            return;
        }

        lst_infos = lst_infos_;

        if (lst_infos == null)
        {
            lst_infos = new List<ScrollInfo>();
        }

        item_total_count = lst_infos.Count;
        // Grows the pool only while it is smaller than both the record count and the capacity,
        // adding the shortfall capped at item_capacity_count objects.
        if (lst_scroll_item.Count < lst_infos.Count && lst_scroll_item.Count < item_capacity_count)
        {
            GameObject temp = null;
            int count = lst_infos.Count - lst_scroll_item.Count;
            count = count > item_capacity_count ? item_capacity_count : count;
            for (int i = 0; i < count; i++)
            {
                temp = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
                temp.transform.localScale = scroll_item_prefab.transform.localScale;
                lst_scroll_item.Add(temp);
            }
        }

        // The current window index is kept, so new data appears at the current scroll position.
        ResetList();
    }

    protected void Reset()
    {
        // -1 makes the next CalculateScollItemPosition or ResetList treat the window as changed
        // and rebind.
        curr_scroll_column_index = -1;
        next_scroll_column_index = 0;

        CaculateScollViewAndClipping();
    }

    protected void CalculateScollItemPosition()
    {
        // 스크롤 아이템 계산
        if (next_scroll_column_index != curr_scroll_column_index)
        {
            int temp = curr_scroll_column_index;
            curr_scroll_column_index = next_scroll_column_index;

            // Caps the start so that start plus pool size stays within item_total_count, then
            // floors it at 0 when there are fewer records than the pool; for example, 30 records,
            // pool 10 and index 25 become 20.
            if (curr_scroll_column_index + item_capacity_count > item_total_count)
            {
                curr_scroll_column_index = item_total_count - item_capacity_count;
            }

            if (curr_scroll_column_index < 0)
            {
                curr_scroll_column_index = 0;
            }

            // Rebinding happens only when the clamped start really changed, so frames that clamp
            // to the same value skip ResetList.
            if (temp != curr_scroll_column_index)
            {
                ResetList();
            }
        }
    }

    /// <summary>
    /// 스크롤 아이템들의 위치 및 내용 갱신
    /// </summary>
    protected void ResetList()
    {
        // A negative index means no window yet; that call sets one and refreshes the items itself,
        // and the loop below then runs again with the same index.
        if (curr_scroll_column_index < 0)
        {
            CalculateScollItemPosition();
        }

        if (lst_scroll_item == null)
        {
            return;
        }

        for (int i = 0; i < lst_scroll_item.Count; i++)
        {
            // Slots beyond the last record are hidden rather than destroyed, keeping the pool for
            // later lists.
            if ((lst_infos != null) && (lst_infos.Count > (curr_scroll_column_index * column_limit) + i))
            {
                lst_scroll_item[i].gameObject.SetActive(true);
                lst_scroll_item[i].GetComponent<ScrollItem>().SetScrollItem(lst_infos[(curr_scroll_column_index * column_limit) + i]);
            }
            else
            {
                lst_scroll_item[i].gameObject.SetActive(false);
            }

			if (scroll_view.movement == UIScrollView.Movement.Vertical) 
			{
				// Columns are centred on x 0 and rows go down from y 0; for example, with
				// column_limit 3 and width 100, x is -100, 0 and 100 for i % 3 = 0, 1 and 2.
				lst_scroll_item [i].transform.localPosition = new Vector3 (
					- scroll_item_size.x * (column_limit - 1) * 0.5f + scroll_item_size.x * (i % column_limit),
					- scroll_item_size.y * 0.5f - (curr_scroll_column_index + i / column_limit) * scroll_item_size.y,
					lst_scroll_item [i].transform.localPosition.z);
			} 
            else if (scroll_view.movement == UIScrollView.Movement.Horizontal)
			{
                // Columns go right from x 0, shifted by 1 unit, and the column_limit items in each
                // column are centred on y 0 from top to bottom.
                lst_scroll_item[i].transform.localPosition = new Vector3(
                    scroll_item_size.x * 0.5f + (curr_scroll_column_index + i / column_limit) * scroll_item_size.x + 1,
                    scroll_item_size.y * (column_limit - 1) * 0.5f - scroll_item_size.y * (i % column_limit),
                    lst_scroll_item[i].transform.localPosition.z);
			} 
        }
    }

    /// <summary>
    /// Fires onScrollEnd once each time the content is dragged past its limit, then re-arms only
    /// after the constrain offset along the scroll axis no longer points past the end.
    /// </summary>
    protected void CheckScrollEndAndCallback()
    {
		// Without a listener, the constrain check is skipped.
		if (onScrollEnd == null)
			return;
		
		Bounds b = scroll_view.bounds;
        // Offset NGUI would apply to bring the content bounds back inside the panel; its sign
        // along the scroll axis shows whether the end has been passed.
        Vector3 co = scroll_view.panel.CalculateConstrainOffset(b.min, b.max);
		if (scroll_view.movement == UIScrollView.Movement.Vertical) 
		{
			if (co.y < 0 && ended == false) 
			{
				ended = true;
				onScrollEnd ();
			} 
			else if (co.y >= 0 && ended == true) 
			{
				ended = false;
			} 
		}
		else if (scroll_view.movement == UIScrollView.Movement.Horizontal)
		{
            if (co.x > 0 && ended == false)
            {
                ended = true;
                onScrollEnd();
            }
            else if (co.x <= 0 && ended == true)
            {
                ended = false;
            }    
		}
    }

    public UIScrollView GetScrollViewCom()
    {
        // Null until CoroutineInitialize has assigned it.
        return scroll_view;
    }
}
