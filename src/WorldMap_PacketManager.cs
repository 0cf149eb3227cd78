using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;
using MMO;

/// <summary>
/// Hub of the world map (game server) connection. It lives on the NetworkManager object
/// (EntryManager.TCP_Net_Setting adds it), sends every request through ClientNetwork's world map
/// connector, and hands every received packet to the process that the current scene set. While no
/// scene process is set, DefaultPacketProcess handles the packets itself: the login phase, the
/// keep-alive and the check-in after a join.
/// </summary>
public class WorldMap_PacketManager : MonoBehaviour {
    public static WorldMap_PacketManager        instance;

    /// <summary>
    /// Receive protocol handler of the current scene. Null means DefaultPacketProcess.
    /// </summary>
    public PacketProcessUpdateFunc              process;

    /// <summary>
    /// While true, SetPacketProcess keeps the current handler and the scenes make no new
    /// connection; only SetPacketProcess_Force replaces the handler. Packets are still handed on.
    /// </summary>
    public bool                                 packetProcessLock { get; private set; }

    /// <summary>
    /// True while the player is on a lobby server, false on a field server. Picks the check-in and
    /// check-out protocols.
    /// </summary>
    public bool                                 isLobby;

    /// <summary>
    /// Field map id of the last portal request.
    /// </summary>
    public int                                  fieldMapID;

    /// <summary>
    /// Scene that was active when SetPreScene was last called.
    /// </summary>
    public string                               preSceneName { get; private set; }

    /// <summary>
    /// True when the character select screen was opened to change the hero during play.
    /// </summary>
    public bool                                 isCharacterChangeSelect;

    /// <summary>
    /// Set by the callers after they send a check-out, so the following disconnect is known to be
    /// deliberate. Cleared when the next connection is made.
    /// </summary>
    public bool                                 sendCheckout;

    /// <summary>
    /// Login server address: the NetworkManager world map address as it was before any server
    /// packet replaced it. Static, because the component can be destroyed and added again; kept
    /// for the NetworkManager it was read from (one a run), as the socket is for its ClientNetwork.
    /// </summary>
    private static string                       loginServerIP;
    private static int                          loginServerPort;
    private static NetworkManager               loginServerOf;

    /// <summary>
    /// Web lobby server address from the world connect info (character select and single contents).
    /// </summary>
    private static string                       webLobbyIP;
    private static int                          webLobbyPort;

    /// <summary>
    /// ClientNetwork's world map socket does not exist before the first join, and its connect
    /// check throws until then: the ClientNetwork whose socket was joined.
    /// </summary>
    private static Network.ClientNetwork        joinedNetwork;
    private static bool                         socketJoined { get { return joinedNetwork != null && joinedNetwork == Network.ClientNetwork.Instance; } }

    private bool                                isReconnect;        // next check-in is a reconnect
    private bool                                isDisconnected;     // the last disconnect was asked for
    private bool                                isApplicationReload;
    private bool                                worldMapSceneChanged;

    /// <summary>
    /// The newest component is the instance. The first one also keeps the login server address.
    /// </summary>
    private void Awake()
    {
        instance = this;
        preSceneName = string.Empty;

        if (loginServerOf != NetworkManager.instance)
        {
            loginServerOf = NetworkManager.instance;
            loginServerIP = GetWorldMapIP();
            loginServerPort = NetworkManager.instance.worldMap_Lobby_Port;
        }
    }

    /// <summary>
    /// A component added for the login connects to the login server. A component added to go
    /// straight to a world map scene (ChangeWorldMapScene called before Start) leaves the connect
    /// to that scene.
    /// </summary>
    private void Start()
    {
        if (!worldMapSceneChanged)
        {
            init();
        }
    }

