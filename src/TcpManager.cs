/*
 * Connects the client to the lobby and guild networks by subscribing static handlers to
 * ClientNetwork events and then calling the matching join method, so events raised by joining
 * already have handlers. Notifications carry a type and a JSON payload. The handler looks the type
 * up in a shared static map, where each entry wraps a typed callback that turns the JSON into an
 * object with LitJson before calling it. Guild war state notices update guild data, refresh the
 * Lobby object and show a localized tooltip.
 */
using Network;
using System.Collections.Generic;

/**
 * @brief 클라이언트 네트워크 네이티브 핸들러 : 서브시스템 방식
 *
 * .Net 환경에서 클라이언트의 네트워크 인터페이스인
 * ClientNetwork을 인스턴스화 및 로비서버로의 연동 작업을 수행한다.
 */
public static class TcpManager
{
	static NetEvent<GuildNotify> m_Notify_GuildWarState;
	/// <summary>
	/// Keeps only the first callback for a notify type. Later registrations for the same type are
	/// silently ignored, which avoids the exception Dictionary.Add would throw on a duplicate key.
	/// </summary>
	public static void Register<T>(NotifyType notifyType, NetEvent<T> func)
	{
		if (false == ms_funcMap.ContainsKey(notifyType))
		{
			ms_funcMap.Add(notifyType, new TcpFunction<T>(func));
		}
	}

	//=============Client network~~
	/**
	 * @brief 로비서버로 접속 + 연결을 시도한다.
	 */
	public static void ResisterClientNetwork()
	{
		Network.ClientNetwork.Instance.OnJoinNLNetwork += new NetEvent<VerifyNLNetworkAck>(Instance_OnJoinNLNetwork);
		Network.ClientNetwork.Instance.OnNetworkLobbyCmd += new NetEvent<NetworkLobbyCmdRes>(Instance_OnNetworkLobbyCmd);
		Network.ClientNetwork.Instance.OnChat += new NetEvent<ChatNfy>(Instance_OnChat);
		Network.ClientNetwork.Instance.OnNotify += new NetEvent<Notify>(Instance_OnNotify);

		// 로비서버에 접속
		Network.ClientNetwork.Instance.JoinNLNetwork();
	}

	public static void ResisterClientNetwork_Chat()
	{
		Network.ClientNetwork.Instance.OnGuildNotify += new NetEvent<GuildNotify>(Notify_GuildWar);
		// Notify_GuildWar is reached in two ways: directly from the OnGuildNotify event, and
		// through the map when a notify of type GuildWarState arrives.
		Register<GuildNotify>(NotifyType.GuildWarState, Notify_GuildWar);

		Network.ClientNetwork.Instance.JoinGuildNetwork();
	}

	public static void Instance_OnNetworkLobbyCmd(NetworkLobbyCmdRes e)
	{
	}

	/// <summary>
	/// 메시지 로그 출력
	/// </summary>
	/// <param name="e"></param>
	public static void Instance_OnChat(ChatNfy e)
	{
		LogMgr.Log(LogEnum.Default, "{0}: {1}", e.nickName, e.message);
	}

	public static void Instance_OnJoinNLNetwork(VerifyNLNetworkAck e)
	{
		if (e == null) return;
	}

	static public bool	guildChatLock = false;
	public static void Instance_OnNotify(Notify e)
	{
		// A notify with no data is dropped. Otherwise its type picks the registered TcpFunction,
		// which turns jsonMessage into that function's own type.
		if (e.data == null) return;

		//리스트에 등록되어있는 함수 실행
		if (ms_funcMap.ContainsKey(e.data.type))
		{
			ms_funcMap[e.data.type].Execute(e.data.jsonMessage);
			LogMgr.Log(LogEnum.Default, "Notify: {0} {1}", e.data.type, e.data.jsonMessage);
		}
		else
		{
			LogMgr.LogError(LogEnum.Default, "Notify is Unregistered : {0} {1}", e.data.type, e.data.jsonMessage);
		}
	}

	public static void Instance_OnGuildNotify(GuildNotify e)
	{
		if (e.data == null) return;

		//리스트에 등록되어있는 함수 실행
		if (ms_funcMap.ContainsKey(e.data.type))
		{
			ms_funcMap[e.data.type].Execute(e.data.jsonMessage);
			LogMgr.Log(LogEnum.Default, "Notify: {0} {1}", e.data.type, e.data.jsonMessage);
		}
		else
		{
			LogMgr.LogError(LogEnum.Default, "Notify is Unregistered : {0} {1}", e.data.type, e.data.jsonMessage);
		}
	}

	/// <summary>
	/// 길드전 상태에 따라 작업 처리
	/// </summary>
	/// <param name="e"></param>
	public static void Notify_GuildWar(GuildNotify e)
	{
		// While guildChatLock is set, all guild war handling is skipped.
		if ( guildChatLock )
			return;
		
		RES_INIT data = NetworkData.UserInfo.instance.data;
		// Only notices for the player's own guild pass. Leader-targeted notices also require the
		// local nickname to match the guild leader.
		if (GuildData.GuildName() != e.data.guildName)  return ;

		if (e.data.target == GuildNotifyTarget.Leader && GuildData.GuildLeader() != data.NickName) return;

		GuildData.SetGuildWarState(e.data.guildState);

		// 롭비 스타트 변경
		UnityEngine.GameObject lobby = UnityEngine.GameObject.Find("Lobby");
		if (lobby != null)
		{
			Lobby LobbyScript = lobby.GetComponent<Lobby>();
			if (LobbyScript != null)
			{
				LobbyScript.SetEnterWar();
			}
		}

		// 툴팁 생성
		string pattern_text = string.Empty;
		switch(e.data.guildState )
		{
			case GuildWarState.RECRUITMENT:
				pattern_text = "IDS_GuildWar_ChatMsg_Declare";
				break;
			case GuildWarState.MATCHING:
				pattern_text = "IDS_GuildWar_ChatMsg_Prepare";
				break;
			case GuildWarState.BATTLE:
				pattern_text = "IDS_GuildWar_ChatMsg_WarBegin";
				break;
			case GuildWarState.ENDED:
				pattern_text = "IDS_GuildWar_ChatMsg_WarOver";
				break;
		}
		string localText = CommonMethod.GetLocalText(pattern_text);
		CommonMethod.CreateEventOpenTooltip(localText);
	}

	//=============================================================================
	private static Dictionary<NotifyType, ITcpFunction> ms_funcMap = new Dictionary<NotifyType, ITcpFunction>();
	public interface ITcpFunction
	{
		void Execute(string json);
	}
	public class TcpFunction<T> : ITcpFunction
	{
		private NetEvent<T> m_func;
		public TcpFunction(NetEvent<T> func)
		{
			m_func = func;
		}
		public void Execute(string json)
		{
			// For example, a GuildWarState entry registered with GuildNotify turns its JSON into a
			// GuildNotify before calling Notify_GuildWar.
			m_func(LitJson.JsonMapper.ToObject<T>(json));
		}
	}
}
