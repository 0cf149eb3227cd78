/// <summary>
/// Event sub keys named EventEnums by the network manager.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public class EventEnums
{
    /// <summary>
    /// Sub keys under EventGroups.EventGroupUI.
    /// </summary>
    public enum UIEvent
    {
        U_PING = 99,    // the network level (the ping's time) UI_Device_Info hears: (20, 99)
    }
}
