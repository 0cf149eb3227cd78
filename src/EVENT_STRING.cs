/// <summary>
/// Event keys named EVENT_STRING by the screens that use them.
/// Numbers as in EventManager.Keys.cs: the rank board's tabs are UI_Common's CommonEvent ids, which UI_Rank_Board hears.
/// </summary>
public enum EVENT_STRING
{
    UI_RANK_DEPTH0_EVENT_ONCLICK = (int)UI_Common.CommonEvent.SelectRankBoard,
    UI_RANK_DEPTH1_EVENT_ONCLICK = (int)UI_Common.CommonEvent.SelectRankBoard_Depth1,
    UI_RANK_DEPTH2_EVENT_ONCLICK = (int)UI_Common.CommonEvent.SelectRankBoard_Depth1_CharName,
}
