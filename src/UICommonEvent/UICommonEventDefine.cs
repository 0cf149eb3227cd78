namespace UICommonEvent
{
    /// <summary>
    /// Main key of the common popups' events: EventManager.EventType.TOOLTIP, which CommonMethod sends them under.
    /// </summary>
    public enum EventTypeDefine
    {
        Popup = EventManager.EventType.TOOLTIP,
    }

    /// <summary>
    /// Sub keys of the common popups' events. The level up popup keys carry the numbers of
    /// EventManager.eEventType.OPEN_LEVELUP_POPUP / CLOSE_LEVELUP_POPUP (same word).
    /// </summary>
    public enum EventNameDefine
    {
        CloseLevelupPopup = 40,
        OpenLevelupPopup = 241,
        OpenOneButtonPopup = UI_Common.CommonEvent.OpenPopupOneBtn,
        CloseOneButtonPopup = UI_Common.CommonEvent.ClosePopupOneBtn,
    }
}
