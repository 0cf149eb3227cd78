/// <summary>
/// Event keys named UIEventId by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UIEventId
{
    OPEN_OPTION = 514,
    CLOSE_OPTION = 515,
    UPDATE_ACCOUNT_OPTION = 516,
}
