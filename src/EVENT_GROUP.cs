/// <summary>
/// Event main keys of the sealed memory and costume shop screens.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EVENT_GROUP
{
    EventGroup_SealedMemory = 83,
    PANEL = 29,    // the costume shop's events, as WorldMapLobby raises its buy reply: (29, 181)
}
