namespace UICommonEvent
{
    /// <summary>
    /// Main key of the common popups' events.
    /// </summary>
    public enum EventTypeDefine
    {
        Popup = 903,
    }

    /// <summary>
    /// Sub keys of the common popups' events. The level up popup keys carry the numbers of
    /// EventManager.eEventType.OPEN_LEVELUP_POPUP / CLOSE_LEVELUP_POPUP (same word).
    /// </summary>
    public enum EventNameDefine
    {
        CloseLevelupPopup = 40,
        OpenLevelupPopup = 241,
        OpenOneButtonPopup = 904,
        CloseOneButtonPopup = 905,
    }
}
