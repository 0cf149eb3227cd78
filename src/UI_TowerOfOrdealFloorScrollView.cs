/*
 * Drives a pooled vertical NGUI list of tower floors: eight row objects are recycled while the
 * panel scrolls, with a top item and a bottom item framing them. All of it runs only while
 * CommonData's tower_of_ordeal_test flag is set. When the InitFloorScrollView event arrives,
 * TestSetScrollView builds the rows and jumps to the current floor. After that, each frame Update
 * turns the panel's y distance from scroll_view_offset into a first-row index. When that index
 * changes, it rotates the pool and reassigns floors and positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_TowerOfOrdealFloorScrollView : MonoBehaviour
{
    private bool test;
    private GameObject item_top;
    private GameObject item_bottom;
    private GameObject scroll_item_prefab;
    private GameObject scroll_item_prefab_top;
    private GameObject scroll_item_prefab_bottom;
    private UIScrollView scroll_view;
    private UICenterOnChild center_on_child;

    private List<GameObject> test_scroll_item;

    /// <summary>
    /// Number of pooled rows; the visible window is this many consecutive floors starting at
    /// curr_scroll_item_index.
    /// </summary>
    private int item_count = 8;
    private int item_total_count;

    /// <summary>
    /// Panel's local y when Start ran; every scroll distance and row index is measured from it.
    /// </summary>
    private float scroll_view_offset;

    // 기본 scroll_item_size
    private float test_scroll_item_size = 185;
    // top scroll_item_size
    private float test_top_scroll_item_size = 322;
    // bottom scroll_item_size
    private float test_bot_scroll_item_size = 326;

    /// <summary>
    /// next is the first-row index the scroll position asks for, curr the one the pool shows now;
    /// curr at -1 forces the next layout pass to run.
    /// </summary>
    private int next_scroll_item_index;
    private int curr_scroll_item_index = -1;

    /// <summary>
    /// Initialize and RegisterEvent run before the flag is read, so the init handler is registered
    /// even when test is false; EventInitScrollView then ignores the event.
    /// </summary>
    void Start()
    {
        Initialize();
        RegisterEvent();

        if (CommonData.instance != null)
        {
            test = CommonData.instance.tower_of_ordeal_test;
        }

        if(test)
        {
            scroll_view_offset = transform.localPosition.y;
        }
    }

    void Update()
    {
        if (test)
        {
            CalculateNextScrollItemIndex();
            CalculateScollItemPosition();
        }
    }

    private void Initialize()
    {
        scroll_item_prefab_top = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/TowerOfOrdeal/TowerOfOrdealFloorTopScrollViewItem") as GameObject;
        scroll_item_prefab_bottom = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/TowerOfOrdeal/TowerOfOrdealFloorBottomScrollViewItem") as GameObject;
        scroll_item_prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/TowerOfOrdeal/TowerOfOrdealFloorScrollViewItem") as GameObject;
        scroll_view = transform.GetComponent<UIScrollView>();
        center_on_child = transform.GetComponent<UICenterOnChild>();

        // Snaps onto the top or bottom item are redirected in OnCenter.
        center_on_child.onCenter = OnCenter;
    }

    private void RegisterEvent()
    {
        // Binds EventInitScrollView to InitFloorScrollView in the MAIN group under the manager's
        // Main state; the manager's OnDestroy releases MAIN group objects.
        EventManager.EventObject evt = EventManager.instance.CreateEventObject((int)UI_TowerOfOrdealManager.GROUP.MAIN, (int)UI_TowerOfOrdealManager.TowerOfOrealEvent.InitFloorScrollView, gameObject);
        evt.SetEventFunc(UI_TowerOfOrdealManager.instance.GetHashCode(), (int)UI_TowerOfOrdealManager.TowerOfOrealState.Main,
        EventInitScrollView);
    }

    private void SetActive(bool active_)
    {
        gameObject.SetActive(active_);
    }

    /// <summary>
    /// Two plain rows (370) and then the top item (322) must scroll past before the index leaves 0;
    /// after that each 185 adds one. Example: 1062 above the offset gives pos_y 692, minus 322
    /// leaves 370, index 2. Up to 692 above the offset the index stays 0, and the int cast
    /// truncates.
    /// </summary>
    private void CalculateNextScrollItemIndex()
    {
        //scroll_view offset 와 비교
        float pos_y = transform.localPosition.y - (scroll_view_offset + (test_scroll_item_size * 2));
        //2개이상 움직이면
        if (pos_y / test_top_scroll_item_size > 1.0f)
        {
            // top 크기 삭감
            pos_y = pos_y - test_top_scroll_item_size;
            next_scroll_item_index = (int)(pos_y / test_scroll_item_size);
        }
        else
        {
            next_scroll_item_index = 0;
        }
    }

    /// <summary>
    /// Moves the panel to the row at next_scroll_item_index, e.g. index 10 puts it 1850 above the
    /// offset, and sets the clip offset y to minus that position less 36, since an NGUI panel's
    /// clip offset runs opposite its position.
    /// </summary>
    private void CaculateScollViewAndClipping()
    {
        scroll_view.transform.localPosition = new Vector3(transform.localPosition.x,
             scroll_view_offset + (test_scroll_item_size * next_scroll_item_index),
                transform.localPosition.z);

        //scrollview 와 clipping offset 계산

        scroll_view.GetComponent<UIPanel>().clipOffset = new Vector2(scroll_view.GetComponent<UIPanel>().clipOffset.x,
                    -(scroll_view.transform.localPosition.y) - 36);

    }

    private void CalculateScollItemPosition()
    {
        if (next_scroll_item_index != curr_scroll_item_index)
        {
            LogMgr.Log(LogEnum.TowerOfOrdeal, "CalculateScollItemPosition next_scroll_item_index : " + next_scroll_item_index + ", curr_scroll_item_index : " + curr_scroll_item_index);
            //index
            int result_scroll_item_index = -1;

            // Keeps the eight-row window inside the list: once it would reach the last index, the
            // start is pinned to item_total_count - 9. Example: 50 floors, next 45: 53 >= 49, so
            // 45 - (53 - 49) = 41.
            if (next_scroll_item_index + item_count >= item_total_count - 1)
            {
                result_scroll_item_index = next_scroll_item_index - ((next_scroll_item_index + item_count) - (item_total_count - 1));
            }
            else
            {
                result_scroll_item_index = next_scroll_item_index;
            }

            // Near the end next stays ahead of curr, so on each later frame this returns instead
            // of redoing the layout.
            if (result_scroll_item_index == curr_scroll_item_index)
            {
                return;
            }

            // Signed step count from the old start to the requested one, taken before curr is
            // overwritten.
            int count = curr_scroll_item_index - next_scroll_item_index;
            curr_scroll_item_index = result_scroll_item_index;

            Dictionary<int, FloorInfo> floor_info = UI_TowerOfOrdealData.GetFloorInfo();

            if (floor_info == null) return;
            // Floor key base is the offset rounded down to a hundred plus the start index, and row
            // i shows key _id + i + 1. Example: offset 3017 and start 5 give 3005, so row 0 shows
            // 3006. Every such key must be in the dictionary or the indexer throws.
            int _id = (CommonData.StageResultTrialOffset / 100) * 100 + curr_scroll_item_index;

            LogMgr.Log(LogEnum.TowerOfOrdeal, "CalculateScollItemPosition _id : " + _id);

            // Rotates the pool left by count. Scrolling forward by 2 moves the first two rows to
            // the end; scrolling back by 2 gives 8 - 2 = 6, so the last two rows move to the
            // front. A row that keeps its floor returns early in SetScrollItem.
            if (count < 0)
            {
                count = -count;
            }
            else
            {
                count = test_scroll_item.Count - count;
            }

            // The clamp keeps the rotation inside the list for jumps of a whole pool or more, such
            // as the first layout from -1.
            count = Mathf.Clamp(count, 0, test_scroll_item.Count - 1);

            List<GameObject> temp_scroll_item = new List<GameObject>();

			for (int i = count; i < test_scroll_item.Count; i++)
			{
				temp_scroll_item.Add (test_scroll_item [i]);
			}

			for (int j = 0; j < count; j++)
			{
				temp_scroll_item.Add (test_scroll_item [j]);
			}

            test_scroll_item = temp_scroll_item;

            for (int i = 0; i < test_scroll_item.Count; i++)
            {
				test_scroll_item[i].GetComponent<UI_TowerOfOrdealFloorScrollViewItem>().SetScrollItem(floor_info[_id + i + 1]);
                // Row centers are 185 apart starting at -92.5, so list index 3 sits at -647.5.
                test_scroll_item[i].transform.localPosition = new Vector3(test_scroll_item[i].transform.localPosition.x,
                    -(test_scroll_item_size * 0.5f) - ((curr_scroll_item_index + i) * test_scroll_item_size)
                    , test_scroll_item[i].transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Starts at the player's current floor (Floor is one-based, the index zero-based) and resets
    /// curr to -1 so the layout below always runs.
    /// </summary>
    private void TestSetScrollView()
    {
        Dictionary<int, FloorInfo> floor_info = UI_TowerOfOrdealData.GetFloorInfo();

        if(floor_info == null)return;
        curr_scroll_item_index = -1;
        next_scroll_item_index = UI_TowerOfOrdealData.GetCurrentFloorInfo().table_data.Floor - 1;

        item_total_count = floor_info.Count;

        if (item_top == null)
        {
            // A center at 161 puts the top item's lower edge at 0, the upper edge of row 0.
            item_top = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab_top);
            item_top.transform.localPosition = new Vector3(item_top.transform.localPosition.x ,
                test_top_scroll_item_size * 0.5f, item_top.transform.localPosition.z);
        }

        if (item_bottom == null)
        {
            // Created and filled only on the first call, with the last floor's key. Its upper edge
            // at -(count - 1) * 185 meets the lower edge of the last row. Example with 50 floors:
            // center -9065 - 163 = -9228.
            item_bottom = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab_bottom);
            item_bottom.GetComponent<UI_TowerOfOrdealFloorScrollViewItem>().SetScrollItem(floor_info[((CommonData.StageResultTrialOffset / 100) * 100) +item_total_count]);

            item_bottom.transform.localPosition = new Vector3(item_bottom.transform.localPosition.x,
                 -((item_total_count - 1) * test_scroll_item_size) - (test_bot_scroll_item_size * 0.5f)
                 , item_bottom.transform.localPosition.z);
        }

        // The pool is created once and reused by later calls.
        if (test_scroll_item == null)
        {
            test_scroll_item = new List<GameObject>();

            for (int i = 0; i < item_count; i++)
            {
                GameObject scroll_item = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);

                test_scroll_item.Add(scroll_item);
            }
        }

        CaculateScollViewAndClipping();
        CalculateScollItemPosition();

        center_on_child.Recenter();
    }

	/// <summary>
	/// Keeps centering from resting on the top or bottom item by centering on the first or last
	/// pooled row instead.
	/// </summary>
	private void OnCenter(GameObject object_)
	{
	
		if(object_ == item_top)
		{
			center_on_child.CenterOn(test_scroll_item[0].transform);
		}else if(object_ == item_bottom)
		{
			center_on_child.CenterOn(test_scroll_item[test_scroll_item.Count-1].transform);
		}
	}

    private void EventInitScrollView(EventManager.EventParam event_param_)
    {
        if (test)
        {

            TestSetScrollView();
        }


    }
}