    private void OnDestroy()
    {
        // A destroyed manager (scene change) leaves no instance behind.
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Starts a new session: every state is reset and the login server is joined. Its
    /// SM_ACCOUNT_SERVER_READY starts the login.
    /// </summary>
    public void init()
    {
        instance = this;

        process = null;
        packetProcessLock = false;
        isLobby = false;
        sendCheckout = false;
        isReconnect = false;
        isCharacterChangeSelect = false;
        StopApplicationReload();

        Disconnect();
        SetWorldMapAddress(loginServerIP, loginServerPort);
        Connect();
    }

    #region Send / Receive
    /// <summary>
    /// Sending world map protocol. Generic, because some callers name the request type.
    /// </summary>
    /// <param name="_packet">Request protocol</param>
    public void SendPacket<T>(T _packet) where T : RequestPacket
    {
        bool send = Network.ClientNetwork.Instance.SendWorldMapGamePacket(_packet);
        if (!send)
        {
            LogMgr.LogWarning(LogEnum.MMOPacket, "WorldMap SendPacket Fail : {0}", _packet.protocol);
        }
    }

    /// <summary>
    /// Receive protocol handler. Called by ClientNetwork for each decoded packet.
    /// </summary>
    /// <param name="_packet">Receive protocol</param>
    public void SetPacket(ReceivePacket _packet)
    {
        if (process != null)
        {
            process(_packet);
        }
        else
        {
            DefaultPacketProcess(_packet);
        }
    }

    /// <summary>
    /// Set receive protocol handler. Ignored while packetProcessLock is set.
    /// </summary>
    /// <param name="_process">Receive protocol handler</param>
    public void SetPacketProcess(PacketProcessUpdateFunc _process)
    {
        if (packetProcessLock)
        {
            LogMgr.LogWarning(LogEnum.MMOPacket, "SetPacketProcess : packet process is locked");
            return;
        }

        process = _process;
    }

    /// <summary>
    /// Set receive protocol handler even while packetProcessLock is set.
    /// </summary>
    /// <param name="_process">Receive protocol handler</param>
    public void SetPacketProcess_Force(PacketProcessUpdateFunc _process)
    {
        process = _process;
    }

    public void PacketProcessLock(bool _lock)
    {
        packetProcessLock = _lock;
    }

    /// <summary>
    /// Handles the packets that arrive while no scene process is set: the login phase (server
    /// list, version check, wait queue, world connect info), the keep-alive, errors, and the
    /// check-in to a server joined by DelayDisconnectAndJoin.
    /// </summary>
    /// <param name="_packet">Receive protocol</param>
    public void DefaultPacketProcess(ReceivePacket _packet)
    {
        if (_packet == null)
        {
            return;
        }

        switch (_packet.protocol)
        {
            case WorldMap_SM_Protocol.SM_SYS_KEEPALIVE:
                {
                    SendPacket(new Request_KeepAlive(WorldMap_CM_Protocol.CM_SYS_KEEPALIVE));
                }
                break;
            case WorldMap_SM_Protocol.SM_ERROR:
                {
                    Receive_Error _receive = _packet as Receive_Error;
                    if (_receive != null)
                    {
                        Packet_ErrorMessage.Receive_Error(_receive);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_DISCONNECT_INFO:
                {
                    Receive_Disconnect_info _receive = _packet as Receive_Disconnect_info;
                    if (_receive != null)
                    {
                        Packet_ErrorMessage.Disconnect_Error((E_DISCONNECTERR_PACKET)_receive.nCode);
                    }
                }
                break;
            // Login server ready: the client version is checked first.
            case WorldMap_SM_Protocol.SM_ACCOUNT_SERVER_READY:
                {
                    if (EntryManager.instance != null)
                    {
                        // Same four parts that the login screen shows; a three-part version sends
                        // -1 as the revision.
                        Version ver = new Version(Application.version);
                        EntryManager.instance.SendClientVersionCheck(ver.Major, ver.Minor, ver.Build, ver.Revision);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_CLIENT_VERSION_CHECK:
                {
                    Receive_Client_Version_Check _receive = _packet as Receive_Client_Version_Check;
                    if (_receive != null && EntryManager.instance != null)
                    {
                        EntryManager.instance.OnCheckClientVersion(_receive);
                    }
                }
                break;
            // World (server) list.
            case WorldMap_SM_Protocol.SM_WORLD_INFOS:
                {
                    Receive_World_infos _receive = _packet as Receive_World_infos;
                    if (_receive != null && EntryManager.instance != null)
                    {
                        EntryLoginBase loginBase = EntryManager.instance.entry_component as EntryLoginBase;
                        if (loginBase != null)
                        {
                            loginBase.SERVER_LIST_RECEIVE_SUCCESS(_receive);
                        }
                    }
                }
                break;
            // Login wait queue.
            case WorldMap_SM_Protocol.SM_WAITQUEUE_INFO:
                {
                    Receive_Waitqueue_info _receive = _packet as Receive_Waitqueue_info;
                    if (_receive != null && EntryManager.instance != null)
                    {
                        EntryManager.instance.WaitServerLogin(_receive);
                    }
                }
                break;
            // World connect info: the login succeeded.
            case WorldMap_SM_Protocol.SM_WORLD_CONNECT_INFO:
                {
                    Receive_World_connect_info _receive = _packet as Receive_World_connect_info;
                    if (_receive != null)
                    {
                        ReceiveWorldConnectInfo(_receive);
                    }
                }
                break;
            // A server joined by DelayDisconnectAndJoin asks for the check-in.
            case WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY:
                {
                    SendAccountCheckIn(isLobby ? WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKIN : WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKIN);
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN:
            case WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_CHECKIN:
                {
                    Receive_AccountCheckIn _receive = _packet as Receive_AccountCheckIn;
                    if (_receive != null)
                    {
                        if (_receive.result != 0)
                        {
                            LogMgr.LogWarning(LogEnum.Default, "Account Checkin Fail. Result = {0}", _receive.result);
                            GoTitle();
                        }
                        else if (SceneManager.GetActiveScene().name == "CharacterSelect_Renewal" && preSceneName == "Login")
                        {
                            // The first select after the login: on to the lobby, locked so that
                            // its scene reuses this connection and asks for the lobby info.
                            isLobby = true;
                            SetPreScene();
                            PacketProcessLock(true);
                            NetworkData.UserInfo.instance.beforeLobbyName = "Level_ComLobby_A";
                            // The lobby's region: the scene change finds the lobby by it (a world map
                            // scene, which keeps the joystick), as the region warps' saved code does.
                            TableDataSceneInfo lobbyInfo = GlobalUtil.GetApplicationLoaded_SceneInfo("Level_ComLobby_A");
                            if (lobbyInfo != null)
                            {
                                PlayerPrefs.SetInt("RegionCode", lobbyInfo.regionCode);
                            }
                            if (UI_Common.instance != null)
                            {
                                UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
                            }
                            CommonMethod.LoadLevel("Level_ComLobby_A", true);
                        }
                        else if (SceneManager.GetActiveScene().name == "CharacterSelect_Renewal")
                        {
                            // The hero change is done: back to the world map scene it was opened
                            // from, locked so that scene reuses this connection.
                            CommonMethod.GoPreScene();
                        }
                    }
                }
                break;
            default:
                LogMgr.LogWarning(LogEnum.MMOPacket, "[WorldMap_PacketManager : DefaultPacketProcess] No Match Protocol_{0}", _packet.protocol);
                break;
        }
    }

    /// <summary>
    /// Keeps the session and the addresses of the web lobby and chat servers, then lets the login
    /// screen finish (chat connect and the join of the web lobby) and opens character select.
    /// </summary>
    private void ReceiveWorldConnectInfo(Receive_World_connect_info _receive)
    {
        SessionEntity session = new SessionEntity();
        session.accountIdx = (long)_receive.u64UserID;
        session.tokenId = (long)_receive.u64TockenKey;
        NetworkManager.instance.session_entity = session;

        webLobbyIP = ToIPString(_receive.nServer_Address_WebLobby);
        webLobbyPort = _receive.nServer_Address_WebLobby.sin_port;
        SetWorldMapAddress(webLobbyIP, webLobbyPort);

        NetworkManager.instance.mobileChatIP = NetworkManager.instance.editorChatIP = ToIPString(_receive.nServer_Address_Chat);
        NetworkManager.instance.chat_Port = _receive.nServer_Address_Chat.sin_port;

        // Character select and the web lobby check-in are handled by the single dungeon process.
        isCharacterChangeSelect = false;
        if (SingleDungeonData.instance != null)
        {
            SetPacketProcess_Force(SingleDungeonData.instance.PacketProcess);
        }

        if (EntryManager.instance != null)
        {
            EntryManager.instance.LoginSuccess();
        }
        else
        {
            DisconnectAndConnect();
        }

        SetPreScene();
        CommonMethod.LoadLevel("CharacterSelect_Renewal", false);
    }
    #endregion

    #region Connect
    /// <summary>
    /// Joins the current world map address unless the socket is already connected.
    /// </summary>
    public void Connect()
    {
        if (IsConnected())
        {
            return;
        }

        sendCheckout = false;
        isDisconnected = false;
        joinedNetwork = Network.ClientNetwork.Instance;
        Network.ClientNetwork.Instance.WorldMap_Join(GetWorldMapIP(), NetworkManager.instance.worldMap_Lobby_Port);
    }

    public void Disconnect()
    {
        isDisconnected = true;

        if (socketJoined)
        {
            Network.ClientNetwork.Instance.WorldMap_Disconnect();
        }
    }

    /// <summary>
    /// Drops the socket and joins the current world map address again.
    /// </summary>
    public void DisconnectAndConnect()
    {
        Disconnect();
        Connect();
    }

    /// <summary>
    /// Rejoins the current server; the next check-in is sent as a reconnect.
    /// </summary>
    public void Reconnect()
    {
        isReconnect = true;
        DisconnectAndConnect();
    }

    /// <summary>
    /// Resets the socket retry state, then rejoins and checks in again as a reconnect.
    /// </summary>
    public void DefaultReconnect()
    {
        Network.ClientNetwork.Instance.ResetReconnect();
        Reconnect();
    }

    /// <summary>
    /// Checks out with the given protocol, waits until it has gone out, then drops the socket and
    /// joins the current NetworkManager address. The packets of the new server go to the process
    /// set before the call.
    /// </summary>
    public void DelayDisconnectAndJoin(WorldMap_CM_Protocol _checkoutProtocol)
    {
        StartCoroutine(_DelayDisconnectAndJoin(_checkoutProtocol));
    }

    private IEnumerator _DelayDisconnectAndJoin(WorldMap_CM_Protocol _checkoutProtocol)
    {
        SendPacket(new Request_AccountCheckOut(_checkoutProtocol));
        sendCheckout = true;

        yield return new WaitForSeconds(1.5f);

        DisconnectAndConnect();
    }

    /// <summary>
    /// Leaves the current server for a region warp. The address is kept, and the Connect of the
    /// next scene joins it.
    /// </summary>
    public void RegionWarpDisconnect(string _ip, int _port)
    {
        SetWorldMapAddress(_ip, _port);
        Disconnect();
    }

    /// <summary>
    /// Joins the given server at once.
    /// </summary>
    public void ConnectorToSever(string _ip, int _port)
    {
        SetWorldMapAddress(_ip, _port);
        DisconnectAndConnect();
    }

    /// <summary>
    /// Result of a reconnect check-in.
    /// </summary>
    public void UpdateReconnectState(bool _success)
    {
        isReconnect = false;

        if (!_success)
        {
            LogMgr.LogWarning(LogEnum.Default, "Fail WorldMap Reconnect");
            StopApplicationReload();
            if (SupportManager.instance != null)
            {
                SupportManager.instance.OpenExitPopup(EXIT_POPUP_TYPE.RECONECT_FAIL);
            }
            return;
        }

        Network.ClientNetwork.Instance.SucceededReconnectToWorld();
    }

    /// <summary>
    /// Account check-in to a lobby or field server with the session of the world connect info.
    /// </summary>
    public void SendAccountCheckIn(WorldMap_CM_Protocol _protocol)
    {
        SessionEntity session = NetworkManager.instance.session_entity;
        if (session == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "SendAccountCheckIn : No Session");
            return;
        }

        SendPacket(new Request_AccountCheckIn(_protocol, Convert.ToUInt64(session.accountIdx), Convert.ToUInt64(session.tokenId), IsReconnect()));
    }

    /// <summary>
    /// Account check-in to the web lobby with the content type to enter.
    /// </summary>
    public void WebLobbyCheckIn(WorldMap_CM_Protocol _protocol, int _dungeonType)
    {
        SessionEntity session = NetworkManager.instance.session_entity;
        if (session == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "WebLobbyCheckIn : No Session");
            return;
        }

        SendPacket(new Request_WEBLobby_CheckIn(_protocol, Convert.ToUInt64(session.accountIdx), Convert.ToUInt64(session.tokenId), IsReconnect(), _dungeonType));
    }

    private bool IsReconnect()
    {
        return isReconnect || Network.ClientNetwork.Instance.IsReconnectToWorld();
    }

    private bool IsConnected()
    {
        return socketJoined && Network.ClientNetwork.Instance.WorldMap_IsConnect();
    }
    #endregion

    #region Scene
    public void SetPreScene()
    {
        preSceneName = SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Called before a world map scene is loaded: the next scene sets its own process and joins.
    /// Until then packets go to DefaultPacketProcess.
    /// </summary>
    public void ChangeWorldMapScene(bool _isLobby = false)
    {
        worldMapSceneChanged = true;
        isLobby = _isLobby;
        packetProcessLock = false;
        process = null;
    }

    /// <summary>
    /// Enters a single player content: the single dungeon process takes the packets, the world
    /// server is left and the web lobby joined; its check-in carries the content type.
    /// </summary>
    public void ChangeSingleMode(SingleDungeonType _type, bool _isLobby)
    {
        if (SingleDungeonData.instance == null)
        {
            return;
        }

        SingleDungeonData.instance.SetDungeonContentsType(_type);

        SetPreScene();
        SetPacketProcess_Force(SingleDungeonData.instance.PacketProcess);

        if (!string.IsNullOrEmpty(webLobbyIP))
        {
            SetWorldMapAddress(webLobbyIP, webLobbyPort);
        }

        DelayDisconnectAndJoin(_isLobby ? WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT : WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT);
    }

    /// <summary>
    /// Field -> Lobby : checks out of the field server; the lobby scene joins the hero's lobby
    /// server.
    /// </summary>
    public void GoToLobby()
    {
        SendPacket(new Request_AccountCheckOut(WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT));
        sendCheckout = true;

        Disconnect();

        if (!string.IsNullOrEmpty(NetworkManager.instance.mainLobbySeverIP))
        {
            SetWorldMapAddress(NetworkManager.instance.mainLobbySeverIP, NetworkManager.instance.mainLobbyServerPort);
        }
    }

    /// <summary>
    /// Back to the title (Login) scene.
    /// </summary>
    public void GoTitle()
    {
        Disconnect();

        if (SupportManager.instance != null)
        {
            SupportManager.instance.IsLogout = true;
        }
        CommonMethod.LoadLevel("Login", true);

        if (UI_Chatting.instance != null)
        {
            UI_Chatting.instance.StopChat_UI();
        }
    }

    public void GoToLogin()
    {
        if (SupportManager.instance != null)
        {
            SupportManager.instance.GoToLogin();
        }
        else
        {
            GoTitle();
        }
    }

    /// <summary>
    /// The server ended the session: the socket is dropped at once, and the popup with the
    /// message goes back to the title.
    /// </summary>
    public void Disconnect_GoTitle(string _text)
    {
        Disconnect();
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(_text, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), false, new UICommonEvent.OnClickConfirm(GoTitle), null, null);
    }
    #endregion

    #region State
    /// <summary>
    /// Whether the local player may send the packet of the next state from its current state.
    /// </summary>
    public bool CheckSendPacketState(E_PC_State _curState, E_PC_State _nextState)
    {
        if (_nextState == E_PC_State.NONE)
        {
            return false;
        }

        if (_curState == _nextState)
        {
            return false;
        }

        if (_curState == E_PC_State.DIE && _nextState != E_PC_State.SWAP)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// On a return to the application the connection is rejoined if it dropped meanwhile; the
    /// loading icon stays until the hero info is loaded again (StopApplicationReload).
    /// </summary>
    private void OnApplicationPause(bool _paused)
    {
        if (_paused || sendCheckout || isDisconnected || !socketJoined || NetworkManager.instance.session_entity == null)
        {
            return;
        }

        if (!IsConnected() && !isApplicationReload)
        {
            isApplicationReload = true;
            CommonMethod.CreateEventOpenLoading();
            Reconnect();
        }
    }

    public void StopApplicationReload()
    {
        if (isApplicationReload)
        {
            isApplicationReload = false;
            CommonMethod.CreateEventCloseLoading();
        }
    }
    #endregion

    #region Address
    /// <summary>
    /// Device builds use the mobile address, the editor and other players the editor address, as
    /// NetworkManager.url does.
    /// </summary>
    private static string GetWorldMapIP()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            return NetworkManager.instance.mobileWorldMapIP;
        else
            return NetworkManager.instance.editorWorldMapIP;
    }

    private static void SetWorldMapAddress(string _ip, int _port)
    {
        NetworkManager.instance.editorWorldMapIP = _ip;
        NetworkManager.instance.mobileWorldMapIP = _ip;
        NetworkManager.instance.worldMap_Lobby_Port = _port;
    }

    private static string ToIPString(SOCKADDR_IN _address)
    {
        return string.Format("{0}.{1}.{2}.{3}", _address.s_b1, _address.s_b2, _address.s_b3, _address.s_b4);
    }
    #endregion
}
