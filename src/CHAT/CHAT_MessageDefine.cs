using UnityEngine;

namespace CHAT
{
	// Chat
	public enum Chat_CM_Protocol
	{
		/// <summary>
		/// Both protocol enums share BASE 172032, and every code here lies above it.
		/// </summary>
		BASE = 172032,

		/// <summary>
		/// A request and its reply differ by one: CM_CHAT_CHANNEL 174033 pairs with SM_CHAT_CHANNEL
		/// 174034.
		/// </summary>
		CM_SYS_KEEPALIVE = 173043,

		REQUEST_ACCOUNT_CHECKIN = 173983,
		CM_ACCOUNT_CHECKOUT = 173984,

		CM_CHAT_CHANNEL = 174033,       //전체 대화
		CM_CHAT_CHANNEL_CHANGE = 174035,    //채널 변경

		CM_CHAT_PARTY = 174037,     //파티 대화
		CM_CHAT_GUILD = 174039,     //길드 대화
		CM_CHAT_WHISPER = 174041,       //귓속말
		CM_CHAT_CHANNEL_ENTER = 174043,     //채널 입장 
		CM_CHAT_WHISPER_INFO = 174047,      //다른 유저 정보 요청 
		CM_CHAT_CHARACTER_INFO = 174049,    //다른 유저 자세히 보기
		CM_CHAT_GUILD_MEMBER_CHARACTER_INFO = 174053,   //길드원 캐릭터 정보 요청
		CM_CHAT_BLOCK_USER_REGIST = 174057,                 //차단 유저 등록 
		CM_CHAT_BLOCK_USER_DELETE = 174059,                 //차단 유저 리스트 삭제 
	}

	public enum Chat_SM_Protocol
	{
		BASE = 172032,
		SM_SYSTEM_MSG = 172053,
		SM_ERROR = 172382,

		/// <summary>
		/// Keepalive uses 173043 in both directions.
		/// </summary>
		SM_SYS_KEEPALIVE = 173043,
		/// <summary>
		/// One number means different messages per direction. 173984 is RESPONSE_ACCOUNT_CHECKIN
		/// here but CM_ACCOUNT_CHECKOUT in Chat_CM_Protocol, so decode by direction.
		/// </summary>
		RESPONSE_ACCOUNT_CHECKIN = 173984,
		SM_ACCOUNT_CHECKOUT = 173986,
		SM_ACCOUNT_READY_TO_CHECK_IN = 173987,  //챗팅서버 체크인받을준비

		SM_CHAT_CHANNEL = 174034,       // 전체 대화
		SM_CHAT_CHANNEL_CHANGE = 174036,		// 채널 변경
		SM_CHAT_PARTY = 174038,			// 파티 대화
		SM_CHAT_GUILD = 174040,			// 길드 대화
		SM_CHAT_WHISPER = 174042,		// 귓속말
		SM_CHAT_CHANNEL_ENTER = 174044,		// 채널 입장
		SM_CHAT_RESULT = 174045,		// 채널 입장 실패
		SM_CHAT_GUILD_HISTORY = 174046,	// 길드 히스토리
		SM_CHAT_WHISPER_INFO = 174048,      // 다른 유저 정보 결과
		SM_CHAT_CHARACTER_INFO = 174050,    // 캐릭터 정보
		SM_CHAT_GUILD_MEMBER_CONNECT = 174054,  //길드원 로그인 로그 아웃 정보
		SM_CHAT_FRIEND_CONNECT = 174055,		// 친구 로그인 정보
		SM_CHAT_BLOCK_USER_INFO = 174056,		// 차단리스트 최초 전송
		SM_CHAT_BLOCK_USER_REGIST = 174058,		//차단유저 등록
		SM_CHAT_BLOCK_USER_DELETE = 174060,		// 차단리스트 삭제 
		SM_CHAT_READY_TO_CHANNEL_ENTER = 174061,    //채팅서버 이동 준비

