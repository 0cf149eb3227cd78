/// <summary>
/// Event main keys named eEventViewID by the event board screens.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventViewID
{
    EventPanel = 27,    // the roulette's replies' main key, as WorldMapLobby raises them (27, 189 and 190)
}
