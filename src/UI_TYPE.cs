/// <summary>
/// Kind of UI closed through SupportManager.CloseUI (an int): SCENE 0 runs the close event the
/// panel registered with OpenUI/OpenUIPopup.
/// </summary>
public enum UI_TYPE
{
    SCENE = 0,
}
