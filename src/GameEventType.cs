/// <summary>
/// Event keys named GameEventType by the screens that use them.
/// UnityInformation is the device info's key, as UI_Device_Info registers it (EventGroups.EventGroupUI).
/// </summary>
public enum GameEventType
{
    UnityInformation = 20,
}
