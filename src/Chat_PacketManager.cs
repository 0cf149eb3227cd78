using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Chat_PacketManager : MonoBehaviour {
	public static Chat_PacketManager            instance;

    /// <summary>
    /// Chatting server Address.
    /// </summary>
    public string                               chatIP { get; private set; }
    /// <summary>
    /// Chatting server port.
    /// </summary>
    public int                                  chatPort { get; private set; }

    [SerializeField] private string             editorchatIP = "192.168.150.150";
	/// <summary>
	/// Both address fields are copied into chatIP and chatPort in Awake, but ChatJoin replaces them
	/// with the values from NetworkManager.
	/// </summary>
	private int                                 chat_Port = 40052;			//절대 변하지 말 것(manager_Server)
    
    /// <summary>
    /// Chatting receive protocol handler
    /// </summary>
    public GamePacketProcess                    process;

    private NetworkReachability networkState;   //네트워크 상태값
    private bool isReconnect;
    private bool disconnect;                    //접속 여부
    private float disconnectTime;               //끊어진 시간
    private float resetTime = 6.0f;             //리셋시간(초)
    private bool isRunningReconnectCheckin;     //Checkin 주기 함수 구동 여부

    /// <summary>
    /// Receive protocol handler.
    /// </summary>
    /// <param name="_packet">Receive protocol</param>
    public void SetPacket(CHAT.ReceivePacket _packet){
		// Throws if SetPacketProcess has not been called yet, because process is still null.
		process(_packet);
	}

    /// <summary>
    /// Set receive protocol handler.
    /// </summary>
    /// <param name="_process">Receive protocol handler</param>
    public void SetPacketProcess(GamePacketProcess _process){
		process = _process;
	}

    /// <summary>
    /// Sending chat protocol.
    /// </summary>
    /// <param name="_packet">Request chat protocol</param>
    public void SendPacket(CHAT.RequestPacket _packet)
    {
		bool send = Network.ClientNetwork.Instance.SendChatPacket(_packet);
		if (!send)
		{
			// Show Not Connect Message
			CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_Chat_ServerNotConnect"));
		}
	}

    /// <summary>
    /// Response server notify Checkin.
    /// </summary>
    /// <param name="_protocol">Request chat Checkin protocol</param>
    public void SendAccountCheckinRequest(CHAT.Chat_CM_Protocol _protocol)
    {
		// On a reconnect the chat list is cleared before check-in, so the messages the server
		// sends again are not shown twice.
		if(isReconnect) UI_Chatting.instance.ClearList();

		if (string.IsNullOrEmpty(Network.ClientNetwork.Instance.TokenID) || Network.ClientNetwork.Instance.TokenID == "LocalUser")
		{
			CommonMethod.CreateEventOpenSystemNotice("서버 접속에 실패했습니다.");
			return;
		}

		// The reconnect flag sent here must be read before SucceededReconnectToChat below changes
		// that state.
		SendPacket(new CHAT.Request_AccountCheckIn(_protocol, System.Convert.ToUInt64(NetworkManager.instance.session_entity.accountIdx), System.Convert.ToUInt64(NetworkManager.instance.session_entity.tokenId), Network.ClientNetwork.Instance.IsReconnectToChat()));

        Network.ClientNetwork.Instance.SucceededReconnectToChat();
    }

    #region ReConnect

    private void Awake()
    {
        instance = this;
        chatIP = editorchatIP;
        chatPort = chat_Port;
    }

    /// <summary>
    /// Initialize the reconnect.
    /// </summary>
    public void InitChatReConnect()
    {
        disconnect = false;

        networkState = Application.internetReachability;

        // String names are used so that StopChatReConnect can stop these exact coroutines by name.
        StartCoroutine("UpdateNetworkState");
        StartCoroutine("UpdateConnectState");
    }
    
    /// <summary>
    /// Terminate reconnect
    /// </summary>
    public void StopChatReConnect()
    {
        disconnect = true;

        StopCoroutine("UpdateNetworkState");
        StopCoroutine("UpdateConnectState");
    }

    /// <summary>
    /// One second return period checks the server connection status.
    /// </summary>
    /// <returns>Wait 1 second before perform function</returns>
    private IEnumerator UpdateConnectState()
    {
        WaitForSeconds delay = new WaitForSeconds(1f);

        while (true)
        {
            yield return delay;

            // 클라이언트 접속/재접속 시도
            ReConnectChat();
        }
    }

    /// <summary>
    /// Update connection state.
    /// </summary>
    public void ReConnectChat() {

		if (Network.ClientNetwork.Instance.Chat_IsConnect()) {
			if (disconnect) {
				disconnect = false;
                isReconnect = false;

                // The reachability is updated on a reconnect so that UpdateNetworkState does not
                // drop the new link at once.
                if (networkState != Application.internetReachability) {
					networkState = Application.internetReachability;
				}
				LogMgr.LogWarning(LogEnum.Default, "Reconnect Chat");
			}
		} else {
			if (disconnect) {
				// This guard stops a second check-in loop from starting while one is already
				// running.
				if (!isRunningReconnectCheckin) {
					disconnectTime = Time.time;
                    isReconnect = true;
					StartCoroutine(_ReconnectCheckin());
                }
			} else {
				// This is the first tick that sees the loss; it records the time that the 6-second
				// reset window is measured from.
				disconnect = true;
				disconnectTime = Time.time;
                isReconnect = true;
                StartCoroutine (_ReconnectCheckin ());
			}
		}
	}

    /// <summary>
    /// Until the reset time has passed, checks the server connection status by 5 second interval.
    /// </summary>
    /// <returns>Wait 5 second or 1 second before perform function</returns>
    private IEnumerator _ReconnectCheckin() {

        // 시작 지연
        isRunningReconnectCheckin = true;

        yield return new WaitForSeconds(1f);

        // 리셋시간이 지나면 중단
        float curTime = 0f;
        while (!Network.ClientNetwork.Instance.Chat_IsConnect()) {
            curTime = Time.time;

            // Joins are tried at 5-second gaps only while within resetTime of the loss. With 6 s
            // this usually allows one or two attempts before giving up.
            if (curTime - disconnectTime <= resetTime) {
                ChatJoin();
                yield return new WaitForSeconds(5f);
            } else {
                // The flag is cleared on giving up so that the next disconnect tick can start a
                // fresh loop with a new disconnectTime.
                isRunningReconnectCheckin = false;

                UpdateReconnectState(false, false);
                yield break;
            }
        }

        isRunningReconnectCheckin = false;
        yield return null;
    }

    /// <summary>
    /// Join the chat.
    /// </summary>
    public void ChatJoin() {
		chatIP = NetworkManager.instance.mobileChatIP;
		chatPort = NetworkManager.instance.chat_Port;
		Network.ClientNetwork.Instance.Chat_Join(chatIP, chatPort);
	}

    public void UpdateReconnectState(bool _success, bool _isReconnect) {
        if (!_success) {
            LogMgr.LogWarning(LogEnum.Default, "Fail Chat Connect");
            return;
        }

        isReconnect = _isReconnect;
    }
    
    /// <summary>
    /// Set a delegate type of function.
    /// </summary>
    /// <param name="_packet">Receive protocol</param>
    public delegate void GamePacketProcess(CHAT.ReceivePacket _packet);

    /// <summary>
    /// Check the network state.
    /// </summary>
    /// <returns>Network state</returns>
    public bool ChangeNetworkState(){
		if (networkState != Application.internetReachability) {
			// Returns true only for a change to some reachable state; a change to NotReachable
			// gives false.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// One second return period checks the network state.
    /// </summary>
    /// <returns>Wait 1 second before perform function</returns>
    private IEnumerator UpdateNetworkState() {
        WaitForSeconds delay = new WaitForSeconds(1f);

        while (true) {
            yield return delay;

            if (networkState != Application.internetReachability)
            {
                // Any reachability change forces a disconnect, so that UpdateConnectState sees the
                // loss and rejoins on the new network.
                Network.ClientNetwork.Instance.Chat_Disconnect();
                networkState = Application.internetReachability;
            }
        }
    }

	private void Start(){
	}

	private void OnApplicationQuit(){
        Network.ClientNetwork.Instance.Chat_Disconnect();
    }
	#endregion
}
