/*
 * Shows and hides its own GameObject in reply to two touch-up events for opening and closing the
 * third-weapon panel. Start registers both handlers under the hash code of
 * UI_HeroInfoManager.instance, and Awake only caches the UIPanel and logs when it is missing.
 */
using UnityEngine;

public class UI_PanelSkillInfo : MonoBehaviour {
    UIPanel panel;

    void Awake()
    {
        panel = GetComponent<UIPanel>();
        if (panel == null)
        {
            LogMgr.Log(LogEnum.Default, "panel is null in UI_PanelSkillInfo");
        }
    }
    // Use this for initialization
    void Start () {
        EventManager.EventObject event_object;
        // Each event object binds one event id to this GameObject, and SetEventFunc then picks
        // which handler runs on touch-up.
        event_object = EventManager.instance.CreateEventObject((int)(EventManager.EventCategory.CATEGORY_TOUCH),
                                                                (int)(UI_HEROINFO_EVENT.EVENT_THIRDWEAPON_OPEN_PANEL), this.gameObject);
        event_object.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(),
                                    (int)(TouchEvent.EventUp),
                                    EventOpenPanel);

        event_object = EventManager.instance.CreateEventObject((int)(EventManager.EventCategory.CATEGORY_TOUCH),
                                                                (int)(UI_HEROINFO_EVENT.EVENT_THIRDWEAPON_CLOSE_PANEL), this.gameObject);
        event_object.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(),
                                    (int)(TouchEvent.EventUp),
                                    EventClosePanel);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void EventOpenPanel(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(true);
    }

    void EventClosePanel(EventManager.EventParam event_param_)
    {
        this.gameObject.SetActive(false);
    }
}
