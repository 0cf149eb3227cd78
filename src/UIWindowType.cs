/// <summary>
/// Event keys named UIWindowType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UIWindowType
{
    EVENTBOARD = EventManager.EventType.TOOLTIP,    // the event board's main key, which UI_EventBoard registers (eEventKind.EVENT_UI)
}
