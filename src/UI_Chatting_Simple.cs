/*
 * Shows the latest chat lines in a compact label and keeps five editable quick-message strings in
 * PlayerPrefs. InitChatting_Simple links the two child panels once, loads the stored strings into
 * dicEditMessage and hides both panels. UpdateSimpleMessage pulls recent messages from the shared
 * UI_Chatting chat manager and builds colored, newline-separated text. dicEditMessage is the
 * shared state: the Save, Load and Init methods write it, and the show methods pass it to the
 * message-list and edit panels, which the OnClick handlers swap between.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Chatting_Simple : MonoBehaviour {

	/// <summary>
	/// Set by InitObjectLink; while it is null, the show and close methods return without doing
	/// anything.
	/// </summary>
	private UI_ChatMessageCommend	obj_messageCmd;
	private UI_ChatEditMessageCmd	obj_editCmd;

	/// <summary>
	/// Keeps repeated InitChatting_Simple calls from redoing the transform.Find lookups.
	/// </summary>
	private bool isInit = false;
	private bool isOpen_messageCmd = false;

	public UILabel	lb_text_field;

	/// <summary>
	/// Number of messages requested and number of lines written to the label; missing messages
	/// become blank lines.
	/// </summary>
	int SIMPLE_LINE_COUNT = 3;
	/// <summary>
	/// Slot count; slot i is stored under "chatEditCmd" + (i + 1), so slots 0..4 map to
	/// chatEditCmd1..chatEditCmd5.
	/// </summary>
	int EDIT_MESSAGE_MAX = 5;

	/// <summary>
	/// Keyed by zero-based slot index; Load and Init store the localized text when the saved value
	/// is a localization key.
	/// </summary>
	private Dictionary<int, string> dicEditMessage = new Dictionary<int, string>();
	// ============================================================	//

	void Start() {}

	void Update() {}

	#region [초기화 설정 Public 함수 - 외부참조]
	/// <summary>
	/// Objects are linked first so that the two close calls below have targets.
	/// </summary>
	public void InitChatting_Simple() {

		if( !isInit ) {
			InitObjectLink();
		}

		// Fills dicEditMessage before any panel can be shown with it.
		LoadMessageCmd_All();

		// MessageCommend UI 를 Close 시킴
		CloseMessageCommend();
		CloseEditCommend();
	}

	public void UpdateSimpleMessage() {
		if( UI_Chatting.instance == null )
			return;

		if( UI_Chatting.instance.chat_manager == null )
			return;

		// SetMessageText draws index 0 of this list as the bottom line.
		List<ChatMessage> NewMessageData = UI_Chatting.instance.chat_manager.GetLastMessage( e_chatting_type.CHATTING_ALL, SIMPLE_LINE_COUNT );

		// Set Text
		SetMessageText( NewMessageData );
	}
	#endregion [초기화 설정 Public 함수 - 외부참조]

	#region [메시지 Read/Write 관련]

	/// <summary>
	/// _index is zero-based, e.g. _index 2 writes key "chatEditCmd3"; the text goes into the
	/// dictionary as typed, without a localization lookup.
	/// </summary>
	public void SaveMessageCmd( int _index, string _edit_text ) {
		string key_name = "chatEditCmd" + ( _index + 1 )	;   // 외부 인덱스를 1을 더해준다
		// 로컬 세이브
		PlayerPrefs.SetString( key_name, _edit_text );
		PlayerPrefs.Save();

		// Add throws on an existing key, so existing slots are overwritten instead.
		if( dicEditMessage.ContainsKey( _index ) == false ) {
			dicEditMessage.Add( _index, _edit_text );
		}
		else {
			dicEditMessage[ _index ] = _edit_text;
		}
	}

	/// <summary>
	/// Unlike LoadMessageCmd_All, this overwrites every slot with its default key, e.g. slot 0 gets
	/// "IDS_System_Chat_Default_001", which discards user edits.
	/// </summary>
	public void InitMessageCmd_All() {
		for( int i = 0; i < EDIT_MESSAGE_MAX; i++ ) {
			// PlayerPrefs Key 체크
			// - 키 이름은 "chatEditCmd"<<로 시작하고 뒤에 인덱스 번호가 붙는다
			string key_name = "chatEditCmd" + ( i + 1 );

			// 저장된 데이터가 있으면 Init
			bool isExistsData = PlayerPrefs.HasKey( key_name );
			if( isExistsData ) {
				PlayerPrefs.DeleteKey( key_name );
				PlayerPrefs.Save();
			}

			// 초기화 : default 메시지로 저장함
			// - Default_messages = "IDS_System_Chat_Default_001" 해당
			PlayerPrefs.SetString( key_name, string.Format( "IDS_System_Chat_Default_00{0}", ( i + 1 ) ) );
			PlayerPrefs.Save();

			// 초기화후 다시 불러옴 : Dictionary 에 저장함
			// - dicEditMessage 연동데이터 설정
			string text_exchange = PlayerPrefs.GetString( key_name );

			// 1) 차후 패턴
			// - 만약 로컬라이즈 키로 저장되어 있으면 Local Text 로 바꿈
			// Default Chat Init 일경우 Local Text 로 Refresh 한다
			string push_text = CommonMethod.GetLocalText( text_exchange );

			// 2) edit에 포인트되어 있는 문구가 없어진경우
			if( string.IsNullOrEmpty( push_text ) ) {
				// When the lookup yields null or empty, the raw stored string is shown, so text
				// typed by the user still appears.
				push_text = text_exchange;	
			}

			if( dicEditMessage.ContainsKey( i ) == false ) {
				dicEditMessage.Add( i, push_text );
			}
			else {
				dicEditMessage[ i ] = push_text;
			}
		}
	}

	/// <summary>
	/// Writes the default key only for slots that have no saved entry, so text saved by
	/// SaveMessageCmd is kept.
	/// </summary>
	public void LoadMessageCmd_All() {
		for( int i = 0; i < EDIT_MESSAGE_MAX; i++ ) {
			// PlayerPrefs Key 체크
			// - 키 이름은 "chatEditCmd"<<로 시작하고 뒤에 인덱스 번호가 붙는다
			string key_name = "chatEditCmd" + ( i + 1 );

			// 저장된 데이터가 없으면 Init
			bool isExistsData = PlayerPrefs.HasKey( key_name );
			if( isExistsData == false ) {
				// 초기화 : default 메시지로 저장함
				// - Default_messages = "IDS_System_Chat_Default_001" 해당
				PlayerPrefs.SetString( key_name, string.Format( "IDS_System_Chat_Default_00{0}", ( i + 1 ) ) );
				PlayerPrefs.Save();
			}

			// 초기화후 다시 불러옴 : Dictionary 에 저장함
			// - dicEditMessage 연동데이터 설정
			string text_exchange = PlayerPrefs.GetString( key_name );

			// 1) 차후 패턴
			// - 만약 로컬라이즈 키로 저장되어 있으면 Local Text 로 바꿈
			// Default Chat Init 일경우 Local Text 로 Refresh 한다
			string push_text = CommonMethod.GetLocalText( text_exchange );

			// 2) edit에 포인트되어 있는 문구가 없어진경우
			if( string.IsNullOrEmpty( push_text ) ) {
				push_text = text_exchange;	
			}

			if( dicEditMessage.ContainsKey( i ) == false ) {
				dicEditMessage.Add( i, push_text );
			}
			else {
				dicEditMessage[ i ] = push_text;
			}
		}
	}

	/// <summary>
	/// Only deletes the keys: dicEditMessage keeps its old text, and the next LoadMessageCmd_All
	/// writes the defaults again.
	/// </summary>
	public void ClearMessageCmd_All() {
		for( int i = 0; i < EDIT_MESSAGE_MAX; i++ ) {
			// PlayerPrefs Key 체크
			// - 키 이름은 "chatEditCmd"<<로 시작하고 뒤에 인덱스 번호가 붙는다
			string key_name = "chatEditCmd" + ( i + 1 );

			// 저장된 데이터가 있으면 Clear
			bool isExistsData = PlayerPrefs.HasKey( key_name );
			if( isExistsData ) {
				PlayerPrefs.DeleteKey( key_name );
			}
		}
	}

	public void ResetEditMessageCmd_UI() {
		CloseMessageCommend();
		CloseEditCommend();
	}
	#endregion [메시지 Read/Write 관련]

	#region [초기화 설정 Private 함수]

	/// <summary>
	/// UI Object를 참조연결한다
	/// - __init__() : 객체 변수에 필요한 gameobject 참조를 넣는다
	/// </summary>
	private void InitObjectLink() {
		// Both paths are fixed child names; if Find returns null, GetComponent throws and isInit
		// stays false.
		obj_messageCmd		= transform.Find( "Panel_MessageCommend/Group_MessageCommend" ).GetComponent < UI_ChatMessageCommend > ();
		obj_editCmd			= transform.Find( "Panel_Edit_MessageCommend/Group_Edit_MessageCommend" ).GetComponent < UI_ChatEditMessageCmd > ();

		isInit = true;
	}

	private void SetMessageText( List<ChatMessage> _infos ) {
		string push_text = string.Empty;

		// Walks from the last index down to 0. With 2 messages and a count of 3: i=2 adds a blank
		// line, i=1 adds message 1 plus '\n', i=0 adds message 0, so the padding sits at the top.
		for( int i = ( SIMPLE_LINE_COUNT - 1 ); i >= 0; i-- ) {
			// 라인에 대입할 데이터가 있는지 체크
			if( i >= _infos.Count ) {
				push_text += '\n';
			}
			else {
				string line_data = string.Empty;

				//#1
#region [CHATTING_SYSTEM]
				// switch로 하면 체크 할수없다
				if( _infos[ i ].m_chat_type == ( int ) e_chatting_type.CHATTING_SYSTEM ) {
					// System lines get a header and the message but no nickname; the subtype is
					// forced to NONE.
					line_data = GetChatTypeText( ( e_chatting_type ) _infos[ i ].m_chat_type, e_chat_systemMsg_type.NONE ) + " " + _infos[ i ].m_message;
				}
#endregion [CHATTING_SYSTEM]
#region [CHATTING_SYSTEM_GUILD]
				// switch로 하면 체크 할수없다
				else if( _infos[ i ].m_chat_type == ( int ) e_chatting_type.CHATTING_SYSTEM_GUILD ) {
					line_data = GetChatTypeText( ( e_chatting_type ) _infos[ i ].m_chat_type, ( e_chat_systemMsg_type ) _infos[ i ].m_system_msg_type ) + " " + _infos[ i ].m_message;
				}
#endregion [CHATTING_SYSTEM]
#region [CHATTING_SYSTEM_CONNECT]
				// switch로 하면 체크 할수없다
				else if( _infos[ i ].m_chat_type == ( int ) e_chatting_type.CHATTING_SYSTEM_CONNECT ) {
					line_data = GetChatTypeText( ( e_chatting_type ) _infos[ i ].m_chat_type, ( e_chat_systemMsg_type ) _infos[ i ].m_system_msg_type ) + " " + _infos[ i ].m_message;
				}
#endregion [CHATTING_SYSTEM]
				else {
					// Other chat types produce "header nick: message".
					line_data = GetChatTypeText( ( e_chatting_type ) _infos[ i ].m_chat_type, e_chat_systemMsg_type.NONE ) + " " + _infos[ i ].m_user_nick + ": " + _infos[ i ].m_message;
				}

				//#2
				Color _cur_color = UI_Chatting.instance.GetChatTextColor( _infos[ i ].m_chat_type, _infos[ i ].m_system_msg_type );
				string color_hax = CommonMethod.ColorToHex( _cur_color );
				// The NGUI color tags [hex]...[-] color the whole line, header included.
				line_data = "[" + color_hax + "]" + line_data + "[-]";

				push_text += line_data;

				// No newline after index 0, so the label has no trailing empty line.
				if( i != 0 )
					push_text += '\n';
			}
		}

		if( lb_text_field != null ) {
			lb_text_field.text = push_text;
		}
	}

	/// <summary>
	/// Looks up the chat table row with ID (int)_type + 1. If a row exists, the header depends only
	/// on _type, and CHATTING_ALL gives an empty string. If no row exists, only the guild-system
	/// and connect-system types get a header, chosen by _sub_type.
	/// </summary>
	private string GetChatTypeText( e_chatting_type _type, e_chat_systemMsg_type _sub_type = e_chat_systemMsg_type.NONE ) {
		string ret_text = string.Empty;

		// ID = _type + 1
		var findData = TableManager.instance.tableDataChat.GetData( ( int ) _type + 1 );

		if( findData != null ) {
			switch( _type ) {
				case e_chatting_type.CHATTING_ALL:
				break;

				case e_chatting_type.CHATTING_COMMON:
				ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_001" );
				break;
				case e_chatting_type.CHATTING_PARTY:
				ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_002" );
				break;
				case e_chatting_type.CHATTING_GUILD:
				ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_003" );
				break;
				case e_chatting_type.CHATTING_WHISPER:
				ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_004" );
				break;
				case e_chatting_type.CHATTING_SYSTEM:
				ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_005" );
				break;
			}
		}
		else {
			switch( _type ) {
#region [CHATTING_SYSTEM_GUILD]
				case e_chatting_type.CHATTING_SYSTEM_GUILD:
				// A guild occupation rank change uses the guild header 003 instead of the
				// guild-system header 006.
				if( _sub_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_GUILD_OCCUPY_RANK_CHANGE ) {
					ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_003" );
				}
				else {
					ret_text = CommonMethod.GetLocalText( "IDS_System_Chat_Head_006" );
				}
				break;
#endregion [CHATTING_SYSTEM_GUILD]

#region [CHATTING_SYSTEM_CONNECT]
				case e_chatting_type.CHATTING_SYSTEM_CONNECT:
				if( _sub_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER ) {
					ret_text = CommonMethod.GetLocalText( "IDS_Chat_GuildTitle" );
				}
				else if( _sub_type == e_chat_systemMsg_type.CHAT_SYSTEM_MSG_CONNECT_FRIEND ) {
					ret_text = CommonMethod.GetLocalText( "IDS_Chat_FriendTitle" );
				}
				// Other connect subtypes leave the header empty, so the line starts with the
				// separating space.
				break;
#endregion [CHATTING_SYSTEM_CONNECT]
			}
		}

		return ret_text;
	}
	#endregion [초기화 설정 Private 함수]

	#region [UI 처리 결과 Command]

	private void ShowMessageCommend() {
		if( obj_messageCmd == null )
			return;

		obj_messageCmd.gameObject.SetActive( true );
		// Passes the dictionary itself, so the panel reads the current slot texts.
		obj_messageCmd.InitCommend( dicEditMessage );

		TweenPosition _pos = obj_messageCmd.gameObject.GetComponent < TweenPosition > ();
		TweenAlpha _alp = obj_messageCmd.gameObject.GetComponent < TweenAlpha > ();

		if( _pos ) {
			// Resetting before PlayForward restarts the slide and fade from the start each time
			// the panel opens.
			_pos.ResetToBeginning();
			_pos.PlayForward();
		}

		if( _alp ) {
			_alp.ResetToBeginning();
			_alp.PlayForward();
		}
	}

	private void CloseMessageCommend() {
		if( obj_messageCmd == null )
			return;

		// Closing only deactivates the object; no tween plays in reverse.
		obj_messageCmd.gameObject.SetActive( false );
	}

	private void ShowEditCommend() {
		if( obj_editCmd == null )
			return;

		obj_editCmd.gameObject.SetActive( true );
		// The edit panel gets the same dictionary that SaveMessageCmd updates.
		obj_editCmd.InitEditCommend( dicEditMessage );

		TweenPosition _pos = obj_editCmd.gameObject.GetComponent < TweenPosition > ();
		TweenAlpha _alp = obj_editCmd.gameObject.GetComponent < TweenAlpha > ();

		if( _pos ) {
			_pos.ResetToBeginning();
			_pos.PlayForward();
		}

		if( _alp ) {
			_alp.ResetToBeginning();
			_alp.PlayForward();
		}
	}

	private void CloseEditCommend() {
		if( obj_editCmd == null )
			return;

		obj_editCmd.gameObject.SetActive( false );
	}
	#endregion [Command]

	#region [UI event]
	// 1) 심플 모드
	public void OnClick_OpenMessageCommend() {
		// Does not close the edit panel, so both panels can be active at once.
		ShowMessageCommend();
	}

	// 2) 심플 모드 메시지 open/close
	public void OnClick_CloseMessageCommend() {
		// Closes both panels, so the simple view is left with no overlay.
		CloseMessageCommend();
		CloseEditCommend();
	}

	// 3) 심플 모드 메시지 open/close
	public void OnClick_OpenEditMessageCommend() {
		// Hides the message list before showing the edit panel in its place.
		CloseMessageCommend();
		ShowEditCommend();
	}

	// 4) 심플 모드 에디트 모드 open/close
	public void OnClick_CloseEditMessageCommend() {
		// Returns from editing to the message list, which is built again from dicEditMessage.
		CloseEditCommend();
		ShowMessageCommend();
	}
	#endregion [UI event]
}
