/// <summary>
/// Event keys named ShopEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum ShopEvent
{
    PACKET_BUY = 478,
    PACKET_BUY_PRE = 540,
    PACKET_COMPLETE = 541,
    PACKET_PURCHASELIMIT = 542,
}
