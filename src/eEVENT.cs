/// <summary>
/// Event keys named eEVENT by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum eEVENT
{
    Support = EventManager.EventType.TOOLTIP,    // the mail list's events meet UI_Mail's (EventFeature.UI_Mail)
}
