/*
 * A guild list panel for the enjoy search. Awake loads the row prefab, takes the UIScrollView and
 * UIGrid from the Scroll View child, and registers handlers. REFRESH_VIEW with FUNC_ENJOY_SEARCH
 * shows or hides the panel. GUILD_SEARCH_REFRESH_LIST_ENJOY passes a List<RES_GuildInfoEntity> to
 * EventSetPanel, which fills a pool of rows in the same way the detail panel fills its member
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildPanelEnjoySearch : MonoBehaviour
{
    private List<GameObject>    lst_scroll_item;
    private GameObject          scroll_item_prefab;

    private UIScrollView        scroll_view;
    private UIGrid              grid;

    private void Awake()
    {
        Initialize();
        RegisterEvent();
    }

    private void Initialize()
    {
        lst_scroll_item = new List<GameObject>();
        scroll_item_prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/Guild/GuildScrollItemInGuildSearch", false, false) as GameObject;

        scroll_view = transform.Find("Scroll View").GetComponent<UIScrollView>();
        // Both components come from the same Scroll View child, so rows added under scroll_view
        // are children of the grid.
        grid = transform.Find("Scroll View").GetComponent<UIGrid>();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.REFRESH_VIEW
            , gameObject
        );
        int keyClass = typeof(UI_GuildManager).GetHashCode();
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_ENJOY_SEARCH, EventRefreshEnjoySearch, true);
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_ENJOY_SEARCH, EventRefresNoEnjoySearch, false);

        eventObj = EventManager.instance.CreateEventObject(
              EventManager.eEventCategory.InGameUI
            , EventManager.eEventEntry.GUILD_SEARCH_REFRESH_LIST_ENJOY
            , gameObject
        );
        eventObj.SetEventFunc(keyClass, (int)UI_GuildManager.eSubEventType.FUNC_ENJOY_SEARCH, EventSetPanel, true);
    }

    private void SetActive(bool active_)
    {
        gameObject.SetActive(active_);
    }

    private void EventRefreshEnjoySearch(EventManager.EventParam event_param_)
    {
        SetActive(true);
    }

    private void EventRefresNoEnjoySearch(EventManager.EventParam event_param)
    {
        SetActive(false);
    }

    private void EventSetPanel(EventManager.EventParam event_param_)
    {
        List<RES_GuildInfoEntity> lst_data = event_param_.param as List<RES_GuildInfoEntity>;

        // A null or wrongly typed param, or a missing prefab, returns before any row is hidden, so
        // the old list stays shown.
        if (lst_data == null)
        {
            return;
        }

        if (scroll_item_prefab == null)
        {
            return;
        }

        GameObject go;
        // Rows are hidden first, then row i is reused or created for item i. For example, 4 pooled
        // rows and a list of 1 leave rows 1 to 3 hidden.
        for (int i = 0; i < lst_scroll_item.Count; i++)
        {
            lst_scroll_item[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < lst_data.Count; i++)
        {
            if (lst_scroll_item.Count > i)
            {
                go = lst_scroll_item[i];
            }
            else
            {
                go = NGUITools.AddChild(scroll_view.gameObject, scroll_item_prefab);
                lst_scroll_item.Add(go);
            }

            // A row lacking UI_GuildScrollItemInGuildSearch stays in the pool without being
            // activated or filled.
            if (go.GetComponent<UI_GuildScrollItemInGuildSearch>() != null)
            {
                go.gameObject.SetActive(true);
                go.GetComponent<UI_GuildScrollItemInGuildSearch>().SetScrollItem(lst_data[i]);
            }
        }
        // The scroll position is reset before the grid repositions, which is the reverse of the
        // detail panel's order.
        scroll_view.ResetPosition();
        grid.Reposition();
    }
}
