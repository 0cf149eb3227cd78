/*
 * Shows or hides the left and right arrow sprites around the popular-items scroll view. It turns
 * its own GameObject on or off on the same store events as the list. It also listens for
 * EVENT_STORE_POPULAR_SCROLLENTER, whose param is the centred item's index, to decide which arrows
 * stay visible.
 */
using UnityEngine;

public class UI_StoreScrollViewType3Parent : MonoBehaviour
{
    NGUIContainer ui_container;

    const string SPT_RIGHT = "SpriteRight";     // 화살표 푹! 오른쪽
    const string SPT_LEFT = "SpriteLeft";       // 화살표 푹! 왼쪽

    const int EVENT_GROUP_STORE = 12;
    const int EVENT_STORE_POPULAR_SCROLLENTER = 23;

    private void Awake()
    {
        ui_container = new NGUIContainer(transform);
        // The two arrow sprites are looked up here through the container, and the returned values
        // are not kept in any field.
        ui_container.GetNGUI<UISprite>(SPT_RIGHT);
        ui_container.GetNGUI<UISprite>(SPT_LEFT);


        EventManager.EventObject event_ = EventManager.instance.CreateEventObject(EVENT_GROUP_STORE, (int)UI_StoreManager.StoreEvent.InitStore, gameObject);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP + ", " + (int)UI_POPUP_STATE._STORE, EventInitStore);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP, EventOff, false);

        event_ = EventManager.instance.CreateEventObject(EVENT_GROUP_STORE, (int)UI_StoreManager.StoreEvent.SetMenuTypeButton, gameObject);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP + ", " + (int)UI_POPUP_STATE._STORE, EventInitStore);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP, EventOff, false);

        event_ = EventManager.instance.CreateEventObject(EVENT_GROUP_STORE, EVENT_STORE_POPULAR_SCROLLENTER, gameObject);
        event_.SetEventFunc(typeof(UI_StoreManager).GetHashCode(), (int)UI_STATE.POPUP, EvnetOnScrollEnter, true);
    }

    private void EventInitStore(EventManager.EventParam param_)
    {
        gameObject.SetActive(true);
    }

    void EventOff(EventManager.EventParam param_)
    {
        gameObject.SetActive(false);
    }

    // 스크롤 하는 곳이 제일 처음과 끝일 때 화살표 off
    void EvnetOnScrollEnter(EventManager.EventParam param_)
    {
        // Example with 5 popular items: index 0 hides the left arrow, index 4 hides the right one,
        // and index 2 shows both. An index of -1 also shows both arrows.
        var index = (int)param_.param;

        ui_container.GetNGUI<UISprite>(SPT_RIGHT).gameObject.SetActive(!(index == StoreData.lst_popular_item.Count - 1));
        ui_container.GetNGUI<UISprite>(SPT_LEFT).gameObject.SetActive(!(index == 0));
    }
}
