/// <summary>
/// Event sub keys of the event board roulette, under eEventViewID.EventPanel.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventPanel_ID
{
    EventBoard_Roulette_ApplyResult = 189,    // SM_EVENT_ROULETTE_PLAY, as WorldMapLobby raises it (27, 189)
    EventBoard_Roulette_BuyItem = 190,    // SM_EVENT_ROULETTE_POINT_BUYITEM (27, 190)
    EventBoard_Roulette_ClickItemSlot = 2048,
}
