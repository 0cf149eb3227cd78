using System.Net.Sockets;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// world server , lobby server 의 dll 을 사용하여 통신
/// </summary>
public class NetworkManager : MonoBehaviour
{
    #region MainLobbyServer

    public string editorWorldMapIP;       //월드맵서버 IP.
    public string mobileWorldMapIP;      //월드맵서버 IP.
    public int worldMap_Lobby_Port;              //월드맵서버 포트 넘버.

    public string editorChatIP;         //채팅서버 IP.
    public string mobileChatIP;         //채팅서버 IP.
    public int chat_Port;                         //채팅서버 포트 넘버.
    #endregion

    static NetworkManager s_instance = null;
    UnityEngine.Ping ping;
    private float pingStartTime = 0.0f;

    public bool ShowPrologue;

    /// <summary>
    /// Lazily finds or creates the persistent manager object and keeps it across scene loads.
    /// </summary>
    public static NetworkManager instance
    {
        get
        {
            GameObject go = null;
            if (s_instance == null)
            {
                // Reuses an object already placed in the scene before creating a new one.
                go = GameObject.Find("NetworkManager");
                if (go == null)
                {
                    go = new GameObject();
                    go.name = "NetworkManager";
                    s_instance = go.AddComponent<NetworkManager>();
                }
                else
                {   //for reuse scene edit mode.
                    // If the found object lacks the component, s_instance stays null and the next
                    // access searches again.
                    s_instance = go.GetComponent<NetworkManager>();
                }
                DontDestroyOnLoad(go);
            }
            return s_instance;
        }

        set
        {
            s_instance = value;
        }
    }

    public string url
    {
        get
        {
            // Android, iOS and macOS player builds use mobileUrl; every other platform, including
            // the editor, uses editorUrl.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
                return mobileUrl;
            else
                return editorUrl;
        }
    }

    private string editorUrl = "http://203.0.113.10:6336";

    private string mobileUrl = "http://203.0.113.10:6336";
    public string deviceToken { get; set; }

    public string mainLobbySeverIP;   //메인로비서버 IP.(변경안됨.)
    public int mainLobbyServerPort;              //메인로비서버 포트 넘버.

    public string gameCd;
    public string platformId;
    public string gameServerId;
    public string timeZoneId;
    public string timeZoneOffsetSec;
    public string lang;
    public string locale;
    public string os;
	public string clientVersion;
	public string usernid;



	public string platform = "99";
    public string userId = "test";
	public string timeStamp = string.Empty;
	public string strSign = string.Empty;
	public string serverID = string.Empty;
	public string TokenKey = string.Empty;
	public string gameVer = "0.1";
	public REQ_LoginEntity login_data = new REQ_LoginEntity();

    public bool isRaidMode { get; set; }

    public bool UseNetwork;

    public bool IsLoginClick;

    public bool UseSecurity;    //  기기 보안 활성 여부.

	//current use data
	public SessionEntity session_entity;
    public List<RES_WorldEntity> lst_world;
    public List<RES_AccountWorldListEntity> lst_account_world;
    public int entry_world_index;
    public bool isreconnet;
	public string cookie = string.Empty;
	public RES_NTAuthResultEntity nt_auth_result;
    private string pingAddress = string.Empty;
    private float waitingTime = 10f;

    private void Awake()
    {
        // A second manager loaded with a later scene removes itself, leaving the first one, whose
        // login click flag is reset.
        if (instance != this)
        {
            instance.IsLoginClick = false;
            Destroy(gameObject);
            return;
        }

		// Replaces the built-in mobile address with the one from game settings before any request
		// uses it.
		mobileUrl = GameSetting.GetInstance().GetConnectServerURL();
        // Only Android and macOS builds take the device id as user id; iOS and others keep the
        // default userId.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXPlayer)
        {
            deviceToken = userId = SystemInfo.deviceUniqueIdentifier;
        }
        else
        {
            deviceToken = userId;
        }
    }

    private void Start()
    {
		StartCoroutine (NetStateCheckStart ());
    }

    /// <summary>
    /// Starts a fresh latency check every 30 seconds for as long as the manager lives.
    /// </summary>
    IEnumerator NetStateCheckStart()
    {
        WaitForSeconds delay = new WaitForSeconds(30.0f);
        while(true)
        {
            // Passing a new enumerator here matches no running coroutine, so a previous check is
            // not stopped by it.
            StopCoroutine (PingCheck ());
			StartCoroutine (PingCheck ());

			yield return delay;
		}
	}

    IEnumerator PingCheck()
    {
        // Checks run only once a chat server address is set, though the ping goes to a fixed
        // address rather than to it.
        if (string.IsNullOrEmpty(mobileChatIP) == false)
        {
            pingAddress = "8.8.8.8";
            ping = new UnityEngine.Ping(pingAddress);
            pingStartTime = Time.timeSinceLevelLoad;

            while (true)
            {
                if (ping != null)
                {
                    if ((ping.isDone) == true)
                    {
                        LogMgr.Log(LogEnum.Default, "ping : {0}({1})", ping.time, mobileChatIP);
                        // Publishes the measured round trip time to the UI as a ping event.
                        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventGroups.EventGroupUI, (int)EventEnums.UIEvent.U_PING, EventManager.eEventDisseminate.None);
                        e.event_param.param = ping.time;

                        break;
                    }
                    else
                    {
                        // Gives up after waitingTime seconds (10) without a reply; nothing is sent
                        // to the UI in that case.
                        if ((Time.timeSinceLevelLoad - pingStartTime) > waitingTime)
                        {
                            LogMgr.Log(LogEnum.Default, "Ping Check Error");
                            break;
                        }
                    }
                }

                // Polls once per frame until the ping completes or times out.
                yield return new WaitForEndOfFrame();
            }
        }
    }

}
