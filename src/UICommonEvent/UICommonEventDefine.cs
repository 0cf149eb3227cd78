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
    /// Sub keys of the common popups' events. The level up popup keys are the simple level-up
    /// popup's CommonEvent ids, which CommonMethod raises (OPEN_/CLOSE_POPUP_LEVELUPSIMPLE).
    /// </summary>
    public enum EventNameDefine
    {
        CloseLevelupPopup = UI_Common.CommonEvent.ClosePopup_LevelUp_Simple,
        OpenLevelupPopup = UI_Common.CommonEvent.OpenPopup_LevelUp_Simple,
        OpenOneButtonPopup = UI_Common.CommonEvent.OpenPopupOneBtn,
        CloseOneButtonPopup = UI_Common.CommonEvent.ClosePopupOneBtn,
    }
}
