/// <summary>
/// Event keys named EVENT_OBJECT by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EVENT_OBJECT
{
    public const int UI_NORMALMAKEITEM = EventManager.EventType.ET_OUTGAME;    // as WorldMapLobby raises the make-item replies: (26, 130/132)

    public enum TYPE
    {
        UI_IO_EVENT = 631,
        SYSTEM_EVENT = 632,
        STORE_EVENT = 633,
        IO_SYSTEM_EVENT = 634,
        GAME_IO_EVENT = 635,
        NETWORK_IO_EVENT = 636,
        PROTOCOL_EVENT = 637,
    }
}
