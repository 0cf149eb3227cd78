/// <summary>
/// Event sub keys named EventSubID, by main key.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public class EventSubID
{
    /// <summary>
    /// Sub keys under EventID.UI: buff icon changes of the user info.
    /// </summary>
    public enum UI
    {
        CHANGE_BUFF_ICON = 2060,
        REMOVE_BUFF_ICON = 2061,
    }
}
