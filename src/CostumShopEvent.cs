/// <summary>
/// Event keys named CostumShopEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum CostumShopEvent
{
    PACKET_BUY = 478,
}
