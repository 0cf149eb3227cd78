/// <summary>
/// Event keys named EventBoardTypeEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventBoardTypeEvent
{
    PACKET_SM_EVENT_BOARD_ROULETTE_PLAY = 555,
    PACKET_SM_EVENT_BOARD_ROULETTE_POINT_BUYITEM = 556,
}
