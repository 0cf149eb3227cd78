/// <summary>
/// Event keys named EventBoardTypeEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventBoardTypeEvent
{
    PACKET_SM_EVENT_BOARD_ROULETTE_PLAY = 189,    // as the lobby raises it (27, 189): UI_EventBoard_Roulette's ApplyResult
    PACKET_SM_EVENT_BOARD_ROULETTE_POINT_BUYITEM = 190,    // (27, 190): its BuyItem
}
