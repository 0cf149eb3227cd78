/// <summary>
/// Event main key of the smithy screens; None is the root state.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GLOBALEVENT
{
    None = 0,
    SMITHY = 13,
}
