/// <summary>
/// Touch phase a handler waits for; the value is the state index of the handler's state object.
/// UI_HeroInfoManager registers only state 0 (always on), so EventUp is 0.
/// </summary>
public enum TouchEvent
{
    EventUp = 0,
}
