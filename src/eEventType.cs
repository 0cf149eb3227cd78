/// <summary>
/// Event keys named eEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class eEventType
{
    public const int WINDOW = 5;    // the guild screen (EventManager.eEventLocalObject.GuildManager): only its tabs and icons name it
    public const int RESET_UI_TEMP_COUNT = 607;
    public const int Account_UI_Visible = EventManager.eEvent.NOTICE;    // the red dots' (NoticeManager)
    public const int GuildStrengthManagement = (int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel;    // the guild strength panels hear the panel's manager under its key
    // The common popups and tooltips listen under the main key that CommonMethod sends them on.
    public const int EVENT_UI_COMMON = EventManager.EventType.TOOLTIP;
}
