/// <summary>
/// Event keys named ShopEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum ShopEvent
{
    PACKET_BUY = 16,    // UI_StoreManager.StoreEvent.MMO_Reward_Packet_Received
    PACKET_BUY_PRE = 17,    // StoreEvent.MMO_Buy_Precheck_Packet_Received
    PACKET_COMPLETE = 18,    // StoreEvent.MMO_Mission_Complete_Packet_Received
    PACKET_PURCHASELIMIT = 25,    // StoreEvent.LimitCountInit
}
