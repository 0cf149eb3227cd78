/// <summary>
/// Event keys named PVPEvent by the screens that use them.
/// As WorldMapLobby raises them, under FSMState.PVP (22).
/// </summary>
public enum PVPEvent
{
    PACKET_REWARD = 111,
}
