/*
 * Defines the theme navigation direction and a button component that publishes the select-theme
 * click event carrying its configured direction.
 */
using UnityEngine;

public enum ThemeDirection
{
    Prev,
    Next,
    /// <summary>
    /// In the stage list's EventUpdate, None matches neither case, so the list recenters on the
    /// currently selected theme.
    /// </summary>
    None
}
public class UI_SealedMemorySelectTheme : MonoBehaviour
{
    public ThemeDirection direction;

    public void CreateEventClickedSelectThemeButton()
    {
        EventManager.Event event_ = EventManager.instance.CreateEvent
            (EventManager.EventType.SealedMemory, (int)EventManager.EventType_SealedMemory.EVENT_MEMORY_CLICKED_SELECT_THEME, EventManager.eEventDisseminate.None);
        event_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        event_.event_param.param = direction;
        EventManager.instance.RegisterEvent(event_);
    }
}
