/// <summary>
/// Event keys named CostumShopEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum CostumShopEvent
{
    PACKET_BUY = 181,    // as WorldMapLobby raises the costume shop's buy reply: (29, 181)
}