		////////////시스템  메세지 GM_Notice ////////////////////////
		SM_CHAT_SYSTEM_GET_ITEM = 174133,
		SM_CHAT_SYSTEM_PUNISHMENT_INFO = 174134,
		SM_CHAT_SYSTEM_GUILD_WAR_INFO = 174135,
		SM_CHAT_SYSTEM_GUILD_WAR_USER_WIN_LOSE = 174136,
		SM_CHAT_SYSTEM_GUILD_WAR_REGULAR_REPORT = 174137,
		SM_CHAT_SYSTEM_GUILD_WAR_USER_BATTLE_START =174138,
		SM_CHAT_SYSTEM_PK_GUILD_MEMBER_DEATH = 174139,
		SM_CHAT_SYSTEM_POST_DEST_SIZE_FULL = 174140,
		SM_CHAT_SYSTEM_GM_NOTIFY_MESSAGE = 174141,
		SM_CHAT_SYSTEM_GUILD_APPROVAL_OK = 174142,
		SM_CHAT_SYSTEM_GUILD_APPROVAL_REFUSE = 174143,
		SM_CHAT_SYSTEM_GUILD_MEMBER_EXILE = 174144,
		SM_CHAT_SYSTEM_GUILD_WAR_NOMATCHING = 174145,
		SM_CHAT_SYSTEM_TRANSCEND_ITEM = 174150,
		SM_CHAT_SYSTEM_ENCHANT_ITEM = 174151,
		SM_CHAT_SYSTEM_SHARE_ITEMINFO = 174152,
		SM_CHAT_SYSTEM_CHAR_POSITION_SHARRING = 174153,
		SM_CHAT_SYSTEM_CASTLE_AUCTION_RANK_CHANGE = 174154,
		SM_CHAT_SYSTEM_GUILD_RAID_OPEN = 174162,
		SM_CHAT_SYSTEM_GUILD_RAID_FINISH_AFTER10MIN = 174163,
		SM_CHAT_SYSTEM_GUILD_RAID_FINISH = 174164,
		SM_CHAT_SYSTEM_ADMIN_NOTICE = 174232,       // 운영 관리자 공지
	}

	// 에러 코드
	public enum Chat_Error
	{
		/// <summary>
		/// Chat error codes are numbered from 30001 upward.
		/// </summary>
		ERR_CHAT_CHANNEL_ENTER_FAIL = 30001,//채팅 채널 입장 실패
		ERR_CHAT_WHISPER_DEST_DO_NOT_EXIST = 30002,
		ERR_CHAT_WHISPER_INFO_DEST_DO_NOT_EXIST = 30003,    //다른 유저 정보 요청 실패
		ERR_CHAT_CHARACTER_INFO_DEST_DO_NOT_EXIST = 30004,  //다른 유저 자세히 보기 실패
	}

	// 패킷 구조체
	public struct PACKETHEADER
	{
		/// <summary>
		/// Two 4-byte uint fields make 8 bytes, matching SIZE_HEADER. Field order and types fix
		/// this layout.
		/// </summary>
		public uint m_size;
		public uint m_message;
	}

	public static class PacketSize
	{
		public const uint SIZE_USER_ID = 32;
		public const uint SIZE_DEVICEID = 32;
		public const uint SIZE_USER_NICKNAME = 16;
		public const uint SIZE_CHAT_MESSAGE = 122;
		public const uint SIZE_CHARACTER_STAT_MAX = 4;          // 4개 이외의 특성이 추가되면 사용하시오
		public const uint SIZE_RANDOM_OPTION_MAX = 7;           // 7개 이외의 특성이 추가되면 사용하시오
		public const uint SIZE_JEWEL_MAX = 6;			// 6개 이외의 보석이 추가되면 사용하시오

		/// <summary>
		/// Must equal the size of PACKETHEADER, 2 × 4 bytes.
		/// </summary>
		public const uint SIZE_HEADER = 8;          // sizeof(PACKETHEADER)
		/// <summary>
		/// 32 + 21 = 53.
		/// </summary>
		public const uint SIZE_ACCOUNTID = 32 + 21;   // sizeof(ACCOUNT_ID) + 21
		public const uint SIZE_CHARACTER_STAT = 8;        // sizeof(CHARACTER_STAT) + 6
		public const uint SIZE_RANDOM_OPTION = 9;       // sizeof(RANDOM_OPTION) + 7
		public const uint SIZE_ATTRIBUTE = 8;           // sizeof(ATTRIBUTE) + 7
		public const uint SIZE_EQUIP_ITEM = 110;		// sizeof(EQUIP_ITEM)

		/// <summary>
		/// 32 + 6 = 38.
		/// </summary>
		public const uint SIZE_BLOCK_USER_INFO = SIZE_USER_ID + 6;
	}
}

/// <summary>
/// CHATTING_ALL is pinned at 0 and the rest follow by position; MAX is 9.
/// </summary>
public enum e_chatting_type
{
	CHATTING_ALL = 0,
	CHATTING_COMMON,
	CHATTING_PARTY,
	CHATTING_GUILD,
	CHATTING_WHISPER,
	CHATTING_SYSTEM,
	CHATTING_BLACK_LIST,
	CHATTING_SYSTEM_GUILD,
	CHATTING_SYSTEM_CONNECT,
	MAX,
	CHATTING_INFO,
	CHATTING_TYPE_05 = CHATTING_SYSTEM,
};
