/// <summary>
/// Event keys named LOCAL_EVENT by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum LOCAL_EVENT
{
    NETWORK_EVENT_CHARACTER_SELECT_ADD_CHARACTER_FAIL = UI_Common.CommonEvent.ResultAddCharacterFail,
    NETWORK_EVENT_CHARACTER_SELECT_CHANGE_CHARACTER_FAIL = UI_Common.CommonEvent.ResultCharacterChangeFail,
}
