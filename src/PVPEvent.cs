/// <summary>
/// Event keys named PVPEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum PVPEvent
{
    PACKET_REWARD = 557,
}
