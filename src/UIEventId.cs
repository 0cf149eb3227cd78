/// <summary>
/// Event keys named UIEventId by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UIEventId
{
    OPEN_OPTION = UI_Common.CommonEvent.OpenOption,
    CLOSE_OPTION = UI_Common.CommonEvent.CloseOption,
    UPDATE_ACCOUNT_OPTION = UI_Common.CommonEvent.UpdateAccountOption,
}
