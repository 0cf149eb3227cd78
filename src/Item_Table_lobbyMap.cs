/// <summary>
/// Item ids of the lobby map. Teleporter_PartyAll is the move ticket (material item 57001001)
/// that every direct move of the game counts and charges: quest direct move, random boss move,
/// PK revenge move and the move to a party member.
/// </summary>
public enum Item_Table_lobbyMap : uint
{
    Teleporter_PartyAll = 57001001,
}
