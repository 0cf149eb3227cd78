/*
 * Turns chat-server packets into ChatMessage objects, drops those from blocked nicks, buffers
 * them, and files them into capped, newest-first histories per chat tab and per whisper partner.
 * Start registers PacketProcess with the packet manager. From there, each packet either answers
 * the server handshake or goes through a builder, then RegisterQueueChatMessage, then the inbox
 * queue. UpdateQueueChatMessage drains that queue into AddChattingMessege_List, which fans out to
 * RegisterTypeMessage and SetWhisper. InitChattingManager must run before the first drain, because
 * filing reads the per-type caps it loads and throws for a type without one. Notice popups, the
 * prohibited-word filter, the block list and thin send wrappers sit on the same shared state.
 */
using System.Collections;
using System.Collections.Generic;
using CHAT;
using System;
using System.Linq;
using UnityEngine;

public class ChattingManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so when several instances exist, the one that woke last is the one other
	/// code reaches.
	/// </summary>
	public static ChattingManager instance;
	/// <summary>
	/// Inbox between packet handling and filing. RegisterQueueChatMessage enqueues and
	/// UpdateQueueChatMessage drains, so a message is not visible through GetChattingMessage until
	/// the next drain.
	/// </summary>
	public Queue<ChatMessage> que_chatting_message = new Queue<ChatMessage>();
	/// <summary>
	/// Per-tab history with the newest message at index 0. One message can sit in several lists at
	/// once; every filed message also lands in the CHATTING_ALL list.
	/// </summary>
	public Dictionary<e_chatting_type, List<ChatMessage>> dic_type_messege = new Dictionary<e_chatting_type, List<ChatMessage>>(); //메세지 보관용 리스트
	/// <summary>
	/// Filled by InitChattingManager and used as the maximum number of messages kept per list.
	/// RegisterTypeMessage and SetWhisper index it directly, so a type without an entry throws
	/// KeyNotFoundException there.
	/// </summary>
	public Dictionary<e_chatting_type, int> dic_type_max = new Dictionary<e_chatting_type, int>(); //타입별 최대 글자수
	
	/// <summary>
	/// Whisper threads keyed by the conversation partner's nick, each newest first.
	/// </summary>
	public Dictionary<string, List<ChatMessage>> dicWhisperMessage = new Dictionary<string, List<ChatMessage>>();
	/// <summary>
	/// Partner profiles, newest first and unique by nick. SetWhisperId_number keeps it at 30
	/// entries or fewer and never adds the local player's nick.
	/// </summary>
	public List<ChatUserInfoData> listWhisperList = new List<ChatUserInfoData>();

	/// <summary>
	/// Only written and read inside UpdateQueueChatMessage.
	/// </summary>
	private bool isUpdataChat;

	/// <summary>
	/// Maps each blocked nick to a character type. Keys use the default string comparer, so
	/// matching is exact and case-sensitive.
	/// </summary>
	public Dictionary<string, int> dicBlackList = new Dictionary<string, int>();

	/// <summary>
	/// Set to true whenever a message passes the null and block checks; nothing in this class sets
	/// it back to false.
	/// </summary>
	public bool isNewMessage { get; set; } // 메시지 온거 나타낼 Bool

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// From here on, every received chat packet is dispatched through the switch in
		// PacketProcess.
		Chat_PacketManager.instance.SetPacketProcess(PacketProcess);
	}

	/// <summary>
	/// Table row i+1 gives the cap for enum value i; for example, row 1 gives the cap for
	/// (e_chatting_type)0. A missing row leaves that type without a cap, and later filing into it
	/// throws. Calling this again is harmless because Clear runs first; otherwise Add would throw
	/// on the existing keys.
	/// </summary>
	public void InitChattingManager()
	{
		dic_type_max.Clear();
		for(int i = 0; i < 6; i++)
		{
			TableDataChat tableData = TableManager.instance.tableDataChat.GetData(i + 1);
			// 채팅 테이블 열 개수가 잘못된거
			if (tableData == null)
			{
				continue;
			}
			int max = tableData.text_limit;
			// Only text_limit is read, and it is used as a message count for the list, not as a
			// text length.
			dic_type_max.Add((e_chatting_type)i, max);
		}
	}

	#region RegisterMessage
	/// <summary>
	/// Entry point for every incoming and locally built message. Null messages and messages from
	/// blocked nicks are dropped silently. Every accepted message enters the inbox; only ordinary
	/// chat also enters the bubble queue.
	/// </summary>
	public void RegisterQueueChatMessage(ChatMessage _messege)
	{
		if (_messege == null)
		{
			return;
		}
		// 차단정보에 본 닉네임이 있으면 리턴
		if(CheckBlackList(_messege.m_user_nick))
		{
			return;
		}

		// System lines built with an empty nick always pass the block check, because
		// CheckBlackList returns false for empty names.
		isNewMessage = true;

		// The field is public and can be null; a fresh queue is created here so Enqueue never runs
		// on null.
		if (que_chatting_message == null)
		{
			que_chatting_message = new Queue<ChatMessage>();
		}
		que_chatting_message.Enqueue(_messege);

		// TYPE이 공지사항일 경우 BubbleMessage에서 제외
		// 공지사항
		if (_messege.m_chat_type == 5)
		{
			return;
		}

		// TYPE이 길드공지인 경우
		if (_messege.m_chat_type == 6)
		{
			return;
		}

		// TYPE이 길드 시스템 메시지인 경우
		if (_messege.m_chat_type == 7)
		{
			return;
		}
		// TYPE이 시스템 채팅 메시지인 경우
		if (_messege.m_chat_type == 8)
		{
			return;
		}

		//  시스템-공지 - 길드 공지사항일 경우
		if (_messege.m_system_msg_type == 13)
		{
			return;
		}

		// Reached only when the chat type is not 5 to 8 and the system type is not 13. So guild
		// history (chat type 3, system type 13) stays out of bubbles while guild chat built
		// without a system type goes in.
		que_bubble_message.Enqueue(_messege);
	}

	/// <summary>
	/// Bubble queue: RegisterQueueChatMessage fills it, and nothing in this class dequeues it.
	/// </summary>
	public Queue<ChatMessage> que_bubble_message = new Queue<ChatMessage>();

	/// <summary>
	/// Drains the whole inbox in arrival order and files each non-null message. It returns true if
	/// at least one was filed: a queue of [null, m] files m and returns true, and an empty queue
	/// returns false. The inbox is always empty afterwards.
	/// </summary>
	public bool UpdateQueueChatMessage()
	{
		isUpdataChat = false;
		while (que_chatting_message.Count > 0)
		{
			ChatMessage currentMsg = que_chatting_message.Dequeue();
			if (currentMsg == null)
			{
				continue;
			}

			AddChattingMessege_List(currentMsg);
			isUpdataChat = true;
		}
		return isUpdataChat;
	}

	/// <summary>
	/// Index 0 is the newest message because lists grow with Insert(0). Returns null for an unknown
	/// type or an index past the end; a negative index is not range-checked and throws.
	/// </summary>
	public ChatMessage GetChattingMessage(e_chatting_type _type, int _index)
	{
		if ((dic_type_messege != null) && (dic_type_messege.ContainsKey(_type) == true))
		{
			if (dic_type_messege[_type].Count > _index)
			{
				return dic_type_messege[_type][_index];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns 0 for a type that never received a message or whose list ClearList removed.
	/// </summary>
	public int GetCountChattingMessage(e_chatting_type _type)
	{
		if ((dic_type_messege != null) && (dic_type_messege.ContainsKey(_type) == true))
		{
			return dic_type_messege[_type].Count;
		}
		return 0;
	}

	public void SetWhisper(ChatMessage _message)
	{
		if (dicWhisperMessage == null)
		{
			dicWhisperMessage = new Dictionary<string, List<ChatMessage>> ();
		}
		string key = string.Empty;
		//보낸사람
		if(_message.m_user_nick == UI_Chatting.instance.my_nick)
		{
			key = _message.m_whisper_targetId;
		}
		else
		{
			key = _message.m_user_nick;
		}

		// Once 30 conversations exist, one is evicted before adding. The nickname at the partner
		// list index count-1 is removed; if there is no such entry or it has no nickname, the
		// current key's history is cleared instead.
		int userIndex = dicWhisperMessage.Count;
		int MAX_USER = 30;
		if (userIndex >= MAX_USER)
		{
			ChatUserInfoData lastData = GetWhisperId_number(userIndex - 1);
			// m_user_nick에 값이 있을 경우
			if (lastData != null && lastData.user_nick != null)
			{
				dicWhisperMessage.Remove(lastData.user_nick);
			}
			else
			{
				if (dicWhisperMessage.ContainsKey(key))
					dicWhisperMessage.Remove(key);
			}
		}

		// The profile is built from the sender. For an outgoing whisper that is the local player,
		// whom SetWhisperId_number rejects, so only incoming whispers add partners to
		// listWhisperList.
		ChatUserInfoData userData = new ChatUserInfoData();
		userData.user_nick = _message.m_user_nick;
		userData.character_type = _message.m_character_type;
		userData.isGuild_member = _message.m_isGuild;
		userData.guild_name = _message.m_guildName;
		userData.grade_in_guild = _message.m_grade_in_guild;
		userData.guild_mark = _message.m_guild_mark;
		SetWhisperId_number(userData);

		if (dicWhisperMessage.ContainsKey(key) == false)
		{
			dicWhisperMessage.Add(key, new List<ChatMessage>());
		}

		// Uses the same newest-first cap as the tab lists, with the whisper type's cap. At the cap
		// the last (oldest) entry is removed before Insert(0), so a thread never grows past the
		// cap.
		int userMsgMax = dicWhisperMessage[key].Count;
		int MAX_MSG = dic_type_max[e_chatting_type.CHATTING_WHISPER];
		if (userMsgMax >= MAX_MSG)
		{
			int removeIndex = userMsgMax - 1;
			dicWhisperMessage[key].RemoveAt(removeIndex);
		}
		dicWhisperMessage[key].Insert(0, _message);
	}

	/// <summary>
	/// Index 0 is the latest whisper in the thread. Returns null for an empty id, an unknown
	/// partner or an index past the end.
	/// </summary>
	public ChatMessage GetWhisper(string _id, int _index)
	{
		if (string.IsNullOrEmpty(_id) == true)
		{
			return null;
		}

		if ((dicWhisperMessage.ContainsKey(_id) == true) && (dicWhisperMessage[_id].Count > _index))
		{
			return dicWhisperMessage[_id][_index];
		}
		return null;
	}

	public int GetCountWhisper(string _id)
	{
		if (string.IsNullOrEmpty(_id) == true)
		{
			return 0;
		}

		if ((dicWhisperMessage != null) && (dicWhisperMessage.ContainsKey(_id) == true))
		{
			return dicWhisperMessage[_id].Count;
		}
		return 0;
	}

	/// <summary>
	/// Returns a value from 0 to 30, because SetWhisperId_number caps the list.
	/// </summary>
	public int GetCountWhisperId_number()
	{
		if (listWhisperList == null)
		{
			return 0;
		}
		return listWhisperList.Count;
	}

	/// <summary>
	/// Adds a partner profile at the front. A duplicate nick is ignored rather than moved forward,
	/// so an existing partner keeps both its position and its first profile. At 30 entries a new
	/// partner removes index 29, then goes to index 0.
	/// </summary>
	public void SetWhisperId_number(ChatUserInfoData _data)
	{
		if (_data == null)
		{
			return;
		}

		if (_data.user_nick == UI_Chatting.instance.my_nick)
		{
			return;
		}

		if (listWhisperList == null)
		{
			listWhisperList = new List<ChatUserInfoData>();
		}

		bool isOverlap = false;
		// Null slots are skipped, so the duplicate scan does not dereference them.
		for (int i = 0; i < listWhisperList.Count; i++)
		{
			if (listWhisperList[i] == null)
			{
				continue;
			}
			if (listWhisperList[i].user_nick == _data.user_nick)
			{
				isOverlap = true;
				break;
			}
		}
		if (isOverlap)
		{
			return;
		}

		int max = listWhisperList.Count;
		int MAX_USERINFO = 30;
		if (max >= MAX_USERINFO)
		{
			int removeIndex = max - 1;
			listWhisperList.RemoveAt(removeIndex);
		}
		listWhisperList.Insert(0, _data);
	}

	/// <summary>
	/// Returns null for an index past the end; a negative index is not checked.
	/// </summary>
	public ChatUserInfoData GetWhisperId_number(int _index)
	{
		if (listWhisperList == null)
		{
			return null;
		}

		if (_index >= listWhisperList.Count)
		{
			return null;
		}

		return listWhisperList[_index];
	}

	/// <summary>
	/// Copies up to _count of the newest messages of one type. Null slots are skipped but still use
	/// up one of the _count positions: with _count 3 and [a, null, b, c] the result is [a, b].
	/// Always returns a list, which is empty for an unknown type or when _count is 0 or less.
	/// </summary>
	public List<ChatMessage> GetLastMessage(e_chatting_type _type, int _count)
	{
		List<ChatMessage> tmpList = new List<ChatMessage>();
		if ((dic_type_messege != null) && (dic_type_messege.ContainsKey(_type) == true))
		{
			for (int i = 0; i < dic_type_messege[_type].Count; i++)
			{
				if (i >= _count)
				{
					break;
				}
				if (dic_type_messege[_type][i] == null)
				{
					continue;
				}
				tmpList.Add(dic_type_messege[_type][i]);
			}
		}
		return tmpList;
	}

	/// <summary>
	/// The enum value whose integer is 0 wipes every tab list. Any other type removes only its own
	/// list, which RegisterTypeMessage recreates on the next message. Whisper threads are untouched
	/// either way.
	/// </summary>
	public void ClearList(e_chatting_type _type)
	{
		if ((int)_type == 0)
		{
			dic_type_messege.Clear();
		}
		else
		{
			if ((dic_type_messege != null) && (dic_type_messege.ContainsKey(_type) == true))
			{
				dic_type_messege.Remove(_type);
			}
		}
	}
	#endregion

	#region // 비속어 관련
	
	/// <summary>
	/// Created with the manager and never reassigned in this class, so the null checks below find a
	/// filter.
	/// </summary>
	private ProhibitedWordsFilter chat_prohibitedWordsFilter = new ProhibitedWordsFilter();

	/// <summary>
	/// Row ids are read as 1 to GetCount(), and a missing row is skipped. Each call adds every word
	/// to the same filter again.
	/// </summary>
	public void RegistProhibitedWords()
	{
		if(TableManager.instance.tableDataProhibitedWords == null)
		{
			return;
		}
		TableDataProhibitedWords tableData = null;
		for(int i = 0; i < TableManager.instance.tableDataProhibitedWords.GetCount(); i++)
		{
			tableData = TableManager.instance.tableDataProhibitedWords.GetData(i + 1);
			if (tableData == null)
			{
				continue;
			}
			chat_prohibitedWordsFilter.AddProhibitedWords(tableData.word);
		}
	}
	
	/// <summary>
	/// Returns the filter's rewritten text; the input comes back unchanged only when there is no
	/// filter.
	/// </summary>
	public string ApplyProhibitedWords(string _message)
	{
		string convertStr = _message;
		if (chat_prohibitedWordsFilter != null)
		{
			convertStr = chat_prohibitedWordsFilter.Filter(_message);
		}
		return convertStr;
	}

	/// <summary>
	/// 금칙어가 있으면 return = true
	/// </summary>
	/// <param name="_message"></param>
	/// <returns></returns>
	public bool CheckProhibitedWords(string _message)
	{
		// Defaults to false, so without a filter no word counts as prohibited.
		bool convertStr = false;
		if (chat_prohibitedWordsFilter != null)
		{
			convertStr = chat_prohibitedWordsFilter.CheckWord(_message);
		}
		return convertStr;
	}
	
	/// <summary>
	/// 메시지가 유효할 경우 return = true
	/// </summary>
	/// <param name="_message"></param>
	/// <returns></returns>
	public bool CheckPossibleMessage(string _message)
	{
		// Only the ASCII space counts as blank, so a message of tabs or newlines is valid. An
		// empty string gives false, and a null string throws on Length.
		bool isPossible = false;
		for (int i = 0; i < _message.Length; i++)
		{
			if(_message[i] == ' ')
			{
				continue;
			}

			isPossible = true;
			break;
		}

		return isPossible;
	}
	
	/// <summary>
	/// Trims trailing ' ' only; leading spaces and other whitespace stay. "hi  " gives result_count
	/// 4 - 2 = 2, so the result is "hi", and "   " becomes an empty string. With nothing to trim,
	/// the same string instance is returned.
	/// </summary>
	public string RemoveLastSpaceBar(string _message)
	{
		char[] chat_convert = _message.ToCharArray();
		int result_count = chat_convert.Length;
		for (int i = chat_convert.Length - 1; i >= 0; i--)
		{
			if (chat_convert[i].Equals(' '))
			{
				result_count--;
				continue;
			}
			break;

		}
		if (result_count != chat_convert.Length)
		{
			return new string(chat_convert, 0, result_count);
		}
		return _message;
	}
	#endregion

	// 채팅 종류별 메세지 등록 루틴
	private void AddChattingMessege_List(ChatMessage _messege)
	{
		// 전체
		RegisterTypeMessage(_messege, e_chatting_type.CHATTING_ALL);
		// 길드시스템 메시지
		if (_messege.m_chat_type == 7)
		{
			// Every message reaches the CHATTING_ALL list first. Chat type 7 is then also filed
			// under GUILD and SYSTEM, and the return skips the per-type filing below.
			RegisterTypeMessage(_messege, e_chatting_type.CHATTING_GUILD);
			RegisterTypeMessage(_messege, e_chatting_type.CHATTING_SYSTEM);
			return;
		} // 시스템 메시지
		else if (_messege.m_chat_type == 8)
		{
			// Chat type 8 goes to SYSTEM. System type 11 adds GUILD as well, so such a line
			// appears in three tabs counting ALL.
			RegisterTypeMessage(_messege, e_chatting_type.CHATTING_SYSTEM);
			// 길드원 접속 메시지는 길드 탭에도 등록
			if (_messege.m_system_msg_type == 11)
			{
				RegisterTypeMessage(_messege, e_chatting_type.CHATTING_GUILD);
			}			
			return;
		} 
		// 귓말에 추가
		else if (_messege.m_chat_type == 4)
		{
			// Whispers go to a partner thread instead of a per-type list, so they appear in ALL
			// and in their thread only.
			SetWhisper(_messege);
		}
		// 공지사항
		else if (_messege.m_chat_type == 5)
		{
			// Passing MAX makes RegisterTypeMessage key by the message's own chat type, so chat
			// type 5 is filed under (e_chatting_type)5, which needs a cap from
			// InitChattingManager.
			RegisterTypeMessage(_messege, e_chatting_type.MAX);
		}
		else
		{
			// Channel, party, guild and any other chat type are filed under their own type the
			// same way.
			RegisterTypeMessage(_messege, e_chatting_type.MAX);
		}
	}

	// 메세지를 리스트에 등록한다
	private void RegisterTypeMessage(ChatMessage _messege,
		e_chatting_type _custom_type = e_chatting_type.MAX)
	{
		// MAX acts as the marker for using the message's own chat type as the key.
		e_chatting_type type_key = e_chatting_type.MAX;
		if (_custom_type == e_chatting_type.MAX)
		{
			type_key = (e_chatting_type)_messege.m_chat_type;
		}
		else
		{
			type_key = _custom_type;
		}

		if (dic_type_messege.ContainsKey(type_key) == false)
		{
			dic_type_messege.Add(type_key, new List<ChatMessage>());
		}

		// At the cap the last (oldest) entry is dropped, then the new one goes to index 0. With a
		// cap of 50 and 50 entries, RemoveAt(49) runs, then Insert(0), leaving 50. A cap of 0
		// would call RemoveAt(-1) on an empty list, which throws.
		int max = dic_type_messege[type_key].Count;
		int MAX = dic_type_max[type_key];
		if (max >= MAX)
		{
			int removeIndex = max - 1;
			dic_type_messege[type_key].RemoveAt(removeIndex);
		}
		dic_type_messege[type_key].Insert(0, _messege);
	}

	// 서버에서 직접 보냈을 경우
	public void ShowNoticeMessage(ChatMessage _messege)
	{
		// 시스템 공지일 경우
		if (_messege.m_chat_type == 5)
		{
			// For chat type 5 the system type picks the popup. Within system type 1 the alarm type
			// picks the system, ordinary or center notice, and any other alarm type falls back to
			// the ordinary notice. System types other than 1, 2, 3, 4 and 14 show nothing.
			if (_messege.m_system_msg_type == 1)
			{
				if (_messege.m_notice_alarm_type == 1)
				{
					CommonMethod.CreateEventOpenSystemNotice(_messege.m_message);
				}
				else if (_messege.m_notice_alarm_type == 2)
				{
					CommonMethod.CreateEventOpenNotice(_messege.m_message);
				}
				else if (_messege.m_notice_alarm_type == 3)
				{
					CommonMethod.CreateEventOpenCenterNotice(_messege.m_message);
				}
				else
				{
					CommonMethod.CreateEventOpenNotice(_messege.m_message);
				}
			}
			else if (_messege.m_system_msg_type == 2)
			{
				CommonMethod.CreateEventOpenNotice(_messege.m_message);
			}
			else if (_messege.m_system_msg_type == 3)
			{
				CommonMethod.CreateEventOpenRandomBoss(_messege.m_message);
			}
			else if (_messege.m_system_msg_type == 4)
			{
				// System type 4 passes the whole message rather than only its text.
				CommonMethod.CreateEventOpenRandomBossShow(_messege);
			}
			else if (_messege.m_system_msg_type == 14)
			{
				CommonMethod.CreateEventOpenNotice(_messege.m_message);
			}
		}
		else if (_messege.m_notice_alarm_type == 1)
		{
			// Other chat types pop up only for alarm types 1 and 2. The castle auction line (chat
			// type 7, alarm 2) opens the ordinary notice, while guild-war lines with alarm 0 show
			// nothing.
			CommonMethod.CreateEventOpenSystemNotice(_messege.m_message);
		}
		else if (_messege.m_notice_alarm_type == 2)
		{
			CommonMethod.CreateEventOpenNotice(_messege.m_message);
		}
	}

	#region ChatMessage 생성

	/// <summary>
	/// Builds plain chat; guild and system fields keep their defaults.
	/// </summary>
	public ChatMessage CreateChatData(string _nick, int _char_type, int _chat_type, string _message, int _time)
	{
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = _nick,
			m_message = _message,
			m_character_type = _char_type,
			m_chat_type = _chat_type,
			m_chat_time = _time
		};
		return Message;
	}

	public ChatMessage CreateChatData_Guild(string _nick, int _char_type, int _chat_type, string _message, int _time, bool _isGuild, int _grade_in_guild)
	{
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = _nick,
			m_message = _message,
			m_character_type = _char_type,
			m_chat_type = _chat_type,
			m_chat_time = _time,
			m_isGuild = _isGuild,
			m_grade_in_guild = _grade_in_guild,
		};
		return Message;
	}

	/// <summary>
	/// Chat type 5 with system type 14 keeps this out of bubbles, and ShowNoticeMessage maps it to
	/// the ordinary notice. This builder shows nothing by itself.
	/// </summary>
	public ChatMessage CreateChatData_GM_Notice(string _message)
	{
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = string.Empty,
			m_message = _message,
			m_character_type = 0,
			m_chat_type = 5, // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
			m_system_msg_type = 14, // 시스템-공지 - GM 공지 메시지
			m_notice_alarm_type = 2, // 공지
			m_chat_time = 0,
		};
		return Message;
	}
	// 길드 가입에 성공하거나 가입에 실패 했을 경우
	public ChatMessage GuildApprovalOrRefuse(string _message)
	{
		// Chat type 5, system type 1 and alarm 0. The PacketProcess callers show its text as a
		// tooltip and queue it, rather than calling ShowNoticeMessage.
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = string.Empty,
			m_message = _message,
			m_character_type = 0,
			m_chat_type = 5, // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
			m_system_msg_type = 1, // 시스템-공지
			m_notice_alarm_type = 0, // 공지 아니고 시스템 채팅
			m_chat_time = 0,
		};
		return Message;
	}

	/// <summary>
	/// Unlike the other builders, this one also opens the popup at once through ShowNoticeMessage.
	/// The caller must still queue the returned message for it to reach the chat lists, so the
	/// admin-notice case in PacketProcess produces only the popup.
	/// </summary>
	public ChatMessage CreateChatData_SystemNotice(string _message, e_chat_notice_alarm_type _alarm_type)
	{
		ChatMessage Message = new ChatMessage();
		Message.m_user_nick = string.Empty;
		Message.m_message = _message;
		Message.m_character_type = 0;
		Message.m_chat_type = 5; // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
		Message.m_system_msg_type = 1; // 시스템-공지
		Message.m_notice_alarm_type = (int)_alarm_type; // 공지
		Message.m_chat_time = 0;
		ShowNoticeMessage(Message);
		return Message;
	}

	/// <summary>
	/// Returns null after logging when the region row or its boss's monster row is missing, and
	/// RegisterQueueChatMessage then ignores it. show=true uses IDS_Random_Boss_1 with the monster
	/// name and noticetime; show=false uses IDS_Random_Boss_2 with the name only.
	/// </summary>
	public ChatMessage CreateChatData_SystemRandomBoss(int _index, bool show = true)
	{
		string szMessage = null;
		TableDataRandomBossRegion regionData = TableManager.instance.tableDataRandomBossRegion.GetData(_index);
		if (regionData == null)
		{
			LogMgr.LogError(LogEnum.Default, string.Format("Not Found Random Boss Data. Index = {0}", _index));
			return null;
		}
		TableDataWorldMonster worldMonsterBaseData = TableManager.instance.tableDataWorldMonster.GetData(regionData.boss_id);
		if (worldMonsterBaseData != null)
		{
			if (show == true)
			{
				szMessage = CommonMethod.GetLocalText("IDS_Random_Boss_1", new string[] {
					CommonMethod.GetLocalText(worldMonsterBaseData.localizeName),
					regionData.noticetime.ToString()
				});
			}
			else
			{
				szMessage = CommonMethod.GetLocalText("IDS_Random_Boss_2", new string[] {
					CommonMethod.GetLocalText(worldMonsterBaseData.localizeName),
				});
			}
		}

		if (szMessage == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "CreateChatData_SystemRandomBoss ERR : {0}", _index.ToString());
			return null;
		}

		ChatMessage Message = new ChatMessage
		{
			m_user_nick = string.Empty,
			m_message = szMessage,
			m_character_type = 0,
			m_chat_type = 5,        // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
			m_system_msg_type = 3, // 시스템-랜덤 보스
			m_chat_time = 0,
		};
		return Message;
	}

	public ChatMessage CreateChatData_SystemRandomBoss_Show(int _index)
	{
		ChatMessage Message = null;

		// The do/while(false) body runs once, and break leaves it early, so a null text makes the
		// method return null.
		do 
		{
			TableDataRandomBossRegion regionData = TableManager.instance.tableDataRandomBossRegion.GetData(_index);
			TableDataWorldMonster worldMonsterBaseData = TableManager.instance.tableDataWorldMonster.GetData(regionData.boss_id);
			string szMessage = CommonMethod.GetLocalText("IDS_Notice4_BossAppear", new string[]
				{
				CommonMethod.GetLocalText(worldMonsterBaseData.localizeName),
				});
			if (szMessage == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "CreateChatData_SystemRandomBoss_Show ERR : {0}", _index.ToString());
				break;
			}

			// m_bossId stores the region index passed in, not the boss_id taken from the region
			// row.
			Message = new ChatMessage
			{
				m_user_nick = string.Empty,
				m_message = szMessage,
				m_character_type = 0,
				m_chat_type = 5,        // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
				m_system_msg_type = 4, // 시스템-랜덤 보스
				m_chat_time = 0,
				m_monsterthumbnail_path = worldMonsterBaseData.thumbnail_path,
				m_bossId = _index
			};

		} while (false);

		return Message;
	}

	/// <summary>
	/// Builds the item-gain line for the chat-server packet: the nick in a fixed colour (122, 255,
	/// 135) and the item name in its grade colour, where grade g uses colour index g - 1 (grade 1
	/// uses 0). Colours are written as bracketed tags closed by [-]. A missing item row leaves the
	/// text empty, but the item id, quality and attribute fields are still copied.
	/// </summary>
	private ChatMessage CreateChatData_System_GetItem(Receive_ChatSystemGetItem _data)
	{
		ChatMessage Message = new ChatMessage();

		Message.m_user_nick = _data.user_nickname;

		string tmpStr = string.Empty;
		TableDataBaseItem itemData = TableManager.instance.tableBaseItemInfo.GetData((int)_data.itemId);
		if (itemData != null)
		{
			string nickColor = CommonMethod.ColorToHex(new Color(122f / 255f, 255f / 255f, 135f / 255f));
			string itemColor = CommonMethod.ColorToHex(GameItem.instance.GetItemGradeColor(itemData.grade - 1));
			tmpStr = "[" + nickColor + "]" + "<" + _data.user_nickname + ">" + "[-]" + CommonMethod.GetLocalText("IDS_System_Chat_Notice_007") + " [" + itemColor + "]" + "<" + CommonMethod.GetLocalText(itemData.name_kor) + ">" + "[-]" + CommonMethod.GetLocalText("IDS_System_Chat_Notice_016");
		}
		Message.m_message = tmpStr;

		Message.m_character_type = (int)_data.characterType;
		Message.m_chat_type = 5;        // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
		Message.m_chat_time = 0;
		Message.m_system_msg_type = 2; // 시스템-아이템 획득

		Message.m_get_item_id = (int)_data.itemId;
		Message.m_get_item_guality = _data.quality_grade;
		Message.m_get_item_attr_id = (int)_data.attribute.id;
		Message.m_get_item_attr_value = _data.attribute.value;

		return Message;
	}

	/// <summary>
	/// World-server variant that also names the monster. The text needs both the item row and the
	/// monster row; if either is missing the text is empty while the item fields are still set.
	/// Character type is fixed at 0.
	/// </summary>
	public ChatMessage CreateChatData_System_GetItem(MMO.Receive_SystemItemGet _data)
	{
		ChatMessage Message = new ChatMessage();

		Message.m_user_nick = _data._nickname;

		string tmpStr = string.Empty;
		TableDataBaseItem itemData = TableManager.instance.tableBaseItemInfo.GetData((int)_data._sItemInfo.item_ID);
		TableDataWorldMonster MonsterData = TableManager.instance.tableDataWorldMonster.GetData((int)_data._nMonsterID);

		if (itemData != null && MonsterData != null)
		{ 
			string nickColor = CommonMethod.ColorToHex(new Color(122f / 255f, 255f / 255f, 135f / 255f));
			string itemColor = CommonMethod.ColorToHex(GameItem.instance.GetItemGradeColor(itemData.grade - 1));
			tmpStr = "[" + nickColor + "]" + "<" + _data._nickname + ">" + "[-]" + CommonMethod.GetLocalText("IDS_System_Chat_Notice_007") +
				" <" + CommonMethod.GetLocalText(MonsterData.localizeName) +
				"> " + CommonMethod.GetLocalText("IDS_Random_Boss_3") +
				" [" + itemColor + "]" + "<" + CommonMethod.GetLocalText(itemData.name_kor) + ">" + "[-]" + CommonMethod.GetLocalText("IDS_System_Chat_Notice_016");
		}

		Message.m_message = tmpStr;

		Message.m_character_type = 0;
		Message.m_chat_type = 5;        // 시스템-공지. CHAT.Chat_SM_Protocol.SM_SYSTEM_MSG
		Message.m_chat_time = 0;
		Message.m_system_msg_type = 2; // 시스템-아이템 획득

		Message.m_get_item_id = (int)_data._sItemInfo.item_ID;
		Message.m_get_item_guality = (int)_data._sItemInfo.quality_grade;
		Message.m_get_item_attr_id = _data._sItemInfo._attribute.id;
		Message.m_get_item_attr_value = _data._sItemInfo._attribute.value;

		return Message;
	}

	/// <summary>
	/// The chat type comes from the server's tab code through GetServerChatTabType_Client. A shared
	/// position is therefore filed in the common, party or guild list rather than a system list.
	/// </summary>
	private ChatMessage CreateChatData_System_CharPosSharing(Receive_ChatSystemCharPositionSharing _data)
	{
		ChatMessage Message = new ChatMessage();

		Message.m_user_nick = _data.nickname;

		Message.m_character_type = 0;
		Message.m_chat_type = (int)GetServerChatTabType_Client(_data.nChatType);
		Message.m_chat_time = 0;
		Message.m_system_msg_type = 16; // 시스템-캐릭터 좌표 Sharing
		Message.m_registNo = (int)_data.nRegistNo;

		string szName = string.Empty;
		// The area is looked up at y = 0 from the packet's x and z. The label needs the chain
		// area, reference area, base map, region, and any missing link leaves the text empty.
		TableDataFieldArea fieldArea = WorldMap_Area.GetFieldAreaInfo((int)_data.nRegionCode, new Vector3(_data.vPosition.x, 0f, _data.vPosition.z));
		if (fieldArea != null)
		{
			TableDataFieldArea fieldAreaBase = TableManager.instance.tableDataFieldArea.GetData(fieldArea.reference_id);
			if (fieldAreaBase != null)
			{
				TableDataBaseMap mapInfo = TableManager.instance.tableDataBaseMap.GetData(fieldAreaBase.basemap_id);
				if (mapInfo != null)
				{
					TableDataRegionMap regionInfo = TableManager.instance.tableDataRegionMap.GetData(mapInfo.region_group_id);
					if (regionInfo != null)
					{
						szName = CommonMethod.GetLocalText("IDS_Share_Label", new string[] { CommonMethod.GetLocalText(regionInfo.name), CommonMethod.GetLocalText(mapInfo.name) });
					}
				}
			}
		}

		Message.m_message = szName;

		return Message;
	}

	/// <summary>
	/// Chat type 1 with system type 15, so it is filed and bubbled like common chat. The text names
	/// the item found by the table id of the copied item info.
	/// </summary>
	private ChatMessage CreateChatData_System_ShareItemInfo(Receive_ChatSystemShareItemInfo _data)
	{
		ChatMessage Message = new ChatMessage();

		Message.m_user_nick = _data.nickname;

		Message.m_character_type = (int)_data.characterType;
		Message.m_chat_type = 1;        // 공통
		Message.m_chat_time = 0;
		Message.m_system_msg_type = 15; // 시스템-아이템 정보

		Message.item_info = new CommonClass.ItemInfo(_data.sItem);

		string tmpStr = string.Empty;
		TableDataBaseItem ItemInfo = TableManager.instance.tableBaseItemInfo.GetData(Message.item_info.table_id);
		if (ItemInfo != null)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_EquipItem_Share_Location", new string[] { CommonMethod.GetLocalText(ItemInfo.name_kor) });
		}
		Message.m_message = tmpStr;

		return Message;
	}

	private ChatMessage CreateChatData_System_EnchantItem(Receive_System_Enchant_Item data)
	{
		ChatMessage Message = new ChatMessage();

		Message.m_chat_type = 5;
		Message.m_system_msg_type = 17;
		Message.m_user_nick = data.nickName;
		string tmpStr = string.Empty;
		TableDataBaseItem ItemInfo = TableManager.instance.tableBaseItemInfo.GetData((int)data.itemID);

		// Result types 10 and 20 each pick a text; any other value leaves an empty template.
		// Placeholders: [n1] is the nick, [n2] the item name and [n3] the enchant level, so level
		// 7 replaces [n3] with 7.
		if(data.enchantResultType == 10)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_Reinforce_Notice_Success");
		}
		else if(data.enchantResultType == 20)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_Reinforce_Notice_GreatSuccess");
		}

		tmpStr = tmpStr.Replace("[n1]", data.nickName);
		tmpStr = tmpStr.Replace("[n2]", CommonMethod.GetLocalText(ItemInfo.name_kor));
		tmpStr = tmpStr.Replace("[n3]", data.enchantLevel.ToString());
		Message.m_message = tmpStr;

		Message.m_character_type = (int)data.characterType;
		Message.m_chat_type = 5;        // 시스템 공지
		Message.m_chat_time = 0;
		// 아이템
		Message.m_get_item_id = (int)data.itemID;
		Message.m_get_item_guality = data.qualityGrae;
		Message.m_get_item_attr_id = (int)data.attribute.id;
		Message.m_get_item_attr_value = data.attribute.value;

		Message.m_get_item_enchant_level = (int)data.enchantLevel;

		return Message;
	}

	private ChatMessage CreateChatData_System_TranscendItem(Receive_System_Transcend_Item data)
	{
		ChatMessage Message = new ChatMessage();

		Message.m_chat_type = 5;
		Message.m_system_msg_type = 18;
		Message.m_user_nick = data.nickName;
		string tmpStr = string.Empty;
		TableDataBaseItem ItemInfo = TableManager.instance.tableBaseItemInfo.GetData((int)data.itemID);

		// transcendType 1 or 2 picks the text, and [n1] and [n2] are filled as in the enchant
		// builder. Unlike enchant, no level field is set.
		if (data.transcendType == 1)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_Transcend_Socket_Notice");
		}
		else if (data.transcendType == 2)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_Transcend_Option_Notice");
		}

		tmpStr = tmpStr.Replace("[n1]", data.nickName);
		tmpStr = tmpStr.Replace("[n2]", CommonMethod.GetLocalText(ItemInfo.name_kor));
		Message.m_message = tmpStr;

		Message.m_character_type = (int)data.characterType;
		Message.m_chat_type = 5;        // 시스템 공지
		Message.m_chat_time = 0;
		// 아이템
		Message.m_get_item_id = (int)data.itemID;
		Message.m_get_item_guality = data.qualityGrae;
		Message.m_get_item_attr_id = (int)data.attribute.id;
		Message.m_get_item_attr_value = data.attribute.value;

		return Message;
	}

	// 전체
	private ChatMessage CreateChatData(Receive_ChatChannel _data)
	{
		// The channel, party and guild builders fix chat type 1, 2 or 3 and leave the system type
		// unset. Their messages therefore enter bubbles and are filed under their own tab.
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = _data.user_nickname,
			m_message = _data.chat_msg,
			m_character_type = (int)_data.character_index,
			m_chat_type = 1, // 전체. CHAT.Chat_SM_Protocol.SM_CHAT_CHANNEL
			m_chat_time = 0
		};
		return Message;
	}
	// 파티
	private ChatMessage CreateChatData(Receive_ChatParty _data)
	{
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = _data.user_nickname,
			m_message = _data.chat_msg,
			m_character_type = (int)_data.character_index,
			m_chat_type = 2, // 파티. CHAT.Chat_SM_Protocol.SM_CHAT_PARTY
			m_chat_time = 0
		};
		return Message;
	}
	// 길드
	private ChatMessage CreateChatData(Receive_ChatGuild _data)
	{
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = _data.user_nickname,
			m_message = _data.chat_msg,
			m_character_type = (int)_data.character_index,
			m_chat_type = 3, // 길드. CHAT.Chat_SM_Protocol.SM_CHAT_GUILD
			m_chat_time = 0,
			m_isGuild = true,
			m_grade_in_guild = _data.gradeInGuild
		};
		return Message;
	}
	// 귓속 닼소 : 이 이전에 CHAT.Chat_SM_Protocol.SM_CHAT_WHISPER_INFO 사용자 정보를 본 상태
	private ChatMessage CreateChatData(Receive_ChatWhisper _data)
	{
		// Keeps the sender's nick even for the local player's own outgoing whisper; SetWhisper
		// later compares it with my_nick to pick the thread key.
		ChatMessage Message = new ChatMessage();

		// 닉네임의 경우 본인이 보낸거냐 상대가 보낸거냐에 따라 변경된다
		Message.m_user_nick = _data.sender_user_nickname;
		Message.m_message = _data.chat_msg;
		Message.m_character_type = (int)_data.character_index;
		Message.m_chat_type = 4;	// 귓속닼소. CHAT.Chat_SM_Protocol.SM_CHAT_WHISPER
		Message.m_chat_time = 0;
		Message.m_isGuild = _data.isGuildMember;
		Message.m_grade_in_guild = _data.gradeInGuild;
		Message.m_guildName = _data.guild_name;
		Message.m_grade_in_guild = _data.gradeInGuild;
		// The guild flag id is resolved to a sprite name; an unknown id leaves m_guild_mark unset.
		TableDataGuildFlag TableData = TableManager.instance.tableDataGuildFlag.GetData((int)_data.guild_mark_id);
		if (TableData != null)
		{
			Message.m_guild_mark = TableData.sprite_name;
		}

		return Message;
	}


	// 길드 공지사항
	private ChatMessage CreateChatData(Receive_ChatGuildHistory _data)
	{
		// Chat type 3 with system type 13, which keeps it out of bubbles. It is the only builder
		// here that takes its time from the packet.
		ChatMessage Message = new ChatMessage
		{
			m_user_nick = _data.user_nickname,
			m_message = _data.chat_msg,
			m_character_type = (int)_data.character_index,
			m_chat_type = 3,				// 길드. CHAT.Chat_SM_Protocol.SM_CHAT_GUILD_HISTORY
			m_system_msg_type = 13,			// 길드공지사항
			m_chat_time = (int)_data.chat_time_sec,
			m_isGuild = true,
			m_grade_in_guild = _data.gradeInGuild
		};

		return Message;
	}
	#endregion


	#region 길드 시스템 메시지
	/// <summary>
	/// Guild-war states 2, 4, 6 and 8 each select a text; any other state leaves the text empty
	/// while guild_war_state is still copied. Every branch sets alarm type 0, so ShowNoticeMessage
	/// would show no popup for these.
	/// </summary>
	public ChatMessage CreateChatData_System_Guild(Receive_ChatSystemGuildWarInfo _data)
	{
		ChatMessage Message = new ChatMessage();
		Message.m_chat_type = 7;	// 길드-시스템. CHAT.Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_INFO
		Message.m_system_msg_type = 6;		// 길드-시스템 - 길드 전쟁
		string tmpStr = string.Empty;
		if (_data.guild_war_state == 2)				// 선전포고
		{
			tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_Declare");
			Message.m_notice_alarm_type = 0;						// 시스템 채팅 그대로
		}
		else if (_data.guild_war_state == 4)			// 준비
		{
			tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_Prepare");
			Message.m_notice_alarm_type = 0;						// 시스템 채팅 그대로
		}
		else if (_data.guild_war_state == 6)		// 전쟁 시작
		{
			tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_WarBegin");
			Message.m_notice_alarm_type = 0;						// 시스템 채팅 그대로
		}
		else if (_data.guild_war_state == 8)				// 종료
		{
			tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_WarOver");
			Message.m_notice_alarm_type = 0;						// 시스템 채팅 그대로

		}
		Message.guild_war_state = (GuildWarState)_data.guild_war_state;
		Message.m_message = tmpStr;

		return Message;
	}

	/// <summary>
	/// The win text carries the attacker, defender and star count; the lose text omits the stars.
	/// </summary>
	private ChatMessage CreateChatData_System_Guild(Receive_ChatSystemGuildWarUserWinLose _data)
	{
		ChatMessage Message = new ChatMessage();
		Message.m_chat_type = 7;	// 길드-시스템. CHAT.Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_USER_WIN_LOSE
		Message.m_system_msg_type = 7;		// 길드-시스템 - 승패
		string tmpStr = string.Empty;
		if (_data.isSuccess == true)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_UserWin", new string[] { _data.attacker_nick, _data.defender_nick, _data.stars.ToString() });
		}
		else
		{
			tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_UserLose", new string[] { _data.attacker_nick, _data.defender_nick });
		}
		Message.m_message = tmpStr;

		return Message;
	}

	/// <summary>
	/// A single text filled with guild_name_1, total_star_1, total_star_2 and guild_name_2, in that
	/// order.
	/// </summary>
	private ChatMessage CreateChatData_System_Guild(Receive_ChatSystemGuildWarRegularReport _data)
	{
		ChatMessage Message = new ChatMessage();
		Message.m_chat_type = 7;	// 길드-시스템. CHAT.Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_REGULAR_REPORT
		Message.m_system_msg_type = 8;		// 길드-시스템 - 일일 보고
		
		string tmpStr = CommonMethod.GetLocalText("IDS_GuildWar_ChatMsg_RegularReport", new string[] { _data.guild_name_1, _data.total_star_1.ToString(), _data.total_star_2.ToString(), _data.guild_name_2 });


		Message.m_message = tmpStr;

		return Message;
	}

	//시스템-공지 - 친구 연결
	//시스템-공지 - 길드원 연결
	public ChatMessage CreateChatData_System_Connect(e_chat_systemMsg_type _type, string _nick)
	{
		// Chat type 8 with the enum's integer as the system type. AddChattingMessege_List compares
		// that value with 11 to also file the line under the guild tab. A type other than the two
		// handled here leaves the text empty.
		ChatMessage Message = new ChatMessage();
		Message.m_user_nick = _nick;

		string tmpStr = string.Empty;
		if (_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_Chat_GuildContact", new string[] { _nick });
		}
		else if (_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND)
		{
			tmpStr = CommonMethod.GetLocalText("IDS_Chat_FriendContact", new string[] { _nick });
		}

		Message.m_message = tmpStr;

		Message.m_character_type = 0;
		Message.m_chat_type = 8;        // 시스템-채팅
		Message.m_system_msg_type = (int)_type;
		Message.m_chat_time = 0;

		return Message;
	}
	#endregion

	#region 차단목록 처리
	/// <summary>
	/// Replaces the whole block list with the server's. A null packet or null list leaves the
	/// current list untouched. A nick repeated in the packet makes Dictionary.Add throw
	/// ArgumentException partway, leaving the list partly filled.
	/// </summary>
	public void InitBlackList(Receive_ChatBlockUserInfo _data)
	{
		if (_data == null)
		{
			return;
		}

		if (_data.listBlockUserInfo == null)
		{
			return;
		}

		if (dicBlackList != null)
		{
			dicBlackList.Clear();
		}
		else
		{
			dicBlackList = new Dictionary<string, int>();
		}

		for (int i = 0; i < _data.listBlockUserInfo.Count; i++)
		{
			dicBlackList.Add(_data.listBlockUserInfo[i].block_nick, (int)_data.listBlockUserInfo[i].char_type);
		}
	}

	/// <summary>
	/// Inserts or updates, so blocking a nick again only replaces its character type.
	/// </summary>
	public void SetBlackList(string _nick, int _char_type)
	{
		if (dicBlackList == null)
		{
			dicBlackList = new Dictionary<string, int>();
		}

		if(dicBlackList.ContainsKey(_nick) == true)
		{
			dicBlackList[_nick] = _char_type;
		}
		else
		{
			dicBlackList.Add(_nick, _char_type);
		}
	}

	/// <summary>
	/// An empty or unknown nick is ignored.
	/// </summary>
	public void RemoveBlackList(string _nick)
	{
		if (string.IsNullOrEmpty(_nick) == true)
		{
			return;
		}

		if (dicBlackList.ContainsKey(_nick) == true)
		{
			dicBlackList.Remove(_nick);
		}
	}

	/// <summary>
	/// Matches the nick exactly and case-sensitively; null or empty never counts as blocked.
	/// </summary>
	public bool CheckBlackList(string _nick)
	{
		if (string.IsNullOrEmpty(_nick) == true)
		{
			return false;
		}

		if (dicBlackList.ContainsKey(_nick) == true)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Walks the dictionary to the _index-th entry, so each call costs O(index). Positions follow
	/// Dictionary enumeration order, which can change after removals. Returns null for a negative
	/// index or one past the end.
	/// </summary>
	public ChatBlockUserData GetBlackListData(int _index)
	{
		if (dicBlackList == null)
		{
			return null;
		}

		int count = 0;
		foreach (KeyValuePair<string, int> item in dicBlackList)
		{
			if(count == _index)
			{
				ChatBlockUserData data = new ChatBlockUserData(item.Key, item.Value);
				return data;
			}
			count++;
		}

		return null;
	}

	public int GetBlackListCount()
	{
		if (dicBlackList == null)
		{
			return 0;
		}

		return dicBlackList.Count;
	}
	#endregion

	/// <summary>
	/// Queues a system line of the form "N &lt;text&gt;". PacketProcess passes channel_id + 1, so
	/// server channel 0 is shown as 1. Alarm type 2 is set, but no popup opens because
	/// ShowNoticeMessage is not called here.
	/// </summary>
	public void CompleteChangeChannel(int _channel_id)
	{
		// 채팅창에 채널 이동 메세지 등록
		ChatMessage Message = new ChatMessage();
		Message.m_user_nick = string.Empty;
		Message.m_message = _channel_id.ToString() + " " + CommonMethod.GetLocalText("IDS_System_Chat_Notice_002");
		Message.m_character_type = 0;
		Message.m_chat_type = 5;        // 시스템-공지
		Message.m_chat_time = 0;
		Message.m_system_msg_type = 1; // 시스템-공지
		Message.m_notice_alarm_type = 2;
		RegisterQueueChatMessage(Message);
	}

	#region send
	/// <summary>
	/// 채널 접속하기 이전에 채팅 세션에 계정 정보를 넘김
	/// </summary>
	public void SendChatRequestAccount()
	{
		// First client step of the handshake, sent when the server signals
		// SM_ACCOUNT_READY_TO_CHECK_IN; RESPONSE_ACCOUNT_CHECKIN is only logged.
		LogMgr.LogWarning(LogEnum.Default, "ChattingManager : SendChatRequestAccount() -> SEND");
		Chat_PacketManager.instance.SendAccountCheckinRequest(Chat_CM_Protocol.REQUEST_ACCOUNT_CHECKIN);
	}

	public void SendChatChannelEnter()
	{
		// Sent on SM_CHAT_READY_TO_CHANNEL_ENTER; the SM_CHAT_CHANNEL_ENTER reply sets the channel
		// and queues the channel line.
		Chat_PacketManager.instance.SendPacket(new Request_ChatChannelEnter(Chat_CM_Protocol.CM_CHAT_CHANNEL_ENTER));
	}

	public void SendChatMessage_Common(string _message)
	{
		// Sending changes no list here; lists change only when a packet arrives in PacketProcess.
		Chat_PacketManager.instance.SendPacket(new Request_ChatChannel(Chat_CM_Protocol.CM_CHAT_CHANNEL, _message));
	}

	public void SendChatMessage_Party(string _message)
	{
		Chat_PacketManager.instance.SendPacket(new Request_ChatParty(Chat_CM_Protocol.CM_CHAT_PARTY, _message));
	}

	public void SendChatMessage_Guild(string _message)
	{
		Chat_PacketManager.instance.SendPacket(new Request_ChatGuild(Chat_CM_Protocol.CM_CHAT_GUILD, _message));
	}

	public void SendChatMessage_Whisper(string _nick, string _message)
	{
		Chat_PacketManager.instance.SendPacket(new Request_ChatWhisper(Chat_CM_Protocol.CM_CHAT_WHISPER, _nick, _message));
	}
	
	public void SendChangeChatChannel(int _channeId)
	{
		Chat_PacketManager.instance.SendPacket(new Request_ChatChannelChange(Chat_CM_Protocol.CM_CHAT_CHANNEL_CHANGE, _channeId));
	}

	public void SendChatMessage_WhisperInfo(string _nick)
	{
		Chat_PacketManager.instance.SendPacket(new Request_ChatWhisperInfo(Chat_CM_Protocol.CM_CHAT_WHISPER_INFO, _nick));
	}

	public void SendChatMessage_CharacterInfo(string _nick, int character_type_ = 0)
	{
		// Goes to the world-map packet manager, unlike the other senders, which use the chat one.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_HeroOtherHeroInfo(MMO.WorldMap_CM_Protocol.CM_HERO_OTHER_HERO_INFO, _nick, character_type_));
	}

	// 길드원 캐릭터 정보
	public void SendChatMessage_GuildMemberCharacterInfo(string _nick)
	{
		// Any SM_CHAT_CHARACTER_INFO reply is passed to UI_Chatting.CompleteCharacterInfo by
		// PacketProcess.
		Chat_PacketManager.instance.SendPacket(new Request_ChatCharacterInfo(Chat_CM_Protocol.CM_CHAT_GUILD_MEMBER_CHARACTER_INFO, _nick));
	}
	#endregion

	#region packet_process
	/// <summary>
	/// Most chat cases build a ChatMessage and queue it, and the handshake cases answer the server.
	/// Direct casts throw InvalidCastException when the packet object has another type, while the
	/// as-casts give null instead.
	/// </summary>
	public void PacketProcess(ReceivePacket _packet)
	{
		switch (_packet.protocol)
		{
			case Chat_SM_Protocol.SM_ERROR:
				{
					// Error packets under this protocol go to Packet_ErrorMessage; error packets
					// under other protocols fall to the default case.
					Receive_Error packet = _packet as Receive_Error;
					if (packet != null)
					{
						Packet_ErrorMessage.Receive_Error(packet);
					}
					break;
				}
			case Chat_SM_Protocol.SM_SYSTEM_MSG:		// 채팅 서버가 보냈다
				{
					Receive_SystemMsg packet = _packet as Receive_SystemMsg;
					if (packet != null)
					{
						// msgType 0 is a notice given by a text id. It pops up at once inside
						// CreateChatData_SystemNotice and is then queued.
						if (packet.msgType == 0) //공지사항
						{
							if (UI_Chatting.instance != null && UI_Chatting.instance.chat_manager != null)
							{
								string szMessage = CommonMethod.GetLocalText((int)packet.msgId);
								ChatMessage Message = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(szMessage, e_chat_notice_alarm_type.NOTICE);
								UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(Message);
							}
						} 
						else if (packet.msgType == 1 || packet.msgType == 2) // 1이 보스 시작
						{
							if (UI_Chatting.instance != null && UI_Chatting.instance.chat_manager != null)
							{
								// msgType 1 passes show=true and 2 passes show=false; msgId is
								// used as the region index. A missing table row gives null, which
								// the queue ignores.
								bool show = (packet.msgType == 1) ? true : false;
								ChatMessage Message = UI_Chatting.instance.chat_manager.CreateChatData_SystemRandomBoss((int)packet.msgId, show);
								UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(Message);
							}
						}
					}
					break;
				}
			case Chat_SM_Protocol.SM_ACCOUNT_READY_TO_CHECK_IN: //서버가 부름
				{
					Receive_ChatAccountReadytoCheckIn packet = (Receive_ChatAccountReadytoCheckIn)_packet;
					if (packet != null)
					{
						LogMgr.LogWarning(LogEnum.Default, "ChattingManager : PacketProcess -> SUCCESS - SM_ACCOUNT_READY_TO_CHECK_IN");
						// Answering here keeps the handshake order: ready-to-check-in, then the
						// check-in request, then the check-in response.
						SendChatRequestAccount();
					}
					break;
				}
			case Chat_SM_Protocol.RESPONSE_ACCOUNT_CHECKIN: // 처리됨 처리 신호를 받는곳 
				{
					Receive_AccountCheckIn packet = (Receive_AccountCheckIn)_packet;
					if (packet != null)
					{
						LogMgr.LogWarning(LogEnum.Default, "ChattingManager : PacketProcess -> SUCCESS - RESPONSE_ACCOUNT_CHECKIN");
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_READY_TO_CHANNEL_ENTER: // 서버가 부름
				{
					Receive_ChatReadyToChannelEnter packet = (Receive_ChatReadyToChannelEnter)_packet;
					if (packet != null)
					{
						LogMgr.LogWarning(LogEnum.Default, "ChattingManager : PacketProcess -> SUCCESS - SM_CHAT_READY_TO_CHANNEL_ENTER");
						SendChatChannelEnter();
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_CHANNEL_ENTER:
				{
					Receive_ChatChannelEnter packet = (Receive_ChatChannelEnter)_packet;
					if (packet != null)
					{
						LogMgr.LogWarning(LogEnum.Default, "ChattingManager : PacketProcess -> SUCCESS - SM_CHAT_CHANNEL_ENTER");
						if (UI_Chatting.instance != null)
						{
							UI_Chatting.instance.SetChannel(packet.channel_id);
						}
						// channel_id 0 is shown as channel 1 in the queued line.
						CompleteChangeChannel(packet.channel_id+1);
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_CHANNEL:
				{
					Receive_ChatChannel packet = (Receive_ChatChannel)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			case Chat_SM_Protocol.SM_SYS_KEEPALIVE:
				{
					Receive_KEEPALIVE packet = (Receive_KEEPALIVE)_packet;
					// Each server keepalive is answered at once with a client keepalive.
					if (packet != null)
					{
						// 인게임 들어가지 전까진 계속 보내 주겠다
						Chat_PacketManager.instance.SendPacket(new Request_KeepAlive(Chat_CM_Protocol.CM_SYS_KEEPALIVE));
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_PARTY:
				{
					Receive_ChatParty packet = (Receive_ChatParty)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_GUILD:
				{
					Receive_ChatGuild packet = (Receive_ChatGuild)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 귓속닼소
			case Chat_SM_Protocol.SM_CHAT_WHISPER:
				{
					Receive_ChatWhisper packet = (Receive_ChatWhisper)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 길드 공지사항
			case Chat_SM_Protocol.SM_CHAT_GUILD_HISTORY:
				{
					Receive_ChatGuildHistory packet = (Receive_ChatGuildHistory)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 귓속 닼소 : ui_chatting을 지워버리기 때문에
			case Chat_SM_Protocol.SM_CHAT_WHISPER_INFO:
				{
					Receive_ChatWhisperInfo packet = (Receive_ChatWhisperInfo)_packet;
					if (packet != null)
					{
						// The partner profile goes to the UI, not into listWhisperList. An unknown
						// guild flag id leaves guild_mark unset.
						ChatUserInfoData data = new ChatUserInfoData();
						data.user_nick = packet.user_nickname;
						data.character_type = (int)packet.character_index;
						data.isGuild_member = packet.isGuildMember;
						data.grade_in_guild = packet.gradeInGuild;
						data.guild_name = packet.guild_name;
						TableDataGuildFlag TableData = TableManager.instance.tableDataGuildFlag.GetData((int)packet.guild_mark_id);
						if (TableData != null)
						{
							data.guild_mark = TableData.sprite_name;
						}
						
						UI_Chatting.instance.CompleteWhisperInfo(data);
					}

					break;
				}
			case Chat_SM_Protocol.SM_CHAT_CHANNEL_CHANGE:
				{
					Receive_ChatChannelChange packet = (Receive_ChatChannelChange)_packet;
					if (packet != null)
					{
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_CHARACTER_INFO:
				{
					Receive_ChatCharacterInfo packet = (Receive_ChatCharacterInfo)_packet;
					if (packet != null)
					{
						UI_Chatting.instance.CompleteCharacterInfo(packet);
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GET_ITEM:		// 채팅으로 보내는 아이템 획득
				{
					Receive_ChatSystemGetItem packet = (Receive_ChatSystemGetItem)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_GetItem(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_PUNISHMENT_INFO:
				{
					Receive_ChatSystemPunishmentInfo packet = (Receive_ChatSystemPunishmentInfo)_packet;
					if (packet != null)
					{
						// rest_second is written as a plain number followed by the localized text,
						// so 120 becomes "120" plus that text.
						string szResult = packet.rest_second.ToString() + CommonMethod.GetLocalText("IDS_System_Chat_Notice_013");

						// 차단됬다는 내용을 툴팁으로 띄우자
						CommonMethod.CreateEventOpenTooltip(szResult);
						if (UI_Chatting.instance != null)
						{
							UI_Chatting.instance.StartPunishment(packet.rest_second);
						}
					}
					break;
				}
			// 길드(전쟁) 시스템
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_INFO:
				{
					Receive_ChatSystemGuildWarInfo packet = (Receive_ChatSystemGuildWarInfo)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_Guild(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 길드(전쟁) 전쟁 승패 메시지
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_USER_WIN_LOSE:
				{
					Receive_ChatSystemGuildWarUserWinLose packet = (Receive_ChatSystemGuildWarUserWinLose)_packet;
					LogMgr.Log(LogEnum.Default, "SM_CHAT_SYSTEM_GUILD_WAR_USER_WIN_LOSE");
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_Guild(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 길드(전쟁) 전쟁 일일 보고
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_REGULAR_REPORT:
				{
					Receive_ChatSystemGuildWarRegularReport packet = (Receive_ChatSystemGuildWarRegularReport)_packet;
					LogMgr.Log(LogEnum.Default, "SM_CHAT_SYSTEM_GUILD_WAR_REGULAR_REPORT");
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_Guild(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}

			// 길드(전쟁)유저 전쟁 시작 메시지
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_USER_BATTLE_START:
				{
					Receive_ChatSystemGuildWarUserBattleStart packet = (Receive_ChatSystemGuildWarUserBattleStart)_packet;
					LogMgr.Log(LogEnum.Default, "SM_CHAT_SYSTEM_GUILD_WAR_USER_BATTLE_START");
					if (packet != null)
					{
						// Built inline with chat type 7 and system type 5, so it stays out of
						// bubbles and is filed under ALL, GUILD and SYSTEM.
						ChatMessage Message = new ChatMessage();
						Message.m_chat_type = 7;           // 길드-시스템. CHAT.Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_USER_BATTLE_START
						Message.m_system_msg_type = 5;  // 길드-시스템 - 길드 전쟁 유저 전투 시작 메시지
						Message.m_message = CommonMethod.GetLocalText("IDS_System_Chat_Notice_018", new string[] { packet.attacker, packet.defender});
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 길드(전쟁)PK GuildMember DEATH
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_PK_GUILD_MEMBER_DEATH:
				{
					Receive_ChatSystemGuildWarPkGuildMemberDeath packet = (Receive_ChatSystemGuildWarPkGuildMemberDeath)_packet;
					// Shown only as a guild-war notice; no chat message is queued.
					LogMgr.Log(LogEnum.Default, "SM_CHAT_SYSTEM_PK_GUILD_MEMBER_DEATH");
					// 공지로 보낸다
					CommonMethod.CreateEventOpenGuildWarNotice(GuildWarNoticeType.PK_DEATH_MEMBER, packet.killer, packet.killed_member);
					break;
				}
			// 메일 수신실패 메시지
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_POST_DEST_SIZE_FULL:
				{
					Receive_POST_DEST_SIZE_FULL packet = (Receive_POST_DEST_SIZE_FULL)_packet;
					LogMgr.Log(LogEnum.Default, "SM_CHAT_SYSTEM_POST_DEST_SIZE_FULL");
					if (packet != null)
					{
						if (UI_Chatting.instance != null)
						{
							ChatMessage Message = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(CommonMethod.GetLocalText("IDS_Post_Notic_NotSlot"), e_chat_notice_alarm_type.SYSTEM_NOTICE);
							UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(Message);
						}
					}
					break;
				}
			// 시스템-공지 - 길드원 연결
			case Chat_SM_Protocol.SM_CHAT_GUILD_MEMBER_CONNECT:
				{
					Receive_ChatSystemGuildMemberConnect packet = (Receive_ChatSystemGuildMemberConnect)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_Connect(e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER, packet.nick);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 시스템-공지 - 친구 연결
			case Chat_SM_Protocol.SM_CHAT_FRIEND_CONNECT:
				{
					Receive_ChatSystemFriendConnect packet = (Receive_ChatSystemFriendConnect)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_Connect(e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND, packet.nick);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 시스템 공지 GM 메시지
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GM_NOTIFY_MESSAGE:
				{
					Receive_ChatSystem_GM_Notify packet = (Receive_ChatSystem_GM_Notify)_packet;
					if(packet != null)
					{
						ChatMessage Message = CreateChatData_GM_Notice(packet.chat_msg);
						RegisterQueueChatMessage(Message);
					}
				}
				break;
			// 가입 승인시
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_APPROVAL_OK:
				{
					Receive_ChatSystem_Guild_Approval_OK packet = (Receive_ChatSystem_Guild_Approval_OK)_packet;
					if(packet != null)
					{
						// 가입되었습니다
						ChatMessage Message = GuildApprovalOrRefuse(CommonMethod.GetLocalText("IDS_Guild_JoinSuccess", new string[] { packet.m_wstrGuildName }));
						// The same text is shown as a tooltip and queued as a chat line.
						CommonMethod.CreateEventOpenTooltip(Message.m_message);
						RegisterQueueChatMessage(Message);

						// 길드 로비에 있으면 길드 정보를 다시 요청한다
						E_SceneType currentScene = GlobalUtil.GetApplicationLoaded_SceneType(null);
						// Only in the guild lobby is the guild info requested again, with
						// SetGuildWealth registered for the SM_GUILD_INFO reply; elsewhere nothing
						// is sent.
						if (currentScene.Equals(E_SceneType.GUILDLOBBY) && WorldMap_PacketManager.instance)
						{
							WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));
							MMO.WorldMap_SM_Protocol SmInfo = MMO.WorldMap_SM_Protocol.SM_GUILD_INFO;
							PacketProcessResult.RegisterCallBack(SmInfo.ToString(), SupportManager.instance.SetGuildWealth, null);
						}
					}
					break;
				}
			// 가입 거절 시
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_APPROVAL_REFUSE:
				{
					Receive_ChatSystem_Guild_Approval_Refuse packet = (Receive_ChatSystem_Guild_Approval_Refuse)_packet;
					if (packet != null)
					{
						// 실패했습니다
						ChatMessage Message = GuildApprovalOrRefuse(CommonMethod.GetLocalText("IDS_Guild_JoinFail", new string[] { packet.m_wstrGuildName }));
						CommonMethod.CreateEventOpenTooltip(Message.m_message);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 길드원 추방 시
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_MEMBER_EXILE:
				{
					Receive_ChatSystem_Guild_Member_Exile packet = (Receive_ChatSystem_Guild_Member_Exile)_packet;
					if (packet != null)
					{
						// Alarm type NONE is passed to CreateChatData_SystemNotice, and the text
						// is also shown as a tooltip and queued.
						ChatMessage Message = CreateChatData_SystemNotice(CommonMethod.GetLocalText("IDS_Guild_Msg_MemberKick", new string[] { packet.m_wstrGuildName }), e_chat_notice_alarm_type.NONE);
						CommonMethod.CreateEventOpenTooltip(Message.m_message);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 길드 전쟁을 신청했는데 상대 길드가 매칭되지 않음
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_WAR_NOMATCHING:
				{
					Receive_ChatSystem_Guild_War_NoMatching packet = (Receive_ChatSystem_Guild_War_NoMatching)_packet;
					if (packet != null)
					{
						// Chat type 7 with system type 9: filed under ALL, GUILD and SYSTEM, and
						// kept out of bubbles.
						ChatMessage Message = new ChatMessage
						{
							m_chat_type = 7,	// 길드-시스템
							m_system_msg_type = 9,	// 길드-시스템 - 길드 전쟁 매칭 실패 메시지
							m_message = CommonMethod.GetLocalText("IDS_Guild_Msg_Notmatch"),
						};
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 차단목록 처리
			case Chat_SM_Protocol.SM_CHAT_BLOCK_USER_INFO:
				{
					Receive_ChatBlockUserInfo packet = (Receive_ChatBlockUserInfo)_packet;
					if(packet != null)
					{
						// Replaces the whole local block list.
						InitBlackList(packet);
					}
				}
				break;

			// 차단 성공하면
			case Chat_SM_Protocol.SM_CHAT_BLOCK_USER_REGIST:
				{
					Receive_ChatBlockUserRegist packet = (Receive_ChatBlockUserRegist)_packet;
					if (packet != null)
					{
						// The confirmation line is queued first, then the nick is blocked, then
						// the UI refreshes its list from dicBlackList.
						string nicName = CommonMethod.GetLocalText("IDS_System_Chat_Block", new string[] { packet.info.block_nick });
						ChatMessage Message = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(nicName, e_chat_notice_alarm_type.SYSTEM_NOTICE);
						UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(Message);
						SetBlackList(packet.info.block_nick, (int)packet.info.char_type);

						if (UI_Chatting.instance != null)
						{
							UI_Chatting.instance.UpdateBlockList();
						}
					}
				}
				break;
			// 차단 해제 성공하면
			case Chat_SM_Protocol.SM_CHAT_BLOCK_USER_DELETE:
				{
					Receive_ChatBlockUserDelete packet = (Receive_ChatBlockUserDelete)_packet;
					if (packet != null)
					{
						// The confirmation line is queued first, then the nick is unblocked, then
						// the UI list refreshes.
						string nicName = CommonMethod.GetLocalText("IDS_System_Chat_BlockClear", new string[] { packet.user_nickname });
						ChatMessage Message = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(nicName, e_chat_notice_alarm_type.SYSTEM_NOTICE);
						UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(Message);
						RemoveBlackList(packet.user_nickname);

						if (UI_Chatting.instance != null)
						{
							UI_Chatting.instance.UpdateBlockList();
						}
					}
				}
				break;
			case Chat_SM_Protocol.SM_CHAT_RESULT:
				{
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_RAID_OPEN:
				{
					Receive_ChatSystem_GuildRaidOpne packet = _packet as Receive_ChatSystem_GuildRaidOpne;
					if (packet == null)
					{
						// return leaves PacketProcess; nothing follows the switch, so the effect
						// matches break.
						return;
					}

					Debug.LogWarning(string.Format("Guild Raid Open. Open Raid Remain Time = {0}", packet.finishTime));
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_RAID_FINISH_AFTER10MIN:
				{
					Receive_ChatSystem_GuildRaidFinishTenMin packet = _packet as Receive_ChatSystem_GuildRaidFinishTenMin;
					if (packet == null)
					{
						return;
					}

					Debug.LogWarning(string.Format("Guild Raid Finish Ten Min"));
					break;
				}

			case Chat_SM_Protocol.SM_CHAT_SYSTEM_GUILD_RAID_FINISH:
				{
					Receive_ChatSystem_GuildRaidFinish packet = _packet as Receive_ChatSystem_GuildRaidFinish;
					if (packet == null)
					{
						return;
					}

					Debug.LogWarning(string.Format("Guild Raid Finish"));
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_ADMIN_NOTICE:
				{
					Receive_Chat_System_Admin_Notice packet = _packet as Receive_Chat_System_Admin_Notice;
					if(packet != null)
					{
						// Produces only the center-notice popup; the returned message is not
						// queued.
						UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(packet.noticeMsg, e_chat_notice_alarm_type.CENTER_NOTICE);
					}
					break;
				}

			// 시스템-아이템 정보
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_SHARE_ITEMINFO:
				{
					Receive_ChatSystemShareItemInfo packet = (Receive_ChatSystemShareItemInfo)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_ShareItemInfo(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 시스템-공유 된 캐릭터 좌표
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_CHAR_POSITION_SHARRING:
				{
					Receive_ChatSystemCharPositionSharing packet = (Receive_ChatSystemCharPositionSharing)_packet;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_CharPosSharing(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_CASTLE_AUCTION_RANK_CHANGE:
				{
					Receive_Castle_Auction_Rank_Change packet = _packet as Receive_Castle_Auction_Rank_Change;
					if (packet != null)
					{
						ChatMessage Message = new ChatMessage
						{
							m_chat_type = 7,	// 길드-시스템
							m_system_msg_type = 10,	// 길드-시스템 - 길드 경매 메시지
							m_notice_alarm_type = 2,
							m_message = CommonMethod.GetLocalText((int)packet.messageID),
						};
						// Shown at once (chat type 7 with alarm 2 gives the ordinary notice) and
						// then queued as a guild-system line.
						ShowNoticeMessage(Message);
						UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(Message);

					}
					break;
				}
			// 아이템 강화 등급 메시지
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_ENCHANT_ITEM:
				{
					Receive_System_Enchant_Item packet = _packet as Receive_System_Enchant_Item;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_EnchantItem(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			// 초월 메시지
			case Chat_SM_Protocol.SM_CHAT_SYSTEM_TRANSCEND_ITEM:
				{
					Receive_System_Transcend_Item packet = _packet as Receive_System_Transcend_Item;
					if (packet != null)
					{
						ChatMessage Message = CreateChatData_System_TranscendItem(packet);
						RegisterQueueChatMessage(Message);
					}
					break;
				}
			default:
				{
					// Unmatched protocols are logged. Error packets among them with codes 30001 to
					// 30004 each get their own tooltip text; other codes show nothing.
					LogMgr.LogWarning(LogEnum.Default, "[ChattingManager : PacketProcess] No Match Protocol_{0}", _packet.protocol);
					Receive_Error packet = _packet as Receive_Error;
					if (packet != null)
					{
						if (packet.errorCode == 30001)
						{
							CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_channel_fail"));
						}
						else if (packet.errorCode == 30002)
						{
							CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_no_whisper"));
						}
						else if (packet.errorCode == 30003)
						{
							CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_char_whisper"));
						}
						else if (packet.errorCode == 30004)
						{
							CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_char_info"));
						}
					}
					break;
				}
		}
	}
	#endregion

	#region 유틸
	/// <summary>
	/// Maps a tab to the server's code: party gives 1, guild gives 2, and every other tab gives 0.
	/// </summary>
	public int GetChatTabType_Server(e_chatting_type _tab)
	{
		int result = 0;
		if (_tab == e_chatting_type.CHATTING_PARTY)
		{
			result = 1; // 파티
		}
		else if (_tab == e_chatting_type.CHATTING_GUILD)
		{
			result = 2; // 길드
		}
		else
		{
			result = 0; // 공통
		}
		return result;
	}

	/// <summary>
	/// Maps a server code to a tab: 1 is party, 2 is guild, and 0 or any other value is common. A
	/// round trip keeps party and guild, but CHATTING_ALL goes to 0 and comes back as
	/// CHATTING_COMMON.
	/// </summary>
	public e_chatting_type GetServerChatTabType_Client(int _tab)
	{
		e_chatting_type result = e_chatting_type.CHATTING_ALL;
		if (_tab == 0)
		{
			result = e_chatting_type.CHATTING_COMMON;
		}
		else if (_tab == 1)
		{
			result = e_chatting_type.CHATTING_PARTY;
		}
		else if (_tab == 2)
		{
			result = e_chatting_type.CHATTING_GUILD;
		}
		else
		{
			result = e_chatting_type.CHATTING_COMMON;
		}
		return result;
	}
	#endregion
}
