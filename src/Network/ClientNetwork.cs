/*
 * Connects the client to its game servers, over HTTP for content commands and over sockets for the
 * network lobby, the guild chat, the world map and the chat channel. HTTP content requests go
 * through a FIFO queue. Only the head request is in flight, and each response dequeues it and
 * posts the next one with a sequence number drawn from a generator seeded at login. Socket
 * callbacks only enqueue incoming data under a lock. Update drains those queues on the main thread
 * and dispatches JSON messages to events and binary MMO/CHAT packets to their packet managers.
 * Update also drives reconnection after reachability loss and sends lobby keep-alive pings.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using Troschuetz.Random;

namespace Network
{
    /// <summary>
    /// Unity singleton component that owns every connector, the request queue, the per-channel
    /// cipher objects and the reconnect state; socket threads and the main thread meet only through
    /// the locked queues.
    /// </summary>
    public class ClientNetwork : MonoBehaviour
    {
        /// <summary>
        /// Set when one of the world-map entry packets arrives, and cleared on world-map connect,
        /// disconnect and reconnect; while false, only login/check-in packets take the
        /// encode-and-log path in SendWorldMapGamePacket.
        /// </summary>
        public bool receiveEnterMMO = false;
        /// <summary>
        /// Chat counterpart of receiveEnterMMO: set by a chat check-in receive and cleared on chat
        /// connect/disconnect; gates which packets SendChatPacket actually writes.
        /// </summary>
        public bool receiveEnterCHAT = false;
        Connector m_guildNetworkDescriptor = new Connector();

        public string userIdFromServer = string.Empty;
        public string m_url;
        string m_tokenID = "LocalUser";
        string m_platform = "99";
        string m_userID = "LocalUser";
        long m_accountID = 0;
        /// <summary>
        /// JSON text messages from both the lobby and the guild sockets, guarded by m_mutex and
        /// consumed one per frame by ProcessInput.
        /// </summary>
        private Queue<string> m_queue;
        /// <summary>
        /// Raw world-map frames written by the socket callback under m_mutex (the same lock as the
        /// text queue) and drained in full by WorldMap_ProcessInput.
        /// </summary>
        public Queue<byte[]> m_byteQueue;
        System.Object m_mutex;

        /// <summary>
        /// Shared by the lobby, guild and world-map connect/close handlers; Update uses it both to
        /// decide on a lobby rejoin and to time keep-alive pings.
        /// </summary>
        bool m_connected = false;

        private Connector m_networkLobbyDescriptor = new Connector();
        /// <summary>
        /// Chat frames guarded by the separate m_chat_mutex, so chat traffic never contends with
        /// the MMO/lobby lock.
        /// </summary>
        public Queue<byte[]> m_chat_byteQueue;

        private WorldMapConnector m_worldmapConnector = new WorldMapConnector();

        System.Object m_chat_mutex;
        ChatConnector m_chatDescriptor = new ChatConnector();
        public Queue<byte[]> ChatQueue
        {
            get { return m_chat_byteQueue; }
        }
        public class Command
        {
            public REQ_BASE req;
            public INetFunction func;
        }
        /// <summary>
        /// Invariant: the head entry is the request currently posted; entries behind it wait until
        /// RES_Contents dequeues the head and posts the next one.
        /// </summary>
        Queue<RequestQueue> m_queueRequest = new Queue<RequestQueue>();
        Queue<RequestQueue_New> m_queueRequest_new = new Queue<RequestQueue_New>();
        /// <summary>
        /// Set after a lobby or guild verify ack and cleared on a lobby leave ack; if it is still
        /// set while m_connected is false, Update re-requests the lobby join.
        /// </summary>
        bool m_joinNetwork = false;
        /// <summary>
        /// Next time a keep-alive is due, always set 10 seconds ahead on connect and after each
        /// ping.
        /// </summary>
        DateTime m_lastPingPongTime;
        /// <summary>
        /// Sequence stamped on outgoing content requests; it is replaced by the next generator
        /// value after each completed response.
        /// </summary>
        int m_seq = 0;
        /// <summary>
        /// Mersenne Twister seeded from login data; it stays null until RES_Login runs, so content
        /// responses need a prior login.
        /// </summary>
        Troschuetz.Random.MT19937Generator m_seed = null;

        // mmo
        EncryptPNCode encryptPNCodeMMO = new EncryptPNCode();
        DecryptPNCode decryptPNCodeMMO = new DecryptPNCode();
        EncryptPNCode encryptPNCodeCHAT = new EncryptPNCode();
        DecryptPNCode decryptPNCodeCHAT = new DecryptPNCode();
        /// <summary>
        /// Staging buffers of 102400 bytes (MMO) and 10240 bytes (CHAT); an encoded packet longer
        /// than its buffer makes Array.Copy throw ArgumentException.
        /// </summary>
        byte[] m_pnCodeMMO = new byte[1024 * 100];
        byte[] m_pnCodeCHAT = new byte[1024 * 10];
        public EncryptPNCode EncryptMMO { get { return encryptPNCodeMMO; } }
        public DecryptPNCode DecryptMMO { get { return decryptPNCodeMMO; } }
        public EncryptPNCode EncryptCHAT { get { return encryptPNCodeCHAT; } }
        public DecryptPNCode DecryptCHAT { get { return decryptPNCodeCHAT; } }

        public quicksdk.UserInfo userInfoForQuickSDK { get; private set; }

        /// <summary>
        /// Stores the QuickSDK user info and then starts the TCP network setup through
        /// EntryManager, so the info is in place before that setup reads it.
        /// </summary>
        public void OnLoginSuccessToQuickSDK(quicksdk.UserInfo userInfo)
        {
            if (userInfoForQuickSDK == null)
                userInfoForQuickSDK = new quicksdk.UserInfo();

            userInfoForQuickSDK = userInfo;

            EntryManager.instance.TCP_Net_Setting();
        }

        bool showSendReceiveLog = true;

        /// <summary>
        /// Reachability seen on the previous check, used to spot a switch from carrier data to
        /// local network.
        /// </summary>
        NetworkReachability prevInternetReachability = Application.internetReachability;

        #region Singleton
        public static ClientNetwork m_Instance = null;

        public string PlatForm
        {
            get
            {
                return m_platform;
            }
        }

        public string UserID
        {
            get
            {
                return m_userID;
            }
        }

        /// <summary>
        /// Write-once in practice: the setter only assigns while the current value is 0, so a
        /// second non-zero assignment is ignored (RES_Login writes the field directly and is not
        /// limited this way).
        /// </summary>
        public Int64 AccountID
        {
            get
            {
                return m_accountID;
            }
            set
            {
                if (AccountID == 0)
                    m_accountID = value;
            }
        }

        /// <summary>
        /// Lazily resolves the singleton: it reuses the component on a scene object named
        /// "ClientNetwork" if one exists, otherwise creates that object and adds the component;
        /// DontDestroyOnLoad keeps it across scene loads.
        /// </summary>
        public static ClientNetwork Instance
        {
            get
            {
                if (null == m_Instance)
                {
                    GameObject clientNetGo = GameObject.Find("ClientNetwork");
                    if (null == clientNetGo)
                    {
                        clientNetGo = new GameObject("ClientNetwork");
                        m_Instance = clientNetGo.AddComponent<ClientNetwork>();
                    }
                    else
                    {
                        m_Instance = clientNetGo.GetComponent<ClientNetwork>();
                    }
                    DontDestroyOnLoad(clientNetGo);
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// LitJson importer that lets a JSON integer fill an Int64 field.
        /// </summary>
        public static Int64 int32imp(int value)
        {
            return value;
        }

        /// <summary>
        /// LitJson importer that lets a JSON integer fill a float field.
        /// </summary>
        public static float int32ToFloat(int value)
        {
            return value;
        }

        /// <summary>
        /// LitJson importer that narrows a JSON double into a float field.
        /// </summary>
        public static float doubleToFloat(double value)
        {
            return Convert.ToSingle(value);
        }

        /// <summary>
        /// Registers the LitJson importers, which are global to JsonMapper, so every later ToObject
        /// call in the program can map ints and doubles onto long/float fields. It also wires each
        /// connector's connect, message and close events to the handlers below; the handlers run on
        /// socket threads, hence the mutexes.
        /// </summary>
        public ClientNetwork()
        {
            JsonMapper.RegisterImporter<int, Int64>(int32imp);
            JsonMapper.RegisterImporter<int, float>(int32ToFloat);
            JsonMapper.RegisterImporter<double, float>(doubleToFloat);

            m_mutex = new System.Object();
            m_queue = new Queue<string>();

            m_guildNetworkDescriptor.OnConnect += new EventHandler<SocketEventArg>(m_guildNetworkDescriptor_OnConnect);
            m_guildNetworkDescriptor.OnMessage += new EventHandler<MessageEventArg>(m_guildNetworkDescriptor_OnMessage);
            m_guildNetworkDescriptor.OnClose += new EventHandler<SocketEventArg>(m_guildNetworkDescriptor_OnClose);

            m_networkLobbyDescriptor.OnConnect += new EventHandler<SocketEventArg>(m_networkLobbyDescriptor_OnConnect);
            m_networkLobbyDescriptor.OnMessage += new EventHandler<MessageEventArg>(m_networkLobbyDescriptor_OnMessage);
            m_networkLobbyDescriptor.OnClose += new EventHandler<SocketEventArg>(m_networkLobbyDescriptor_OnClose);

            m_byteQueue = new Queue<byte[]>();

            m_worldmapConnector.OnConnect += new EventHandler<SocketEventArg>(m_WorldMap_OnConnect);
            m_worldmapConnector.OnMessage += new EventHandler<MessageWorldMapEventArg>(m_WorldMap_OnMessage);
            m_worldmapConnector.OnClose += new EventHandler<SocketEventArg>(m_WorldMap_OnClose);

            m_chat_mutex = new System.Object();
            m_chat_byteQueue = new Queue<byte[]>();
            m_chatDescriptor.OnConnect += new EventHandler<SocketEventArg>(m_chatDescriptor_OnConnect);
            m_chatDescriptor.OnMessage += new EventHandler<MessageWorldMapEventArg>(m_chatDescriptor_OnMessage);
            m_chatDescriptor.OnClose += new EventHandler<SocketEventArg>(m_chatDescriptor_OnClose);
        }
        #endregion

        public string TokenID
        {
            get
            {
                return m_tokenID;
            }
            set
            {
                m_tokenID = value;
            }
        }
        /// <summary>
        /// Local handlers keyed by WebCmd name, used by Dispatch when the network is off.
        /// </summary>
        Dictionary<string, INetDelegate> m_funcMap = new Dictionary<string, INetDelegate>();
        Dictionary<Ref_CmdResult, PreCommonResponse> m_PreCommonResponseFuncMap = new Dictionary<Ref_CmdResult, PreCommonResponse>();
        Dictionary<Ref_CmdResult, PostCommonResponse> m_PostCommonResponseFuncMap = new Dictionary<Ref_CmdResult, PostCommonResponse>();

        /// <summary>
        /// Runs the locally registered handler for cmdString; an unknown command yields
        /// UNDEFINED_REQUEST with the command name as its only sub-parameter.
        /// </summary>
        public CmdResult Dispatch(string cmdString, string json)
        {
            if (m_funcMap.ContainsKey(cmdString))
                return m_funcMap[cmdString].Execute(json, true);
            return new CmdResult(Ref_CmdResult.UNDEFINED_REQUEST, new string[] { cmdString });
        }

        /// <summary>
        /// Uses Dictionary.Add, so registering the same WebCmd twice throws ArgumentException.
        /// </summary>
        public void Register<T>(WebCmd cmd, NetHandler<T> func)
        {
            m_funcMap.Add(cmd.ToString(), new NetDelegate<T>(func));
        }
        /// <summary>
        /// Unlike Register, re-registering a result code replaces the earlier handler.
        /// </summary>
        public void RegisterPreCommonResponse(Ref_CmdResult cmdResult, PreCommonResponse func)
        {
            if (m_PreCommonResponseFuncMap.ContainsKey(cmdResult))
            {
                m_PreCommonResponseFuncMap[cmdResult] = func;
            }
            else
            {
                m_PreCommonResponseFuncMap.Add(cmdResult, func);
            }
        }
        /// <summary>
        /// Same replace-or-add rule as the pre-response map.
        /// </summary>
        public void RegisterPostCommonResponse(Ref_CmdResult cmdResult, PostCommonResponse func)
        {
            if (m_PostCommonResponseFuncMap.ContainsKey(cmdResult))
            {
                m_PostCommonResponseFuncMap[cmdResult] = func;
            }
            else
            {
                m_PostCommonResponseFuncMap.Add(cmdResult, func);
            }
        }

        PostCommonResponse m_defaultPostCommonResponseFunc = null;
        /// <summary>
        /// Fallback used by ExecutePostCommonResponse when no handler is registered for a result
        /// code, or the registered one is null.
        /// </summary>
        public void RegisterDefaultPostCommonResponse(PostCommonResponse func)
        {
            m_defaultPostCommonResponseFunc = func;
        }

        /// <summary>
        /// Returns NextExecute when no handler is registered or the entry is null, so unhandled
        /// codes continue through normal processing.
        /// </summary>
        public eCommonResponse ExecutePreCommonResponse(Ref_CmdResult cmdResult, List<string> subParams)
        {
            if (m_PreCommonResponseFuncMap.ContainsKey(cmdResult))
            {
                PreCommonResponse func = m_PreCommonResponseFuncMap[cmdResult];
                if (func != null)
                {
                    return func(cmdResult, subParams);
                }
            }
            return eCommonResponse.NextExecute;
        }

        /// <summary>
        /// A non-null specific handler wins and returns early; otherwise the default handler, if
        /// any, runs.
        /// </summary>
        public void ExecutePostCommonResponse(Ref_CmdResult cmdResult, List<string> subParams)
        {
            if (m_PostCommonResponseFuncMap.ContainsKey(cmdResult))
            {
                PostCommonResponse func = m_PostCommonResponseFuncMap[cmdResult];
                if (func != null)
                {
                    func(cmdResult, subParams);
                    return;
                }
            }
            if (m_defaultPostCommonResponseFunc != null)
                m_defaultPostCommonResponseFunc(cmdResult, subParams);
        }

        // temporary code
        public void SetCallback(NetEvent<WebCmd, bool> pre, NetEvent<WebCmd, bool> post)
        {
        }

        // temporary code for NetworkLobby
        #region NetworkLobby
        public event NetEvent<VerifyNLNetworkAck> OnJoinNLNetwork;
        public event NetEvent<NetworkLobbyCmdRes> OnNetworkLobbyCmd;
        /// <summary>
        /// Runs on the socket side; it only enqueues, and Update parses the message later on the
        /// main thread.
        /// </summary>
        private void m_networkLobbyDescriptor_OnMessage(System.Object sender, MessageEventArg e)
        {
            lock (m_mutex)
            {
                m_queue.Enqueue(e.message);
            }
        }

        /// <summary>
        /// First message on a fresh lobby socket is the verify request with token and user ID; the
        /// first ping is scheduled 10 seconds after connecting.
        /// </summary>
        void m_networkLobbyDescriptor_OnConnect(object sender, SocketEventArg e)
        {
            VerifyNLNetworkReq req = new VerifyNLNetworkReq();
            req.tokenID = m_tokenID;
            req.userID = m_userID;
            e.desc.Send(JsonMapper.ToJson(req));
            m_connected = true;
            m_lastPingPongTime = DateTime.Now.AddSeconds(10);

            LogMgr.Log(LogEnum.Default, "<color=yellow> m_networkLobbyDescriptor_OnConnect : EncryptMMO generateKey - {0} </color>", this.EncryptMMO.isGenerateKey);

            // Clears the MMO key-generated flags on both cipher objects so keys are regenerated
            // for the new session.
            this.EncryptMMO.isGenerateKey = false;
            this.DecryptMMO.isGenerateKey = false;
        }

        void m_networkLobbyDescriptor_OnClose(object sender, SocketEventArg e)
        {
            m_connected = false;
        }
        #endregion

        #region GuildChat
        public event NetEvent<VerifyGuildChatRoomAck> OnJoinGuildNetwork;

        public event NetEvent<GuildNotify> OnGuildNotify;

        /// <summary>
        /// Same verify-then-ping-schedule pattern as the lobby connect, using the guild chat verify
        /// request.
        /// </summary>
        void m_guildNetworkDescriptor_OnConnect(object sender, SocketEventArg e)
        {
            VerifyGuildChatRoomReq req = new VerifyGuildChatRoomReq();
            req.tokenID = m_tokenID;
            req.userID = m_userID;
            e.desc.Send(JsonMapper.ToJson(req));
            m_connected = true;
            m_lastPingPongTime = DateTime.Now.AddSeconds(10);
        }
        /// <summary>
        /// Shares m_queue and m_mutex with the lobby handler, so lobby and guild messages are
        /// processed in one arrival order.
        /// </summary>
        private void m_guildNetworkDescriptor_OnMessage(System.Object sender, MessageEventArg e)
        {
            lock (m_mutex)
            {
                m_queue.Enqueue(e.message);
            }
        }
        void m_guildNetworkDescriptor_OnClose(object sender, SocketEventArg e)
        {
            m_connected = false;
        }
        #endregion

        public event NetEvent<ChatNfy> OnChat;
        public event NetEvent<Notify> OnNotify;

        /// <summary>
        /// Login response handler: seeds the sequence generator from result.data and takes its
        /// first value as the initial sequence, then stores the token and account ID used by later
        /// requests.
        /// </summary>
        public void RES_Login(LoginResult result)
        {
            m_seed = new Troschuetz.Random.MT19937Generator(result.data);
            m_seq = m_seed.Next();

            m_tokenID = result.tokenID;

            m_accountID = result.u64Account;
        }

        /// <summary>
        /// Completion callback for each queued content request. CONNECT_ERROR returns with the head
        /// still queued, so Retry can repost it. A timeout drops the head without advancing the
        /// sequence. Any other result advances the sequence once, dequeues the head and posts the
        /// next entry.
        /// </summary>
        public void RES_Contents(CommandResult result)
        {          
            if (result.cmdResult == Ref_CmdResult.CONNECT_ERROR)
            {
                Debug.LogWarning("RES_Contents CONNECT_ERROR");
                return;
            }
            else if (result.cmdResult == Ref_CmdResult.SERVER_TIMEOUT)
            {
                Debug.LogWarning("RES_Contents SERVER_TIMEOUT");
                // After a timeout the request is dropped without moving the sequence forward, and
                // the next queued request is sent with the same sequence.
                m_queueRequest.Dequeue();
                if (m_queueRequest.Count > 0)
                {
                    RequestQueue next = m_queueRequest.Peek();
                    next.req.seq = m_seq;
                    StartCoroutine(HttpUtility.HttpPost(m_url, next.func, next.req, NetworkManager.instance.UseSecurity, next.waitForSeconds, "Contents", m_tokenID));
                }
                return;
            }

            // Example: after login the generator yields values A, B, C; the first request carries
            // A, its response sets m_seq to B, and the next queued request is re-stamped with B
            // before being posted.
            m_seq = m_seed.Next();
            m_queueRequest.Dequeue();

            if (m_queueRequest.Count > 0)
            {
                RequestQueue command = m_queueRequest.Peek();
                command.req.seq = m_seq;
                StartCoroutine(HttpUtility.HttpPost(m_url, command.func, command.req, NetworkManager.instance.UseSecurity, command.waitForSeconds, "Contents", m_tokenID));
            }
        }

        /// <summary>
        /// Queue handler for the second request path: it resets the sequence to 0, dequeues the
        /// head and posts the next entry without a token argument.
        /// </summary>
        public void RES_Contents_New(CommandResult result)
        {
            m_seq = 0;
            m_queueRequest_new.Dequeue();

            if (m_queueRequest_new.Count > 0)
            {
                RequestQueue_New command = m_queueRequest_new.Peek();
                command.req.seq = m_seq;
                StartCoroutine(HttpUtility.HttpPost(m_url, command.func, command.req, NetworkManager.instance.UseSecurity, command.waitForSeconds, "Contents"));
            }
        }

        // temporary code
        public bool Login (string url, string platform, string userid, NetEvent<LoginResult> res = null)
        {
            // Stores the URL, user and platform for every later request, then starts a GET whose
            // last argument combines them as "platform:userid"; RES_Login runs on success and
            // LoginFailed on failure. It returns true whether or not the coroutine starts.
            m_url = url;
            m_userID = userid;
            m_platform = platform;

            try
            {
                INetFunction func = new NetFunction<LoginResult>(res, RES_Login);
                StartCoroutine(HttpUtility.HttpGet(m_url, func, LoginFailed, 0.0f, "Contents", m_platform + ":" + userid));
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogEnum.Default, ex.Message);

                LoginResult reply = new LoginResult();
                reply.result = ResultCode.ERROR;
            }
            return true;
        }

        /// <summary>
        /// Clears the login-click flag so the login button can be used again.
        /// </summary>
        public void LoginFailed(ResultCode code, string error)
        {
            NetworkManager.instance.IsLoginClick = false;
        }

        /// <summary>
        /// Reposts the current head request with the current sequence; it assumes a non-empty
        /// queue, since Peek on an empty Queue throws InvalidOperationException.
        /// </summary>
        public void Retry()
        {
            RequestQueue command = m_queueRequest.Peek();
            command.req.seq = m_seq;
            StartCoroutine(HttpUtility.HttpPost(m_url, command.func, command.req, command.showWaitingImage, command.waitForSeconds, "Contents", m_tokenID));
        }

        // temporary code
        public bool Request<T>(REQ_BASE packet, NetCommandEvent<T> res, bool showWaitingImage = true, float waitForSeconds = 0.0f) where T : RES_BASEEntity, new()
        {   
            // Online path: stamps user, platform and sequence, posts at once only when no request
            // is in flight, and always enqueues so RES_Contents can pair the response with the
            // head. The offline path runs the locally registered handler and feeds its result
            // through the same response wrapper.
            if (NetworkManager.instance.UseNetwork)
            {
                INetFunction func = new NetCommandFunction<T>(res, ExecutePreCommonResponse, ExecutePostCommonResponse, RES_Contents);
                packet.userid = m_userID;
                packet.platform = m_platform;
                // The sequence stamped here is provisional for queued requests: RES_Contents and
                // Retry overwrite it with the then-current m_seq when the request is actually
                // posted.
                packet.seq = m_seq;

                if (m_queueRequest.Count == 0)
                {
                    LogMgr.LogWarning(LogEnum.Default, "Request = {0}", packet.GetType().ToString());
                    StartCoroutine(HttpUtility.HttpPost(m_url, func, packet, NetworkManager.instance.UseSecurity, waitForSeconds, "Contents", m_tokenID));                    
                }
                else
                {
                    LogMgr.LogWarning(LogEnum.Default, "Request Enqueue = {0}", packet.GetType().ToString());
                }

                RequestQueue command = new RequestQueue();
                command.func = func;
                command.req = packet;
                command.waitForSeconds = waitForSeconds;
                command.showWaitingImage = showWaitingImage;
                m_queueRequest.Enqueue(command);
            }
            else
            {
                packet.userid = "LocalUser";
                CommandResult result = new CommandResult();
                // Offline dispatch serializes the packet and hands the JSON to the handler
                // registered for its command string.
                CmdResult localResult = Dispatch(packet.cmdString, JsonMapper.ToJson(packet));
                result.cmd = packet.cmd;
                result.cmdString = packet.cmdString;
                result.cmdResult = localResult.m_cmdResult;
                result.data = localResult.m_datajsonString;
                result.subParams = localResult.m_subParams;

                NetCommandFunction<T> t = new NetCommandFunction<T>(res, ExecutePreCommonResponse, ExecutePostCommonResponse, RES_Contents);
                t.Execute(result);
            }

            return true;
        }

        public bool Request_New<T>(NEW_PACKET.REQ_BASEEntity packet, NetCommandEvent<T> res, bool showWaitingImage = true, float waitForSeconds = 0.0f)
        {
            Debug.LogWarning("Not Use Web!!!!!! ====== " + packet.cmd);
            return true;
        }

        // temporary code
        public IEnumerator RequestEnumerator<T>(REQ_BASE packet, NetCommandEvent<T> res, bool showWaitingImage = true, float waitForSeconds = 0.0f) where T : RES_BASEEntity, new()
        {
            // Coroutine form of Request: it polls each fixed update until the queue is empty, so
            // the new request becomes the head, then enqueues it and waits for the POST coroutine
            // to finish.
            if (NetworkManager.instance.UseNetwork)
            {
                while (m_queueRequest.Count > 0)
                    yield return new WaitForFixedUpdate();

                INetFunction func = new NetCommandFunction<T>(res, ExecutePreCommonResponse, ExecutePostCommonResponse, RES_Contents);
                packet.userid = m_userID;
                packet.platform = m_platform;
                packet.seq = m_seq;

                RequestQueue command = new RequestQueue();
                command.func = func;
                command.req = packet;
                command.waitForSeconds = waitForSeconds;
                command.showWaitingImage = showWaitingImage;
                m_queueRequest.Enqueue(command);
                // Passes true for the security flag here, whereas Request passes
                // NetworkManager.instance.UseSecurity.
                yield return StartCoroutine(HttpUtility.HttpPost(m_url, func, packet, true, waitForSeconds, "Contents", m_tokenID));
            }
            else
            {
                packet.userid = "LocalUser";
                CommandResult result = new CommandResult();
                CmdResult localResult = Dispatch(packet.cmdString, JsonMapper.ToJson(packet));
                result.cmd = packet.cmd;
                result.cmdString = packet.cmdString;
                result.cmdResult = localResult.m_cmdResult;
                result.data = localResult.m_datajsonString;
                result.subParams = localResult.m_subParams;

                NetCommandFunction<T> t = new NetCommandFunction<T>(res, ExecutePreCommonResponse, ExecutePostCommonResponse, RES_Contents);
                t.Execute(result);
            }
            yield return null;
        }

        #region NetworkLobby
        /// <summary>
        /// On a SUCCESS ack it opens the lobby socket at the returned address; a failing Connect is
        /// logged rather than rethrown.
        /// </summary>
        public void RES_JoinNLNetwork(JoinNLNetworkAck ack)
        {
            if (ack.result == ResultCode.SUCCESS)
            {
                try
                {
                    m_networkLobbyDescriptor.Connect(ack.ipAddress, ack.port);
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogEnum.Default, "JoinNetwork: {0}, {1}", ex.InnerException.Message, ex.Message);
                }
            }
        }

        /// <summary>
        /// Non-success acks are ignored. When the lobby is on the server already connected
        /// (sameServer), it only resends the verify on the existing socket instead of reconnecting.
        /// Exceptions from either step are caught and discarded.
        /// </summary>
        public void RES_JoinNetworkLobby(JoinNetworkLobbyAck ack)
        {
            try
            {
                if (ack.result != ResultCode.SUCCESS)
                {
                    return;
                }

                if (ack.sameServer == true)
                {
                    VerifyNLNetworkReq req = new VerifyNLNetworkReq();
                    req.tokenID = m_tokenID;
                    req.userID = m_userID;
                    m_networkLobbyDescriptor.Send(JsonMapper.ToJson(req));
                    return;
                }

                m_networkLobbyDescriptor.Connect(ack.ipAddress, ack.port);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks the content server over HTTP where the network lobby is; RES_JoinNLNetwork then
        /// connects to it. Update also calls this when the lobby link dropped after a join.
        /// </summary>
        public void JoinNLNetwork()
        {
            try
            {
                INetFunction func = new NetFunction<JoinNLNetworkAck>(RES_JoinNLNetwork);
                StartCoroutine(HttpUtility.HttpGet(m_url, func, JoinNetworkFailed, 0.0f, "Contents/JoinNLNetwork", m_tokenID));
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogEnum.Default, "JoinGuildNetwork: {0}", ex.Message);
            }
        }

        public void JoinNetworkFailed(ResultCode code, string error)
        {
        }

        /// <summary>
        /// Overload addressed to the local user: nickname and target are both set to the user ID.
        /// </summary>
        public void SendNetworkLobbyCmd(string msg, bool is_host = false)
        {
            NetworkLobbyCmdReq req = new NetworkLobbyCmdReq();
            req.userID = m_userID;
            req.tokenID = m_tokenID;
            req.nickName = m_userID;
            req.targetID = m_userID;
            req.isHost = is_host;
            req.message = msg;
            m_networkLobbyDescriptor.Send(JsonMapper.ToJson(req));
        }

        /// <summary>
        /// Reply form: targets the user ID from the received lobby command and sends the local
        /// nickname from NetworkData.
        /// </summary>
        public void SendNetworkLobbyCmd(NetworkLobbyCmdRes res, string msg, bool is_host = false)
        {
            NetworkLobbyCmdReq req = new NetworkLobbyCmdReq();
            req.userID = m_userID;
            req.tokenID = m_tokenID;
            req.nickName = NetworkData.UserInfo.instance.data.NickName;
            req.targetID = res.userID;
            req.isHost = is_host;
            req.message = msg;
            m_networkLobbyDescriptor.Send(JsonMapper.ToJson(req));
        }

        /// <summary>
        /// Fire-and-forget POST with no response callback, sent under the current token.
        /// </summary>
        public void Broadcast(NotifyType type, NotifyTarget target, string jsonString)
        {
            NetBroadcast req = new NetBroadcast();
            req.type = type;
            req.target = target;
            req.jsonMessage = jsonString;
            HttpUtility.HttpPost(m_url, req, "Contents", m_tokenID);
        }

        /// <summary>
        /// POSTs the lobby ID; RES_JoinNetworkLobby decides whether to reuse the current socket or
        /// connect anew.
        /// </summary>
        public void JoinNetworkLobby(int networkLobbyID)
        {
            JoinNetworkLobbyReq req = new JoinNetworkLobbyReq();
            req.networkLobbyID = networkLobbyID;
            INetFunction func = new NetFunction<JoinNetworkLobbyAck>(RES_JoinNetworkLobby);
            StartCoroutine(HttpUtility.HttpPost(m_url, func, req, true, 0.0f, "Contents/JoinNetworkLobby", m_tokenID));
        }

        /// <summary>
        /// Sends the leave request over the lobby socket; the socket is closed later, when
        /// ProcessInput sees NetworkLobbyLeaveAck.
        /// </summary>
        public void LeaveNetworkLobby()
        {
            TcpNetworkLobbyLeaveReq req = new TcpNetworkLobbyLeaveReq();
            req.userID = m_userID;
            m_networkLobbyDescriptor.Send(JsonMapper.ToJson(req));
        }
        #endregion

        #region NetworkGuild

        /// <summary>
        /// Fetches the guild chat server address over HTTP; RES_JoinGuildNetwork connects the guild
        /// socket to it.
        /// </summary>
        public void JoinGuildNetwork()
        {
            try
            {
                INetFunction func = new NetFunction<JoinNetworkAck>(RES_JoinGuildNetwork);
                StartCoroutine(HttpUtility.HttpGet(m_url, func, JoinNetworkFailed, 0.0f, "Contents/JoinGuildNetwork", m_tokenID));
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogEnum.Default, "JoinGuildNetwork: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Connects without checking ack.result, unlike RES_JoinNLNetwork.
        /// </summary>
        public void RES_JoinGuildNetwork(JoinNetworkAck ack)
        {
            try
            {
                m_guildNetworkDescriptor.Connect(ack.ipAddress, ack.port);
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogEnum.Default, "JoinNetwork: {0}, {1}", ex.InnerException.Message, ex.Message);
            }
        }

        /// <summary>
        /// Sends the leave request over the guild socket.
        /// </summary>
        public void LeaveGuildChat()
        {
            TcpNetworkLeaveReq req = new TcpNetworkLeaveReq();
            req.userID = m_userID;
            m_guildNetworkDescriptor.Send(JsonMapper.ToJson(req));
        }
        #endregion 

        #region ProcessInput & Update
        /// <summary>
        /// Handles at most one text message per call, so a backlog drains at one message per frame.
        /// The message is parsed twice: first as TcpHeader to read cmd, then as the concrete type
        /// for that command.
        /// </summary>
        void ProcessInput()
        {
            string input = string.Empty;
            // Only the dequeue is done under the lock; parsing and event dispatch run after
            // releasing it, so socket threads are not blocked by handlers.
            lock (m_mutex)
            {
                if (m_queue.Count == 0)
                    return;
                input = m_queue.Dequeue();
            }

            TcpHeader header = JsonMapper.ToObject<TcpHeader>(input);

            switch (header.cmd)
            {
                // A verify ack marks the network as joined, which lets Update rejoin via
                // JoinNLNetwork if the lobby connection later drops.
                case TcpCmd.VerifyNLNetworkAck:
                    {
                        OnJoinNLNetwork(JsonMapper.ToObject<VerifyNLNetworkAck>(input));
                        m_joinNetwork = true;
                        break;
                    }
                case TcpCmd.NetworkLobbyCmdRes:
                    {                        
                        OnNetworkLobbyCmd(JsonMapper.ToObject<NetworkLobbyCmdRes>(input));
                        break;
                    }
                case TcpCmd.NetworkLobbyReq:
                    {
                        // The request is deserialized but nothing further is done with it.
                        NetworkLobbyReq req = JsonMapper.ToObject<NetworkLobbyReq>(input);
                        break;
                    }
                // Clears the joined flag before disconnecting, so the close does not trigger a
                // rejoin in Update.
                case TcpCmd.NetworkLobbyLeaveAck:
                    {
                        m_joinNetwork = false;
                        m_networkLobbyDescriptor.Disconnect();
                        break;
                    }
                //채팅 특징
                case TcpCmd.ChatNfy:
                    {
                        OnChat(JsonMapper.ToObject<ChatNfy>(input));
                        break;
                    }
                case TcpCmd.Notify:
                    {                        
                        OnNotify(JsonMapper.ToObject<Notify>(input));
                        break;
                    }
                case TcpCmd.VerifyGuildChatRoomAck:
                    {
                        OnJoinGuildNetwork(JsonMapper.ToObject<VerifyGuildChatRoomAck>(input));
                        m_joinNetwork = true;
                        break;
                    }
                case TcpCmd.GuildNotify:
                    {
                        OnGuildNotify(JsonMapper.ToObject<GuildNotify>(input));
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// One world-map reconnect attempt: it resets cipher and entry state, reconnects to the
        /// connector's last address, and after 3 seconds clears reconnectToWorld so UpdateReconnect
        /// may schedule another try. retryCount counts these attempts.
        /// </summary>
        public IEnumerator TryReconnectWorldMapConnector()
        {
            this.EncryptMMO.isGenerateKey = false;
            this.DecryptMMO.isGenerateKey = false;
            receiveEnterMMO = false;

            WorldMap_Join(m_worldmapConnector.connectIp, m_worldmapConnector.connectPort);

            yield return new WaitForSeconds(3);

            reconnectToWorld = false;
            retryCount++;
        }

        /// <summary>
        /// Chat reconnect attempt delegated to Chat_PacketManager; after 3 seconds it allows
        /// another attempt. Chat attempts do not add to retryCount.
        /// </summary>
        private IEnumerator TryReconnectChatConnector()
        {
            Chat_PacketManager.instance.ChatJoin();

            yield return new WaitForSeconds(3);

            reconnectToChat = false;
        }

        /// <summary>
        /// Accumulates frame time so connector checks run about once per second, not every frame.
        /// </summary>
        float checkConnectionElapsedTime = 0f;

        bool reconnectToWorld = false;
        bool reconnectToChat = false;
        bool networkDisconnectedToWorld = false;
        bool networkDisconnectedToChat = false;
        /// <summary>
        /// World reconnect attempts since the last success or reset: below 3 retries continue, at 3
        /// the exit popup opens once, and above 3 nothing more happens.
        /// </summary>
        int retryCount = 0;

        /// <summary>
        /// Returns every reconnect counter and flag to its idle state.
        /// </summary>
        public void ResetReconnect()
        {
            checkConnectionElapsedTime = 0f;

            reconnectToWorld = false;
            reconnectToChat = false;

            retryCount = 0;

            networkDisconnectedToWorld = false;
            networkDisconnectedToChat = false;
        }

        /// <summary>
        /// Reports a disconnect when nothing is reachable, and also when reachability moves from
        /// carrier data to local network. Example: the previous check saw
        /// ReachableViaCarrierDataNetwork and this one sees ReachableViaLocalAreaNetwork, so it
        /// returns true for that single call, and the stored previous value becomes LAN.
        /// </summary>
        bool CheckNetworkDisconnected()
        {
            NetworkReachability internetReachability = Application.internetReachability;

            bool networkDisconnected = internetReachability == NetworkReachability.NotReachable;

            if (!networkDisconnected &&
                prevInternetReachability == NetworkReachability.ReachableViaCarrierDataNetwork &&
                internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                networkDisconnected = true;
            }
            prevInternetReachability = Application.internetReachability;

            return networkDisconnected;
        }


        /// <summary>
        /// Shows the loading indicator while the world flag stays disconnected, checking once per
        /// second for at most 90 seconds, then closes it.
        /// </summary>
        IEnumerator ShowReconnectingIcon()
        {
            CommonMethod.CreateEventOpenLoading();

            float elpasedSeconds = 0f;
            float limitedSeconds = 90f;
            while (elpasedSeconds < limitedSeconds && networkDisconnectedToWorld)
            {
                yield return new WaitForSeconds(1f);                

                elpasedSeconds = elpasedSeconds + 1;
            }

            CommonMethod.CreateEventCloseLoading();
        }
        /// <summary>
        /// Runs every frame from Update. A detected disconnect flags both world and chat and starts
        /// the icon only on the first detection. Then, while retryCount is below 3 and about one
        /// second has passed, each connector that still has a socket but is not connected, is
        /// flagged and has no attempt running gets a reconnect coroutine.
        /// </summary>
        public void UpdateReconnect()
        {
            bool networkDisconnected = CheckNetworkDisconnected();
            if (networkDisconnected)
            {
                if(!networkDisconnectedToWorld)
                    StartCoroutine("ShowReconnectingIcon");

                networkDisconnectedToWorld = true;
                networkDisconnectedToChat = true;
            }

            if (retryCount < 3)
            {
                checkConnectionElapsedTime += Time.deltaTime;

                if (checkConnectionElapsedTime > 1.0f)
                {
                    checkConnectionElapsedTime = 0f;

                    // Attempts are only scheduled on a frame where the network is not seen as
                    // disconnected.
                    if (!networkDisconnected)
                    {
                        ////// world map connector
                        if (m_worldmapConnector.IsSocketValid() && m_worldmapConnector.IsConnected() == false &&
                            reconnectToWorld == false && networkDisconnectedToWorld)
                        {
                            reconnectToWorld = true;
                            // Started by name, so the coroutine can be stopped by name;
                            // reconnectToWorld stays true until the attempt's 3-second wait ends.
                            StartCoroutine("TryReconnectWorldMapConnector");
                        }

                        if (m_chatDescriptor.IsSocketValid() && m_chatDescriptor.IsConnected() == false &&
                            reconnectToChat == false && networkDisconnectedToChat)
                        {
                            reconnectToChat = true;
                            StartCoroutine("TryReconnectChatConnector");
                        }
                    }
                }
            }
            else if(retryCount == 3)
            {                
                CommonMethod.CreateEventCloseLoading();
                LogMgr.Log(LogEnum.KeepAliveCheck, "ClientNetwork.UpdateReconnect.RECONECT_FAIL " + retryCount + " " + networkDisconnected.ToString());
                SupportManager.instance.OpenExitPopup(EXIT_POPUP_TYPE.RECONECT_FAIL);
                retryCount++;
            }
        }
        /// <summary>
        /// Called when the world rejoin succeeds; it clears the world flags, resets the retry
        /// budget and closes the loading indicator.
        /// </summary>
        public void SucceededReconnectToWorld()
        {
            // world retry setting
            reconnectToWorld = false;
            networkDisconnectedToWorld = false;
            retryCount = 0;

            CommonMethod.CreateEventCloseLoading();
        }

        /// <summary>
        /// Chat counterpart; it leaves retryCount unchanged because chat attempts never add to it.
        /// </summary>
        public void SucceededReconnectToChat()
        {
            // chat retry setting
            reconnectToChat = false;
            networkDisconnectedToChat = false;
        }

        public bool IsReconnectToWorld()
        {
            return reconnectToWorld;
        }
        public bool IsReconnectToChat()
        {
            return reconnectToChat;
        }

        /// <summary>
        /// Per-frame order: reconnect bookkeeping, one lobby/guild text message, every queued
        /// world-map and chat frame, then the lobby rejoin check and the 10-second keep-alive.
        /// </summary>
        public void Update()
        {
            UpdateReconnect();

            ProcessInput();

            WorldMap_ProcessInput();
            Chat_ProcessInput();

            if (m_joinNetwork && !m_connected)
            {
                m_joinNetwork = false;
                JoinNLNetwork();
            }

            // The ping goes over the lobby socket, but m_connected may have been set by the guild
            // or world-map handlers too.
            if (m_connected && m_lastPingPongTime < DateTime.Now)
            {
                PingPongReq req = new PingPongReq();
                m_networkLobbyDescriptor.Send(JsonMapper.ToJson(req));
                m_lastPingPongTime = DateTime.Now.AddSeconds(10);
            }
        }
        #endregion

        //////////// world map socket
        #region WorldMap_Socket
        public void WorldMap_Join(string ip, int port)
        {
             // The connector keeps this address, which TryReconnectWorldMapConnector reads back as
             // connectIp/connectPort.
             m_worldmapConnector.Connect(ip, port);
        }

        public bool WorldMap_IsConnect()
        {
            return m_worldmapConnector.IsConnected();
        }

        public bool WorldMap_IsConnect_TEST()
        {
            return m_worldmapConnector.TESTIsConnectedSocket();
        }
      
        /// <summary>
        /// Clears the key and entry flags before closing, so the next session starts with fresh key
        /// generation and restricted sending.
        /// </summary>
        public void WorldMap_Disconnect()
        {
            this.EncryptMMO.isGenerateKey = false;
            this.DecryptMMO.isGenerateKey = false;
            receiveEnterMMO = false;

            LogMgr.Log(LogEnum.Default, "<color=yellow> WorldMap_Disconnect() : EncryptMMO generateKey - {0} </color>", this.EncryptMMO.isGenerateKey);

            m_worldmapConnector.Disconnect();
        }

        /// <summary>
        /// Socket-thread handler: it only enqueues the raw frame under m_mutex.
        /// </summary>
        void m_WorldMap_OnMessage(System.Object sender, MessageWorldMapEventArg e)
        {
            lock (m_mutex)
            {
                m_byteQueue.Enqueue(e.data);
                
            }
        }

        /// <summary>
        /// A new world-map socket starts with keys not generated and entry not received, so only
        /// login/check-in packets take the encode-and-log path until an entry packet arrives.
        /// </summary>
        void m_WorldMap_OnConnect(object sender, SocketEventArg e)
        {
            m_connected = true;
            LogMgr.Log(LogEnum.Default, "<color=yellow> WorldMap_OnConnect : EncryptMMO generateKey - {0} </color>", this.EncryptMMO.isGenerateKey);

            this.EncryptMMO.isGenerateKey = false;
            this.DecryptMMO.isGenerateKey = false;
            receiveEnterMMO = false;
        }

        void m_WorldMap_OnClose(object sender, SocketEventArg e)
        {
            m_connected = false;
        }
        #endregion
        //////////// world map socket

        #region SuperSocket
        void m_WorldMap_OnMessage(System.Object sender, MessageSSocketEventArg e)
        {
            // Overloads for SuperSocket event types; the constructor subscribes only the
            // MessageWorldMapEventArg/SocketEventArg versions.
            lock (m_mutex)
            {
                m_byteQueue.Enqueue(e.data);
            }
        }

        void m_WorldMap_OnConnect(object sender, SuperSocketEventArg e)
        {        
            m_connected = true;
        }

        void m_WorldMap_OnClose(object sender, SuperSocketEventArg e)
        {       
            m_connected = false;
        }
        #endregion

        /////////// send
        public bool SendWorldMapGamePacket(MMO.RequestPacket packet)
        {
            ///login 관련 제외
            if (packet is MMO.Request_Account_login_Google_Auth ||
                packet is MMO.Request_Account_login_Guest_Android ||
                packet is MMO.Request_Account_login_unity ||
                packet is MMO.Request_Account_login ||
                packet is MMO.Request_AccountCheckIn ||
                packet is MMO.Request_WEBLobby_CheckIn ||
                packet is MMO.Request_Account_login_UserID ||
                receiveEnterMMO == true)
            {
                // Login/check-in packets, or any packet once entry is received, go through
                // Packet_EncodeMMO, which copies the encoded bytes into the MMO buffer and logs
                // the protocol; otherwise the packet's own encoding is sent directly. Both
                // branches send the bytes returned by PacketEncoder.
                byte[] sendBuffer = Packet_EncodeMMO(packet);

                LogMgr.Log(LogEnum.MMOPacket, "Send Packet Protocol : " + packet.protocol.ToString());
                return m_worldmapConnector.Send(sendBuffer);
            }
            else
                return m_worldmapConnector.Send(packet.PacketEncoder());
        }

        /// <summary>
        /// Drains every queued frame while holding m_mutex, so packet decoding and SetPacket run
        /// under the same lock the socket thread uses. An empty frame or one that does not parse
        /// ends the pass, leaving any later frames for the next Update.
        /// </summary>
        private void WorldMap_ProcessInput()
        {
            lock (m_mutex)
            {
                if (m_byteQueue.Count == 0)
                {
                    return;
                }
                while(m_byteQueue.Count > 0)
                {
                    byte[] input = m_byteQueue.Dequeue();
                    
                    if (input.Length == 0)
                        return;

                    // Packet_DecodeMMO needs at least 8 bytes, because it reads the protocol ID
                    // from bytes 4 to 7.
                    byte[] decodeStr = Packet_DecodeMMO(input);

                    MMO.ReceivePacket recvPacket = MMO.Packet_Encoder.GetPackets(decodeStr);

                    if (recvPacket == null)
                        return;

                    // 무한로딩 방지용
                    if (recvPacket is MMO.Receive_PortalWarp_LastPos ||
                        recvPacket is MMO.Receive_LobbyInfo ||
                        recvPacket is MMO.Receive_Map_Web_Enter ||
                        recvPacket is MMO.Receive_AccountEnterRoom ||
                        recvPacket is MMO.Receive_Account_Reconnect ||
                        recvPacket is MMO.Receive_Account_login_unity ||
                        recvPacket is MMO.Receive_WEBLobby_CheckIn)
                    {
                        // Any of these entry/login replies allows all later world-map packets to
                        // take the encode-and-log path.
                        receiveEnterMMO = true;
                    }

                    WorldMap_PacketManager.instance.SetPacket(recvPacket);
                }
            }
        }
        #region chat channel connector
        /// <summary>
        /// Connects the chat socket; its connect handler resets the chat cipher and entry flags.
        /// </summary>
        public void Chat_Join(string ip, int port)
        {
            m_chatDescriptor.Connect(ip, port);
        }
        /// <summary>
        /// Socket-thread handler; it enqueues under the chat lock only.
        /// </summary>
        void m_chatDescriptor_OnMessage(System.Object sender, MessageWorldMapEventArg e)
        {
            lock (m_chat_mutex)
            {
                m_chat_byteQueue.Enqueue(e.data);
            }
        }

        void m_chatDescriptor_OnConnect(object sender, SocketEventArg e)
        {
            LogMgr.Log(LogEnum.Default, "<color=yellow>m_chatDescriptor_OnConnect </color>");

            this.EncryptCHAT.isGenerateKey = false;
            this.DecryptCHAT.isGenerateKey = false;

            receiveEnterCHAT = false;
        }

        void m_chatDescriptor_OnClose(object sender, SocketEventArg e)
        {
        }

        public bool Chat_IsConnect()
        {
            return m_chatDescriptor.IsConnected();
        }

        /// <summary>
        /// Disconnects first, then clears the chat key and entry flags so the next connection
        /// restarts at check-in.
        /// </summary>
        public void Chat_Disconnect()
        {
            m_chatDescriptor.Disconnect();
            LogMgr.Log(LogEnum.Default, "<color=yellow>Chat_Disconnect </color>");

            this.EncryptCHAT.isGenerateKey = false;
            this.DecryptCHAT.isGenerateKey = false;

            receiveEnterCHAT = false;
        }
        /// <summary>
        /// Only the check-in packet, or any packet after a check-in reply, is written; others are
        /// not sent. The return value reflects whether the socket is connected, not whether this
        /// packet was sent.
        /// </summary>
        public bool SendChatPacket(CHAT.RequestPacket _packet)
        {
            if (_packet is CHAT.Request_AccountCheckIn  ||
                receiveEnterCHAT == true)
            {
                byte[] sendBuffer = Packet_EncodeCHAT(_packet);

                m_chatDescriptor.Send(sendBuffer);
            }

            if (m_chatDescriptor.IsConnected() == false)
                return false;

            return true;
        }
        /// <summary>
        /// Same drain pattern as the world-map loop, under m_chat_lock: an empty or unparsable
        /// frame ends this frame's pass.
        /// </summary>
        private void Chat_ProcessInput()
        {
            lock (m_chat_mutex)
            {
                if (m_chat_byteQueue.Count == 0)
                {
                    return;
                }

                while (m_chat_byteQueue.Count > 0)
                {
                    byte[] input = m_chat_byteQueue.Dequeue();

                    if (input.Length == 0)
                        return;

                    byte[] decodeStr = Packet_DecodeCHAT(input);

                    CHAT.ReceivePacket recvPacket = CHAT.Chat_Packet_Encoder.GetPackets(decodeStr);

                    if (recvPacket == null)
                        return;

                    // 무한로딩 방지용
                    if (recvPacket is CHAT.Receive_AccountCheckIn)
                    {
                        // A check-in reply lets SendChatPacket write every later chat packet.
                        receiveEnterCHAT = true;
                    }

                    Chat_PacketManager.instance.SetPacket(recvPacket);
                }
            }
        }
        #endregion
        #region PN_Encode
        /// <summary>
        /// Copies the encoded packet into the MMO staging buffer and logs its protocol unless it is
        /// a keep-alive or position update; the returned array is the one PacketEncoder produced.
        /// </summary>
        private byte[] Packet_EncodeMMO(MMO.RequestPacket _packet)
        {
            byte[] packetBytes = _packet.PacketEncoder();

            Array.Copy(packetBytes, 0, m_pnCodeMMO, 0, packetBytes.Length);

            Dictionary<MMO.WorldMap_CM_Protocol, string> excludes = new Dictionary<MMO.WorldMap_CM_Protocol, string>();
            excludes.Add(MMO.WorldMap_CM_Protocol.CM_SYS_KEEPALIVE, MMO.WorldMap_CM_Protocol.CM_SYS_KEEPALIVE.ToString());
            excludes.Add(MMO.WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION, MMO.WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION.ToString());
            
            ShowLog(_packet.protocol, excludes);
            
            return packetBytes;
        }

        /// <summary>
        /// Counts logged packets across sent and received, MMO and CHAT alike, so each log line
        /// carries a running index.
        /// </summary>
        ulong logCount = 0;

        /// <summary>
        /// Logs only when logging is enabled and the ID is not in excludes; it returns whether a
        /// line was written.
        /// </summary>
        bool ShowLog<T>(T protocolId, Dictionary<T, string> excludes)
        {
            if (showSendReceiveLog && !excludes.ContainsKey(protocolId))
            {
                logCount++;
                LogMgr.Log(LogEnum.SendReceive, "Packet(" + logCount + ") " + protocolId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// For the check-in packet, the token is parsed as an unsigned 64-bit number and its 8
        /// bytes seed both the chat encoder and decoder; Convert.ToUInt64 throws FormatException
        /// for a non-numeric token.
        /// </summary>
        private byte[] Packet_EncodeCHAT(CHAT.RequestPacket _packet)
        {
            byte[] packetBytes = _packet.PacketEncoder();

            Array.Copy(packetBytes, 0, m_pnCodeCHAT, 0, packetBytes.Length);

            if (_packet is CHAT.Request_AccountCheckIn)
            {
                ulong issu64token = Convert.ToUInt64(this.TokenID);

                this.EncryptCHAT.GenerateEncoder(MMO.Packet_Encoder.GetBytes(issu64token), 8);
                this.DecryptCHAT.GenerateDecoder(MMO.Packet_Encoder.GetBytes(issu64token), 8);
            }
            
            // Keep-alives are left out of the log to keep the periodic traffic from flooding it.
            Dictionary<CHAT.Chat_CM_Protocol, string> excludes = new Dictionary<CHAT.Chat_CM_Protocol, string>();
            excludes.Add(CHAT.Chat_CM_Protocol.CM_SYS_KEEPALIVE, CHAT.Chat_CM_Protocol.CM_SYS_KEEPALIVE.ToString());
            
            ShowLog(_packet.protocol, excludes);
            
            return packetBytes;
        }

        /// <summary>
        /// Reads the 4-byte protocol ID at offset 4 with BitConverter, which uses the machine's
        /// byte order, for logging only; the frame is returned as received. Example: for a 12-byte
        /// frame, bytes 4 to 7 give the ID, and a frame shorter than 8 bytes makes Array.Copy
        /// throw.
        /// </summary>
        private byte[] Packet_DecodeMMO(byte[] packetBytes)
        {
            byte[] protocol = new byte[sizeof(UInt32)];

            Array.Copy(packetBytes, sizeof(UInt32), protocol, 0, sizeof(UInt32));

            MMO.WorldMap_SM_Protocol mindID = (MMO.WorldMap_SM_Protocol)BitConverter.ToUInt32(protocol, 0);
            
            // High-frequency movement, monster-move and keep-alive packets are excluded from the
            // log.
            Dictionary<MMO.WorldMap_SM_Protocol, string> excludes = new Dictionary<MMO.WorldMap_SM_Protocol, string>();
            excludes.Add(MMO.WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION, MMO.WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION.ToString());
            excludes.Add(MMO.WorldMap_SM_Protocol.FIELD_SM_MONMOVE, MMO.WorldMap_SM_Protocol.FIELD_SM_MONMOVE.ToString());
            excludes.Add(MMO.WorldMap_SM_Protocol.SM_SYS_KEEPALIVE, MMO.WorldMap_SM_Protocol.SM_SYS_KEEPALIVE.ToString());
            excludes.Add(MMO.WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPMOVE, MMO.WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPMOVE.ToString());
            
            ShowLog(mindID, excludes);
            
            return packetBytes;
        }

        /// <summary>
        /// Chat version of the same read: protocol ID from bytes 4 to 7, keep-alives not logged,
        /// frame returned unchanged.
        /// </summary>
        private byte[] Packet_DecodeCHAT(byte[] packetBytes)
        {
            byte[] minId = new byte[sizeof(UInt32)];

            Array.Copy(packetBytes, sizeof(UInt32), minId, 0, sizeof(UInt32));

            CHAT.Chat_SM_Protocol mindID = (CHAT.Chat_SM_Protocol)BitConverter.ToUInt32(minId, 0);
           
            Dictionary<CHAT.Chat_SM_Protocol, string> excludes = new Dictionary<CHAT.Chat_SM_Protocol, string>();
            excludes.Add(CHAT.Chat_SM_Protocol.SM_SYS_KEEPALIVE, CHAT.Chat_SM_Protocol.SM_SYS_KEEPALIVE.ToString());
            
            ShowLog(mindID, excludes);
            
            return packetBytes;
        }
        #endregion
        /// <summary>
        /// Only logs pause and resume; connection state is not touched here.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            LogMgr.LogWarning(LogEnum.Default, "ClientNetwork.OnApplicationPause {0}", paused);
        }

    }
}
