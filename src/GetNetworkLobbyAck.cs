/*
 * Reply listing lobby members; the list starts null until deserialization fills it.
 */
using System.Collections.Generic;

public class GetNetworkLobbyAck
{
    public List<LobbyMemberInfo> member_list;
}
