/*
 * Draws the selected theme's clear progress (count label, gauge, completion mark and gift effect)
 * and publishes a click event for the theme reward box. Start finds the children by fixed paths
 * and then subscribes EventInit to both memory-init and panel-update. The same redraw therefore
 * runs when the screen opens and when the theme changes.
 */
using UnityEngine;

public class UI_SealedMemoryPanelThemeReward : MonoBehaviour
{
    private UILabel label_clear_grade;
    private UIProgressBar gaugebar;
    private UISprite sprite_complete;
    private UISprite sprite_gauge;
    private GameObject fx_gift;

    void Start()
    {
        Initialize();
        RegisterEvent();
    }
    void Initialize() 
    {
        label_clear_grade = transform.Find("LabelClearGrade").GetComponent<UILabel>();
        gaugebar = transform.Find("Gaugebar").GetComponent<UIProgressBar>();
        sprite_complete = transform.Find("Complete").GetComponent<UISprite>();
        sprite_gauge = transform.Find("Gaugebar/Gauge").GetComponent<UISprite>();
        fx_gift = transform.Find("FX_UI_EpisodeClearRewardBox").gameObject;
    }
    void RegisterEvent()
    {
        EventManager.EventObject object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_INIT, gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventInit, true);
        object_event = EventManager.instance.CreateEventObject
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_PANEL_UPDATE, gameObject);
        object_event.SetEventFunc(UI_SealedMemoryManager.instance.GetHashCode(), 0, EventInit, true);
    }

    
    // NGUI ::: 이벤트 생성 함수
    public void CreateEventClickedRewardBox()
    {
        // The event carries an empty parameter object, so the listener gets no theme or index from
        // here.
        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_CLICKED_THEME_REWARD, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(event_);
    }

    void EventInit(EventManager.EventParam param_)
    {
        SealedMemoryData.SealedMemoryTheme theme_info = SealedMemoryData.GetSelectedTheme();
        // With no selected theme, every widget is left unchanged.
        if (theme_info == null)
            return;

        if (label_clear_grade)
            label_clear_grade.text = theme_info.clear_count + "/" + theme_info.clear_max_count;
        if (gaugebar)
            gaugebar.value = (float)theme_info.clear_count / (float)theme_info.clear_max_count;
        if (sprite_complete)
            sprite_complete.gameObject.SetActive(theme_info.theme_reward);
        // The gauge fill sprite is hidden while nothing has been cleared.
        if (sprite_gauge)
            sprite_gauge.gameObject.SetActive(theme_info.clear_count == 0 ? false : true);
        if (fx_gift)
        {
            // The gift effect shows only when every stage is cleared and theme_reward is still
            // false. Once theme_reward is true, the complete mark shows instead.
            if (theme_info.clear_count.Equals(theme_info.clear_max_count) && !theme_info.theme_reward)
                fx_gift.SetActive(true);
            else
                fx_gift.SetActive(false);
        }
    }
}
