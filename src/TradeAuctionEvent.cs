/// <summary>
/// Event keys named TradeAuctionEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum TradeAuctionEvent
{
    PACKET_REG = 121,    // EventManager.eEventNetWork.Market_RegisterSuccess, as WorldMapLobby raises it
    PACKET_REG_RE = 122,    // Market_ReRegisterSuccess
    PACKET_REG_UN = 124,    // Market_UnRegisterSuccess
    PACKET_SEARCH = 115,    // Market_SearchCategorySuccess
    PACKET_SEARCH_BYNICK = 116,    // Market_SearchByNickNameSuccess
    PACKET_SEARCH_MINE_SELL = 117,    // Market_SearchMineSellSuccess
    PACKET_SEARCH_MINE_SOLD = 118,    // Market_SearchMineSoldSuccess
    PACKET_BUY = 120,    // Market_BuyItemSuccess
    PACKET_SETTLEUP = 126,    // Market_SoldItemSucess
}
