/// <summary>
/// Event keys named EVENT_STRING by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EVENT_STRING
{
    UI_RANK_DEPTH0_EVENT_ONCLICK = 532,
    UI_RANK_DEPTH1_EVENT_ONCLICK = 533,
    UI_RANK_DEPTH2_EVENT_ONCLICK = 534,
}
