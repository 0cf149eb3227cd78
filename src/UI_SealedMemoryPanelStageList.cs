using System.Collections.Generic;
using UnityEngine;

public class UI_SealedMemoryPanelStageList : MonoBehaviour
{
    private UIScrollView scroll_view;
    private UIGrid grid;
    private UICenterOnChild center_on_child;
    private List<GameObject> lst_scroll_item;
    private GameObject prefab_scroll_item;
    private string prefab_name_scroll_item = "prefabs/outgame/sealedmemory/SealedMemory_ThemeGroup_ScrollItem";

    void Awake()
	{
		
	}
	void Start()
    {
        Initialize();
        RegisterEvent();
	}

	void Initialize()
    {
        scroll_view = transform.Find("Scroll View").GetComponent<UIScrollView>();
        grid = transform.Find("Scroll View").GetComponent<UIGrid>();
        center_on_child = transform.Find("Scroll View").GetComponent<UICenterOnChild>();
        center_on_child.onCenter = ScrollCenter;

        prefab_scroll_item = RENNOTIA.AssetBundleManager.instance.Load(prefab_name_scroll_item, false, false) as GameObject;
    }
    void RegisterEvent()
    {
        EventManager.EventObject object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_INIT, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventInitScrollView, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_PANEL_STAGE_LIST_UPDATE, this.gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventUpdate, true);
    }
    void ScrollCenter(GameObject object_)
    {
        int scroll_index = lst_scroll_item.IndexOf(object_);

        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_SELECTED_THEME, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        event_.event_param.param = scroll_index;
        EventManager.instance.RegisterEvent(event_);
    }
    void EventInitScrollView(EventManager.EventParam event_param_)
    {
        if (lst_scroll_item == null)
        {
            lst_scroll_item = new List<GameObject>();
        }

        //          이전에 생성된 모든 스크롤 아이템들 비활성화
        for (int i = 0; i < lst_scroll_item.Count; ++i)
        {
            lst_scroll_item[i].SetActive(false);
        }

        int count = 0;
        UI_SealedMemoryScrollItem scroll_item = null;
        Dictionary<int, SealedMemoryData.SealedMemoryTheme>.Enumerator enumerator = SealedMemoryData.dic_theme.GetEnumerator();
        while (enumerator.MoveNext())
        {
            scroll_item = null;
            if (lst_scroll_item.Count <= count)
            {
                lst_scroll_item.Add(NGUITools.AddChild(scroll_view.gameObject, prefab_scroll_item));
#if UNITY_EDITOR
                lst_scroll_item[count].name = lst_scroll_item[count].name.Replace("(Clone)", "");
#endif
            }
            lst_scroll_item[count].SetActive(true);
            scroll_item = lst_scroll_item[count].GetComponent<UI_SealedMemoryScrollItem>();
            if (scroll_item != null)
            {
                scroll_item.SetInfo(enumerator.Current.Value);
            }

            count += 1;
        }
        
        grid.Reposition();
        scroll_view.ResetPosition();

        center_on_child.Recenter();
        float backup_spring = center_on_child.springStrength;
        center_on_child.springStrength = 1000;
        center_on_child.CenterOn(lst_scroll_item[SealedMemoryData.GetSelecteThemeIDToScollIndex()].transform);
        center_on_child.springStrength = backup_spring;
    }
    void EventUpdate(EventManager.EventParam event_param_)
    {
        int scroll_index = SealedMemoryData.GetSelecteThemeIDToScollIndex();
        ThemeDirection direction = ThemeDirection.Next;
        if (event_param_.param != null)
            direction = (ThemeDirection)event_param_.param;

        switch (direction)
        {
            case ThemeDirection.Prev: scroll_index = ((scroll_index - 1) < 0 ? 0 : scroll_index - 1); break;
            case ThemeDirection.Next: scroll_index = ((scroll_index + 1) < SealedMemoryData.dic_theme.Count ? scroll_index + 1 : SealedMemoryData.dic_theme.Count - 1); break;
        }

        center_on_child.CenterOn(lst_scroll_item[scroll_index].transform);
    }
}
