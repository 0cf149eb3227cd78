/// <summary>
/// Common UI message ids used as the state index of handlers keyed to UI_Common, which registers
/// only state 0 (UI_Common.CommonState.Default, always on); OPEN is that state.
/// </summary>
public enum UIMsgID_Common
{
    OPEN = 0,
}
