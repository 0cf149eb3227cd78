/*
 * Data types for the network lobby flow: token reservation, lobby verification, member lists,
 * lobby commands, and creating, finding and joining lobbies. Types derived from TcpHeader pass
 * their own TcpCmd value to the base constructor. The other types are plain field holders with
 * empty constructors. None of these types hold any logic of their own.
 */
using System.Collections.Generic;



/// <summary>
/// Uses the same userID and tokenID fields that VerifyNLNetworkReq sends.
/// </summary>
public class ReserveTokenReq
{
    public string userID;
    public string tokenID;
    public string nickName;
}
public class ReserveTokenAck
{
    public ResultCode result;
    public string msg;
}
//Start.
public class LobbyMemberInfo
{
    public string tokenID;                               //토큰.
    public string nickName;                               //닉네임.
    public string userID;                               //유저 아이디.
    public CharacterStatus character;
    public LobbyMemberInfo() { }
    /// <summary>
    /// Stores the four arguments as given, with no null checks; character is kept as the same
    /// object the caller passed in.
    /// </summary>
    public LobbyMemberInfo(string tokenID, string nickName, string userID, CharacterStatus character)
    {
        this.tokenID = tokenID;
        this.nickName = nickName;
        this.userID = userID;
        this.character = character;
    }
}
//NT Room Member List.
public class RoomMemberInfo
{
    public string tokenID;                               //토큰.
    public string nickName;                               //닉네임.
    public string userID;                               //유저 아이디.
    public CharacterStatus character;
    public RoomMemberInfo() { }
    /// <summary>
    /// Same fields and constructor as LobbyMemberInfo, but a separate type, so one cannot be
    /// assigned to the other.
    /// </summary>
    public RoomMemberInfo(string tokenID, string nickName, string userID, CharacterStatus character)
    {
        this.tokenID = tokenID;
        this.nickName = nickName;
        this.userID = userID;
        this.character = character;
    }
}
public class NetworkLobbyInfo
{
    public int id;                                 // 로비 ID.
    /// <summary>
    /// Number of players in the lobby with this id.
    /// </summary>
    public int count;                               // 로비ID에 속한 인원 수.
    public string title;                            // 로비 제목.
    public string url;                              // 로비 이미지주소.
    /// <summary>
    /// Address and port of the server hosting this lobby.
    /// </summary>
    public string ipAddress;                         // NT IpAddrass.
    public int port;                                // NT Server 포트.
    public NetworkLobbyInfo() { }
}

public class VerifyNLNetworkReq : TcpHeader
{
    public string tokenID;        //Token ID.
    public string userID;       //User ID.

    public VerifyNLNetworkReq()
        : base(TcpCmd.VerifyNLNetworkReq)
    {
    }
}

public class VerifyNLNetworkAck : TcpHeader
{
    public ResultCode result; //Result.
    public bool isHost;                               //서버 HOST여부.
    public int NetworkLobbyID;                        //NT Lobby ID.
    /// <summary>
    /// Starts as an empty list, so a new ack never has a null players list.
    /// </summary>
    public List<LobbyMemberInfo> players = new List<LobbyMemberInfo>();

    public VerifyNLNetworkAck()
         : base(TcpCmd.VerifyNLNetworkAck)
    {
    }
}

public class NetworkLobbyReq : TcpHeader
{
    public string userID;
    public string nickName;
    public string tokenID;
    public string message;
    public string hostID;
    /// <summary>
    /// Unlike NetworkLobbyCmdReq, this request also carries the sender's CharacterStatus and a
    /// hostID.
    /// </summary>
    public CharacterStatus character;

    public NetworkLobbyReq()
        : base(TcpCmd.NetworkLobbyReq)
    {
    }
}

public class NetworkLobbyCmdReq : TcpHeader
{
    public string tokenID;
    public string userID;
    public string nickName;
    /// <summary>
    /// Names a target user; NetworkLobbyCmdRes has no such field.
    /// </summary>
    public string targetID;
    public bool isHost;
    public string message;

    public NetworkLobbyCmdReq()
        : base(TcpCmd.NetworkLobbyCmdReq)
    {
    }
}

public class NetworkLobbyCmdRes : TcpHeader
{
    public string tokenID;
    public string userID;
    public string nickName;
    public bool isHost;
    public string message;

    public NetworkLobbyCmdRes()
        : base(TcpCmd.NetworkLobbyCmdRes)
    {
    }
}

public class VerifyNetworkLobbyServiceReq
{
    public string ipAddress;
    public int port;
    public VerifyNetworkLobbyServiceReq()
    { }
}
public class VerifyNetworkLobbyServiceAck
{
    /// <summary>
    /// Result here is a plain int, while the other acks use ResultCode.
    /// </summary>
    public int result;
    public VerifyNetworkLobbyServiceAck()
    { }
}

public class SpareNetworkLobbyReq
{
    public int count;
    public SpareNetworkLobbyReq()
    { }
}
public class SpareNetworkLobbyAck
{
    public ResultCode result;
    /// <summary>
    /// Not initialised, so the list is null until it is assigned.
    /// </summary>
    public List<NetworkLobbyInfo> NetworkLobbyList;
    public SpareNetworkLobbyAck()
    { }
}

public class JoinNLNetworkReq
{
    public string nickName;
    public string userID;
    public JoinNLNetworkReq()
    { }
}
public class JoinNLNetworkAck
{
    public ResultCode result;
    public string ipAddress;
    public int port;
    public JoinNLNetworkAck()
    { }
}

public class JoinNetworkLobbyReq
{
    public int networkLobbyID;
    public JoinNetworkLobbyReq()
    { }
}
public class JoinNetworkLobbyAck
{
    public ResultCode result;
    /// <summary>
    /// Sent with the lobby id, address and port.
    /// </summary>
    public bool sameServer;
    public int networkLobbyID;
    public string ipAddress;
    public int port;
    public JoinNetworkLobbyAck()
    { }
}
//1. NT Server 생성.
public class CreateNetworkLobby
{
    public int id;                      //로비 ID.
    public int maxUserCount;            //최대 유저수. 
    public CreateNetworkLobby()
    {
    }
}
//1. NT Server 생성.
public class CreateNetworkLobbyReq
{
    /// <summary>
    /// Key value that the lobbies to create start from; count gives how many lobbies to create.
    /// </summary>
    public int keyBegin;                //Keyvalue Begin.
    public int count;                   //생성할 로비갯수.
    public int maxUserCount;            //최대 유저수.    
    public CreateNetworkLobbyReq()
    {
    }
}

public class CreateNetworkLobbyAck
{
    public ResultCode result;                      //결과.
    /// <summary>
    /// Null until assigned; one ipAddress and port apply to every lobby in the list.
    /// </summary>
    public List<CreateNetworkLobby> lobbys;       //NT Lobby Id List.
    public string ipAddress;            //NTServerIpAddress.
    public int port;                    //NTServerPort.

    public CreateNetworkLobbyAck()
    {
    }
}

public class NetworkLobbyPlayerCount
{
    /// <summary>
    /// Starts as an empty list, unlike NetworkLobbyServerStatus.networkLobbys, which is null until
    /// assigned.
    /// </summary>
    public List<NetworkLobbyInfo> networkLobbys = new List<NetworkLobbyInfo>();
    public NetworkLobbyPlayerCount()
    {
    }
}
public class NetworkLobbyServerStatus
{
    public List<CreateNetworkLobby> networkLobbys;
    public NetworkLobbyServerStatus()
    {
    }
}
//End.
