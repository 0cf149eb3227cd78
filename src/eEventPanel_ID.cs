/// <summary>
/// Event sub keys of the event board roulette, under eEventViewID.EventPanel.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventPanel_ID
{
    EventBoard_Roulette_ApplyResult = 2046,
    EventBoard_Roulette_BuyItem = 2047,
    EventBoard_Roulette_ClickItemSlot = 2048,
}
