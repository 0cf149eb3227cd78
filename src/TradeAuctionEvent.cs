/// <summary>
/// Event keys named TradeAuctionEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum TradeAuctionEvent
{
    PACKET_REG = 471,
    PACKET_REG_RE = 472,
    PACKET_REG_UN = 473,
    PACKET_SEARCH = 474,
    PACKET_SEARCH_BYNICK = 475,
    PACKET_SEARCH_MINE_SELL = 476,
    PACKET_SEARCH_MINE_SOLD = 477,
    PACKET_BUY = 478,
    PACKET_SETTLEUP = 479,
}
