/// <summary>
/// Event main keys named EventGroups by the network manager.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum EventGroups
{
    EventGroupUI = 20,    // the device info's key, as its receiver, UI_Device_Info, registers it (subs 99/100/101)
}
