/*
 * Runs the world-map lobby scene: it spawns and tracks player and NPC controllers and turns each
 * server packet handed to PacketProcess into calls on game data, UI singletons or EventManager
 * events. Awake publishes the static instance and creates two pool parents. OnEnable builds the
 * nickname manager, spawns the table NPCs for the active scene, starts the BGM and registers
 * PacketProcess with WorldMap_PacketManager. Start decides from the packet-process lock whether to
 * clear state and ask the server for a fresh lobby info list. The LOBBY_SM_HERO_LOADINFO reply
 * creates the local player and sets localUserObjectID, and LOBBY_SM_INFO rebuilds the remote
 * players; most later handlers depend on that local player being in dic_players. Warp replies
 * start coroutines that check out, wait, then reconnect to the IPv4 address and port the server
 * sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using MMO;
using System;
using UnityEngine.SceneManagement;
using Network;

/// <summary>
/// MonoBehaviour whose static instance lives from Awake to OnDestroy, so code that reaches
/// WorldMapLobby.instance outside that span gets null.
/// </summary>
public class WorldMapLobby : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy; if two lobbies ever coexist, the one that woke
    /// last wins. Several handlers call through it even from inside this object, which reaches this
    /// same component while the scene is loaded.
    /// </summary>
    public static WorldMapLobby instance = null;

    /// <summary>
    /// Spawn reference passed to GlobalUtil.CreateWorldMapUnit for every player that CreatePlayer
    /// builds, local or remote.
    /// </summary>
    public Transform startPoint = null;
    /// <summary>
    /// GetPlayerPrefab indexes this array at 0 to 3 for its four known character IDs, so the
    /// inspector array needs at least four entries or those IDs throw IndexOutOfRangeException.
    /// </summary>
    public GameObject[] prefabs = null;
    /// <summary>
    /// Parent transform for spawned player objects, created in Awake and handed to
    /// CreateWorldMapUnit.
    /// </summary>
    private Transform playersPool = null;
    /// <summary>
    /// Parent transform that CreateNPCPlayer assigns to each instantiated NPC; created in Awake.
    /// </summary>
    private Transform npcPool = null;
    /// <summary>
    /// Optional collision wall toggled by Visible_CollisionWall; a null reference makes that method
    /// a no-op.
    /// </summary>
    public GameObject obj_wall = null;
    /// <summary>
    /// Empty until LOBBY_SM_HERO_LOADINFO arrives; DeleteAllOtherPlayer re-enters this name into
    /// dic_players_nick after clearing it, so the local speech bubble keeps working.
    /// </summary>
    private string localUserNickName = string.Empty;
    /// <summary>
    /// Zero until LOBBY_SM_HERO_LOADINFO sets it. The quick-slot and item-count handlers use it as
    /// the key into dic_players and return early when it is not found, and CheckLocalPlayer
    /// compares against it.
    /// </summary>
    private uint localUserObjectID = 0;
    /// <summary>
    /// Plain object built with new in Initialize, so it gets no Unity callbacks: Update ticks it by
    /// hand each frame and OnDestroy calls its Destroy explicitly.
    /// </summary>
    public WorldMap_NickNameManager nickNameManager = null;
    /// <summary>
    /// Loaded from the asset bundle in OnEnable and released in OnDestroy.
    /// </summary>
    public GameObject nickNamePrefab = null;
    /// <summary>
    /// Filled by LoadSoundManager from the loaded scene's table entry; null means no BGM is played
    /// and a warning is logged instead.
    /// </summary>
    public string Bgm_Name;
    /// <summary>
    /// GetNPCID_PlayerCloser only considers NPCs whose distance to the local player is strictly
    /// less than this value, in world units.
    /// </summary>
    const float DETECT_NPC_RADIUS = 10.0f;

    /// <summary>
    /// Created fresh in Start; the SM_VEHICLE_INFO, SUMMON, LEVELUP and UPGRADE handlers update it,
    /// while SM_VEHICLE_CHANGE goes through GlobalUtil.GetVehicleManager() instead.
    /// </summary>
    public VehicleManager vehicleManager = null;

    /// <summary>
    /// Server object id to controller for both the local and remote players. CreatePlayer ignores
    /// an id that is already present, so a repeated hero packet never spawns a second copy.
    /// </summary>
    Dictionary<uint, WorldMap_PC_LobbyController> dic_players = new Dictionary<uint, WorldMap_PC_LobbyController>();

    /// <summary>
    /// Table npcID to NPC controller, filled once per OnEnable by CreateNPCPlayer; values can be
    /// null.
    /// </summary>
    Dictionary<int, NPC_LobbyController> dic_npcs = new Dictionary<int, NPC_LobbyController>();

    /// <summary>
    /// Nickname to object id, used only by SetSpeechBubble to route chat. CreatePlayer adds a name
    /// only if it is absent, so the first object registered under a name keeps it.
    /// </summary>
    Dictionary<string, uint> dic_players_nick = new Dictionary<string, uint>();

    /// <summary>
    /// Runs before OnEnable, so the instance and both pools exist by the time OnEnable spawns NPCs
    /// or a placeholder local player into them.
    /// </summary>
    void Awake()
    {
        LogMgr.LogWarning(LogEnum.Default, "LOBBY AWAKE :::: {0}", System.DateTime.Now);
        // Set before anything else so code triggered from OnEnable and Start can already reach the
        // lobby through the static field.
        instance = this;

        // new GameObject places these pool roots at the top of the active scene.
        GameObject playerPool = new GameObject();
        playerPool.name = "Player_Pool";
        playersPool = playerPool.transform;

        GameObject npcpool = new GameObject();
        npcpool.name = "NPC_Pool";
        npcPool = npcpool.transform;
    }

    /// <summary>
    /// Teardown order: empty the player maps, destroy the pools, drop the static instance, stop
    /// coroutines, then dispose the nickname manager, which has no Unity lifecycle of its own.
    /// </summary>
    void OnDestroy()
    {
        {
            Dictionary<uint, WorldMap_PC_LobbyController>.Enumerator iter = dic_players.GetEnumerator();
            while(iter.MoveNext())
            {
                WorldMap_PC_LobbyController scp = iter.Current.Value;
                scp = null;
            }
        }
        {
            Dictionary<int, NPC_LobbyController>.Enumerator iter = dic_npcs.GetEnumerator();
            while(iter.MoveNext())
            {
                NPC_LobbyController script = iter.Current.Value;
                script = null;
            }
        }
        // Only the two player maps are emptied here; the NPC map is left as is.
        dic_players.Clear();
        dic_players_nick.Clear();

        Destroy(playersPool);
        Destroy(npcPool);

        nickNamePrefab = null;
        // Cleared so static callers such as SetSpeechBubble senders stop reaching a destroyed
        // component.
        instance = null;

        // Stops any pending warp, guild raid, inventory-box or level-up coroutine so none of them
        // resumes after the lobby is gone.
        StopAllCoroutines();

        // The manager is a plain object, so it must be told explicitly to release whatever it
        // created.
        if(nickNameManager != null)
        {
            nickNameManager.Destroy();
        }
        nickNameManager = null;

    }
	// Use this for initialization
	void OnEnable () 
    {
        // The world map UI, if present in the scene, is initialized before the player it will
        // display is created.
        if( UI_WorldMap.instance != null )
        {
            UI_WorldMap.instance.Initialize();
        }

        // Loaded synchronously from the asset bundle; the cast yields null if the asset is not a
        // GameObject.
        nickNamePrefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CommonLobby/NickName", false, false) as GameObject;

        // Creates the nickname manager and the table NPCs; with no packet manager it also spawns a
        // placeholder local player.
        this.Initialize();
        // Started by method name, so renaming LoadSoundManager breaks this call without a compile
        // error.
        StartCoroutine("LoadSoundManager");

        // With packet processing unlocked, a new connection is opened. With it locked, the scene
        // was entered on an existing connection and the lock is released only in the cases tested
        // below; cases left locked are handled by Start.
        if( null == WorldMap_PacketManager.instance || WorldMap_PacketManager.instance.packetProcessLock == false )
        {
            WorldMap_PacketManager.instance.Connect();
        }
        else
        {
            // Arriving from CharacterSelect_Renewal keeps the lock on, so Start takes its locked
            // branch: it clears the maps, unlocks, and sends LOBBY_CM_LOBBYINFO.
            if( "CharacterSelect_Renewal" != WorldMap_PacketManager.instance.preSceneName )
            {
                E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();

                // GUILD scenes are unlocked in Start's own branch and GUILDLOBBY scenes stay
                // locked for Start's locked branch, so only other scene types are unlocked here.
                if( E_SceneType.GUILD != sceneType && E_SceneType.GUILDLOBBY != sceneType )
                {
                    WorldMap_PacketManager.instance.PacketProcessLock(false);
                }
            }
        }

        // Registers PacketProcess as the receive callback; Start registers it again on each of its
        // paths.
        WorldMap_PacketManager.instance.SetPacketProcess(PacketProcess);

        // Portal triggers are found by object name; a missing object is skipped, while an object
        // without WorldMap_PortalManager only logs a warning.
        GameObject manager = GameObject.Find("Potal_Triggers");
        if( null != manager )
        {
            WorldMap_PortalManager portalManager = manager.GetComponent<WorldMap_PortalManager>();
            if( null == portalManager )
            {
                Debug.LogWarning("[Error] WorldMapLobby의 Potal_Triggers 없음");
            }
            else
            {
                portalManager.Initialize (0);
            }
        }

        // With the free camera enabled and no MainCameraManager in the scene, one is instantiated
        // at the origin; CreatePlayer later targets it at the local player.
        if (GlobalUtil.GetUseFreeCamera())
        {
            GameObject camera = GameObject.Find("MainCameraManager");
            if (camera == null)
            {
                camera = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/InGame/MainCameraManager", false, false) as GameObject);
                if (camera != null)
                {
                    camera.transform.position = Vector3.zero;
                }
            }
        }
	}

    /// <summary>
    /// Runs after OnEnable, so the lock state it checks has already been adjusted there.
    /// </summary>
    void Start()
    {
        // Each Start builds a new VehicleManager, replacing any previous one.
        vehicleManager = new VehicleManager();
        vehicleManager.Initialize();

        E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        // GUILD scenes unlock, re-register, request lobby info and return early, skipping the mini
        // map setup below.
        if (E_SceneType.GUILD == sceneType)
        {
            WorldMap_PacketManager.instance.PacketProcessLock(false);
            WorldMap_PacketManager.instance.SetPacketProcess(PacketProcess);

            Request_LobbyInfo info = new Request_LobbyInfo(WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO);
            WorldMap_PacketManager.instance.SendPacket(info);

            return;
        }

        // Still locked means OnEnable left the lock on. All three maps are cleared and a lobby
        // info request is sent, so the LOBBY_SM_INFO reply rebuilds the player list from scratch.
        if( true == WorldMap_PacketManager.instance.packetProcessLock )
        {
            dic_players.Clear();
            dic_npcs.Clear();
            dic_players_nick.Clear();

            WorldMap_PacketManager.instance.PacketProcessLock(false);
            WorldMap_PacketManager.instance.SetPacketProcess(PacketProcess);

            Request_LobbyInfo info = new Request_LobbyInfo(WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO);
            WorldMap_PacketManager.instance.SendPacket(info);
        }
        else
        {
            // Already unlocked: the connection is live, so only the callback is re-registered and
            // no lobby info is requested.
            WorldMap_PacketManager.instance.SetPacketProcess(PacketProcess);
        }

        // Zone 0 and safe-zone display are set only when a mini map exists in the scene.
        if( null != UI_WorldMiniMap.instance )
        {
            UI_WorldMiniMap.instance.SetZoneNumber(0);
            UI_WorldMiniMap.instance.UpdateSafeZone(true);
        }
    }

	// Update is called once per frame
	void Update () 
    {
        // Forwards the frame tick to the nickname manager, which has no Update of its own.
        if (nickNameManager != null)
        {
            nickNameManager.Update();
        }
    }

    /// <summary>
    /// Called from OnEnable. It always creates a new nickname manager and spawns the NPCs listed
    /// for the active scene.
    /// </summary>
    public void Initialize()
    {
        nickNameManager = new WorldMap_NickNameManager();
        nickNameManager.Initialize();

        // Without a packet manager there is no server to send hero data, so a local player is
        // built from a fixed character ID, position (0,0) and the name "Local"; that ID is one of
        // the four GetPlayerPrefab maps to a prefab.
        if (WorldMap_PacketManager.instance == null)
        {
            CSPACKET_LOBBY_HEROINFO playerInfo = new CSPACKET_LOBBY_HEROINFO();
            playerInfo.character = 10101001;
            playerInfo.pos = new MMO.vector2(0,0);
            playerInfo.nickName = "Local";

            CreatePlayer(playerInfo, true);
        }   

        // NPC

        CreateNPCPlayer();
    }
    /// <summary>
    /// Coroutine that guarantees a SoundManager exists, waits one frame, then plays the scene's BGM
    /// as a looping connection track.
    /// </summary>
    IEnumerator LoadSoundManager()
    {
        Bgm_Name = GlobalUtil.GetApplicationLoaded_SceneBgmName();

        // The SoundManager prefab is instantiated only when none exists, so returning to the lobby
        // reuses the one already loaded.
        if (SoundManager.instance == null)
        {
            Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager", false, false));
        }

        // One frame passes between creating the SoundManager and using SoundManager.instance.
        yield return null;
        // Only null skips playback; an empty name is still handed to PlayConnection.
        if(null != Bgm_Name)
            SoundManager.instance.PlayConnection(Bgm_Name, true, false);
        else
            LogMgr.LogWarning(LogEnum.Default, "No BGMSOUND..... Table no setting bgmname : {0}",Bgm_Name);
    }
    /// <summary>
    /// Both getters read the current character status from UserInfo, not from the spawned
    /// controller.
    /// </summary>
    public int GetLocalCharacter_ID()
    {
        return NetworkData.UserInfo.instance.GetCurrentCharacterStatus().ID;
    }
    public int GetLocalCharacter_PreLevel()
    {
        return NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;
    }
    /// <summary>
    /// Compares against localUserObjectID, which is zero until hero load info arrives.
    /// </summary>
    public bool CheckLocalPlayer(uint _objectID)
    {
        if (localUserObjectID == _objectID)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Receive callback registered with WorldMap_PacketManager. Each case casts the packet to its
    /// concrete type: `as` casts give null on a type mismatch so the case does nothing, while
    /// direct casts throw InvalidCastException. Results go to UI singletons, UserInfo, GuildData,
    /// PacketProcessResult callbacks keyed by protocol name, or EventManager events whose
    /// event_param.param carries the packet.
    /// </summary>
    public void PacketProcess( ReceivePacket _packet )
    {
        // A null packet is dropped before its protocol is read.
        if (_packet == null)
        {
            return;
        }

        // Logs every protocol number received, before dispatch.
        LogMgr.LogWarning(LogEnum.MMOPacket, "Lobby Packet Protocol : " + _packet.protocol.ToString());

        // Some cases return instead of breaking; since nothing follows the switch, both simply end
        // this call.
        switch (_packet.protocol)
        {
            // The three error packets share one pattern: show the message, then pass the failing
            // request's packet id to the local player's ResetWarpFromPacketError.
            case WorldMap_SM_Protocol.SM_ERROR:
                {
                    Receive_Error recv = _packet as Receive_Error;
                    if (recv != null)
                    {
                        Packet_ErrorMessage.Receive_Error(recv);
                        WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if (null != localPlayer)
                        {
                            localPlayer.ResetWarpFromPacketError((int)recv.packetID);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_ERROR2:
                {
                    Receive_Error2 recv = _packet as Receive_Error2;
                    if (recv != null)
                    {
                        Packet_ErrorMessage.Receive_Error(recv);
                        WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if (null != localPlayer)
                        {
                            localPlayer.ResetWarpFromPacketError((int)recv.packetID);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_ERROR3:
                {
                    Receive_Error3 recv = _packet as Receive_Error3;
                    if (recv != null)
                    {
                        Packet_ErrorMessage.ReceiveError3(recv);
                        WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if (null != localPlayer)
                        {
                            localPlayer.ResetWarpFromPacketError((int)recv.packetID);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_SYSTEM_MSG:
                {
                    Receive_SystemMsg recv = _packet as Receive_SystemMsg;
                    if (recv != null)
                    {
                        // msgType 0 posts a localized notice looked up by msgId; 1 and 2 post a
                        // random-boss message with isAlarm true for 1 and false for 2; other
                        // values are ignored.
                        if(recv.msgType == 0)
                        {
                            if( null != UI_Chatting.instance && null != UI_Chatting.instance.chat_manager )
                            {
                                string noticeText = CommonMethod.GetLocalText((int)recv.msgId);
                                ChatMessage pack = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(noticeText, e_chat_notice_alarm_type.NOTICE);
                                UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(pack);
                            }
                        }
                        else if( recv.msgType == 1 || recv.msgType == 2 )
                        {
                            if( null != UI_Chatting.instance && null != UI_Chatting.instance.chat_manager )
                            {
                                // Only 1 or 2 reach this point, so isAlarm is true for 1 and false
                                // for 2.
                                bool isAlarm = recv.msgType == 1?true:false;
                                ChatMessage pack = UI_Chatting.instance.chat_manager.CreateChatData_SystemRandomBoss((int)recv.msgId, isAlarm);
                                UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(pack);
                            }
                        }
                    }
                }
                break;
            // The numeric nCode is cast directly to E_DISCONNECTERR_PACKET and handed to the error
            // popup.
            case WorldMap_SM_Protocol.SM_DISCONNECT_INFO:
                {
                    Receive_Disconnect_info recv = _packet as Receive_Disconnect_info;
                    if (recv != null)
                    {
                        Packet_ErrorMessage.Disconnect_Error((E_DISCONNECTERR_PACKET)recv.nCode);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_ACCOUNT_GUEST_ANDROID_LINK:
                {
                    Receive_Account_Guest_Android_Link recv = _packet as Receive_Account_Guest_Android_Link;
                    if (recv != null)
                    {
                        string strLog = string.Format("WorldMap_SM_Protocol.SM_ACCOUNT_GUEST_ANDROID_LINK - {0}", recv.result);
                        LogMgr.Log(LogEnum.Default, strLog);

                        // Result 0 relabels the account panel button as connected. Any other
                        // result shows a tooltip with the error code appended, e.g. code 5 gives
                        // "<error text> : 5".
                        if (recv.result == 0)
                        {
                            UI_Common.instance.ChangeLabelText("PanelAccount/Account/GoogleButton/Label", CommonMethod.GetLocalText("SysMsg_Google_ID_Connect"));
                        }
                        else
                        {
                            string strText = string.Format("{0} : {1}", CommonMethod.GetLocalText("SysMsg_ID_Connect_Error"), recv.result);

                            // This one code replaces the generic error text with the
                            // SysMsg_ID_Exist text, without the number.
                            if (recv.result == 1922)
                            {
                                strText = CommonMethod.GetLocalText("SysMsg_ID_Exist");
                            }

                            CommonMethod.CreateEventOpenTooltip(strText);
                        }
                    }
                }
                break;
            // The server announces readiness with no payload; the client answers with an account
            // check-in whose kind depends on the scene.
            case WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY:
                {

                    LogMgr.LogWarning(LogEnum.Default, "[WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY] SEND LOBBY_CM_ACCOUNT_CHECKIN");

                    // The guild lobby checks in through the web-lobby protocol with a fixed
                    // argument of 99; every other scene uses LOBBY_CM_ACCOUNT_CHECKIN.
                    if( E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType() )
                    {
                        WorldMap_PacketManager.instance.WebLobbyCheckIn(WorldMap_CM_Protocol.CM_ACCOUNT_CHECKIN_WEBLOBBY, 99);
                    }
                    else
                    {
                        WorldMap_PacketManager.instance.SendAccountCheckIn(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKIN);
                    }
                    
                }
                break;
            // A successful field check-in clears exitDungeon, which DungeonInOut sets when a
            // portal leaves a dungeon.
            case WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_CHECKIN:
                {
                    Receive_AccountCheckIn recv = _packet as Receive_AccountCheckIn;
                    if (recv != null)
                    {
                        NetworkData.UserInfo.instance.exitDungeon = false;
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN:
                {
                    Receive_AccountCheckIn recv = (Receive_AccountCheckIn)_packet;
                    if (recv.result == 0)
                    {
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_MAP_WEB_ENTER:
                {
                    Receive_Map_Web_Enter recv = _packet as Receive_Map_Web_Enter;
                    if (recv != null)
                    {
                        Debug.LogWarning("WAHT");
                    }
                }
                break;
            // A positive result is a failed reconnect; zero or less marks the reconnect done and
            // requests lobby info so LOBBY_SM_INFO rebuilds the players.
            case WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_RECONNECT:
                {
                    Receive_Account_Reconnect recv = _packet as Receive_Account_Reconnect;
                    if (recv != null)
                    {
                        // Only values above zero count as failure.
                        if (recv.result > 0)
                        {
                            WorldMap_PacketManager.instance.UpdateReconnectState(false);
                            LogMgr.LogWarning(LogEnum.Default, "Reconnect Error. Error Message = {0}", recv.result);
                        }
                        else
                        {
                            WorldMap_PacketManager.instance.UpdateReconnectState(true);

                            Request_LobbyInfo req = new Request_LobbyInfo(WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO);
                            WorldMap_PacketManager.instance.SendPacket(req);
                        }
                    }
                }
                break;
            // Attendance info can arrive before the rest of the login data, so a RES_INIT is
            // created on demand to hold it.
            case WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO:
                {
                    Receive_Login_Attend_Info recv = _packet as Receive_Login_Attend_Info;
                    if (recv != null)
                    {
                        if (NetworkData.UserInfo.instance.data == null)
                        {
                            NetworkData.UserInfo.instance.data = new RES_INIT();
                        }
                        // Only nFirst equal to 1 sets firstLogin; any other value clears it.
                        NetworkData.UserInfo.instance.data.firstLogin = recv.nFirst == 1 ? true : false;
                        NetworkData.UserInfo.instance.data.attendNormal = recv.nAttendNormal;
                        NetworkData.UserInfo.instance.data.attendContinue = recv.nAttendContinue;
                    }
                }
                break;
            // Rebuilds remote players from the server list. The local player must already be in
            // dic_players, normally from LOBBY_SM_HERO_LOADINFO, because its controller is used
            // without a check below.
            case WorldMap_SM_Protocol.LOBBY_SM_INFO:
                {
                    Receive_LobbyInfo recv = (Receive_LobbyInfo)_packet;
                    if (recv == null)
                    {
                        CreateQuestManager(instance.GetLocalPlayerController().level);
                        return;
                    }

                    // Removes every remote player first so the list below fully replaces them; the
                    // local player is kept.
                    DeleteAllOtherPlayer();

                    bool bLocal = false;
                    for (int i = 0; i < recv.lst_player.Count; i++)
                    {
                        // Entries are compared to the stored local nickname ignoring case, so the
                        // local hero in the list is skipped and not spawned twice.
                        bLocal = recv.lst_player[i].nickName.Equals(NetworkData.UserInfo.instance.data.NickName, StringComparison.OrdinalIgnoreCase);
                        if (!bLocal)
                        {
                            CreatePlayer(recv.lst_player[i], bLocal);
                        }
                    }

                    // Quest guidance is rebuilt with the local controller's level after the
                    // players exist.
                    CreateQuestManager(instance.GetLocalPlayerController().level);

                    // RegionCode is read from PlayerPrefs, where GuildRaidMove writes it before
                    // loading a scene; the popup shows that region's name at the local player's
                    // position.
                    CommonMethod.CreateEventOpenPopupAreaName(PlayerPrefs.GetInt("RegionCode"), GetLocalPlayerPosition(), EventParamPopupAreaName2.NameType.MOVE_REGION);

                    // Vehicle state is refreshed last, after the local controller is confirmed in
                    // the map.
                    GetLocalPlayerController().UpdateVehicleState();
                }
                break;
            // A single player entering view; CreatePlayer ignores an id that is already known, and
            // this path always creates a remote player.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_INFO:
                {
                    Receive_Lobby_PlayerInfo recv = (Receive_Lobby_PlayerInfo)_packet;

                    if (recv == null)
                    {
                        return;
                    }

                    CreatePlayer(recv.playerInfo, false);
                }
                break;

            // Equipment change for one player; unknown ids and players without PlayerParts are
            // ignored inside ChangePlayerParts.
            case WorldMap_SM_Protocol.LOBBY_SM_HEROINFO_EQUIP:
                {
                    Receive_HeroEquip recv = (Receive_HeroEquip)_packet;

                    if (recv == null)
                    {
                        return;
                    }

                    ChangePlayerParts(recv);
                }
                break;
            // Full data for the local hero. The early returns below end the whole case, so when
            // one of them fires the local player is not created and localUserObjectID keeps its
            // old value.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_LOADINFO:
                {
                    Receive_Lobby_HeroDetailInfo recv = (Receive_Lobby_HeroDetailInfo)_packet;
                    if (recv == null)
                    {
                        return;
                    }

                    // In the GUILD scene this packet is ignored entirely.
                    if (E_SceneType.GUILD == GlobalUtil.GetApplicationLoaded_SceneType())
                    {
                        return;
                    }

                    // The EXP gauge shows progress inside the current level, so the table's
                    // cumulative total for that level is subtracted from the character's total
                    // EXP.
                    if (null != UI_PanelEXP.instance)
                    {
                        // Levels are 1-based and the table is 0-based. Level 0 gives -1 and ends
                        // the case.
                        int levelIndex = recv.heroInfo.level-1;
                        if (levelIndex < 0)
                            return;

                        // A level past the end of the table also ends the case; e.g. with 50 table
                        // rows, level 51 gives index 50, which is greater than 49.
                        if (TableManager.instance.lst_levelExp.Count - 1 < levelIndex)
                            return;

                        // Example: level 3 with lst_levelExp[2] = 500 and charTotalExp = 650 gives
                        // 150 shown on the gauge.
                        long exp = (long)recv.detailInfo.charTotalExp - TableManager.instance.lst_levelExp[levelIndex];
                        UI_PanelEXP.instance.SetEXPGauge(exp, (int)recv.heroInfo.character, (int)recv.heroInfo.level);
                    }

                    // UserInfo is filled before the controller is created, so code run during
                    // CreatePlayer can read the new data.
                    NetworkData.UserInfo.instance.SetPacketData(recv);

                    // Creates the local player; if the id is already present this does nothing and
                    // the HP, name and id updates below still run.
                    CreatePlayer(recv.heroInfo, true);

                    WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                    if (null != localPlayer)
                    {
                        localPlayer.SetHP((int)recv.detailInfo.hp, (int)recv.detailInfo.maxHp);
                    }

                    // Both fields are set only after CreatePlayer, which does not rely on them.
                    // The quick-slot, item and level-up handlers need them afterwards.
                    localUserNickName = recv.heroInfo.nickName;
                    localUserObjectID = recv.heroInfo.object_id;

                    // Gacha inventory size, last free box time, item list and bead count are all
                    // taken from this one packet.
                    GameItem.instance.SetGachaInventoryInfo(recv.detailInfo.inventorySize, recv.detailInfo.lastFreeBoxOpenTime, recv.lst_itemIndex, recv.detailInfo.bead);
                    
                    if (UI_UserInfo_mmo.instance != null)
                    {
                        UI_UserInfo_mmo.instance.SetWorldUserInfo((int)recv.heroInfo.character, (int)recv.detailInfo.hp, (int)recv.detailInfo.maxHp, recv.heroInfo.level);
                    }

                    if (null != NoticeManager.instance)
                    {
                        NoticeManager.instance.RefreshNotice(NoticeType.NONE);
                    }

                    if (null != WorldMap_PacketManager.instance)
                    { 
                        WorldMap_PacketManager.instance.StopApplicationReload();
                    }

                    // In the guild lobby the quest manager is started here from the local level;
                    // elsewhere LOBBY_SM_INFO starts it.
                    if (E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType())
                    {
                        CreateQuestManager(instance.GetLocalPlayerController().level);
                    }

                    NetworkData.UserInfo.instance.SetBattlePower(recv.detailInfo.nBattlePower);

                    if( null != UI_SingleDungeon.instance )
                    {
                        UI_SingleDungeon.instance.SetIsReadyUnLockAnimation(recv.heroInfo.level);
                    }

                    // The SDK CreateRole call is made only while the login-tutorial-start flag is
                    // set; EnterGame is reported on every hero load.
                    if (SupportManager.instance != null)
                    {
                        if (SupportManager.instance.LoginTutorialStartCheck)
                        {
                            QuickSDKEventHandler.instance.CreateRole(recv.heroInfo.nickName);
                        }
                    }

                    // Reported last, after all local data and UI are updated.
                    QuickSDKEventHandler.instance.EnterGame(recv.heroInfo);                    
                }
                break;
            // Opens the short player-info popup for the given object id and power value.
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_HEROINFO:
                {
                    Receive_Map_Hero_Info recv = _packet as Receive_Map_Hero_Info;
                    if (recv != null)
                    {
                        UI_WorldMap.instance.OpenPlayerInfo_Simple(recv.heroInfo.objectID,recv.heroInfo.power);
                    }
                }
                break;
            // The server asks for the start position to be corrected; with no local player this is
            // ignored.
            case WorldMap_SM_Protocol.SM_ADJUST_START_POSITION:
                {
                    Receive_AdjustStartPosition recv = _packet as Receive_AdjustStartPosition;
                    if (recv != null)
                    {
                        WorldMap_PC_LobbyController localPlayer = WorldMapLobby.instance.GetLocalPlayerController();
                        if (localPlayer != null)
                        {
                            localPlayer.AdjustPosition();
                        }
                    }
                }
                break;

            // Updates the PK state shown on any known player, local or remote; unknown ids are
            // ignored.
            case WorldMap_SM_Protocol.SM_HERO_PKSTATE_CHAGED:
                {
                    Receive_Hero_PK_State_Changed recv = _packet as Receive_Hero_PK_State_Changed;
                    if (recv != null)
                    {
                        WorldMap_PC_LobbyController targetPlayer = WorldMapLobby.instance.GetPlayerInfo(recv.objectID);

                        if (targetPlayer != null)
                        {
                            targetPlayer.SetPkState( recv.pkState );
                        }
                    }
                }
                break;
            // Job upgrades apply to the local player only, located by scanning dic_players.
            case WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADE:
                {
                    Receive_JobUpgrade recv = _packet as Receive_JobUpgrade;
                    if (recv != null)
                    {
                        Debug.LogWarning("Receive Job Upgrade Packet. Job Step = " + recv.jobStep);
                        WorldMapLobby.instance.GetLocalPlayerController().SetHeroJobUpgradeUI(recv.jobStep);
                    }
                }
                break;
            // Any positive nUpgradable enables class upgrade.
            case WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADABLE:
                {
                    Receive_JobUpgradable recv = _packet as Receive_JobUpgradable;
                    if (recv != null)
                    {
                        SupportManager support = SupportManager.instance;
                        support.SetUpgradeClass(recv.nUpgradable > 0 ? true : false);

                        // The notice type is attached as the parameter.
                        EventManager.instance.CreateEventRegister(EventManager.eEvent.NOTICE, (int)NoticeManager.eNoticeEvent.Currnet_UpgradeClass).event_param.param = NoticeType.UPGRADE_CLASS;
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_SEASON_REWARD:
                {
                    Receive_SeasonReward recv = _packet as Receive_SeasonReward;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.SeaseonRewardSetting(recv);
                        }
                    }
                }
                break;
            // Local rename: a tooltip event is raised, then the stored nickname and the controller
            // label are updated.
            case WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGE:
                {
                    Receive_Hero_NickName_Change recv = _packet as Receive_Hero_NickName_Change;
                    if (recv != null)
                    {
                        EventManager.instance.CreateEventRegister(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.NameChangeSuccess).event_param.param = UI_PopupNameChange.NameChangeType.CHARACTER;

                        // UserInfo is updated first; LOBBY_SM_INFO later compares player list
                        // names against this value to skip the local hero.
                        NetworkData.UserInfo.instance.data.NickName = recv.wstrNewNickName;

                        WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();

                        if (null != localPlayer)
                        {
                            localPlayer.SetNickName(recv.wstrNewNickName);
                        }

                        // In the guild lobby the guild info is requested again so guild views pick
                        // up the new name.
                        if (E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType())
                        {
                            Request_Guild_Info info = new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO);
                            WorldMap_PacketManager.instance.SendPacket(info);
                        }
                    }
                }
                break;
            // Another player's rename changes only the label of its controller, if that player is
            // spawned.
            case WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGED:
                {
                    Receive_Hero_NickName_Changed recv = _packet as Receive_Hero_NickName_Changed;
                    if (recv != null)
                    {
                        if (dic_players.ContainsKey(recv.nObjectID))
                        {
                            WorldMap_PC_LobbyController character = dic_players[recv.nObjectID];
                            if (null != character)
                            {
                                character.SetNickName(recv.wstrNewNickName);
                            }
                        }

                        if (E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType())
                        {
                            Request_Guild_Info info = new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO);
                            WorldMap_PacketManager.instance.SendPacket(info);
                        }
                    }
                }
                break;
            // The weapon enchant level decides the shape effect shown on that player.
            case WorldMap_SM_Protocol.SM_HERO_SHAPEEFFECT_CHANGED:
                {
                    Receive_ChangeEnchantEffect recv = _packet as Receive_ChangeEnchantEffect;
                    if (recv != null)
                    {
                        ShapeffectChange(recv.nObjectID, recv.nWeaponEnchantLevel);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_BATTLEPOWER_INFO:
                {
                    Receive_Hero_BattlePower_Info recv = _packet as Receive_Hero_BattlePower_Info;
                    if (recv != null)
                    {
                        NetworkData.UserInfo.instance.SetBattlePower((float)recv.battle_power);
                    }
                }
                break;
            // The three buff packets act only on the local controller: a full list, one added
            // buff, or one buff ended by id.
            case WorldMap_SM_Protocol.SM_HERO_BUFF_INFO:
                {
                    Receive_Hero_Buff_Info recv = _packet as Receive_Hero_Buff_Info;
                    if (recv == null)
                    {
                        return;
                    }

                    WorldMap_PC_LobbyController character = GetLocalPlayerController();
                    if (null != character)
                    {
                        character.AddBuff(recv.lst_buffInfo);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_BUFF:
                {
                    Receive_Hero_Buff recv = _packet as Receive_Hero_Buff;
                    if (recv == null)
                    {
                        return;
                    }

                    WorldMap_PC_LobbyController character = GetLocalPlayerController();
                    if (null != character)
                    {
                        character.AddBuff(recv.buffInfo);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_BUFF_DEL:
                {
                    Receive_Hero_Buff_Del recv = _packet as Receive_Hero_Buff_Del;
                    if (recv == null)
                    {
                        return;
                    }

                    WorldMap_PC_LobbyController character = GetLocalPlayerController();
                    if (null != character)
                    {
                        character.EndBuff(recv.buffID);
                    }
                }
                break;
            // Only the first recv.count entries of listBuffs are added, each as a special event
            // buff.
            case WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_INFOS:
                {
                    Receive_Hero_SpecialBuff_Infos recv = _packet as Receive_Hero_SpecialBuff_Infos;
                    if (recv != null)
                    {
                        for (int i = 0; i < recv.count; i++)
                        {
                            if (null != SupportManager.instance)
                            {
                                SupportManager.instance.AddSpecialEventBuff(recv.listBuffs[i]);
                            }
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_ADD:
                {
                    Receive_Hero_SpecialBuff_Add recv = _packet as Receive_Hero_SpecialBuff_Add;
                    if (recv != null && null != SupportManager.instance)
                    {
                        SupportManager.instance.AddSpecialEventBuff(recv.info);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_DEL:
                {
                    Receive_Hero_SpecialBuff_Delete recv = _packet as Receive_Hero_SpecialBuff_Delete;
                    if (recv != null && null != SupportManager.instance)
                    {
                        SupportManager.instance.EndSpecialEventBuff(recv.buffId);
                    }
                }
                break;

            // Direct cast; the leaving player's controller and nickname entry are removed in
            // LeaveOutLobby.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPLEAVE:
                {
                    LeaveOutLobby((Receive_Leave)_packet);
                }
                break;
            // Movement for a remote player; moves for the local user are dropped in
            // SetPlayerMovePacket.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPMOVE:
                {
                    SetPlayerMovePacket(_packet);
                }
                break;
            // Warps are routed to the local player's warp handler or a remote player's packet
            // handler.
            case WorldMap_SM_Protocol.SM_HERO_WARP:
                {
                    SetPlayerLobbyWarpPacket(_packet);
                }
                break;
            // Starts the warp coroutine first. DungeonInOut then runs at once, before the
            // coroutine's 1.5 second wait, so dungeon flags are set before the disconnect.
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_PORTALWARP:
                {
                    Receive_PortalWarp portalWarp = _packet as Receive_PortalWarp;

                    if (portalWarp == null)
                    {
                        return;
                    }

                    RegionWarp(portalWarp);

                    // Reached through the static instance, which is this component while the scene
                    // is live.
                    instance.DungeonInOut(portalWarp);
                }
                break;
            // Region warps only start the coroutine; there is no dungeon bookkeeping on this path.
            case WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP:
                {
                    Receive_RegionWarp regionWarp = _packet as Receive_RegionWarp;

                    if (regionWarp != null)
                    {
                        RegionWarp(regionWarp);
                    }
                }
                break;
            

            // Direct casts in the party cases throw on a type mismatch, so their null checks only
            // guard against a null packet.
            case WorldMap_SM_Protocol.LOBBY_SM_PARTYINFO:
                {
                    Receive_PartyInfo recv = (Receive_PartyInfo)_packet;
                    if (recv != null)
                    {
                        UI_Party_mmo.instance.ReceivedPartyInfo(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_PARTYMEMBERENTER:
                {
                    Receive_Party_MemberEnter recv = (Receive_Party_MemberEnter)_packet;
                    if (recv != null && UI_Party_mmo.instance != null)
                    {
                        UI_Party_mmo.instance.ReceivedMemberEnter(recv);
                    }
                }
                break;
            // The key is checked against the local member. If the local member left, the whole
            // party view is reset with the leave reason; otherwise only that member is removed.
            // The host is updated in both cases.
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_LEAVE:
                {
                    Receive_Party_Leave_Lobby recv = (Receive_Party_Leave_Lobby)_packet;
                    if (recv != null && UI_Party_mmo.instance != null)
                    {
                        // The member key is widened to long for the comparison.
                        if (UI_Party_mmo.instance.IsLocalPlayer((long)recv.partyMemberKey))
                        {
                            UI_Party_mmo.instance.Reset_PartyMember((ePARTYLEAVE_TYPE)recv.reson);
                        }
                        else
                        {
                            UI_Party_mmo.instance.ReceivedMemberLeave(recv);
                        }

                        // newMasterKey is applied even when the local member has left.
                        UI_Party_mmo.instance.ChangePartyHost(recv.newMasterKey);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_MEMBER_CHECKIN:
                {
                    Receive_Party_Member_CheckIN recv = (Receive_Party_Member_CheckIN)_packet;
                    if (recv != null && UI_Party_mmo.instance != null)
                    {
                        UI_Party_mmo.instance.ReceivedMemberCheckIN(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_MEMBER_CHECKOUT:
                {
                    Receive_Party_Member_CheckOUT recv = (Receive_Party_Member_CheckOUT)_packet;
                    if (recv != null && UI_Party_mmo.instance != null)
                    {
                        UI_Party_mmo.instance.ReceivedMemberCheckOUT(recv);
                    }
                }
                break;
            // Channel change and list results go straight to the channel UI.
            case WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_CHANGE:
                {
                    Receive_Channel_Change recv = (Receive_Channel_Change)_packet;
                    if (recv != null)
                    {
                        UI_WorldMap_Channel.instance.ReceiveChannelChange(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_LIST:
                {
                    Receive_Channel_List recv = (Receive_Channel_List)_packet;
                    if (recv != null)
                    {
                        UI_WorldMap_Channel.instance.ReceiveChannelList(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_NOTIFY:
                {
                    Receive_Channel_Notify recv = (Receive_Channel_Notify)_packet;
                    if (recv != null)
                    {
                        // A channel notify is ignored unless both the channel UI and the mini map
                        // exist.
                        if (null == UI_WorldMap_Channel.instance || null == UI_WorldMiniMap.instance)
                            return;

                        UI_WorldMap_Channel.instance.SetCurrentChannelID((int)recv.currentChannelID);
                    }
                }
                break;
            // This protocol is accepted with no action, so it is not logged as unmatched.
            case WorldMap_SM_Protocol.LOBBY_SM_RESPONSE_UNPACKING_GACHYA:
                break;
            // Remote players get a level-up effect at once. For the local player ShowLevelUp adds
            // nothing, and the profile, support manager and SDK are updated with the new level.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_LEVELUP:
                {
                    Receive_Hero_Levelup recv = _packet as Receive_Hero_Levelup;
                    if (recv != null)
                    {
                        // ShowLevelUp skips the local player's effect; the local effect is played
                        // by LocalPlayerLevelUp.
                        ShowLevelUp(recv.objectID);
                        if (instance.GetLocalPlayerObjectID() == recv.objectID)
                        {
                            UpdateUserProfile();
                            // The controller still holds the old level here, so one is added; e.g.
                            // level 9 reports 10 to SupportManager and the SDK.
                            int curLevel = instance.GetLocalPlayerController().level + 1;
                            SupportManager.instance.OnLocalPlayerLevelUp(curLevel);
                            QuickSDKEventHandler.instance.UpdateRole(curLevel);
                        }
                    }
                }
                break;
            // Appearance change: the equipment array is rebuilt from the equipped items, costume
            // and costume-visibility flag, then the enchant effect is reapplied.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_CHANGESHAPE:
                {
                    Receive_Lobby_ChangeShape recv = _packet as Receive_Lobby_ChangeShape;
                    if (recv != null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "Receive Change Shape");

                        // GetCurrentCharEquipInfo decides between equipment and costume parts
                        // using nCostumeShow.
                        ChangePlayerParts(recv.objectID, CommonMethod.GetCurrentCharEquipInfo(recv.equip_items, recv.nCostume, recv.nCostumeShow));
                        ShapeffectChange(recv.objectID, recv.nWeaponEnchantLevel);
                    }
                }
                break;
            // Copies the first nCount entries of arrWayPoint into a list of int; a count of zero
            // gives an empty list.
            case WorldMap_SM_Protocol.LOBBY_SM_WAYPOINT_INFO:
                {
                    Receive_WayPointInfo recv = _packet as Receive_WayPointInfo;
                    if (recv != null)
                    {
                        List<int> tempList = new List<int>();
                        if (recv.nCount > 0)
                        {
                            for (int i = 0; i < recv.nCount; i++)
                            {
                                tempList.Add((int)recv.arrWayPoint[i]);
                            }
                        }

                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.WayPointInfoSetting(tempList);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_WAYPOINT_ARRIVE:
                {
                    Receive_WayPointArrive recv = _packet as Receive_WayPointArrive;
                    if (recv != null)
                    {
                        if(null != SupportManager.instance)
                        {
                            SupportManager.instance.AddWayPointInfo((int)recv.nWayPointIndex);
                        }
                    }
                }
                break;
            // Random boss appearance posts a chat message; the chat manager is used without null
            // checks.
            case WorldMap_SM_Protocol.LOBBY_SM_MAP_RANDOMBOSS_INFO:
                {
                    Receive_RANDOMBOSS_INFO recv = _packet as Receive_RANDOMBOSS_INFO;
                    if (recv != null)
                    {
                        ChatMessage pack = UI_Chatting.instance.chat_manager.CreateChatData_SystemRandomBoss_Show((int)recv.BossID);
                        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(pack);
                    }
                }
                break;
            // The quick-slot and item handlers all target the local controller found through
            // localUserObjectID, and all return when that id is not in dic_players, e.g. before
            // hero load info arrives.
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_QUICKSLOTINFO:
                {
                    Receive_QuickSlotInfo recv = _packet as Receive_QuickSlotInfo;
                    if (recv != null)
                    {
                        // Returns from PacketProcess; nothing after the switch is skipped.
                        if (false == dic_players.ContainsKey(localUserObjectID))
                            return;
                        
                        WorldMap_PC_LobbyController target = dic_players[localUserObjectID];
                        target.SetQuickSlot(recv);
                    }
                }
                break;

            case WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFO:
                {
                    Receive_Hero_Quickslot_Info recv = _packet as Receive_Hero_Quickslot_Info;

                    if( null != recv )
                    {
                        if (false == dic_players.ContainsKey(localUserObjectID))
                            return;

                        WorldMap_PC_LobbyController target = dic_players[localUserObjectID];
                        target.SetQuickSlot(recv.quickSlotInfo);
                    }
                }
                break;

            case WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFOS:
                {
                    Receive_Hero_Quickslot_Infos recv = _packet as Receive_Hero_Quickslot_Infos;

                    if( null != recv )
                    {
                        if (false == dic_players.ContainsKey(localUserObjectID))
                            return;

                        WorldMap_PC_LobbyController target = dic_players[localUserObjectID];
                        target.SetQuickSlot(recv);
                    }
                }
                break;

            case WorldMap_SM_Protocol.LOBBY_SM_ITEM_COUNTCHANGED:
                {
                    Receive_ItemCountChanged recv = _packet as Receive_ItemCountChanged;

                    if (recv != null)
                    {
                        if (false == dic_players.ContainsKey(localUserObjectID))
                            return;

                         WorldMap_PC_LobbyController target = dic_players[localUserObjectID];
                         target.SetConsumItemInfo(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_HERO_QUICKSLOTCHANGE:
                {
                    Receive_QuickSlot_Change recv = _packet as Receive_QuickSlot_Change;

                    if( null != recv )
                    {
                        if (false == dic_players.ContainsKey(localUserObjectID))
                            return;

                        WorldMap_PC_LobbyController target = dic_players[localUserObjectID];
                        target.ChangeConsumItemSlot(recv);
                    }
                }
                break;
            // Reward is claimed only for scroll-type quests, i.e. when IsScrollType is greater
            // than zero, and only if the quest guide already knows that quest.
            case WorldMap_SM_Protocol.SM_QUEST_COMPLETE_NOTIFY:
                {
                    Receive_Quest_Complete_Notify buf = _packet as Receive_Quest_Complete_Notify;
                    // Both conditions are checked in one test, so a null packet never reads
                    // IsScrollType.
                    if(buf != null && buf.IsScrollType > 0)
                    {
                        QuestInfo _info = QuestGuideManager.instance.GetCurrentQuestInfo((int)buf.CompleteQuestID);
                        if (_info != null)
                        {
                            QuestGuideManager.instance.Reward_Quest((int)buf.CompleteQuestID);
                        }
                    }
                }
                break;
            // The quest cases forward their packets only when QuestGuideManager exists.
            case WorldMap_SM_Protocol.SM_QUEST_INFO:
                {
                    Receive_Quest_Info quest = _packet as Receive_Quest_Info;
                    if (quest != null && QuestGuideManager.instance)
                    { 
                        QuestGuideManager.instance.ReveivedQuest_Set(quest);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_QUEST_PROGRESS:
                {
                    Receive_Quest_Progress quest = _packet as Receive_Quest_Progress;
                    if (quest != null && QuestGuideManager.instance != null)
                    {
                        QuestGuideManager.instance.ReveivedQuest_Progress(quest);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_QUEST_COMPLETE:
                {
                    Receive_Quest_Complete quest = _packet as Receive_Quest_Complete;
                    if (quest != null && QuestGuideManager.instance != null)
                    {
                        QuestGuideManager.instance.Received_QuestComplete(quest);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_QUEST_GRADE_CHANGE:
                {
                    Receive_Quest_Grade_Change quest = _packet as Receive_Quest_Grade_Change;
                    if (quest != null && QuestGuideManager.instance != null)
                    {
                        QuestGuideManager.instance.Received_GradeChange(quest);
                    }
                }
                break;
            // The achievement and daily quest cases reach the quest list UI only when it is open.
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_INFO:
                {
                    Receive_Achievement_Info recv = _packet as Receive_Achievement_Info;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {                        
                        UI_QuestListAll.instance.Reveived_Achievement_Info(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_REWARD:
                {
                    Receive_Achievement_Complete recv = _packet as Receive_Achievement_Complete;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.ShowGetItemList((int)recv.m_nAchievementID);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_ALL_COMPLETE:
                {
                    Receive_Achievement_All_Complete recv = _packet as Receive_Achievement_All_Complete;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.ShowGetItemList(recv.listAchievement);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_ALL_COMPLETE:
                {
                    Receive_Daily_Quest_All_Complete recv = _packet as Receive_Daily_Quest_All_Complete;
                    if (recv != null && UI_QuestListAll.instance != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.ShowGetItemList(recv.listDailyQuest);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_ACHIEVEMENT_CHANGE:
                {
                    Receive_Achievement_Change recv = _packet as Receive_Achievement_Change;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.Reveived_Achivement_Change(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_INFO:
                {
                    Receive_DailyQuest_Info recv = _packet as Receive_DailyQuest_Info;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.Reveived_DailyQuest_Info(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_REWARD:
                {
                    Receive_DailyQuest_Complete recv = _packet as Receive_DailyQuest_Complete;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.ShowGetItemList((int)recv.questID);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_DAILY_QUEST_CHANGE:
                {
                    Receive_DailyQuest_Change recv = _packet as Receive_DailyQuest_Change;
                    if (recv != null && UI_QuestListAll.instance != null)
                    {
                        UI_QuestListAll.instance.Reveived_DailyQuest_Change(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_QUEST_GIVEUP:
                {
                    Receive_Quest_GiveUp recv = _packet as Receive_Quest_GiveUp;
                    if (recv != null && QuestGuideManager.instance != null)
                    {
                        QuestGuideManager.instance.Received_QuestScroll_GiveUp(recv);
                    }
                }
                break;
            // Item use is reported both to character management and to the quest guide, which
            // handles scroll items.
            case WorldMap_SM_Protocol.LOBBY_SM_ITEM_USE:
                {
                    Receive_Item_Use recv = _packet as Receive_Item_Use;
                    if(recv != null)
                    {
                        UI_CharManagement.instance.Complete_UseItem(recv, false);
                        QuestGuideManager.instance.ReceivedQuest_ScrollItem(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_DELEGATE:
                {
                    Receive_Party_Delegate recv = _packet as Receive_Party_Delegate;
                    if(recv != null)
                    {
                        UI_Party_mmo.instance.SuccessMandate(recv.partyMemberKey);
                    }
                }
                break;
            // In-server invites identify the host by object id; out-of-server invites below
            // identify it by nickname and invite key.
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITE_INSERVER:
                {
                    Receive_Party_Invite_InServer recv = _packet as Receive_Party_Invite_InServer;
                    if (recv != null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_Invite_InServer : {0}" , recv.masterObjectID);

                        UI_Party_mmo.instance.MemberToJoinHost(recv.masterObjectID);
                    }
                }
                break;
            // The reply names the invitee by object id, so its nickname can only be resolved while
            // that player is spawned here; other replies are dropped.
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITEREPLY_INSERVER:
                {
                    Receive_Party_InviteReply_InServer recv = _packet as Receive_Party_InviteReply_InServer;
                    if( null != recv )
                    {
                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_InviteReply_InServer : {0}, {1}", recv.destObjectID, recv.reply);

                        // Unknown invitees are skipped silently.
                        if (dic_players.ContainsKey(recv.destObjectID))
                        {
                            string nickName = instance.dic_players[recv.destObjectID].nickName;
                            UI_Party_mmo.instance.PartyJoinSuccess(nickName, recv.reply);
                        }
                    }
                }
                break;
            // Out-of-server invites carry the nickname directly and need no spawned player.
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITE_OUTSERVER:
                {
                    Receive_Party_Invite_OutServer recv = _packet as Receive_Party_Invite_OutServer;
                    if (recv != null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_Invite_OutServer : {0}", recv.nickName);

                        UI_Party_mmo.instance.MemberToJoinHost(recv.nickName, recv.partyInviteKey);
                    }
                }
                break;
            case WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITEREPLY_OUTSERVER:
                {
                    Receive_Party_InviteReply_OutServer recv = _packet as Receive_Party_InviteReply_OutServer;
                    if (recv != null)
                    {
                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_InviteReply_OutServer : {0}, {1}", recv.nickName, recv.reply);

                        UI_Party_mmo.instance.PartyJoinSuccess(recv.nickName, recv.reply);
                    }
                }
                break;
            // The mail cases forward the packet as the event parameter under the UI_Mail feature;
            // a failed `as` cast passes null as the parameter.
            case WorldMap_SM_Protocol.SM_POST_RECEIVE:
                {
                    EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Reward_Packet_Received).event_param.param = _packet as Receive_Post_Receive;
                }
                break;
            case WorldMap_SM_Protocol.SM_POST_LIST:
                {
                    EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_List_Packet_Received).event_param.param = _packet as Receive_Post_List;
                }
                break;
            case WorldMap_SM_Protocol.SM_POST_READ:
                {
                    EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_Read_Packet_Received).event_param.param = _packet as Receive_Post_Read;
                }
                break;
            case WorldMap_SM_Protocol.SM_POST_DELETE:
                {
                    EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_Delete_Packet_Received).event_param.param = _packet as Receive_Post_Delete;
                }
                break;
            case WorldMap_SM_Protocol.SM_POST_SEND_MSG:
                {
                    EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_Send_Msg_Packet_Received).event_param.param = _packet as Receive_Post_Send_Msg;
                }
                break;              
            // The monster book packets are repackaged into ReciveCollectionBookInfo and raised on
            // the Inventory FSM state, each with its own SupportEventType.
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_INFO:
                {
                    Receive_MonsterBookInfo recv = _packet as Receive_MonsterBookInfo;
                    if (recv != null)
                    { 
                        UI_CollectionBook.ReciveCollectionBookInfo info = new UI_CollectionBook.ReciveCollectionBookInfo();
                        info.GiftCheck = recv.m_bGetGroupReward;
                        info.Count = recv.m_nCount;
                        info.monsterlst = recv.m_list;
                        EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_POPUP_SETTING);
                        _event.event_param.param = info;
                    }
                }
                break;
            // Level-up wraps the single updated book entry together with the equip and cost item
            // lists and their counts.
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_LEVELUP:
                {
                    Receive_MonsterBookLevelup recv = _packet as Receive_MonsterBookLevelup;
                    if (recv != null)
                    {
                        UI_CollectionBook.ReciveCollectionBookInfo info = new UI_CollectionBook.ReciveCollectionBookInfo();
                        info.monsterlst = new List<CSPACKET_MONSTERBOOKINFO>();
                        info.monsterlst.Add(recv.m_sBookInfo);
                        info.Count = recv.m_nCountEquips;
                        info.equipitemlst = recv.m_listEquips;
                        info.costCount = recv.m_nCountCosts;
                        info.costitemlst = recv.m_listCosts;
                        EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ATTEMPT_SETTING);
                        _event.event_param.param = info;
                    }
                }
                break;
            // Item use wraps the one updated entry with Count set to 0.
            case WorldMap_SM_Protocol.SM_MONSTERBOOK_ITEM_USE:
                {
                    Receive_MonsterBookItemUse recv = _packet as Receive_MonsterBookItemUse;
                    if (recv != null)
                    {
                        UI_CollectionBook.ReciveCollectionBookInfo info = new UI_CollectionBook.ReciveCollectionBookInfo();
                        info.monsterlst = new List<CSPACKET_MONSTERBOOKINFO>();
                        info.monsterlst.Add(recv.m_sInfo);
                        info.Count = 0;
                        EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ADD_SETTING);
                        _event.event_param.param = info;
                    }
                }
                break;
			// The group reward carries the group id and the wealth list.
			case WorldMap_SM_Protocol.SM_MONSTERBOOK_ACCEPT_GROUP_REWARD:
				{
					Receive_MonsterbookAcceptGroupReward recv = _packet as Receive_MonsterbookAcceptGroupReward;
					if (recv != null)
					{
						UI_CollectionBook.ReciveCollectionBookInfo info = new UI_CollectionBook.ReciveCollectionBookInfo();
						info.GroupId = (int)recv.m_nGroupID;
						info.wealthlst = recv.m_listWealths;
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_WEALTH_SETTING);
						_event.event_param.param = info;
					}
				}
				break;
			// The status window reply is used without a null check on UI_CharManagement.
			case WorldMap_SM_Protocol.SM_HERO_STATWINDOW_ALLINFOS:
				{
                    Receive_Hero_StatWindow_AllInfos recv = _packet as Receive_Hero_StatWindow_AllInfos;
					if (recv != null)
					{
						UI_CharManagement.instance.Complete_ShowStatusWindow(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_HERO_STAT_INFO:
				{
					Receive_Hero_Stat_Info recv = _packet as Receive_Hero_Stat_Info;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_Stat_Info_MMO(recv);
					}
				}
				break;
            case WorldMap_SM_Protocol.SM_HERO_STAT_RESET:
                {
                    Receive_Hero_Stat_Reset recv = _packet as Receive_Hero_Stat_Reset;
                    if (recv != null && UI_CharManagement.instance != null)
                    {
                        UI_CharManagement.instance.Complete_ChangeStat_MMO(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_HERO_STAT_SET:
                {
                    Receive_Hero_Stat_Set recv = _packet as Receive_Hero_Stat_Set;
                    if (recv != null && UI_CharManagement.instance != null)
                    {
                        UI_CharManagement.instance.Complete_ChangeStat_MMO(recv);
                    }
                }
                break;
            // The local hero's guild info is stored in GuildData and shown on the local
            // controller's guild label and mark.
            case WorldMap_SM_Protocol.SM_HERO_GUILD_INFO:
                {
                    Receive_HeroGuildInfo recv = _packet as Receive_HeroGuildInfo;
                    if (recv != null)
                    {
                        GuildData.SetData(recv);

                        WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if (null != localPlayer)
                        {
                            localPlayer.SetGuildInfo(recv.sInfo.wstrGuildName, recv.sInfo.nGuildMark);
                        }
                    }
                }
                break;
            // Guild info for another player updates that player's label if it is spawned.
            case WorldMap_SM_Protocol.SM_HERO_GUILD_INFO_FOR_OTHER:
                {
                    Receive_HeroGuildInfo_For_Other recv = _packet as Receive_HeroGuildInfo_For_Other;
                    if (recv != null)
                    {
                        WorldMap_PC_LobbyController targetPlayer = GetPlayerInfo(recv.sInfo.nObjectID);
                        if (targetPlayer != null)
                        {
                            targetPlayer.SetGuildInfo(recv.sInfo.wstrGuildName, recv.sInfo.nGuildMark);
                        }
                    }
                }
                break;
            // Leaving resets GuildData only for the local player, but clears the guild label of
            // any known player.
            case WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE:
                {
                    Receive_HeroGuild_Leave recv = _packet as Receive_HeroGuild_Leave;
                    if (recv != null)
                    {
                        if (GetLocalPlayerObjectID() == recv.objectID)
                        {
                            GuildData.Reset();
                        }

                        WorldMap_PC_LobbyController targetPlayer = GetPlayerInfo(recv.objectID);
                        if (null != targetPlayer)
                        {
                            targetPlayer.SetGuildInfo(string.Empty, 0);
                        }

                        // In the guild lobby, with the shortcut UI present, both guild currencies
                        // are set to zero.
                        if (E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType() && null != UI_Shortcut_MMO.instance)
                        {
                            NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, 0L);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.guild_seal, 0L);
                        }
                    }
                }
                break;
            // The friend cases mostly forward to SupportManager when it exists.
            case WorldMap_SM_Protocol.SM_FRIEND_INFO:
                {
                    Receive_FriendInfo recv = _packet as Receive_FriendInfo;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance )
                        {
                            SupportManager.instance.MMOFriendSuccess(recv);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_FRIEND_REQUEST:
                {
                    Receive_FriendRequest recv = _packet as Receive_FriendRequest;
                    if (recv != null)
                    {
                        if( null != SupportManager.instance )
                        {
                            SupportManager.instance.ApplySuccess(true);
                        }
                    }
                }
                break;
            // A friend request notice is passed to AlarmDataStting as a one-element list holding a
            // fixed code; SM_HERO_NEW_DATA_EXISTS uses the same code for pending friend requests.
            case WorldMap_SM_Protocol.SM_FRIEND_REQUEST_NOTIFY:
                {
                    Receive_FriendRequestNotify recv = _packet as Receive_FriendRequestNotify;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            List<int> tempList = new List<int>();
                            // The value is passed as given.
                            tempList.Add(65536);
                            SupportManager.instance.AlarmDataStting(tempList);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_FRIEND_ACCEPT:
                {
                    Receive_FriendAccept recv = _packet as Receive_FriendAccept;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.MMOApproveSuccess();
                        }
                    }
                }
                break;
            // Accept notices use a different fixed code in the same alarm list form.
            case WorldMap_SM_Protocol.SM_FRIEND_ACCEPT_NOTIFY:
                {
                    Receive_FriendAcceptNotify recv = _packet as Receive_FriendAcceptNotify;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            List<int> tempList = new List<int>();
                            tempList.Add(32768);
                            SupportManager.instance.AlarmDataStting(tempList);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_FRIEND_REJECT:
                {
                    Receive_FriendReject recv = _packet as Receive_FriendReject;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.RejectSuccess(null);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_FRIEND_DELETE:
                {
                    Receive_FriendDelete recv = _packet as Receive_FriendDelete;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.MMODeleteFriendSuccess();
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_FRIEND_DELETE_NOTIFY:
                {
                    Receive_FriendDeleteNotify recv = _packet as Receive_FriendDeleteNotify;
                    if (recv != null)
                    {
                    }
                }
                break;
            // Only the first search result is shown, and only when nCountFriends is above zero.
            case WorldMap_SM_Protocol.SM_FRIEND_FIND:
                {
                    Receive_FriendFind recv = _packet as Receive_FriendFind;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance )
                        {
                            // An empty result produces no call.
                            if (recv.nCountFriends > 0)
                            {
                                SupportManager.instance.FriendFindSuccess(recv.m_list[0].nickName, (int)recv.m_list[0].nCharacter, (int)recv.m_list[0].nCharacterLevel);
                            }
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_FRIEND_RECOMMEND_INFO:
                {
                    Receive_RecommendFriendInfo recv = _packet as Receive_RecommendFriendInfo;
                    if (recv != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.RecommendFriendSuccess(recv);
                        }
                    }
                }
                break;
            // Stores the server's pending-request flag, then refreshes the friends notice so the
            // badge matches it.
            case WorldMap_SM_Protocol.SM_FRIEND_REQUEST_INFO:
                {
                    Receive_FriendRequestInfo recv = _packet as Receive_FriendRequestInfo;
                    if (recv != null)
                    {
                        SupportManager.instance.SetFriendRequestsExistFromServer(recv.bExist);

                        NoticeManager.instance.RefreshNotice(NoticeType.FRIENDS);
                    }
                }
                break;
            // The party member info, help and HP cases forward directly to the party UI.
            case WorldMap_SM_Protocol.SM_PARTY_MEMBERINFO:
                {
                    Receive_PartyMemberInfo recv = _packet as Receive_PartyMemberInfo;
                    if (recv != null)
                    {
                        UI_Party_mmo.instance.UpdatePartyMemberInfo(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_PARTY_HELP:
                {
                    Receive_PartyCalled recv = _packet as Receive_PartyCalled;
                    if (recv != null && UI_Party_mmo.instance != null)
                    {
                        UI_Party_mmo.instance.GoToPartyMember_Called(recv.info.partyUserKey);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_PARTY_MEMBER_HP_CHANGED:
                {
                    Receive_Party_Member_HP_Changed recv = _packet as Receive_Party_Member_HP_Changed;
                    if (recv != null && UI_Party_mmo.instance != null)
                    {
                        UI_Party_mmo.instance.Received_MemeberHP(recv);
                    }
                }
                break;
            // The board list is applied only when the party list panel is open.
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_LIST:
                {
                    Receive_Party_Board_List recv = _packet as Receive_Party_Board_List;
                    if( null != recv )
                    {
                        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
                        if( null != partyList )
                        {
                            partyList.Received_PartyList(recv);
                        }
                    }
                }
                break;
            // An insert must not be lost while the panel is closed, so the panel is opened,
            // fetched and hidden before the insert is applied.
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_INSERT:
                {
                    Receive_Party_Board_Insert recv = _packet as Receive_Party_Board_Insert;
                    if( null != recv )
                    {
                        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
                        // After OpenPartyList the panel is fetched again and used without a null
                        // check.
                        if (null == partyList)
                        {
                            UI_WorldMap.instance.OpenPartyList();
                            partyList = UI_WorldMap.instance.GetPartyList();
                            partyList.SetVisible(false);
                        }
                        partyList.Received_PartyInsert(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_DELETE:
                {
                    Receive_Party_Board_Delete recv = _packet as Receive_Party_Board_Delete;
                    if( null != recv )
                    {
                        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
                        if (null != partyList)
                        {
                            partyList.Received_PartyDelete(recv);
                        }
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_PARTY_BOARD_SUBSCRIBE:
                {
                    Receive_Party_Board_Subscribe recv = _packet as Receive_Party_Board_Subscribe;
                    if( null != recv )
                    {
                        UI_PartyList partyList = UI_WorldMap.instance.GetPartyList();
                        if (null != partyList)
                        {
                            partyList.Received_PartySubscribe(recv);
                        }
                    }
                }
                break;
			// The equipment cases hand their results to character management, and some also set
			// currency totals.
			case WorldMap_SM_Protocol.SM_EQUIPITEM_SET_CHANGE:
				{
					Receive_EquipItem_Set_Change recv = _packet as Receive_EquipItem_Set_Change;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_EquipSet_Change_MMO(recv);
					}
				}
				break;
			// The equip effect on the local player is switched off before Complete_Equip and back
			// on after it; outside the inventory a tooltip and an equip sound also play.
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_EQUIP :
				{
					Receive_Equip_Equip recv = _packet as Receive_Equip_Equip;
					if (recv != null)
					{
                        // The local controller is looked up once and reused for both effect
                        // toggles.
                        WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if(null != localPlayer)
                        {
                            localPlayer.Display_ChangeEquipFX(false);
                        }

						UI_CharManagement.instance.Complete_Equip(recv);
						EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.ChangeToHighLevelItem);
                        if(null != localPlayer)
                        {
                            localPlayer.Display_ChangeEquipFX(true);
                        }
                        
                        // The tooltip and sound appear only when the inventory screen is not open.
                        if (UI_CharManagement.instance.IsInventory == false)
                        {
                            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_EquipItem"));
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_EQUIP_AUTO, false));
                        }						
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_EQUIPITEM_UNEQUIP :
				{
					Receive_EquipItem_UnEquip recv = _packet as Receive_EquipItem_UnEquip;
					if (recv != null)
					{
						UI_CharManagement.instance.Complete_UnEquip(recv);
						EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)InGameManager.InGameEvent.ChangeToHighLevelItem);						
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_AUTOEQUIP :
				{
					Receive_Equip_AutoEquip recv = _packet as Receive_Equip_AutoEquip;
					if (recv != null)
					{
						UI_CharManagement.instance.Complete_AutoEquip_MMO(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_COSTUME_SETTING_CHANGE :
				{
					Receive_Inven_Costume_Setting_Change recv = _packet as Receive_Inven_Costume_Setting_Change;
					if (recv != null)
					{
						UI_CharManagement.instance.Complete_ShowCostume(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_ITEMLOCK:
				{
					Receive_Inven_Equip_ItemLock recv = _packet as Receive_Inven_Equip_ItemLock;
					if (recv != null && UI_CharManagement.instance != null)
					{	
						UI_CharManagement.instance.RefreshLockState(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_DISASSEMBLE:
				{
					Receive_Inven_Equip_Disassemble recv = _packet as Receive_Inven_Equip_Disassemble;
					if (recv != null)
					{	
                        SupportManager.instance.OnDisassembleItemListPacketReceived(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTOREBOX_LIST:
				{					
					Receive_Inven_Equip_RestoreBox_List recv = _packet as Receive_Inven_Equip_RestoreBox_List;
					if (recv != null)
					{
                        SupportManager.instance.OnRestoreItemListPacketReceived(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTORE:
				{
					Receive_Inven_Equip_Restore recv = _packet as Receive_Inven_Equip_Restore;
					if (recv != null)
					{
                        SupportManager.instance.OnRestoreItemPacketReceived(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_INFO:
				{
					Receive_Inven_Equip_Info recv = _packet as Receive_Inven_Equip_Info;
					if (recv != null)
					{
						GameItem.instance.InitEquipItemList(recv.m_list);
					}
				}
				break;
			// Sell, level-up, upgrade and count-item handlers set gold to the server's final total
			// rather than adding a delta, so a repeated packet gives the same value.
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_SELLITEM:
				{
					Receive_Inven_Equip_SellItem recv = _packet as Receive_Inven_Equip_SellItem;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							// The final total is cast to long for SetGoods.
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.final_gold);
						}
						if (UI_CharManagement.instance != null)
						{
							UI_CharManagement.instance.Complete_SellItem_MMO(recv);
						}
					}
				}
				break;
			// Same pattern: final gold from the nested info block, then the UI result.
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_LEVELUP:
				{
					Receive_Inven_Equip_LevelUp recv = _packet as Receive_Inven_Equip_LevelUp;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.info.final_gold);
						}
						if (UI_CharManagement.instance != null)
						{
							UI_CharManagement.instance.Complete_ReinforceItem_MMO(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_UPGRADE:
				{
					Receive_Inven_Equip_Upgrade recv = _packet as Receive_Inven_Equip_Upgrade;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.info.final_gold);
						}
						if (UI_CharManagement.instance != null)
						{
							UI_CharManagement.instance.Complete_CombineEquipItem_MMO(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_MOUNT:
				{
					Receive_Inven_Equip_Jewel_Mount recv = _packet as Receive_Inven_Equip_Jewel_Mount;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_EquipGem_MMO(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_UNMOUNT:
				{
					Receive_Inven_Equip_Jewel_UnMount recv = _packet as Receive_Inven_Equip_Jewel_UnMount;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_RemoveGem_MMO(recv);
					}
				}
				break;
			// Option change and slot purchase set the Crystal balance from final_cash_green.
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_OPTION_CHANGE:
				{
					Receive_Inven_Equip_Option_Change recv = _packet as Receive_Inven_Equip_Option_Change;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, (long)recv.info.final_cash_green);
						}
						if (UI_CharManagement.instance != null)
						{							
							UI_CharManagement.instance.Complete_ChangeRandomOption_MMO(recv);
						}
					}
				}
				break;
			// Slot purchase sets the new max inventory size, refreshes the inventory when it is
			// open, and raises UPDATE_INVEN_SIZE when the storage view is open.
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_BUYSLOT:
				{
					Receive_Inven_Equip_BuySlot recv = _packet as Receive_Inven_Equip_BuySlot;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, (long)recv.info.final_cash_green);
						}
						// The new maximum comes from the server and is not computed on the client.
						GameItem.instance.SetMaxInvenSize(recv.info.final_invenSlot_qty);
						if (UI_CharManagement.instance.IsInventory)
						{
							UI_CharManagement.instance.Complete_ExpendInven();
						}

						// The storage screen refreshes through an event rather than a direct call.
						if (SupportManager.instance != null)
						{
							if (SupportManager.instance.IsStorage)
							{
								EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.UPDATE_INVEN_SIZE);
							}
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_EQUIP_ENCHANT:
				{
					Receive_Inven_Equip_Enchant recv = _packet as Receive_Inven_Equip_Enchant;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_EnchantItem_MMO(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND:
				{
					Receive_Inven_Item_Transcend recv = _packet as Receive_Inven_Item_Transcend;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_TranscendenceItem_MMO(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND_ENCHANT:
				{
					Receive_Inven_Item_Transcend_Enchant recv = _packet as Receive_Inven_Item_Transcend_Enchant;
					if (recv != null && UI_CharManagement.instance != null)
					{
						UI_CharManagement.instance.Complete_TranscendenceItem_Enchant_MMO(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_COUNT_INFO:
				{
					Receive_Inven_Count_Info recv = _packet as Receive_Inven_Count_Info;
					if (recv != null)
					{
						GameItem.instance.InitCostItemList(recv.item_info);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_COUNT_SELLITEM:
				{
					Receive_Inven_Count_SellItem recv = _packet as Receive_Inven_Count_SellItem;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.info.final_gold);
						}
						if (UI_CharManagement.instance != null)
						{
							UI_CharManagement.instance.Complete_SellCostItem_MMO(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_COUNT_UPGRADEITEM_COMBINE:
				{
					Receive_Inven_Count_UpgradeItem_Combine recv = _packet as Receive_Inven_Count_UpgradeItem_Combine;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.info.final_gold);
						}
						if (UI_CharManagement.instance != null)
						{
							UI_CharManagement.instance.Complete_UpgradeCostItem_MMO(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_COUNT_USE:
				{
					Receive_Inven_Count_Use recv = _packet as Receive_Inven_Count_Use;
					if (recv != null)
					{
                        UI_CharManagement.instance.Complete_UseItem(recv, true);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_INFO:
				{
					Receive_Inven_SkillBook_Info recv = _packet as Receive_Inven_SkillBook_Info;
					if (recv != null)
					{
						GameItem.instance.InitSkillBookList(recv.list);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_SELLITEM:
				{
					Receive_Inven_SkillBook_SellItem recv = _packet as Receive_Inven_SkillBook_SellItem;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.final_gold);
						}
						if (UI_CharManagement.instance != null)
						{
							UI_CharManagement.instance.Complete_SellSkillSecretBook_MMO(recv);
						}
						if (UI_SkillManagement.instance != null)
						{
							UI_SkillManagement.instance.Complete_SellSkillSecretBook_MMO(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_EQUIPITEM:
				{
					Receive_Inven_SkillBook_EquipItem recv = _packet as Receive_Inven_SkillBook_EquipItem;
					if (recv != null && UI_SkillManagement.instance != null)
					{
						UI_SkillManagement.instance.Complete_EquipSkillSecretBook_MMO(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_UNEQUIPITEM:
				{
					Receive_Inven_SkillBook_UnEquipItem recv = _packet as Receive_Inven_SkillBook_UnEquipItem;
					if (recv != null && UI_SkillManagement.instance != null)
					{
						UI_SkillManagement.instance.Complete_UnEquipSkillSecretBook_MMO(recv);
					}
				}
				break;
			// Full skill state: skill list, selected skills, action buttons and the bought,
			// current and max skill points, in that order.
			case WorldMap_SM_Protocol.SM_SKILL_INFO:
				{
					Receive_Skill_Info recv = _packet as Receive_Skill_Info;
					if (recv != null && NetworkData.UserInfo.instance != null)
					{
						NetworkData.UserInfo.instance.InitCharacter_Skill(recv.listSkill, false);
						NetworkData.UserInfo.instance.InitCharacter_SelectSkill(recv.select_skill);
						CommonMethod.UpdateActionButtons(recv.select_skill);
						NetworkData.UserInfo.instance.UpdateUnitData_BuySkillPoint((int)recv.buy_skill_point);
						NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)recv.cur_skill_point);
						NetworkData.UserInfo.instance.UpdateUnitData_MaxSkillPoint((int)recv.max_skill_point);
					}
				}
				break;
			// Updates the skill entry and point count; type 0 completes a skill improvement and
			// type 1 a rune improvement in the skill UI.
			case WorldMap_SM_Protocol.SM_SKILL_LEVELUP:
				{
					Receive_Skill_LevelUp recv = _packet as Receive_Skill_LevelUp;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.UpdateCharacter_Skill(recv.skill_info, false);
							NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)recv.skill_point);
						}
						if (UI_SkillManagement.instance != null)
						{
							// Any other type updates the data but refreshes no UI.
							if (recv.type == 0)
							{
								UI_SkillManagement.instance.Complete_ImproveSkill();
							}
							else if (recv.type == 1)
							{
								UI_SkillManagement.instance.Complete_ImproveRune();
							}
						}
					}
				}
				break;
			// Skill reset: all three currencies and the point totals are set. Type 0 is a partial
			// reset that updates only listSkill[0]; type 1 replaces the whole skill list.
			case WorldMap_SM_Protocol.SM_SKILL_POINT_INIT:
				{
					Receive_Skill_Point_Init recv = _packet as Receive_Skill_Point_Init;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.gold);
							NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, (long)recv.cash_green);
							NetworkData.UserInfo.instance.SetGoods(WealthType.Cash, (long)recv.cash_red);
						}
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)recv.cur_skill_point);
							NetworkData.UserInfo.instance.UpdateUnitData_MaxSkillPoint((int)recv.max_skill_point);
						}
						// Type 0 reads index 0, so it needs at least one entry in listSkill.
						if (recv.type == 0)
						{
							if (NetworkData.UserInfo.instance != null)
							{
								NetworkData.UserInfo.instance.UpdateCharacter_Skill((recv.listSkill)[0], false);
							}
							if (UI_SkillManagement.instance != null)
							{
								UI_SkillManagement.instance.Complete_ResetPartSkill();
							}
						}
						else if (recv.type == 1)
						{
							if (NetworkData.UserInfo.instance != null)
							{
								NetworkData.UserInfo.instance.InitCharacter_Skill(recv.listSkill, false);
							}
							if (UI_SkillManagement.instance != null)
							{
								UI_SkillManagement.instance.Complete_ResetAllSkill();
							}
						}
					}
				}
				break;
			// Point purchase: currencies, bought, current and max points, then the UI completion.
			case WorldMap_SM_Protocol.SM_SKILL_POINT_BUY:
				{
					Receive_Skill_Point_Buy recv = _packet as Receive_Skill_Point_Buy;
					if (recv != null)
					{
						if (NetworkData.UserInfo.instance != null)
						{
							NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)recv.gold);
							NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, (long)recv.cash_green);
							NetworkData.UserInfo.instance.SetGoods(WealthType.Cash, (long)recv.cash_red);
						}
						NetworkData.UserInfo.instance.UpdateUnitData_BuySkillPoint((int)recv.buy_skill_point);
						NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)recv.cur_skill_point);
						NetworkData.UserInfo.instance.UpdateUnitData_MaxSkillPoint((int)recv.max_skill_point);
						if (UI_SkillManagement.instance != null)
						{
							UI_SkillManagement.instance.Complete_BuyPoint();
						}
					}
				}
				break;
			// Selected-skill changes apply only when the packet's object id matches the local
			// controller.
			case WorldMap_SM_Protocol.SM_SKILL_CHANGE:
				{
					Receive_Skill_Change recv = _packet as Receive_Skill_Change;
					if(recv != null)
					{
						// Compared with Equals on the controller's objectID.
						if(GetLocalPlayerController().objectID.Equals(recv.nObjectId))
						{
							GetLocalPlayerController().ClearSpecialSkillGauge(recv.m_nSelectSkill);
						
							if (NetworkData.UserInfo.instance != null)
							{
								NetworkData.UserInfo.instance.InitCharacter_SelectSkill(recv.m_nSelectSkill);
							}

							if (UI_SkillManagement.instance != null)
							{
								UI_SkillManagement.instance.Complete_EquipSkills();
							}
						}
					}
				}
				break;
			// wealth_id is cast straight to WealthType, so the server's ids must match that enum's
			// values.
			case WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO:
				{
					Receive_Hero_Wealth_Info recv = _packet as Receive_Hero_Wealth_Info;
					if (recv != null && NetworkData.UserInfo.instance != null)
					{
						NetworkData.UserInfo.instance.SetGoods((WealthType)recv.wealth_id, (long)recv.final_value);
					}
				}
				break;
            // Point-style wealth carries both a current and a final value.
            case WorldMap_SM_Protocol.SM_HERO_WEALTH_POINT_INFO:
                {
                    Receive_Hero_Wealth_Point_Info recv = _packet as Receive_Hero_Wealth_Point_Info;
                    if (recv != null && NetworkData.UserInfo.instance != null)
                    {
                        NetworkData.UserInfo.instance.SetGoodsPoint((WealthType)recv.wealth_id, (int)recv.cur_value, (int)recv.final_value);
                    }
                }
                break;
			case WorldMap_SM_Protocol.SM_INVEN_GACHA_BOX_OPEN:
				{					
					Receive_OpenGacha recv = _packet as Receive_OpenGacha;
					if (null != recv)
					{
						GameItem.instance.OpenGacha(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_INVEN_MMO_BUYSLOT:
				{
					Receive_GachaInventorySlot_Open recv = _packet as Receive_GachaInventorySlot_Open;
					if(null != recv)
					{
						GameItem.instance.OpenSlot(recv);
					}
				}
				break;
			// Keepalive is answered at once with CM_SYS_KEEPALIVE; with no reply the server may
			// treat the client as gone.
			case WorldMap_SM_Protocol.SM_SYS_KEEPALIVE:
				{
					Receive_KEEPALIVE recv = (Receive_KEEPALIVE)_packet;
					if( null != recv )
					{
						Request_KeepAlive recvKeepAlive = new Request_KeepAlive(WorldMap_CM_Protocol.CM_SYS_KEEPALIVE);
                        WorldMap_PacketManager.instance.SendPacket(recvKeepAlive);
					}
				}
				break;
			// Direct cast. Only nResult 0 logs the account out through the SDK.
			case WorldMap_SM_Protocol.SM_ACCOUNT_WITHDRAWAL:
			{
				Receive_Account_Withdrawal recv = (Receive_Account_Withdrawal)_packet;
				if(recv != null && recv.nResult == 0)
				{
					quicksdk.QuickSDK.getInstance().logout();
				}
			}
			break;
			// The auction cases raise a World event whose id names the operation and whose
			// parameter is the packet.
			case WorldMap_SM_Protocol.SM_AUCTION_REGISTER:
				{
					Receive_AuctionRegister recv = _packet as Receive_AuctionRegister;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_RegisterSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_REREGISTER:
				{
					Receive_AuctionReRegister recv = _packet as Receive_AuctionReRegister;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_ReRegisterSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_UNREGISTER:
				{
					Receive_AuctionUnRegister recv = _packet as Receive_AuctionUnRegister;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_UnRegisterSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_SEARCH:
				{
					Receive_AuctionSearch recv = _packet as Receive_AuctionSearch;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_SearchCategorySuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_SEARCH_BYNICK:
				{
					Receive_AuctionSearchByNick recv = _packet as Receive_AuctionSearchByNick;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_SearchByNickNameSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SELL:
				{
					Receive_AuctionSearchMineSell recv = _packet as Receive_AuctionSearchMineSell;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_SearchMineSellSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SOLD:
				{
					Receive_AuctionSearchMineSold recv = _packet as Receive_AuctionSearchMineSold;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_SearchMineSoldSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_BUY:
				{
					Receive_AuctionBuy recv = _packet as Receive_AuctionBuy;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_BuyItemSuccess);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AUCTION_SETTLEUP:
				{
					Receive_AuctionSettleup recv = _packet as Receive_AuctionSettleup;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eEventType.EventType_World, (int)EventManager.eEventNetWork.Market_SoldItemSucess);
						_event.event_param.param = recv;
					}
				}
				break;
			// Item making raises events on the normal make-item UI object, one for limits and one
			// for success.
			case WorldMap_SM_Protocol.SM_MAKE_ITEM_LIMIT_INFO:
				{
					Receive_MakeItemLimitInfo recv = _packet as Receive_MakeItemLimitInfo;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.MAKEITEM_QUANTITY);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_MAKE_ITEM:
				{
					Receive_MakeItem recv = _packet as Receive_MakeItem;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EVENT_OBJECT.UI_NORMALMAKEITEM, (int)EVENT_OBJECT_ID.ITEM_MAKE_SUCCESS);
						_event.event_param.param = recv;
					}
				}
				break;
			// Free battle info goes to SupportManager, the reward to the PVP FSM state, and event
			// time to a notice.
			case WorldMap_SM_Protocol.SM_FREEBATTLE_INFO:
				{
					Receive_FreeBattle_Info Receive = _packet as Receive_FreeBattle_Info;
					if (Receive != null)
					{
						if (null != SupportManager.instance)
						{
							SupportManager.instance.PvpOpenSuccess(Receive);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_FREEBATTLE_REWARD:
				{
					Receive_FreeBattle_Reward recv = _packet as Receive_FreeBattle_Reward;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.PVP, (int)PVPEvent.PACKET_REWARD);
						_event.event_param.param = recv;
					}
				}
				break;
            case WorldMap_SM_Protocol.SM_FREEBATTLE_EVENTTIME:
                {
                    Receive_FreeBattle_EventTime recv = _packet as Receive_FreeBattle_EventTime;
                    if (recv != null && null != SupportManager.instance )
                    {
                        SupportManager.instance.OnPvpEventTimeNotice(recv.isEventTime);
                    }
                }
                break;
            // The warehouse cases raise an EventTable id per operation with the packet as its
            // parameter.
            case WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNTITEM_QTY_CHANGED:
				{
					Receive_Awarehouse_CountItem_Qty_Changed recv = _packet as Receive_Awarehouse_CountItem_Qty_Changed;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_ITEM_CONSUME);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_ITEM_INFO:
				{
					Receive_Awarehouse_Item_Info Receive = _packet as Receive_Awarehouse_Item_Info;
					if (Receive != null)
					{
						if (null != SupportManager.instance)
						{
							SupportManager.instance.StorageOpenSuccess(Receive);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_SLOT_BUY:
				{
					Receive_Awarehouse_Slot_Buy recv = _packet as Receive_Awarehouse_Slot_Buy;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_SLOT_BUY);
						_event.event_param.param = recv;
					}
				}
				break;			
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_KEEP:
				{
					Receive_Awarehouse_Gold_Keep recv = _packet as Receive_Awarehouse_Gold_Keep;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_GOLD_KEEP);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_TAKE:
				{
					Receive_Awarehouse_Gold_Take recv = _packet as Receive_Awarehouse_Gold_Take;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_GOLD_TAKE);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_KEEP:
				{
					Receive_Awarehouse_Equip_Keep recv = _packet as Receive_Awarehouse_Equip_Keep;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_EQUIP_KEEP);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_TAKE:
				{
					Receive_Awarehouse_Equip_Take recv = _packet as Receive_Awarehouse_Equip_Take;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_EQUIP_TAKE);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_KEEP:
				{
					Receive_Awarehouse_Count_Keep recv = _packet as Receive_Awarehouse_Count_Keep;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_ITEM_KEEP);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_TAKE:
				{
					Receive_Awarehouse_Count_Take recv = _packet as Receive_Awarehouse_Count_Take;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_ITEM_TAKE);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_KEEP:
				{
					Receive_Awarehouse_SkillBook_Keep recv = _packet as Receive_Awarehouse_SkillBook_Keep;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_SKILLBOOK_KEEP);
						_event.event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_TAKE:
				{
					Receive_Awarehouse_SkillBook_Take recv = _packet as Receive_Awarehouse_SkillBook_Take;
					if(recv != null)
					{
						EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventTable.ID.RECV_SKILLBOOK_TAKE);
						_event.event_param.param = recv;
					}
				}
				break;
            // With the costume shop open, the typed packet goes to one event id pair; otherwise
            // the raw packet goes to another. The ids are passed as literal numbers.
            case WorldMap_SM_Protocol.SM_SHOP_BUY:
                {
                    // SupportManager is used without a null check here.
                    if (SupportManager.instance.ISCostumeShop )
                    {
                        Receive_Shop_Buy recv = _packet as Receive_Shop_Buy;
                        if( null != recv )
                        {
                            EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>(29, 181);
                            _event.event_param.param = recv;
                        }
                    }
                    else
                    {
                        EventManager.instance.CreateEventRegister(12, 16).event_param.param = _packet;
                    }
                }
                break;
            // Pre-check and mission results are forwarded as raw packets under their own literal
            // event ids.
            case WorldMap_SM_Protocol.SM_SHOP_BUY_PRE_CHECK:
				{
					EventManager.instance.CreateEventRegister(12, 17).event_param.param = _packet;
				}
				break;
			case WorldMap_SM_Protocol.SM_SHOP_MISSION_COMPLETE:
				{
					EventManager.instance.CreateEventRegister(12, 18).event_param.param = _packet;
				}
				break;
            // PacketProcessResult dispatches by the protocol's enum name, so callbacks registered
            // under "SM_SHOP_ALLINFOS" receive this packet.
            case WorldMap_SM_Protocol.SM_SHOP_ALLINFOS:
                {
                    PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_SHOP_ALLINFOS.ToString(), _packet);
                }
                break;
            // Only marks the store shortcut dirty; no packet data is read.
            case WorldMap_SM_Protocol.SM_SHOP_REFILLTICKET_CANUSE:
                {
                    if(null != UI_Shortcut_MMO.instance )
                    {
                        UI_Shortcut_MMO.instance.SetDirty_Store(true);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_SHOP_COSTUME_INFOS:
                {
                    Receive_Shop_Costume_Infos Receive = _packet as Receive_Shop_Costume_Infos;
                    if (Receive != null)
                    {
                        if (null != SupportManager.instance)
                        {
                            SupportManager.instance.CostumeShopOpenSuccess(Receive);
                        }
                    }
                }
                break;
			// Direct cast, unlike most neighbouring cases.
			case WorldMap_SM_Protocol.SM_SHOP_MISSIONPACKAGE_INFO_CHANGE:
				{
					Receive_Shop_MissionPackage_Info_Change recv = (Receive_Shop_MissionPackage_Info_Change)_packet;
					if (recv != null)
					{
						if (null != SupportManager.instance )
						{
							SupportManager.instance.MissionPackageInfoSetting(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE:
				{
					PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE.ToString(), _packet);
				}
				break;
			case WorldMap_SM_Protocol.SM_SHOP_INAPP_COMPLETE:
				{
					PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_SHOP_INAPP_COMPLETE.ToString(), _packet);
				}
				break;
			case WorldMap_SM_Protocol.SM_SHOP_PPURCHASELIMIT_INIT:
				{
					Receive_Shop_PPurchaseLimit_Init recv = _packet as Receive_Shop_PPurchaseLimit_Init;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(12, 25).event_param.param = recv;						
					}
				}
				break;
			// The event board cases pass their packets to CommonMethod helpers that raise the
			// matching UI events.
			case WorldMap_SM_Protocol.SM_EVENT_TABLE_INFO:
				{
					Receive_Event_TableInfo recv = _packet as Receive_Event_TableInfo;
					if(recv != null)
					{						
						CommonMethod.CreateTableEventBoard(recv);
					}
				}
				break;
			// Info is applied first, then the first-update close event is raised.
			case WorldMap_SM_Protocol.SM_EVENT_INFO:
				{
					Receive_Event_Info recv = _packet as Receive_Event_Info;
					if(recv != null)
					{						
						CommonMethod.CreateEventBoard_UpdateInfo(recv);
						CommonMethod.CreateEventCloseFirstUpdate();
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_EVENT_MISSION_CHANGE_INFO:
				{
					Receive_Event_ChangeInfo recv = _packet as Receive_Event_ChangeInfo;
					if(recv != null)
					{
						CommonMethod.CreateEventBoard_ChangeInfo(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_EVENT_COMPLETE:
				{
					Receive_Event_Complete recv = _packet as Receive_Event_Complete;
					if(recv != null)
					{
						CommonMethod.CreateEventBoard_CompleteInfo(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_EVENT_SERVERKILL_INFO:
				{
					Receive_Event_Serverkill_Info recv = _packet as Receive_Event_Serverkill_Info;
					if(recv != null)
					{
						CommonMethod.CreateEventBoard_ServerKill_Info(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_EVENT_ROULETTE_PLAY:
				{
					Receive_Event_Roulette_Play recv = _packet as Receive_Event_Roulette_Play;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister((int)eEventViewID.EventPanel, (int)eEventPanel_ID.EventBoard_Roulette_ApplyResult).event_param.param = recv;
					}
				}
				break;
            case WorldMap_SM_Protocol.SM_EVENT_ROULETTE_POINT_BUYITEM:
                {
                    Receive_Event_Roulette_Point_BuyItem recv = _packet as Receive_Event_Roulette_Point_BuyItem;
                    if (recv != null)
                    {
                        EventManager.instance.CreateEventRegister((int)eEventViewID.EventPanel, (int)eEventPanel_ID.EventBoard_Roulette_BuyItem).event_param.param = recv;
                    }
                }
                break;
			// Builds the alarm list from two flags, each mapped to a fixed code; neither flag
			// gives an empty list, which is still passed on.
			case WorldMap_SM_Protocol.SM_HERO_NEW_DATA_EXISTS:
				{
					Receive_HeroNewDataExists recv = _packet as Receive_HeroNewDataExists;
					if(recv != null)
					{
						List<int> tempList = new List<int>();
						if(recv.bPostExists)
						{
							tempList.Add(16384);
						}
						if(recv.bFriendRequestExists)
						{
							tempList.Add(65536);
						}
						SupportManager.instance.AlarmDataStting(tempList);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_HERO_NEW_POST_EXISTS:
				{
					Receive_HeroNewPostExists recv = _packet as Receive_HeroNewPostExists;
					if(recv != null)
					{
						SupportManager.instance.NewMailSetting(recv.bPostExists);
					}
				}
				break;
			// Accepted with no action.
			case WorldMap_SM_Protocol.SM_HERO_NEW_FRIENDREQUEST_EXISTS:
				{
					Receive_HeroNewFriendExists recv = _packet as Receive_HeroNewFriendExists;
					
					if(recv != null)
					{
									
					}
				}
				break;

			// Hot-time buffs are registered one at a time on the user info buff controller,
			// whether one or many arrive; with no UI or buff controller they are dropped.
			case WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFO:
				{
					Receive_HotTimeInfo recv = _packet as Receive_HotTimeInfo;
					if(recv != null)
					{
						if(null != UI_UserInfo_mmo.instance )
						{
							if (null != UI_UserInfo_mmo.instance.buffCon )
							{
								UI_UserInfo_mmo.instance.buffCon.RegisterHotTimeBuff(recv.info);
							}
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFOS :
				{
					Receive_HotTimeInfos recv = _packet as Receive_HotTimeInfos;
					if(recv != null)
					{
						if(null != UI_UserInfo_mmo.instance )
						{
							if (null != UI_UserInfo_mmo.instance.buffCon )
							{
								for(int i = 0; i < recv.infos.Count; i++ )
								{
									UI_UserInfo_mmo.instance.buffCon.RegisterHotTimeBuff(recv.infos[i]);
								}
							}
						}
					}
				}
				break;
			// HP changes apply to the local controller through UpdateUserProfile.
			case WorldMap_SM_Protocol.SM_HERO_HPCHANGED:
				{
					Receive_Hero_HPChange recv = _packet as Receive_Hero_HPChange;
                    if (recv != null)
                    {
                        UpdateUserProfile((int)recv.hp, (int)recv.maxHp);
                    }
				}
				break;
			// Speed changes apply to any spawned player.
			case WorldMap_SM_Protocol.SM_HERO_SPEEDCHANGED:
				{
					Receive_Hero_SpeedChange recv = _packet as Receive_Hero_SpeedChange;
					if (recv != null && dic_players.ContainsKey(recv.objectID))
					{
						dic_players[recv.objectID].UpdateMoveSpeed(recv.moveSpeed);
					}
				}
				break;
			// eventindex is 1-based and the survey arrays are 0-based, so index 1 writes slot 0;
			// an eventindex of 0 would give -1 and throw.
			case WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFO:
				{ 
					Receive_EventButton recv = _packet as Receive_EventButton;
					if(recv != null)
					{
						// The flag and URL arrays are written before the shortcut UI is updated.
						CommonMethod.Survey_bool[recv.info.eventindex - 1] = recv.info.bActive;
						CommonMethod.Survey_str[recv.info.eventindex - 1] = recv.info.strURL;

						if (null != UI_Shortcut_MMO.instance )
						{
							UI_Shortcut_MMO.instance.SetSurvey(recv.info.eventindex - 1, recv.info.bActive);
						}
					}
				}
				break;
			// Same mapping for a list, with the shortcut updated entry by entry.
			case WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFOS:
				{
					Receive_EventButtons recv = _packet as Receive_EventButtons;
					if(recv != null)
					{
						for(int i = 0; i < recv.infos.Count; i++ )
						{
							CommonMethod.Survey_bool[recv.infos[i].eventindex - 1] = recv.infos[i].bActive;
							CommonMethod.Survey_str[recv.infos[i].eventindex - 1] = recv.infos[i].strURL;

							if (null != UI_Shortcut_MMO.instance )
							{
								UI_Shortcut_MMO.instance.SetSurvey(recv.infos[i].eventindex - 1, recv.infos[i].bActive);
							}
						}
					}
				}
				break;
			// Both push cases cast nPushAgreement straight to EntryManager.PushSetting.
			case WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_INFO:
				{
					Receive_Account_Push_Info recv = (Receive_Account_Push_Info)_packet;
					if(recv != null)
					{
						EntryManager.instance.SetPushSetting((EntryManager.PushSetting)recv.nPushAgreement);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_AGREEMENT:
				{
					Receive_Account_Push_Agreement recv = (Receive_Account_Push_Agreement)_packet;
					if(recv != null)
					{
						EntryManager.instance.SetPushSetting((EntryManager.PushSetting)recv.nPushAgreement);
					}
				}
				break;
			// Opens the detail popup; if that request came from the friends view, the flag is
			// cleared and the friend button restored.
			case WorldMap_SM_Protocol.SM_HERO_OTHER_HERO_INFO:
				{
					Receive_HeroOtherHeroInfo recv = _packet as Receive_HeroOtherHeroInfo;
					if(recv != null)
                    {
                        CommonMethod.CreateEventOpenPopupUserInfoDetail(recv);

                        // The flag is reset before FriendButtonOn so the next popup does not
                        // repeat it.
                        if (SupportManager.instance.sendShowOtherFriend == true)
                        {
                            SupportManager.instance.sendShowOtherFriend = false;
                            SupportManager.instance.FriendButtonOn();
                        }
                    }
				}
				break;
			// Two fixed wealth ids select the stat-point or skill-point notice; any other id is
			// ignored.
			case WorldMap_SM_Protocol.SM_HERO_NEW_POINT:
				{
					Receive_HeroNewPoint recv = _packet as Receive_HeroNewPoint;
					if(recv != null)
					{
						// Compared as given.
						if(recv.wealth_id == 50000007)
						{
							SupportManager.instance.SetNoticeStatPoint(true);
						}
						else if(recv.wealth_id == 50000004)
						{
							SupportManager.instance.SetNoticeSkillPoint(true);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_TITLE_INFO:
				{
					Receive_TitleInfo recv = _packet as Receive_TitleInfo;
					if (recv != null)
					{
						SupportManager.instance.TitleOpenSuccess(recv);
					}
				}
				break;
			// For the local player, NickTitleData and the open title UI are updated; then the
			// label of whichever player changed, local or remote, is updated.
			case WorldMap_SM_Protocol.SM_TITLE_CHANGE:
				{
                    Receive_TitleChange recv = _packet as Receive_TitleChange;
                    if (recv != null)
                    {
                        if (CheckLocalPlayer(recv.objectID))
                        {
                            // A title_id of 0 means unequip, so the UI is told to unequip
                            // NickTitleData.equip_id as read before EquipTitle runs.
                            if (recv.title_id == 0)
                            {
                                // The title UI is touched only while it is open, according to
                                // IsNickNameTitle.
                                if (SupportManager.instance.IsNickNameTitle)
                                {
                                    UI_NickNameTitle.instance.SetUnEquip(NickTitleData.equip_id);
                                }

                                NickTitleData.EquipTitle(recv);                                    
                            }
                            else
                            {                                  
                                NickTitleData.EquipTitle(recv);

                                if (SupportManager.instance.IsNickNameTitle)
                                {
                                    UI_NickNameTitle.instance.SetEquip((int)recv.title_id);
                                }
                            }
                        }

                        // Runs for every sender, so other players' title labels update too.
                        WorldMap_PC_LobbyController lobbyCharacter = GetPlayerInfo(recv.objectID);
                        if( null != lobbyCharacter )
                        {
                            lobbyCharacter.SetNickTitle((int)recv.title_id);
                        }
                    }
				}
				break;
            // Vehicle info, level-up and upgrade update this lobby's vehicleManager.
            case WorldMap_SM_Protocol.SM_VEHICLE_INFO:
                {
                    Receive_VehicleInfo recv = _packet as Receive_VehicleInfo;
                    if (recv != null)
                    {
                        instance.vehicleManager.UpdateVehicleInfo(recv);
                    }
                }
                break;

            // After summoning, the local player's vehicle id is set only when it has none (0) and
            // the manager holds at most one vehicle, so the first summoned vehicle becomes active
            // by itself.
            case WorldMap_SM_Protocol.SM_VEHICLE_SUMMON:
                {
                    Receive_Vehicle_Summon recv = _packet as Receive_Vehicle_Summon;
                    if (recv != null)
                    {
                        SupportManager.instance.OpenVehicleInfo((int)recv.vehicleInfo.id);
                        instance.vehicleManager.UpdateItemInfo(recv.vehicleInfo, false);

                        WorldMap_PC_LobbyController character = WorldMapLobby.instance.GetLocalPlayerController();

                        // Example: a first summon leaves the count at 1 with vehicleID 0, so the
                        // new id is assigned; a second vehicle leaves the choice unchanged.
                        if (character != null && character.vehicleID == 0 && instance.vehicleManager.GetVehicleCount() <= 1)
                        {
                            character.SetVehicleID((int)recv.vehicleInfo.id);
                        }
                    }
                }
                break;

            case WorldMap_SM_Protocol.SM_VEHICLE_LEVELUP:
                {
                    Receive_Vehicle_LevelUp recv = _packet as Receive_Vehicle_LevelUp;
                    if (recv != null)
                    {
                        instance.vehicleManager.LevelUp(recv.vehicleInfo);
                    }
                }
                break;

            case WorldMap_SM_Protocol.SM_VEHICLE_UPGRADE:
                {
                    Receive_Vehicle_Upgrade recv = _packet as Receive_Vehicle_Upgrade;
                    if (recv != null)
                    {
                        SupportManager.instance.OpenVehicleInfo((int)recv.vehicleInfo.id);
                        instance.vehicleManager.Upgrade(recv.vehicleInfo);
                    }
                }
                break;

            // Vehicle change goes through GlobalUtil's manager and is skipped when that is null.
            case WorldMap_SM_Protocol.SM_VEHICLE_CHANGE:
                {
                    Receive_Vehicle_Change recv = _packet as Receive_Vehicle_Change;
                    if (recv != null && GlobalUtil.GetVehicleManager() != null)
                    {
                        GlobalUtil.GetVehicleManager().Change(recv);
                    }
                }
                break;

            // Get-on and get-off apply to any spawned player by object id.
            case WorldMap_SM_Protocol.SM_VEHICLE_GETON:
                {
                    Receive_Vehicle_GetOn recv = _packet as Receive_Vehicle_GetOn;
                    if (recv != null && dic_players.ContainsKey(recv.objectID))
                    {
                        dic_players[recv.objectID].SetVehicle((int)recv.vehicleID);
                    }
                }
                break;

            case WorldMap_SM_Protocol.SM_VEHICLE_GETOFF:
                {
                    Receive_Vehicle_GetOff recv = _packet as Receive_Vehicle_GetOff;
                    if (recv != null && dic_players.ContainsKey(recv.objectID))
                    {
                        dic_players[recv.objectID].ReleaseVehicle();
                    }
                }
                break;
			// New title data is stored first; the title UI refreshes only while open.
			case WorldMap_SM_Protocol.SM_TITLE_GET_NOTIFY:
				{
					Receive_TitleGetNotify recv = _packet as Receive_TitleGetNotify;
                    if (recv != null)
                    {
                        NickTitleData.SetTitleData(recv);

                        if (SupportManager.instance.IsNickNameTitle)
                        {
                            UI_NickNameTitle.instance.UpdateNickNameTitleData();
                        }
                    }
				}
				break;
			// Direct cast; opens the dungeon sign board with the raid id and remaining open time
			// in seconds, as a float.
			case WorldMap_SM_Protocol.SM_PORTAL_RAID_INFO:
				{
					Receive_Raid_Info recv = (Receive_Raid_Info)_packet;
					if(recv != null)
					{
                        UI_WorldMap.instance.OpenDungeonSignBoard((int)recv.raid_id, (float)recv.remain_open_time);
					}
				}
				break;
			// Party-move questions go to the alarm UI when it exists.
			case WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_ASK:
				{
					Receive_PortalWarp_PartyMove_Ask recv = _packet as Receive_PortalWarp_PartyMove_Ask;
					if(recv != null && UI_PartyMove_Alarm.instance != null)
					{
						UI_PartyMove_Alarm.instance.Received_PartyMove_Ask(recv);
					}
				}
				break;
			// Each reply marks that member's slot finished; a reply of 0 also starts the reject
			// alarm with a 2 second value.
			case WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_REPLY:
				{
					Receive_PortalWarp_PartyMove_Reply recv = _packet as Receive_PortalWarp_PartyMove_Reply;
					if(recv != null)
					{
						if(recv != null && UI_PartyMove_AnswerBox.instance != null)
						{
							UI_PartyMove_AnswerBox.instance.SetStatus_Slot(recv.objectID, eSLOT_STATUS.FINISH, recv.reply);
						}

						// Only reply 0 triggers the reject path.
						if(recv.reply == 0 && UI_PartyMove_Alarm.instance != null)
						{
							UI_PartyMove_Alarm.instance.Received_Reject(2.0f);
						}
					}
				}
				break;
			// Timeout resets both party-move UIs and shows a timeout tooltip, but only when both
			// exist.
			case WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_TIMEOUT:
				{
					Receive_PortalWarp_PartyMove_Timeout recv = _packet as Receive_PortalWarp_PartyMove_Timeout;
					if(recv != null && UI_PartyMove_Alarm.instance != null && UI_PartyMove_AnswerBox.instance != null)
					{
						UI_PartyMove_Alarm.instance.ResetAlarm();
						UI_PartyMove_AnswerBox.instance.Reset_Slot();

						string strText = CommonMethod.GetLocalText("IDS_Party_Msg_TimeOut");
						CommonMethod.CreateEventOpenTooltip(strText);
					}
				}
				break;
			// Guild results are mostly raised as GuildManager events carrying the packet.
			case WorldMap_SM_Protocol.SM_GUILD_AUTHORITY:
				{
					Receive_Guild_Authority recv = (Receive_Guild_Authority)_packet;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultMandate).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_DELETE:
				{
					Receive_Guild_Bookmark_Delete recv = _packet as Receive_Guild_Bookmark_Delete;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultUnRegisterEnjoySearchButton).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_LIST:
				{
					Receive_Guild_Bookmark_List recv = _packet as Receive_Guild_Bookmark_List;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultBookmarkGuildList).event_param.param = recv.m_listBookmark;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_REGIST:
				{
					Receive_Guild_Bookmark_Regist recv = _packet as Receive_Guild_Bookmark_Regist;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultRegisterEnjoySearchButton).event_param.param = recv;
					}
				}
				break;
			// SM_GUILD_CHANGE_UNIT shares this case and is cast to Receive_Guild_Dismiss; a packet
			// of another type makes the cast null and the case does nothing.
			case WorldMap_SM_Protocol.SM_GUILD_CHANGE_UNIT:
			case WorldMap_SM_Protocol.SM_GUILD_DISMISS:
				{
					Receive_Guild_Dismiss recv = _packet as Receive_Guild_Dismiss;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultDemotion).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_ENTITLE:
				{
					Receive_Guild_Entitle recv = _packet as Receive_Guild_Entitle;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultPromotion).event_param.param = recv;
					}
				}
				break;
			// Guild info is stored in GuildData, handed to callbacks registered for
			// "SM_GUILD_INFO", then raised as the ResultGuildInfo event.
			case WorldMap_SM_Protocol.SM_GUILD_INFO:
				{
					Receive_Guild_Info recv = _packet as Receive_Guild_Info;
					if(recv != null)
					{
						GuildData.SetData(new RES_GuildInfoDataContainer(recv));

                        // Callbacks registered by the guild raid open and unlock cases below
                        // receive this reply.
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), recv);

						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.ResultGuildInfo).event_param.param = recv;						
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_INFO_MODIFY:
				{
					Receive_Guild_Info_Modify recv = _packet as Receive_Guild_Info_Modify;
					if(recv != null)
					{
						GuildData.SetData(recv);

						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultSaveGuildInfo).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT:
				{
					Receive_Guild_Injection_Unit recv = _packet as Receive_Guild_Injection_Unit;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT:
				{
					Receive_Guild_Level_Up_Unit recv = _packet as Receive_Guild_Level_Up_Unit;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL:
				{
					Receive_Guild_Member_Approval recv = _packet as Receive_Guild_Member_Approval;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultApproveGuildJoin).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO:
				{
					Receive_Guild_Member_Approval_Info recv = _packet as Receive_Guild_Member_Approval_Info;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO:
				{
					Receive_Guild_Member_Approval_Myinfo recv = _packet as Receive_Guild_Member_Approval_Myinfo;
					if(recv != null)
					{
						GuildData.SetData(recv);
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE:
				{
					Receive_Guild_Member_Approval_Myinfo_Delete recv = _packet as Receive_Guild_Member_Approval_Myinfo_Delete;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultReqCancelJoinGuild).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_EXILE:
				{
					Receive_Guild_Member_Exile recv = _packet as Receive_Guild_Member_Exile;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultDeportation).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_NOT_APPROVAL:
				{
					Receive_Guild_Member_Not_Approval recv = _packet as Receive_Guild_Member_Not_Approval;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultRejectGuildJoin).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_A:
				{
					Receive_Guild_Member_Regist_A recv = _packet as Receive_Guild_Member_Regist_A;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultReqJoinGuild_A).event_param.param = recv;
					
						WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if ( null != localPlayer )
						{
							localPlayer.SetGuildInfo(recv.m_GuildDetailInfo.name, recv.m_GuildDetailInfo.markId);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_M:
				{
					Receive_Guild_Member_Regist_M recv = _packet as Receive_Guild_Member_Regist_M;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultReqJoinGuild_M).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_UNREGIST:
				{
					Receive_Guild_Member_Unregist recv = _packet as Receive_Guild_Member_Unregist;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultGuildDropOut).event_param.param = recv;

						WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if ( null != localPlayer)
						{
							localPlayer.SetGuildInfo(string.Empty, 0);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO:
				{
					Receive_Guild_Opponent_Info recv = _packet as Receive_Guild_Opponent_Info;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultGuildInfo).event_param.param = recv;
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_REGIST:
				{
					Receive_Guild_Regist recv = _packet as Receive_Guild_Regist;
					if(recv != null)
					{
						NetworkData.UserInfo.instance.SetGoods((WealthType)recv.m_WealthInfo.wealthType, (long)recv.m_WealthInfo.amount);
                        GuildData.SetData(recv);

                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_REGIST.ToString(), recv);

						WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if ( null != localPlayer )
						{
							localPlayer.SetGuildInfo(recv.m_GuildDetailInfo.name, recv.m_GuildDetailInfo.markId);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_SEARCH:
				{
					Receive_Guild_Search recv = _packet as Receive_Guild_Search;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultSearchingGuild).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT:
				{
					Receive_Guild_Setting_Unit recv = _packet as Receive_Guild_Setting_Unit;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO:
				{
					Receive_Guild_Tower_Info recv = _packet as Receive_Guild_Tower_Info;
					if(recv != null)
					{
						GuildData.SetData(recv);
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT:
				{
					Receive_Guild_Unlock_Unit recv = _packet as Receive_Guild_Unlock_Unit;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_ABSENCE:
				{
					Receive_Guild_War_Absence recv = _packet as Receive_Guild_War_Absence;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultEnterWarButton).event_param.param = recv;
					}
				}
				break;				
			// After a war cancel the state is stored, callbacks notified, a fresh war status
			// requested, and a notice opened for the new war state.
			case WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL:
				{
					Receive_Guild_War_Cancel recv = _packet as Receive_Guild_War_Cancel;
					if(recv != null)
					{
						GuildData.SetData(recv);
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL.ToString(), recv);

						// Uses the Unity object's implicit bool to test that the packet manager
						// exists.
						if (WorldMap_PacketManager.instance)
						{
							Request_Guild_War_Status req = new Request_Guild_War_Status(WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS);
							WorldMap_PacketManager.instance.SendPacket(req);							
						}
						// A literal event id pair is raised with no parameter.
						EventManager.instance.CreateEventRegister(18, 0);
						CommonMethod.CreateEventOpenGuildWarNotice((int)recv.m_nGuildWarState);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT:
				{
					Receive_Guild_War_Battle_Result recv = _packet as Receive_Guild_War_Battle_Result;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START:									
				{
					Receive_Guild_War_Battle_Start recv = _packet as Receive_Guild_War_Battle_Start;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY:
				{
					Receive_Guild_War_Cheatkey recv = _packet as Receive_Guild_War_Cheatkey;
					if(recv != null)
					{
						GuildData.SetData(recv);
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY.ToString(), recv);

						EventManager.instance.CreateEventRegister((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_STATUS_CHANGED).event_param.param = recv;
					}
				
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_ENTRY:
				{
					Receive_Guild_War_Entry recv = _packet as Receive_Guild_War_Entry;
					if(recv != null)
					{
						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.MMO_ResultEnterWarButton).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION:
				{
					Receive_Guild_War_Participation recv = _packet as Receive_Guild_War_Participation;
					if(recv != null)
					{
						GuildData.SetData(recv);
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO:
				{
					Receive_Guild_War_Participation_Info recv = _packet as Receive_Guild_War_Participation_Info;
					if(recv != null)
					{
						GuildData.SetData(recv);
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT:
				{
					Receive_Guild_War_Result recv = _packet as Receive_Guild_War_Result;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT.ToString(), recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS:
				{
					Receive_Guild_War_Status recv = _packet as Receive_Guild_War_Status;
					if(recv != null)
					{
                        GuildData.SetData(recv);
                        LogMgr.Log(LogEnum.GuildLobby, "SM_GUILD_WAR_STATUS GuildWarState : " + ((GuildWarState)recv.m_GuildWarStatus.guildWarState).ToString());
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS.ToString(), recv);
						EventManager.instance.CreateEventRegister((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_STATUS_CHANGED).event_param.param = recv;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING:
				{
					Receive_Guild_War_Tower_Setting recv = _packet as Receive_Guild_War_Tower_Setting;
					if(recv != null)
					{
                        PacketProcessResult.RecvResult(WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING.ToString(), recv);
					}
				}
				break;
            // Direct cast. Like the cancel case: log the state, request war status, raise the same
            // literal event and open the war notice.
            case WorldMap_SM_Protocol.SM_GUILD_WAR_INFO:
                {
                    Receive_GuildWarInfo recv = (Receive_GuildWarInfo)_packet;
                    LogMgr.Log(LogEnum.GuildLobby, string.Format("SM_GUILD_WAR_INFO : {0}", recv.guild_war_state));

                    if (WorldMap_PacketManager.instance)
                    {                        
                        Request_Guild_War_Status req = new Request_Guild_War_Status(WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS);
                        WorldMap_PacketManager.instance.SendPacket(req);
                    }

                    EventManager.instance.CreateEventRegister(18, 0);
                    CommonMethod.CreateEventOpenGuildWarNotice(recv.guild_war_state);
                }
                break;
            // Fills the combat event parameter for a finished fight: is_start false, stars,
            // destroyed rate, attacker, defender and attack order.
            case WorldMap_SM_Protocol.SM_GUILD_WAR_USER_WIN_LOSE:
                {
					Receive_GuildWarUserWinLose recv = (Receive_GuildWarUserWinLose)_packet;

                    LogMgr.Log(LogEnum.Default, "SM_GUILD_WAR_USER_WIN_LOSE"); 
                   
                    if (recv != null)
                    {
                        // The registered event's parameter object is filled in place after
                        // registration.
                        EventParamGuildWarUserCombatStartEnd eventInfo = (EventParamGuildWarUserCombatStartEnd)EventManager.instance.CreateEventRegister<EventParamGuildWarUserCombatStartEnd>((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_USER_COMBAT_START_END).event_param;
                        eventInfo.is_start = false;
                        eventInfo.star = recv.stars;
                        eventInfo.destroyed_rate = recv.destroyed_rate;
                        eventInfo.attacker = recv.attacker_nick;
                        eventInfo.defender = recv.defender_nick;
                        eventInfo.attack_order = recv.m_nAttackNum;

                        LogMgr.Log(LogEnum.Default, "EventParamGuildWarUserCombatStartEnd : {0} {1} {2} {3} {4}", 
                            eventInfo.is_start,eventInfo.destroyed_rate,eventInfo.attacker,eventInfo.defender,eventInfo.star);
                    }
                }
                break;
            // Accepted with no action.
            case WorldMap_SM_Protocol.SM_GUILD_WAR_REGULAR_REPORT:
                break;
            // Same event for a fight starting: is_start true and only the two names are set.
            case WorldMap_SM_Protocol.SM_GUILD_WAR_USER_BATTLE_START:
                {
                    Receive_GuildWarUserBattleStart recv = (Receive_GuildWarUserBattleStart)_packet;
                    LogMgr.Log(LogEnum.Default, "SM_GUILD_WAR_USER_BATTLE_START");
                    
                    if (recv != null)
                    {
                        EventParamGuildWarUserCombatStartEnd eventInfo = (EventParamGuildWarUserCombatStartEnd)EventManager.instance.CreateEventRegister<EventParamGuildWarUserCombatStartEnd>((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_USER_COMBAT_START_END).event_param;
                        eventInfo.is_start = true;
                        eventInfo.attacker = recv.attacker;
                        eventInfo.defender = recv.defender;

                        LogMgr.Log(LogEnum.Default, "EventParamGuildWarUserCombatStartEnd : {0} {1} {2} {3}",  eventInfo.is_start,eventInfo.attacker,eventInfo.defender,eventInfo.star);
                    }
                }
                break;
            // Both attendance packets are wrapped in RES_GuildAttendDataContainer before the popup
            // opens; a failed cast passes null into the wrapper.
            case WorldMap_SM_Protocol.SM_GUILD_ATTENDANCE_INFO:
                {
                    CommonMethod.CreateEventOpenGuildAttendance(new RES_GuildAttendDataContainer(_packet as Receive_Guild_Attendance_Info));
                }
                break;
            case WorldMap_SM_Protocol.SM_GUILD_MEMBER_ATTENDANCE:
                {
                    CommonMethod.CreateEventOpenGuildAttendance(new RES_GuildAttendDataContainer(_packet as Receive_Guild_Member_Attendance));
                }
                break;
			// A null or mismatched packet counts as no pending approvals.
			case WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_EXISTINFO:
				{
					Receive_Guild_Member_Approval_Exist_Info recv = _packet as Receive_Guild_Member_Approval_Exist_Info;
					// The ternary gives false when the cast failed.
					GuildData.SetIsApproval(recv != null ? recv.bExistApprovalInfo : false);
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_DONATION:
				{
					Receive_Guild_Donation recv = (Receive_Guild_Donation)_packet;
					if(recv != null)
					{
						EventManager.Event _Event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)MMO.GLOBAL_EVENT.GUILD_SERVER, (int)MMO.MINOR50_EVENT.GUILD_DONATION);
						_Event.event_param.param = recv;
					}
				}
				break;
			// Rename: tooltip event, GuildData name, local label, then a SetGuildName event with
			// the new name.
			case WorldMap_SM_Protocol.SM_GUILD_NAME_CHANGE:
				{
					Receive_Guild_Name_Change recv = _packet as Receive_Guild_Name_Change;
					if(recv != null)
					{		
						EventManager.instance.CreateEventRegister(EventManager.EventType.TOOLTIP, (int)UI_Common.CommonEvent.NameChangeSuccess).event_param.param = UI_PopupNameChange.NameChangeType.GUILD;

						GuildData.SetGuildName(recv.wstrNewGuildName);						
						
						WorldMap_PC_LobbyController localPlayer = GetLocalPlayerController();
                        if ( null != localPlayer )
						{
							// The mark is passed as 0 here.
							localPlayer.SetGuildInfo(recv.wstrNewGuildName, 0);
						}

						EventManager.instance.CreateEventRegister(EventManager.eEventLocalObject.GuildManager, (int)UI_GuildManager.GuildEvent.SetGuildName).event_param.param = recv.wstrNewGuildName;
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_GUILD_RAID_INFO:
				{
					Receive_GuildRaidInfo recv = _packet as Receive_GuildRaidInfo;
					if(recv != null)
					{	
						UI_WorldMap.instance.OpenGuildRaidList(recv);
					}
				}
				break;
			// Opening a raid refreshes the raid UI and, in the guild lobby, re-requests guild info
			// and registers SetGuildWealth so the SM_GUILD_INFO reply updates guild currency.
			case WorldMap_SM_Protocol.SM_GUILD_RAID_OPEN:
				{
					Receive_GuildRaid_Open recv = _packet as Receive_GuildRaid_Open;
					if(recv != null)
					{						
						UI_WorldMap.instance.OpenGuildRaid(recv);

                        if (E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType())
						{
                            Request_Guild_Info info = new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO);
							WorldMap_PacketManager.instance.SendPacket(info);
                            
                            // Registered after the request is sent; the reply is handled on a
                            // later packet, so the callback is in place by then.
                            PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), SupportManager.instance.SetGuildWealth);
						}
					}
				}
				break;
			// Unlock follows the same refresh and callback pattern as open.
			case WorldMap_SM_Protocol.SM_GUILD_RAID_UNLOCK:
				{
					Receive_GuildRaid_Unlock recv = _packet as Receive_GuildRaid_Unlock;
					if(recv != null)
					{
						UI_WorldMap.instance.UnlockGuildRaid(recv);
						
						if (E_SceneType.GUILDLOBBY == GlobalUtil.GetApplicationLoaded_SceneType())
						{
                            Request_Guild_Info info = new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO);
							WorldMap_PacketManager.instance.SendPacket(info);

							PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), SupportManager.instance.SetGuildWealth);
						}
					}
				}
				break;
            // The reservation carries the raid server address; GuildRaidMove moves the client
            // there.
            case WorldMap_SM_Protocol.SM_GUILD_RAID_RESERVE:
                {
                    Receive_GuildRaid_Reserve recv = _packet as Receive_GuildRaid_Reserve;
                    if (recv != null )
                    {
                        instance.GuildRaidMove(recv);
                    }
                }
                break;
            // The rank cases use direct casts and pass results to the rank board, which is used
            // without null checks.
            case WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_LIST:
                {
                    Receive_Rank_Character_Battlepower_List recv = (Receive_Rank_Character_Battlepower_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_RankBattleCharacter(recv);
                    }
                }
                break;
            case  WorldMap_SM_Protocol.SM_RANK_CHARACTER_EXP_LIST:
                {
                    Receive_Rank_Character_Exp_List recv = (Receive_Rank_Character_Exp_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_RankExperienceCharacter(recv);
                    }
                }
                break;
            case  WorldMap_SM_Protocol.SM_RANK_GUILD_EXP_LIST:
                {
                    Receive_Rank_Guild_Exp_List recv = (Receive_Rank_Guild_Exp_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_GuildLevel(recv);
                    }
                }
                break;
            case  WorldMap_SM_Protocol.SM_RANK_GUILD_WAR_LIST:
                {
                    Receive_Rank_Guild_War_List recv = (Receive_Rank_Guild_War_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_GuildWar(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_ALL_LIST:
                {
                    Receive_Rank_Character_BattlePower_All_List recv = (Receive_Rank_Character_BattlePower_All_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResuilt_RankBattleAllCharacter(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_RANK_COMBAT_LIST:
                {
                    Receive_Rank_Combat_List recv = (Receive_Rank_Combat_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_RankPVPMain(recv);
                    }
                }
                    break;
            case WorldMap_SM_Protocol.SM_RANK_RAID_GROUP_LIST:
                {
                    Receive_Rank_Raid_Group_List recv = (Receive_Rank_Raid_Group_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_RankRaid(recv);
                    }
                }
                break;
            case WorldMap_SM_Protocol.SM_RANK_FREEBATTLE_LIST:
                {
                    Receive_Rank_Freebattle_List recv = (Receive_Rank_Freebattle_List)_packet;
                    if (recv != null)
                    {
                        UI_Rank_Board.instance.PacketResult_RankFreebattle(recv);
                    }
                }
                break;
            // Castle info opens the hunting ground through SupportManager.
            case WorldMap_SM_Protocol.SM_CASTLE_INFO:
				{
					Receive_CastleInfo recv = _packet as Receive_CastleInfo;
					if(recv != null)
					{
						SupportManager.instance.OpenCastleHuntingGround(recv);
					}
				}
				break;
			// The reward is delivered only if the hunting ground UI is currently available.
			case WorldMap_SM_Protocol.SM_CASTLE_REWARD:
				{
					Receive_CastleReward recv = _packet as Receive_CastleReward;
					if(recv != null)
					{
						UI_Castle_HuntingGround GetCastleGround = SupportManager.instance.GetCastleGround();
                        if ( null != GetCastleGround )
						{
							GetCastleGround.ReceiveReward(recv);
						}
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BASIC_INFO:
				{
					Receive_CastleAuctionBasicInfo recv = _packet as Receive_CastleAuctionBasicInfo;
					if(recv != null)
					{
						SupportManager.instance.OpenCastleAuction(recv);
					}
				}
				break;
			// Auction info, bid and give-up all refresh the open castle auction through
			// UpdateCastleAuctionItem.
			case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_INFO:
				{
					Receive_CastleAuctionInfo recv = _packet as Receive_CastleAuctionInfo;
					if(recv != null)
					{
						Debug.LogWarning("Auction Ranker Guild Count = " + recv.lst_auctionInfo.Count);
						SupportManager.instance.GetCastleAuction().UpdateCastleAuctionItem(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BID:
				{
					Receive_CastleAuctionBid recv = _packet as Receive_CastleAuctionBid;
					if(recv != null)
					{
						SupportManager.instance.GetCastleAuction().UpdateCastleAuctionItem(recv);
					}
				}
				break;
			case WorldMap_SM_Protocol.SM_CASTLE_AUCTION_GIVEUP:
				{
					Receive_CastleAuctionGiveup recv = _packet as Receive_CastleAuctionGiveup;
					if(recv != null)
					{
						SupportManager.instance.GetCastleAuction().UpdateCastleAuctionItem(recv);
					}
				}
				break;
			// The occupation winner updates castle titles on every spawned player in
			// UpdateCastleTitle.
			case WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_WINNER_INFO:
				{
					Receive_CastleOccupyWarWinnerInfo recv = _packet as Receive_CastleOccupyWarWinnerInfo;
					if(recv != null)
					{
						instance.UpdateCastleTitle(recv);
                        Debug.LogWarning(string.Format("Castle ID = {0}, Guild Name = {1}", recv.castleID, recv.guildName));
					}
				}
				break;
            // Coupon use shows a fixed localized confirmation and reads nothing from the packet.
            case WorldMap_SM_Protocol.SM_COUPON_USE:
                {
                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Coupon_Message"), CommonMethod.GetLocalText("IDS_Option_Coupon"));
                }
                break;
            // Unmatched protocols are logged and otherwise ignored.
            default:
                {
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : PacketProcess] No Match Protocol_{0}", _packet.protocol);
                }
                break;
        }
    }

    /// <summary>
    /// Removes one player: its nickname entry, its controller teardown, its GameObject, then its
    /// map entry. The nickname is read while the entry still exists, and unknown ids are ignored.
    /// </summary>
    public void LeaveOutLobby(Receive_Leave _packet)
    {
        if (!dic_players.ContainsKey(_packet.objectID))
        {
            return;
        }

        // The nickname entry is removed only if present, so a name claimed by another object id is
        // removed as well.
        if (dic_players_nick.ContainsKey(dic_players[_packet.objectID].nickName))
        {
            dic_players_nick.Remove(dic_players[_packet.objectID].nickName);
        }

        // The controller's own Destroy runs before the GameObject is scheduled for destruction.
        dic_players[_packet.objectID].Destroy();
        
        Destroy(dic_players[_packet.objectID].gameObject);

        // The entry is removed last, after every read of it is done.
        dic_players.Remove(_packet.objectID);
    }

    /// <summary>
    /// Removes every remote player, keeping the local one, then resets the nickname map to just the
    /// local name and id.
    /// </summary>
    public void DeleteAllOtherPlayer()
    {
        if (dic_players == null || dic_players.Count <= 0)
        {
            return;
        }

        // Keys are gathered first because DestroyOtherPlayer removes entries, and removing from a
        // Dictionary while enumerating it throws.
        List<uint> dummy = new List<uint>();
        WorldMap_PC_LobbyController scp = null;
        Dictionary<uint, WorldMap_PC_LobbyController>.Enumerator iter = dic_players.GetEnumerator();
        while (iter.MoveNext())
        {
            scp = iter.Current.Value;
            // Entries whose controller is null are not collected.
            if (scp != null && localUserObjectID != scp.objectID)
            {
                dummy.Add(iter.Current.Key);
            }
        }

        for (int i = 0; i < dummy.Count; i++)
        {
            DestroyOtherPlayer(dummy[i]);
        }

        // After clearing, the Add cannot hit a duplicate key.
        dic_players_nick.Clear();
        dic_players_nick.Add(localUserNickName, localUserObjectID);
    }

    /// <summary>
    /// Destroys one remote player and reports whether anything was removed. It returns false for an
    /// unknown id or the local player.
    /// </summary>
    public bool DestroyOtherPlayer(uint _objectID)
    {
        // The local user is never destroyed through this path.
        if (!dic_players.ContainsKey(_objectID) || dic_players[_objectID].localUser)
        {
            return false;
        }

        // The GameObject is cached before the map entry is nulled, so it can still be destroyed
        // afterwards.
        GameObject ClearPlayer = dic_players[_objectID].gameObject;

        dic_players[_objectID].Destroy();
        dic_players[_objectID] = null;
        
        Destroy(ClearPlayer);

        dic_players.Remove(_objectID);
        return true;
    }

    /// <summary>
    /// Destroys every NPC with a controller and removes those keys; entries holding null are left
    /// in the map.
    /// </summary>
    public void DeleteAllNPC()
    {
        // Keys are collected and removed after the loop, since removing during enumeration would
        // throw.
        List<int> removeKeys = new List<int>();
        NPC_LobbyController scp = null;
        Dictionary<int, NPC_LobbyController>.Enumerator iter = dic_npcs.GetEnumerator();
        while (iter.MoveNext())
        {
            scp = iter.Current.Value;
            if (scp != null)
            {
                scp.Destroy();
                Destroy(scp.gameObject);
                removeKeys.Add(iter.Current.Key);
            }
        }

        for (int i = 0; i < removeKeys.Count; i++)
        {
            dic_npcs.Remove(removeKeys[i]);
        }
    }

    /// <summary>
    /// Direct cast to Receive_Move; unknown ids are ignored.
    /// </summary>
    void SetPlayerMovePacket(ReceivePacket packet)
    {
        Receive_Move _move = (Receive_Move)packet;

        if (_move == null)
        {
            return;
        }

        if (!dic_players.ContainsKey(_move.objectID))
        {
            return;
        }

        // Movement packets for the local user are dropped.
        if (dic_players[_move.objectID].localUser)
        {
            return;
        }

        dic_players[_move.objectID].PacketProcess(_move);
    }

    /// <summary>
    /// A warp packet goes to the local controller's dedicated warp handler, or to a remote
    /// controller's general packet handler.
    /// </summary>
    void SetPlayerLobbyWarpPacket(ReceivePacket packet)
    {
        Receive_Move _move = (Receive_Move)packet;

        if (_move == null)
        {
            return;
        }

        if (!dic_players.ContainsKey(_move.objectID))
        {
            return;
        }

        // The local handler gets the original packet, not the cast.
        if (dic_players[_move.objectID].localUser)
        {
            dic_players[_move.objectID].Received_HeroWarpPacket(packet);
        }
        else
        {
            dic_players[_move.objectID].PacketProcess(_move);
        }
    }

    /// <summary>
    /// Spawns and registers one player. It returns early in the GUILD scene, for a known object id,
    /// or for a character id missing from the table; for the local user it also sets up the camera
    /// and HUD.
    /// </summary>
    void CreatePlayer(CSPACKET_LOBBY_HEROINFO playerInfo, bool localUser)
    {
        E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        // No player objects are created in the GUILD scene.
        if( E_SceneType.GUILD == sceneType )
        {
            return;
        }

        // Duplicate hero packets are ignored here, which keeps dic_players.Add below from
        // throwing.
        if (dic_players.ContainsKey(playerInfo.object_id))
        {
            return;
        }

        // The character table entry supplies the prefab path.
        TableDataBaseCharacter chardata = TableManager.instance.tableBaseCharacter.GetData((int)playerInfo.character);
        if (null == chardata)
        {
            return;
        }

        // The network variant is chosen by suffix; e.g. a path "Chars/Knight" becomes
        // "Chars/Knight_Network".
        string ChracterPrefabPath = string.Format("{0}_Network", chardata.outgameprefabPath);

        // GetPlayerPrefab returns null for character ids it does not list, and that null is passed
        // on.
        GameObject chrPrefab = GlobalUtil.CreateWorldMapUnit( GetPlayerPrefab((int)playerInfo.character), playerInfo, playersPool, startPoint,ChracterPrefabPath);
        chrPrefab.SetActive(true);

        PlayerParts unitPart = chrPrefab.GetComponent<PlayerParts>();

        // Without PlayerParts the method returns: the spawned object stays under the pool but is
        // never added to dic_players.
        if (unitPart == null)
        {
            return;
        }

        // Parts are set only when equipment data came with the packet.
        if (playerInfo.equip != null)
        {
            unitPart.InitCharacterParts(CommonMethod.GetCurrentCharEquipInfo(playerInfo.equip, playerInfo.costume, playerInfo.nCostumeShow), (int)playerInfo.character);
        }

        // The controller is initialized before it is registered, so the map holds only initialized
        // controllers.
        WorldMap_PC_LobbyController scp = chrPrefab.GetComponent<WorldMap_PC_LobbyController>();

        // The localUser flag given here is what GetLocalPlayerController and
        // GetLocalPlayerPosition search for.
        scp.Initialize(playerInfo, localUser);
        dic_players.Add(playerInfo.object_id, scp);

        // The first object registered under a nickname keeps it in the nickname map.
        if (!dic_players_nick.ContainsKey(playerInfo.nickName))
        {
            dic_players_nick.Add(playerInfo.nickName, playerInfo.object_id);
        }

        // Remote players need nothing more.
        if (!localUser)
        {
            return;
        }

        // The joystick and world map backgrounds are hidden once the local player exists.
        if( null != UI_Joystick.instance )
        {
            UI_Joystick.instance.SetVisible_BG(false);
        }
        

        if( null != UI_WorldMap.instance )
        {
            UI_WorldMap.instance.SetVisible_BG(false);
        }
        
        // The camera follows the local player through MainCameraManager or through the Camera_Test
        // component under this object.
        if (GlobalUtil.GetUseFreeCamera())
        {
            MainCameraManager.instance.SetCameraTarget(scp.transform);
        }
        else
        {
            // The camera is searched among this object's children.
            Camera_Test CacheCamera = gameObject.GetComponentInChildren<Camera_Test>();
            CacheCamera.Init(scp.transform);
        }

        TableDataBaseCharacter charaterdata = TableManager.instance.tableBaseCharacter.GetData((int)playerInfo.character);
        if (null == charaterdata)
        {
            return;
        }


        // The charge button icon comes from the character's charge attack id; the vehicle button
        // is then locked.
        UI_ButtonIcons.SetButtonIcon(E_BUTTONS.CHARGE, charaterdata.chargeAttackID);
        UI_Buttons.instance.SetVehicleLock();
    }      

    /// <summary>
    /// Maps the four known character ids to prefabs 0 to 3 in order; any other id gives null.
    /// </summary>
    GameObject GetPlayerPrefab(int _characterID)
    {
        switch (_characterID)
        {
            case 10101001:
                return prefabs[0];
            case 10102001:
                return prefabs[1];
            case 10103001:
                return prefabs[2];
            case 10104001:
                return prefabs[3];
            default:
                return null;
        }
    }

    /// <summary>
    /// Applies a full equipment change from a hero-equip packet; unknown ids are ignored and a
    /// missing PlayerParts is only logged.
    /// </summary>
    void ChangePlayerParts(Receive_HeroEquip _equipInfo)
    {
        if (!dic_players.ContainsKey(_equipInfo.equips.objectID))
        {
            return;
        }

        PlayerParts scp = dic_players[_equipInfo.equips.objectID].GetComponent<PlayerParts>();

        if (scp == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreatePlayer] Player Parts is Null");
            return;
        }

        scp.ChangeParts(_equipInfo.equips.equips);
    }

    /// <summary>
    /// Changes a single part slot to one item id on one player.
    /// </summary>
    void ChangePlayerParts(uint _playerID, int _partType, int _item_id)
    {
        if (!dic_players.ContainsKey(_playerID))
        {
            return;
        }

        PlayerParts scp = dic_players[_playerID].GetComponent<PlayerParts>();

        if (scp == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreatePlayer] Player Parts is Null");
            return;
        }

        scp.ChangeParts(_partType, _item_id);
    }

    /// <summary>
    /// Applies a whole equipment array.
    /// </summary>
    public void ChangePlayerParts(uint _objectID, uint[] _equips)
    {
        if (!dic_players.ContainsKey(_objectID))
        {
            return;
        }

        PlayerParts scp = dic_players[_objectID].GetComponent<PlayerParts>();

        if (scp == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Player Parts is Null");
            return;
        }

        scp.ChangeParts(_equips);
    }

	/// <summary>
	/// Sets the enchant effect level on a spawned player; unknown ids are ignored.
	/// </summary>
	public void ShapeffectChange(uint _playerID , int _num)
	{
		if(!dic_players.ContainsKey(_playerID))
		{
			return;
		}
		
		dic_players[_playerID].SetEnchantEff(_num);
	}

    /// <summary>
    /// Null for unknown ids, so callers check before use.
    /// </summary>
    public WorldMap_PC_LobbyController GetPlayerInfo(uint objectID)
    {
        if (dic_players.ContainsKey(objectID))
        {
            return dic_players[objectID];
        }

        return null;
    }
	/// <summary>
	/// An id of 0 returns null without a lookup; an id whose entry holds null also returns null.
	/// </summary>
	public NPC_LobbyController GetNPCController(int _npcID)
	{
		if(_npcID == 0)
			return null;

		if (dic_npcs.ContainsKey(_npcID))
		{
			return dic_npcs[_npcID];
		}

		return null;
	}

    /// <summary>
    /// Linear scan for the controller flagged localUser; Vector3.zero when none is spawned.
    /// </summary>
    public Vector3 GetLocalPlayerPosition()
    {
        WorldMap_PC_LobbyController scp = null;
        Dictionary<uint, WorldMap_PC_LobbyController>.Enumerator iter = dic_players.GetEnumerator();
        while (iter.MoveNext())
        {
            scp = iter.Current.Value;
            if (scp != null && scp.localUser)
            {
                return scp.transform.position;
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Returns the transform, which follows the player as it moves; null for unknown ids.
    /// </summary>
    public Transform GetPlayerPosition(uint objectID)
    {
        if (dic_players.ContainsKey(objectID))
        {
            return dic_players[objectID].transform;
        }

        return null;
    }

    /// <summary>
    /// Linear scan over all players returning the first one flagged localUser, or null. Many
    /// handlers dereference the result directly, so they need the local player spawned first.
    /// </summary>
    public WorldMap_PC_LobbyController GetLocalPlayerController()
    {
        WorldMap_PC_LobbyController scp = null;
        Dictionary<uint, WorldMap_PC_LobbyController>.Enumerator iter = dic_players.GetEnumerator();
        while (iter.MoveNext())
        {
            scp = iter.Current.Value;
            if (scp != null && scp.localUser)
            {
                return scp;
            }
        }

        return null;
    }

    /// <summary>
    /// Runs the box-opening sequence as a coroutine with a 2 second value.
    /// </summary>
    public void ShowOpenInvenBox(RES_UNPACKAGE_GACHA _data)
    {
        StartCoroutine(_ShowOpenInvenBox(2.0f, _data));
    }

    /// <summary>
    /// Shows the clear effect and plays the box sound, waits two seconds, hides the effect, then
    /// shows the items, updates the EXP gauge and clears the box inventory. Without the inventory
    /// UI it only waits one frame.
    /// </summary>
    IEnumerator _ShowOpenInvenBox(float _activeTime, RES_UNPACKAGE_GACHA _data)
    {
        Transform effect = null;
        if (UI_WorldMap_Inventory.instance != null)
        {
            effect = UI_WorldMap_Inventory.instance.GetClearEffect();
            if (effect != null)
            {
                effect.gameObject.SetActive(true);
            }

            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.MMO_REWARD_BOX_OPEN, false));
            // The wait is fixed at 2.0 seconds.
            yield return new WaitForSeconds(2.0f);
        }
        else
        {
            // Yields one frame so the steps after the branch still run on a later frame.
            yield return null;
        }

        if (effect != null)
        {
            effect.gameObject.SetActive(false);
        }

        // ShowGetItemList decides between the level-up and plain reward paths.
        ShowGetItemList(_data);
        UI_PanelEXP.instance.SetEXPGauge(_data.Characters.Exp, _data.Characters.ID, _data.Characters.Level);
        UI_WorldMap_Inventory.instance.ClearItemBoxInventory();
    }

    /// <summary>
    /// Plays the level-up effect on a spawned remote player; the local player is skipped because
    /// LocalPlayerLevelUp plays its own.
    /// </summary>
    public void ShowLevelUp(uint objectID)
    {
        if (!dic_players.ContainsKey(objectID))
        {
            return;
        }

        // Compared against localUserObjectID.
        if (GetLocalPlayerObjectID() != objectID)
        {
            CommonMethod.AttachEffect(dic_players[objectID].gameObject, "FX_CH_LevelUp");
        }
    }

    /// <summary>
    /// Used as the callback after the reward popup; it does nothing when the local player is not
    /// registered under localUserObjectID.
    /// </summary>
    public void ShowLevelUp_LocalCharacter()
    {
        if (!dic_players.ContainsKey(localUserObjectID))
        {
            return;
        }

        StartCoroutine("LocalPlayerLevelUp");
    }

    /// <summary>
    /// Started by name from ShowLevelUp_LocalCharacter, so renaming it breaks that call.
    /// </summary>
    public IEnumerator LocalPlayerLevelUp()
    {
        // Waits one frame before reading the level from UserInfo.
        yield return null;

        WorldMap_PC_LobbyController con = GetLocalPlayerController();
        if (con != null)
        {
            // The controller's level is copied from UserInfo here; the LOBBY_SM_HERO_LEVELUP case
            // adds one to the controller level because it still holds the old value at that point.
            con.level = NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level;
        }
        AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME, string.Empty, null);
        QuestGuideManager.instance.GuestPalyer_LevelUP(NetworkData.UserInfo.instance.GetCurrentCharacterStatus().Level);

        CommonMethod.AttachEffect(dic_players[localUserObjectID].gameObject, "FX_CH_LevelUp");
        yield return null;
    }

    /// <summary>
    /// Ends the input limitation set during the reward popup, with a 0.1 second value.
    /// </summary>
    public void CloseBlackCurtain()
    {
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    /// <summary>
    /// Compares the level in the box result with the local controller's level to pick between the
    /// level-up reward path and the plain reward path; null data is ignored.
    /// </summary>
    void ShowGetItemList(RES_UNPACKAGE_GACHA _data)
    {
        if (_data == null)
        {
            return;
        }

        int sceneLevel = GetLocalPlayerController().level;

        // Example: controller level 9 and data level 10 takes the level-up path; equal levels take
        // the plain path.
        if (_data.Characters.Level > sceneLevel)
        {
            // Character is replaced only when one is already stored.
            if (NetworkData.UserInfo.instance.Character != null)
            {
                NetworkData.UserInfo.instance.Character = _data.Characters;
            }
            UI_UserInfo_mmo.instance.SetLevel(_data.Characters.Level);
            CommonMethod.CreateEventControllInputLimitation(true, 0.5f);
            CommonMethod.CreateEventOpenDirectGetItem(_data.EquipItems, _data.RewardItems, _data.BookItems, ShowLevelUp_LocalCharacter);

            if (QuestGuideManager.instance != null)
            {
                QuestGuideManager.instance.Call_UnlockMessage(0, _data.Characters.Level);
            }
        }
        else
        {
            // The plain path stores the character and closes the input limitation through
            // CloseBlackCurtain once the popup is done.
            if (NetworkData.UserInfo.instance.Character != null)
            {
                NetworkData.UserInfo.instance.Character = _data.Characters;
            }

            CommonMethod.CreateEventControllInputLimitation(true, 0.5f);
            CommonMethod.CreateEventOpenDirectGetItem(_data.EquipItems, _data.RewardItems, _data.BookItems, CloseBlackCurtain);
        }
    }

    /// <summary>
    /// Zero until LOBBY_SM_HERO_LOADINFO sets it.
    /// </summary>
    public uint GetLocalPlayerObjectID()
    {
        return localUserObjectID;
    }

    /// <summary>
    /// Routes a chat bubble by nickname: nickname to object id through dic_players_nick, then to
    /// the controller. Empty names, unknown names, a zero id and inactive players are all skipped.
    /// </summary>
    public void SetSpeechBubble(string _nick, ChatMessage _message)
    {
        if (string.IsNullOrEmpty(_nick))
        {
            return;
        }

        if (!dic_players_nick.ContainsKey(_nick))
        {
            return;
        }

        uint objectID = dic_players_nick[_nick];

        // An id is unsigned, so this test is true only for 0.
        if (objectID <= 0)
        {
            return;
        }

        WorldMap_PC_LobbyController con = GetPlayerInfo(objectID);
        if (con == null)
        {
            return;
        }

        // Hidden players get no bubble.
        if (con.gameObject.activeSelf)
        {
            con.SetSpeechBubble(_message);
        }
    }

    /// <summary>
    /// Sends checkout, destroys the packet manager component at once, loads the Lobby scene, then
    /// disconnects the world-map socket.
    /// </summary>
    public void OnClickGoToLobby()
    {
        Request_AccountCheckOut recv = new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
        WorldMap_PacketManager.instance.SendPacket(recv);

        // The manager is cached and destroyed right after the send; the checkout must be sent
        // before this point.
        WorldMap_PacketManager clearmanager = WorldMap_PacketManager.instance;
        DestroyImmediate(clearmanager);

		// The scene load is requested before the disconnect call.
		CommonMethod.LoadLevel("Lobby");
		Network.ClientNetwork.Instance.WorldMap_Disconnect();
    }

    /// <summary>
    /// Same sequence, loading the guild lobby scene.
    /// </summary>
    public void OnClickGoToGuildLobby()
    {
        Request_AccountCheckOut recv = new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
        WorldMap_PacketManager.instance.SendPacket(recv);

        WorldMap_PacketManager clearmanager = WorldMap_PacketManager.instance;
        DestroyImmediate(clearmanager);

		CommonMethod.LoadLevel("Level_GuildLobby_A");
		Network.ClientNetwork.Instance.WorldMap_Disconnect();
    }

    /// <summary>
    /// Same sequence with the scene name given by the caller.
    /// </summary>
    public void CheckoutWorldLobbyGoToScene(string sceneName)
    {
        Request_AccountCheckOut recv = new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
        WorldMap_PacketManager.instance.SendPacket(recv);

        WorldMap_PacketManager clearmanager = WorldMap_PacketManager.instance;
        DestroyImmediate(clearmanager);

		CommonMethod.LoadLevel(sceneName);
		Network.ClientNetwork.Instance.WorldMap_Disconnect();
    }

    /// <summary>
    /// Stores the target field id on the packet manager and requests a portal warp to the same id;
    /// the server's portal warp reply then drives the move.
    /// </summary>
    public void OnClickGoToFieldMap1()
    {
        if( null == WorldMap_PacketManager.instance )
        {
            return;
        }

        WorldMap_PacketManager.instance.fieldMapID = 2;
        Request_ReserveField portal = new Request_ReserveField(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, 2);
        WorldMap_PacketManager.instance.SendPacket(portal);
    }

    /// <summary>
    /// Same as OnClickGoToFieldMap1 with the other field id.
    /// </summary>
    public void OnClickGoToFieldMap2()
    {
        if (null == WorldMap_PacketManager.instance)
        {
            return;
        }

        WorldMap_PacketManager.instance.fieldMapID = 1;
        Request_ReserveField portal = new Request_ReserveField(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, 1);
        WorldMap_PacketManager.instance.SendPacket(portal);
    }

    /// <summary>
    /// Region warps run as a coroutine because they must wait before reconnecting.
    /// </summary>
    void RegionWarp(Receive_RegionWarp _warp)
    {
        StartCoroutine(_RegionWarp(_warp));
    }

    /// <summary>
    /// Shows a tooltip, checks out, puts the local player into warp state, stops navigation, waits
    /// 1.5 seconds, reconnects to the server address unless a channel change is in progress, then
    /// hands off to WorldMap_Area.
    /// </summary>
    IEnumerator _RegionWarp(Receive_RegionWarp _warp)
    {
        // warptype 3 shows the party channel tooltip; any other type shows the generic scene move
        // text.
        if (_warp.warptype == 3)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Party_Channel"));
        }
        else
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Scene_Move"));
        }
        // sendCheckout marks that the checkout has already been sent for this move.
        Request_AccountCheckOut recv = new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
        WorldMap_PacketManager.instance.SendPacket(recv);
        WorldMap_PacketManager.instance.sendCheckout = true;

        WorldMap_PC_LobbyController con = instance.GetLocalPlayerController();
        // The local controller is used without a null check, so a local player must exist; the
        // second argument is a fixed value passed as given.
        con.SetIsWarp(true, 172236);
        con.SetWarpEffectState(true);

        // Navigation is stopped with the FIELD_WARP reason so auto-pilot does not keep moving
        // during the warp.
        if( true == con.IsNavigation() )
        {
            con.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.FIELD_WARP);
        }
        

        // The 1.5 second delay runs before the disconnect and reconnect.
        yield return new WaitForSeconds(1.5f);

        // With no channel UI, or with a channel change in progress, buffs are kept and no
        // reconnect is made here.
        if (UI_WorldMap_Channel.instance != null && !UI_WorldMap_Channel.instance.channelChange)
        {
            con.AllClearBuff();

            string address = string.Format("{0}.{1}.{2}.{3}", _warp.sockaddr_in.s_b1,
                                                                _warp.sockaddr_in.s_b2,
                                                                _warp.sockaddr_in.s_b3,
                                                                _warp.sockaddr_in.s_b4);

            int port = _warp.sockaddr_in.sin_port;

            WorldMap_PacketManager.instance.RegionWarpDisconnect(address, port);
        }


        // Runs after the wait whether or not the reconnect branch ran.
        WorldMap_Area.RegionWarp(_warp, WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
    }

    /// <summary>
    /// Portal warps use the same coroutine shape as region warps.
    /// </summary>
    void RegionWarp(Receive_PortalWarp _warp)
    {
        StartCoroutine(_RegionWarp(_warp));
    }

    /// <summary>
    /// Same as the region warp coroutine, except that the tooltip text is fixed, navigation is not
    /// stopped, and WorldMap_PortalManager.RegionPortal finishes the move.
    /// </summary>
    IEnumerator _RegionWarp(Receive_PortalWarp _warp)
    {
        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Scene_Move"));
        Request_AccountCheckOut recv = new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
        WorldMap_PacketManager.instance.SendPacket(recv);
        WorldMap_PacketManager.instance.sendCheckout = true;

        WorldMap_PC_LobbyController con = instance.GetLocalPlayerController();
        con.SetIsWarp(true, 172236);
        con.SetWarpEffectState(true);

        // Same 1.5 second delay before reconnecting.
        yield return new WaitForSeconds(1.5f);

        if (UI_WorldMap_Channel.instance != null && !UI_WorldMap_Channel.instance.channelChange)
        {
            con.AllClearBuff();

            string address = string.Format("{0}.{1}.{2}.{3}", _warp.sockaddr_in.s_b1,
                                                                _warp.sockaddr_in.s_b2,
                                                                _warp.sockaddr_in.s_b3,
                                                                _warp.sockaddr_in.s_b4);

            int port = _warp.sockaddr_in.sin_port;

            WorldMap_PacketManager.instance.RegionWarpDisconnect(address, port);
        }


        // Runs whether or not the reconnect branch ran.
        WorldMap_PortalManager.RegionPortal(_warp, WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
    }

	/// <summary>
	/// Walks the NPC table and spawns each entry that belongs to the active scene and is not yet in
	/// dic_npcs, setting its transform and label data from the table row.
	/// </summary>
	public void CreateNPCPlayer()
	{
		int nTableCount = TableManager.instance.tableDataNPCPlayer.GetCount();
		for( int i = 0; i < nTableCount; ++i )
		{
			TableDataNPCPlayer tableDataOther = TableManager.instance.tableDataNPCPlayer.GetDataByIndex(i);
			if(null == tableDataOther)
				continue;

			// A duplicate npcID is logged and skipped, so calling this again does not spawn
			// copies.
			if (dic_npcs.ContainsKey(tableDataOther.npcID))
			{
				LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreateNPC] User Already Contains. Object Id -> {0}", tableDataOther.npcID);
				continue;
			}

			// Scene names are compared ignoring case.
			if (!SceneManager.GetActiveScene().name.Equals(tableDataOther.sceneName, StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}
			
			// An entry whose prefab cannot be loaded is skipped without a log.
			GameObject player = (AssetBundleManager.instance.Load(tableDataOther.prefabs, false, false)) as GameObject;
			
			if (player == null)
			{
				continue;
			}
			GameObject cachePlayer = Instantiate(player);

			if (cachePlayer == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "[WorldMapLobby : CreateNPCPlayer] Not Found Prefab Path.{0}", tableDataOther.prefabs);
				continue;
			}

			string strlocalize = CommonMethod.GetLocalText(tableDataOther.localize_title);
			string localizeName = CommonMethod.GetLocalText(tableDataOther.localize_nickname);

			// The nested formats yield just the localized nickname, which also becomes the label
			// name.
			cachePlayer.name = string.Format( string.Format("{0}",localizeName) );
			
			// Parenting uses the pool created in Awake.
			cachePlayer.transform.parent = npcPool;
			cachePlayer.transform.position = new Vector3(tableDataOther.pos_x, tableDataOther.pos_y, tableDataOther.pos_z);
			cachePlayer.transform.rotation = Quaternion.Euler(0.0f, tableDataOther.rotation_y, 0.0f);
			// Scale is uniform on all three axes, taken from the single table value.
			cachePlayer.transform.localScale = new Vector3(tableDataOther.scale, tableDataOther.scale, tableDataOther.scale);

			// The controller's id, label text, dialog radius and mark radius are set only when the
			// prefab has one.
			NPC_LobbyController npcCtrl = cachePlayer.transform.GetComponent<NPC_LobbyController>();
			if(npcCtrl)
			{
				npcCtrl.SetData_ID(tableDataOther.npcID);
				npcCtrl.SetData_Label(tableDataOther.dialogRadius, cachePlayer.name, strlocalize);
				npcCtrl.SetData_Mark(NPC_STATUS.NONE, tableDataOther.markRadius);
			}

			// Added even when the prefab has no NPC_LobbyController, so the value can be null;
			// GetNPCID_PlayerCloser reads it without a check.
			dic_npcs.Add(tableDataOther.npcID, npcCtrl);			
		}
	}

    /// <summary>
    /// True as soon as any non-null NPC reports an active conversation.
    /// </summary>
    public bool IsConversation()
    {
        NPC_LobbyController scp = null;
        Dictionary<int, NPC_LobbyController>.Enumerator iter = dic_npcs.GetEnumerator();
        while (iter.MoveNext())
        {
            scp = iter.Current.Value;
            if (scp != null && scp.isConversation)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Resets the quest manager if it exists, then initializes it for the given level and requests
    /// quest info.
    /// </summary>
    public void CreateQuestManager(int localPlayer_Level)
    {
        // Init_MMO and Request_QuestInfo below run without a null check.
        if (QuestGuideManager.instance != null)
        {
            QuestGuideManager.instance.Reset();
        }

        QuestGuideManager.instance.Init_MMO(localPlayer_Level);
        QuestGuideManager.instance.Request_QuestInfo(true,false);
    }

    /// <summary>
    /// Waits the quest guide's auto-pilot delay, then starts path finding to the current quest.
    /// </summary>
    IEnumerator AutoPilot_Player()
    {
        if (NetworkData.UserInfo.instance == null || QuestGuideManager.instance == null)
        {
            yield return null;
        }

        // The delay length comes from QuestGuideManager.
        yield return new WaitForSeconds(QuestGuideManager.instance.AutoPilot_DelayTime());

		QuestGuideManager.instance.Call_PathFind_Auto(NetworkData.UserInfo.instance.GetCurrentQuestID());

        yield return null;

    }

	/// <summary>
	/// For each active NPC, tries to move its existing mini-map icon; if none exists, appends a new
	/// NPC icon to the caller's list, which is modified in place.
	/// </summary>
	public void ActiveNPC_PosList(List<IconInfo> _iconList)
	{
		Dictionary<int, NPC_LobbyController>.Enumerator iter = dic_npcs.GetEnumerator();
		while( iter.MoveNext() )
		{
			NPC_LobbyController con = iter.Current.Value;
            if (con != null && con.gameObject.activeSelf)
            {
                // UpdateIconUnit returning false means no icon exists yet for this npcID.
                if (!UI_WorldMiniMap.instance.UpdateIconUnit(con.npcID, con.transform.position))
                {
                    IconInfo info = new IconInfo();
                    info.iconType = eICON_TYPE.NPC_PLAYER;
                    info.position = con.transform.position;
                    info._objectID = con.npcID;
                    info._status = true;

                    _iconList.Add(info);
                }
            }
		}
	}

    /// <summary>
    /// A null wall reference is ignored.
    /// </summary>
    public void Visible_CollisionWall(bool _visible)
    {
        if (obj_wall == null)
        {
            return;
        }

        obj_wall.gameObject.SetActive(_visible);
    }

    /// <summary>
    /// Refreshes the local controller's max HP; used after a local level-up.
    /// </summary>
    public void UpdateUserProfile()
    {
        WorldMap_PC_LobbyController character = instance.GetLocalPlayerController();
        if (character != null)
        {
            character.SetMaxHP();
        }
    }
    /// <summary>
    /// Sets current and max HP on the local controller, if spawned.
    /// </summary>
    public void UpdateUserProfile(int _hp, int _maxHp)
    {
        WorldMap_PC_LobbyController character = instance.GetLocalPlayerController();
        if (character != null)
        {
            character.SetHP(_hp, _maxHp);
        }
    }
	/// <summary>
	/// Returns the npcID of the nearest active NPC within DETECT_NPC_RADIUS of the local player, or
	/// -1 when there is no local player or none in range.
	/// </summary>
	public int GetNPCID_PlayerCloser() {
		WorldMap_PC_LobbyController pc = GetLocalPlayerController();
		if(null == pc){
			return -1;
		}
		int closerKey = -1;
		// Starting at float.MaxValue lets the first in-range NPC always be taken.
		float shortest = float.MaxValue;
		foreach(KeyValuePair<int,NPC_LobbyController> iter in dic_npcs) {
			NPC_LobbyController npc = iter.Value;
			// Inactive NPCs are skipped.
			if(false == npc.gameObject.activeSelf) continue;
			float distance = Vector3.Distance(npc.transform.position,pc.transform.position);
			if(DETECT_NPC_RADIUS>distance){
				// Min differs from shortest only when distance is smaller, so a tie keeps the
				// earlier NPC. Example: NPCs at 6 and then 4 units pick the one at 4.
				float sm = Mathf.Min(distance,shortest);
				if(sm != shortest){
					shortest = sm;
					closerKey = iter.Key;
				}
			}	
		}
		return closerKey;
	}

    /// <summary>
    /// Tracks dungeon entry and exit for a portal warp using the portal table's arrival and
    /// departure scene types; portals that involve no scene type are ignored.
    /// </summary>
    public void DungeonInOut(Receive_PortalWarp portalWarp)
    {
        if (portalWarp == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[Error] Receive_PortalWarp의 instance가 null입니다.");
            return;
        }

        // Unknown portal indexes end the method.
        TableDataPortal portalData = TableManager.instance.tableDataPortal.GetData((int)portalWarp.portalIndex);
        if (portalData == null)
        {
            return;
        }

        // The same index is looked up twice: false gives the arrival side, true the departure
        // side.
        E_SceneType arrivalSceneType      = GlobalUtil.GetPortalIndexSceneType((int)portalWarp.portalIndex, false);
        E_SceneType departureSceneType    = GlobalUtil.GetPortalIndexSceneType((int)portalWarp.portalIndex, true);
        if (arrivalSceneType == E_SceneType.NONE && departureSceneType == E_SceneType.NONE)
        {
            return;
        }

        // Entering a dungeon stores the party size, marks the scene change on the packet manager
        // and clears any party-move alarm.
        if (arrivalSceneType == E_SceneType.DUNGEON)
        {
			if(NetworkData.UserInfo.instance != null && UI_Party_mmo.instance != null )
			{
				NetworkData.UserInfo.instance.partyMemberCount	= UI_Party_mmo.instance.GetPartyMemberCount();
			}
            WorldMap_PacketManager.instance.ChangeWorldMapScene(false);

            UI_PartyMove_Alarm.instance.ResetAlarm();
        }
        else if (departureSceneType == E_SceneType.DUNGEON)
        {
            // Leaving a dungeon sets exitDungeon; FIELD_SM_ACCOUNT_CHECKIN clears it again.
            NetworkData.UserInfo.instance.exitDungeon = true;
        }
    }

    /// <summary>
    /// Asks every player controller to refresh its wing.
    /// </summary>
    public void UpdatePlayersWing()
    {
        Dictionary<uint, WorldMap_PC_LobbyController>.Enumerator iter = dic_players.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.UpdateWing();
        }
    }
    /// <summary>
    /// Sets the raid timer, closes the single dungeon UI and starts the move coroutine.
    /// </summary>
    public void GuildRaidMove(Receive_GuildRaid_Reserve _reserve)
    {
        UI_WorldMap.instance.SetGuildRaidTime(_reserve.guildRaidID);

		if(UI_SingleDungeon.instance!=null)
		{
			UI_SingleDungeon.instance.EventClose();
		}
		
        // Started by name with the reservation as its argument, so renaming _GuildRaidMove breaks
        // this call.
        StartCoroutine("_GuildRaidMove", _reserve);
    }
    /// <summary>
    /// Checks out, waits 0.5 seconds, reconnects to the raid server, then saves the arrival scene
    /// number, marks the scene change, stores the region code and loads the arrival scene. An
    /// unknown raid id ends it before checkout.
    /// </summary>
    IEnumerator _GuildRaidMove(Receive_GuildRaid_Reserve _reserve)
    {
        TableDataGuildRaid raidData = TableManager.instance.tableDataGuildRaid.GetData((int)_reserve.guildRaidID);
        if (raidData == null)
        {
            yield break;
        }

        // The IPv4 string is built from the four address bytes in order, as in the warp
        // coroutines.
        string tempIP = string.Format("{0}.{1}.{2}.{3}", _reserve.address.s_b1, _reserve.address.s_b2, _reserve.address.s_b3, _reserve.address.s_b4);
        int tempPort = _reserve.address.sin_port;

        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Scene_Move"));

        Request_AccountCheckOut recv = new Request_AccountCheckOut(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
        WorldMap_PacketManager.instance.SendPacket(recv);
        WorldMap_PacketManager.instance.sendCheckout = true;

        // A shorter 0.5 second delay than the 1.5 seconds used by region warps.
        yield return new WaitForSeconds(0.5f);

        // The reconnect runs before the arrival scene is looked up.
        WorldMap_PacketManager.instance.RegionWarpDisconnect(tempIP, tempPort);

        // The raid's reference_id is used as the scene info key.
        TableDataSceneInfo arrivalScene = TableManager.instance.tableDataSceneInfo.GetData(raidData.reference_id);
        if (arrivalScene == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Arrival Portal Scene. Scene Number = {0}", raidData.reference_id);
            yield break;
        }
        // The scene number is saved before the scene loads.
        WorldMap_Area.SaveWorldMapSceneNumber(arrivalScene.reference_id);
        WorldMap_PacketManager.instance.ChangeWorldMapScene(false);
        
        // LOBBY_SM_INFO reads this code back for the area name popup after the new scene loads.
        PlayerPrefs.SetInt("RegionCode", arrivalScene.regionCode);
		CommonMethod.LoadLevel(arrivalScene.sceneName);

    }
    /// <summary>
    /// Recomputes which castle each player's guild holds after an occupation result and refreshes
    /// their castle titles.
    /// </summary>
    public void UpdateCastleTitle(Receive_CastleOccupyWarWinnerInfo _info)
    {
        // Keys are copied first, then each controller is read by key.
        List<uint> dic_players_keyValue = new List<uint>();
        Dictionary<uint, WorldMap_PC_LobbyController>.Enumerator iter = dic_players.GetEnumerator();

        while (iter.MoveNext())
        {
            dic_players_keyValue.Add(iter.Current.Key);
        }
        
        WorldMap_PC_LobbyController con = null;
        for (int i = 0; i < dic_players_keyValue.Count; i++)
        {
            con = dic_players[dic_players_keyValue[i]];

            // A player not marked with this castle gains it when its guild name matches the
            // winner; other castles it holds are kept.
            if(con.guildOccupyCastleID != (int)_info.castleID)
            {
                if(con.guildName == _info.guildName)
                {
                    con.guildOccupyCastleID = (int)_info.castleID;
                }
            }
            else
            {
                // A player already marked with this castle loses it (set to 0) when its guild is
                // not the winner. Example: castle 3 won by guild A: an A member with 0 becomes 3,
                // a B member with 3 becomes 0, and a B member with 5 stays 5.
                if (con.guildName != _info.guildName)
                {
                    con.guildOccupyCastleID = 0;
                }
                else
                {
                    con.guildOccupyCastleID = (int)_info.castleID;
                }
            }

            // The title is refreshed for every player, whether or not its castle id changed.
            con.SetTitleCastleInfo(con.guildGrade, con.guildOccupyCastleID);
        }


    }

}
