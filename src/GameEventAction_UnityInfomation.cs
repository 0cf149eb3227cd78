/// <summary>
/// Sub keys of the device information events (main key GameEventType.UnityInformation) that
/// Standard_Base raises with the battery state from the platform; UI_Device_Info listens on 100
/// (Android, a string) and 101 (iOS, a float).
/// </summary>
public enum GameEventAction_UnityInfomation
{
    BatteryState = 100,
    BatteryStateIOS = 101,
}
