/// <summary>
/// Warp and move request codes whose packet errors clear the lobby player's warp flag
/// (WorldMap_PC_LobbyController.ResetWarpFromPacketError compares the error's protocol id).
/// LOBBY_CM_HERO_MAPMOVE is the code of WorldMap_CM_Protocol; the client has no request with the
/// other codes (no such member in WorldMap_CM_Protocol), so they hold values no protocol id takes.
/// </summary>
public enum RECEIVE_PACKET
{
    LOBBY_CM_HERO_MAPMOVE = (int)MMO.WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE,
    LOBBY_CM_NPC_WARP = -1,
    LOBBY_CM_WARP_FROM_TOWN = -2,
    LOBBY_CM_WARP = -3,
    LOBBY_CM_GUILD_FIELD_SHORTCUT = -4,
    LOBBY_CM_GUILD_HALL_SHORTCUT = -5,
}
