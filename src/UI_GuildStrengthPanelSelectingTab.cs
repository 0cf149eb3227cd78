/*
 * Drives one of three tab buttons (tower, soldier, general). Clicking raises a tri-state tab click
 * event carrying this tab's clicked_tab value, and refresh events keyed by each tab type tell
 * every tab instance whether it is the selected one. An instance lights up only when the
 * dispatched type equals its own clicked_tab.
 */
using UnityEngine;

public class UI_GuildStrengthPanelSelectingTab : MonoBehaviour
{
    /// <summary>
    /// Set per tab in the scene; it is both the value sent on click and the value compared on
    /// refresh.
    /// </summary>
    public UI_GuildStrengthManagementManager.GuildStrenghTabType clicked_tab;

    UISprite sprite_off;
    UILabel label;

    void Awake()
    {
        LoadNGUI();

        RegisterEvent();
    }

    void LoadNGUI()
    {
        sprite_off = transform.Find("SpriteOff").GetComponent<UISprite>();
        label = transform.Find("Label").GetComponent<UILabel>();
    }

    void RegisterEvent()
    { 
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.GuildStrenghTabType.Tower, EventRefreshTower, true);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.GuildStrenghTabType.Soldier, EventRefreshSoldier, true);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), (int)UI_GuildStrengthManagementManager.GuildStrenghTabType.General, EventRefreshGeneral, true);
    }

    /// <summary>
    /// Selected shows full white text with the off sprite hidden; unselected shows the off sprite
    /// and grey text.
    /// </summary>
    void SetActive(bool on_)
    {
        if (sprite_off != null)
            sprite_off.enabled = !on_;
        // Unity's object truth test, so a missing or destroyed label is skipped.
        if (label)
            label.color = on_ ? new Color(1, 1, 1) : new Color(0.74509805f, 0.74509805f, 0.74509805f);
    }

    //! CreateEvent
    public void CreateEventOnClick()
    {
        EventManager.Event event_ = EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_TriStateTab);
        event_.event_param.param = clicked_tab;
    }

    //! Event
    void EventRefreshTower(EventManager.EventParam event_param_)
    {
        SetActive(clicked_tab == UI_GuildStrengthManagementManager.GuildStrenghTabType.Tower);
    }
    //! Event
    void EventRefreshSoldier(EventManager.EventParam event_param_)
    {
        SetActive(clicked_tab == UI_GuildStrengthManagementManager.GuildStrenghTabType.Soldier);
    }
    //! Event
    void EventRefreshGeneral(EventManager.EventParam event_param_)
    {
        SetActive(clicked_tab == UI_GuildStrengthManagementManager.GuildStrenghTabType.General);
    }
}
