/// <summary>
/// Event keys named EventCategory by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventCategory
{
    GAME = EventManager.EventType.TOOLTIP,    // the mail panels' events meet UI_Mail's (EventFeature.UI_Mail)
}
