namespace MMO
{
    /// <summary>
    /// These codes are sent in teleport messages. -1 marks a type that is not set.
    /// </summary>
    public enum WarpPacketType : int
    {
        /// <summary>
        /// An int enum is used so that -1 can be stored as a value.
        /// </summary>
        Undefined   = -1,
        LocalDefined = 0,
    }

	/// <summary>
	/// Every value is a fixed byte length; a mismatch with the other side shifts every field read
	/// after it, so a change here is only valid when the matching layout changes with it.
	/// </summary>
	public static class PacketSize
	{
		// User
		public const uint SIZE_USER_ID 					= 32;
		public const uint SIZE_DEVICEID					= 32;
		public const uint SIZE_USER_NICKNAME			= 16;
		
		// Party
		public const uint SIZE_PARTY_BOARD_TITLE		= 10;
		public const uint SIZE_PARTY_MEMBER_MAX			= 4;
		
		// Post
		public const uint SIZE_POST_FULL_MESSAGE		= 200;
		public const uint SIZE_POST_SHORT_MESSAGE		= 30;
		
		// Guild
		public const uint SIZE_GUILD_ID					= 24;		
		
		// Equip
		public const uint SIZE_EQUIP					= 4;
		public const uint SIZE_SELECT_SKILL				= 3;

		// Inventory
		public const uint SIZE_INVENTORY_MAX			= 20;
		public const uint SIZE_BEADINVEN				= 5; 
		
		// 옵션
		public const uint SIZE_RANDOM_OPTION_MAX		= 7;
		
		// 인던
		public const uint SIZE_INDUN_ENTERCONDITION		= 4;
		
		// Ancempt
		public const uint SIZE_ITEM_JEWELS_MAX			= 6;
		
		// Skill
		public const uint SIZE_SKILL_SELECT_MAX         = 3;
		public const uint SIZE_MAX_EQUIP                = 8u;
		public const uint SIZE_MAX_BUFF_STATUS_ID		= 10u;
		public const uint SIZE_INSKILL_RUNE				= 3u;

		public const uint SIZE_ITEM_LEVELUP_RESOURCE_MAX    = 10u;
		public const uint SIZE_ITEM_UPGRADE_RESOURCE_MAX    = 2u;
		public const uint SIZE_ITEM_ENCHANT_RESOURCE_MAX  = 4u;
		
		// 구입 토큰
		public const uint SIZE_PURSHASE_TOKEN			= 1024;
		
		public const uint SIZE_CASTLE_RANKER_INFO		= 3;

		public const uint SIZE_EVENT_BUTTON_URL			= 128;

		public const uint SIZE_STATUS_POINT				= 4;

        // shop
        public const uint SIZE_SHOP_INAPP_PRODUCTID		= 64;
		public const uint SIZE_IAP_TXID                 = 40;
		public const uint SIZE_IAP_RECEIPT				= 512;
        public const uint SIZE_SHOP_INAPP_VERSION       = 16;
        public const uint SIZE_SHOP_INAPP_OS            = 10;
        public const uint SIZE_SHOP_INAPP_LOCATION      = 2;
        public const uint SIZE_SHOP_INAPP_ORDERID       = 20;
        public const uint SIZE_SHOP_INAPP_APPSTORECD    = 16;
        public const uint SIZE_SHOP_INAPP_GOOGLESIGNATURE = 64;
        /// <summary>
        /// The comment says this store identifies a purchase by a transaction ID taken from signed
        /// purchase data, and the signature travels inside the IAB payload.
        /// </summary>
        public const uint SIZE_SHOP_INAPP_ONESTORETXID  = 64; // 원스토어는 SIGNED PURCHASED DATA 기반으로 트랜젝션 ID 사용, SIGNATURE 는 IAB 에 포함
        /// <summary>
        /// A currency code has three letters, as in the examples.
        /// </summary>
        public const uint SIZE_SHOP_INAPP_CURRENCY      = 3;  // EX) KRW, JPY, USD ...

        // 탈 것
        public const uint SIZE_VEHICLE_EQUIPITEM_MAX	= 2u;

		// 캐릭터타입
		public const uint SIZE_CHARACTER_TYPE 			= 4;		
		
		// 로그인
		public const uint SIZE_LOGIN_MD5_DIGEST_LENGTH	= 32;

		public const uint SIZE_TITLE_CONDITION			= 5u;

		/// <summary>
		/// The comment ties this limit to a most_value_limit value, so the two must be kept equal.
		/// </summary>
		public const uint SIZE_MAX_PACKAGE_COUNT		= 7u;		//most_value_limit 값과 맞춰준다.

		public const uint SIZE_ANDROID_UUID				= 64;
		public const uint SIZE_IOS_UUID					= 64;
		public const uint SIZE_GOOGLE_AUTHORIZATIONCODE	= 100;
		public const uint SIZE_ACCOUNT_PUSH_KEY			= 256;
		public const uint SIZE_APPLE_ACCESSTOKEN		= 128;	// Apple Game Center AccessToken
		public const uint SIZE_FACEBOOK_ACCESSTOKEN		= 128;	// Facebook AccessToken
		     
        public const uint SIZE_QUICKSDK_UID             = 64;
        public const uint SIZE_QUICKSDK_TOKEN           = 512;

        // 2015-01-22 : 로그인 방식 재조정에 의해 추가
        public const uint SIZE_3VSYSDK_UID              = 64;
        public const uint SIZE_SOHASDK_UID              = 64;
        public const uint SIZE_3VSYSDK_TOKEN            = 512;
        public const uint SIZE_SOHASDK_TOKEN            = 512;

        // 2015-02-10 : 7114SDK 전용 Session Key 사이즈.
        public const uint SIZE_SO7SDK_TOKEN				= 32;

        // Coupon
        public const uint SIZE_COUPON_STR               = 33;

		// SOCKADDR_IN
        public const uint SIZE_SOCKADDR_IN				= 16;		

		//////////////////////////////////////////////////////////////////////////
		// PacketHeader
		public const uint SIZE_HEADER					= 8;
		//////////////////////////////////////////////////////////////////////////

		// Base Struct
		public const uint SIZE_ACCOUNTID				= 53;
		/// <summary>
		/// This is two 4-byte values, such as two floats.
		/// </summary>
		public const uint SIZE_VECTOR2					= 8;
		
		//////////////////////////////////////////////////////////////////////////
		// LoginGame
		//////////////////////////////////////////////////////////////////////////
		// 필드서버 체크인
		public const uint SIZE_FIELD_ACCOUNT_CHECKIN	= 45u;
		
		// 로비서버 체크인
		public const uint SIZE_LOBBY_ACCOUNT_CHECKIN	= 41u;

		// 인게임 ObjInfo
		public const uint SIZE_OBJINFO					= 44;
		public const uint SIZE_OBJINFO_BASE				= 22;
		public const uint SIZE_OTHERHEROINFO			= 12;
		public const uint SIZE_OBJINFO_HERO				= 43;
		public const uint SIZE_OBJINFO_MONSTER			= 58;
		public const uint SIZE_OBJINFO_BUFF				= 40;
		public const uint SIZE_OBJINFO_GIMMICK			= 41;

		// 캐릭터 전직
		public const uint SIZE_ABILITY_CHANGE			= 20;

		// 상세정보 보기
		public const uint SIZE_HERO_DETAIL_INFO			= 107;
		/// <summary>
		/// This has the same size as SIZE_HERO_DETAIL_INFO. Keep the two in step if the layouts are
		/// shared.
		/// </summary>
		public const uint SIZE_LOBBY_HERO_DETAIL_INFO	= 107;
		public const uint SIZE_HERO_EQUIP_INFO			= 24;
		public const uint SIZE_HEROINFO_ABILITY			= 14;
		public const uint SIZE_HERO_SKILLGAUGE          = 4;
		
		// 쿠폰
		public const uint SIZE_REWARD_EQUIPITEM_INFO	= 12;
		
		// PK 기록
		public const uint SIZE_PK_HISTORY				= 93;
		
		// PK 아이템 드롭 공지
		public const uint SIZE_PK_ITEM_DROP_INFO		= 56; // 기본	44 + 아이템 UID 12
		
		// PK 아이템 획득 정보
		public const uint SIZE_PK_DROPITEM_GET_INFO     = 138; // 기본 94 + 아이템 UID 12 + 아이템 인첸 4 + REWARD 28
        
		// PK 리절트
		public const uint SIZE_PK_RESULT_INFO			= 12;

		public const uint SIZE_HERO_GUILD_INFO			= 63;
		public const uint SIZE_HERO_GUILD_INFO_FOR_OTHER = 58;
		//////////////////////////////////////////////////////////////////////////
		
		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_FIELD_HEROINFO			= 192; // 영웅의 기본적인 정보(추후 능력치 항목에서 뺀다)
		
		/// <summary>
		/// This is 23 bytes less than SIZE_FIELD_HEROINFO (192), so the lobby and field hero
		/// layouts cannot be used in each other's place.
		/// </summary>
		public const uint SIZE_LOBBY_HEROINFO			= 169; // LOBBY_HEROINFO


		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_MOBINFO					= 32; // 몬스터의 분류별로 공통적인 정보
		public const uint SIZE_MOBACTION				= 22; // 몬스터의 행동상태
		public const uint SIZE_HEROMOVE					= 20; // 영웅의 이동(상대적인 거리)
		public const uint SIZE_MOBMOVE					= 21; // 몬스터의 이동
		public const uint SIZE_ATTACK					= 34;
		public const uint SIZE_NORMALSTRUCK				= 38; // 기본 공격에 대한 타격
		public const uint SIZE_ARCHER_NORMAL_ATTACK		= 51; // 궁수 기본 몬스터에 대한 화살 삭 발사 정보.
		public const uint SIZE_ARCHER_SKILL_NONTARGET	= 26; // 궁수의 스킬 중에서 아무것도 바라보고 있을 필요가 없는 스킬을 사용한 정보.
		public const uint SIZE_ARCHER_SKILL_TARGET		= 55; // 궁수의 스킬 중에서 바라보고 있는 방향의 타겟 정보를 얻어내는 스킬을 사용한 정보.
		public const uint SIZE_SKILLSTURCK				= 38; // 스킬 공격에 대한 타격
		public const uint SIZE_SKILLATTACK				= 34;
		public const uint SIZE_BUFFINFO					= 70;
		public const uint SIZE_BUFFEND_INFO				= 12;
		public const uint SIZE_BUFFSTRUCK				= 19; // 버프 틱마다 주기적으로 일어나는 변화에 대한 정보
		public const uint SIZE_REQUEST_GRABATTACK		= 38;
		public const uint SIZE_GRABATTACK				= 86;
		public const uint SIZE_GRABSTRUCK				= 37;
		public const uint SIZE_SPECIALBUFF_INFO			= 10;

		//////////////////////////////////////////////////////////////////////////
		// 파티정보
		public const uint SIZE_PARTYINFO				= 16;
		public const uint SIZE_PARTY_MEMBERINFO			= 58;

		//////////////////////////////////////////////////////////////////////////
		// 채널정보
		public const uint SIZE_CHANNELINFO				= 5; 

		//////////////////////////////////////////////////////////////////////////
		// 파티 게시판
		public const uint SIZE_PARTY_BOARDINFO			= 198;
		/// <summary>
		/// The base is SIZE_PARTY_BOARD_TITLE (10) plus 4 bytes for each of 3 boss types: 10 + 12 =
		/// 22.
		/// </summary>
		public const uint SIZE_PARTY_BOARD_INSERTINFO	= 22; // 기본 10 + (보스타입 4 * 3회)
		/// <summary>
		/// The comment's formula gives 22 + 7 * 4 = 50, not 42. The 4 matches
		/// SIZE_PARTY_MEMBER_MAX.
		/// </summary>
		public const uint SIZE_PARTY_BOARD_MEMBERINFO	= 42; // 기본 22 + 캐릭터 7 * 4
		
		//////////////////////////////////////////////////////////////////////////
		// 인벤토리
		// 추가 옵션 ( 주무기 ~ 연결무기 )
		public const uint SIZE_ITEM_RANDOM_OPTION		= 4;

		// 언패킹 아이템 정보
		public const uint SIZE_UNPACKING_GACHYA			 = 44;

		public const uint SIZE_ITEMINFO                   = 42; 
		public const uint SIZE_REWARDITEMINFO			  = 20; 
		public const uint SIZE_REWARDCOLLECTITEM		  = 12; 

		public const uint SIZE_INDUNOPENCONDITION		= 3;
		public const uint SIZE_PARTYINDUNINFO			= 20;
		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_MAPBUFFINFO				= 6;

		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_MINIMAPMON				= 5;

		//////////////////////////////////////////////////////////////////////////
		// 길드
		public const uint SIZE_GUILD_NAME				= 24;
		public const uint SIZE_GUILD_MARK				= 4;

		//////////////////////////////////////////////////////////////////////////
		// 퀘스트
		public const uint SIZE_QUESTVALUE               = 16;
		public const uint SIZE_QUESTDONEINFO			= 4;
		public const uint SIZE_SCROLLQUESTINFO			= 20;

		// 업적
		public const uint SIZE_ARCHIEVEMENTVALUE        = 8;
		public const uint SIZE_ARCHIEVEMENTDONEINFO		= 4;

		// 일일 퀘스트
		public const uint SIZE_DAILYQUESTINFO			= 16;
		public const uint SIZE_DAILYQUESTDONEINFO		= 12;

		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_BOSSRAID_ALLREWARD_COUNT = 10; // 4 4 1 1
		public const uint SIZE_BOSSRAID_ITEM			= 20; 
		/// <summary>
		/// The formula gives 60 + 200 + 10 + 1 + 4 + 2 = 277, not 217. SIZE_BOSSRAID_ITEM (20) and
		/// SIZE_BOSSRAID_ALLREWARD_COUNT (10) feed the terms.
		/// </summary>
		public const uint SIZE_BOSSRAID_REWARD			= 217; // (3 * 20) + (10 * 20) + 10 + 1 + 4 + 2


		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_ITEM_ATTRIBUTE			= 4u;
		/// <summary>
		/// The two parts sum to 77 + 2 = 79.
		/// </summary>
		public const uint SIZE_EQUIPITEMINFO            = 79; //77 + 2;
		public const uint SIZE_RESTOREBOX_ITEM_INFO     = 24;

		// 제작
		public const uint SIZE_MAKEITEM_LIMIT_INFO      = 8;

		//////////////////////////////////////////////////////////////////////////
		public const uint SIZE_SKILL_SELECT				= 12;			// 스킬 3개 장착 정보
		public const uint SIZE_EQUIP_CHANGESHAPE		= 4;			// 변신정보
		public const uint SIZE_STATUS_INFO              = 6;
		public const uint SIZE_HERO_STATWINDOW_ALLINFO  = 20;			// 캐릭터 기본 상태창의 정보
		public const uint SIZE_HEROINFO_STAT			= 8;			// 캐릭터 기본 상태창의 정보
		public const uint SIZE_SKILLBOOK				= 32u;			// 장착된 스킬북 정보
		public const uint SIZE_RUNE_INFO				= 8u;

		//////////////////////////////////////////////////////////////////////////
		// 스킬
		public const uint SIZE_SKILL_INFO               = 52;

		public const uint SIZE_FRIEND_INFO				= 51;

		//////////////////////////////////////////////////////////////////////////
		// 장비 아이템 관련 패킷
		public const uint SIZE_INVEN_EQUIPITEM_UNEQUIP_INFO	    = 2u;
		public const uint SIZE_INVEN_EQUIPITEM_UNEQUIP_RLT	   = 2u;

		public const uint SIZE_INVEN_EQUIP_EQUIP_INFO	    = 10u;
		public const uint SIZE_INVEN_EQUIP_EQUIP_RLT	   = 10u;

		public const uint SIZE_INVEN_EQUIP_AUTO_EQUIP_INFO  = 65u;
		public const uint SIZE_INVEN_EQUIP_AUTO_EQUIP_RLT   = 65u;

		public const uint SIZE_INVEN_EQUIP_OPTION           = 7u;

		public const uint SIZE_INVEN_EQUIP_LEVELUP_INFO	    = 88u;
		/// <summary>
		/// The result is 13 bytes larger than the 88-byte request.
		/// </summary>
		public const uint SIZE_INVEN_EQUIP_LEVELUP_RLT	   = 101u;

		public const uint SIZE_INVEN_EQUIP_UPGRADE_INFO     = 28u;
		public const uint SIZE_INVEN_EQUIP_UPGRADE_RLT	    = 49u;

		public const uint SIZE_INVEN_EQUIP_JEWEL_MOUNT_INFO = 13u;
		public const uint SIZE_INVEN_EQUIP_JEWEL_MOUNT_RLT	= 15u;

		public const uint SIZE_INVEN_EQUIP_JEWEL_UNMOUNT_INFO = 9u;
		public const uint SIZE_INVEN_EQUIP_JEWEL_UNMOUNT_RLT  = 9u;

		public const uint SIZE_INVEN_EQUIP_OPTION_CHANGE_INFO = 15u;
		/// <summary>
		/// The result is larger than the 15-byte request and equals the auto-equip size of 65.
		/// </summary>
		public const uint SIZE_INVEN_EQUIP_OPTION_CHANGE_RLT= 65u;

		public const uint SIZE_INVEN_EQUIP_BUYSLOT_INFO		= 2u;
		public const uint SIZE_INVEN_EQUIP_BUYSLOT_RLT		= 10u;

		public const uint SIZE_INVEN_EQUIP_ENCHANT_INFO     = 24u;
		public const uint SIZE_INVEN_EQUIP_ENCHANT_RLT		= 12u;
		//---------------------------------------------------------------------------
		// 개수형 아이템 관련 패킷
		public const uint SIZE_INVEN_COUNT_INFO				  = 6u;

		public const uint SIZE_INVEN_COUNT_SELLITEM_INFO	  = 6u;
		public const uint SIZE_INVEN_COUNT_SELLITEM_RLT		  = 14u;

		public const uint SIZE_INVEN_COUNT_UPGRADEITEM_COMBINE_INFO = 6u;
		public const uint SIZE_INVEN_COUNT_UPGRADEITEM_COMBINE_RLT	= 20u;

		public const uint SIZE_INVEN_COUNT_USE_INFO			= 4u;
		public const uint SIZE_INVEN_COUNT_USE_RLT			= 8u;

		//---------------------------------------------------------------------------
		// 스킬 북 장착 관련 패킷
		public const uint SIZE_SKILLBOOK_INFO							 = 19u;
		
		public const uint SIZE_INVEN_SKILLBOOK_EQUIPITEM_INFO			 = 12u;
		public const uint SIZE_INVEN_SKILLBOOK_EQUIPITEM_RLT			 = 20u;
		public const uint SIZE_INVEN_SKILLBOOK_UNEQUIPITEM_INFO			 = 4u;
		public const uint SIZE_INVEN_SKILLBOOK_UNEQUIPITEM_RLT			 = 12u;
		
		//-----------------------------------------------------------------------------
		//패키지 샵 정보
		public const uint SIZE_SHOP_PACKAGE_INFO						= 41; //l 8 /l 8/uc 1/ul 4 /uc 1/uc 10/l 8/uc 1/

		//패키지 샵 정보
		public const uint SIZE_SHOP_MISSION_INFO						= 25; //uc 1	/ul 4	/ul 4 /ul 4/ uc 1 /UC 1/ul 4 /ul 2

		//큐브
		public const uint SIZE_WEALTHINFO	                           = 20; // 기본	14	+	type 4
		public const uint SIZE_TITLE_CONDITION_INFO 					= 24;		//칭호 조건 정보

		//이벤트
		//////////////////////////////////////////////////////////////////////////
		// 우편
		public const uint SIZE_POST_INFO						= 183u;
		public const uint SIZE_POST_NEW_INFO					= 5u;
		/// <summary>
		/// A read message is larger than two full 200-byte post texts (SIZE_POST_FULL_MESSAGE) on
		/// their own.
		/// </summary>
		public const uint SIZE_POST_READ_INFO					= 410u;
		public const uint SIZE_POST_SEND_MSG_INFO				= 436u;

		//////////////////////////////////////////////////////////////////////////
		// 경매장
		public const uint SIZE_AUCTION_EQUIPITEMINFO			= 68;
		public const uint SIZE_AUCTION_SKILLBOOKITEMINFO		= 10;
		
		public const uint SIZE_AUCTION_REGISTER_INFO			= 19u;	// 등록 정보
		public const uint SIZE_AUCTION_REGISTER_RLT				= 22u;	// 등록 결과
		public const uint SIZE_AUCTION_SEARCH					= 9u;	// 경매장 검색 조건
		/// <summary>
		/// This is 30 bytes more than the plain search condition (9 bytes) and holds the nickname
		/// search.
		/// </summary>
		public const uint SIZE_AUCTION_SEARCH_BYNICK			= 39u;	// 경매장 검색 조건
		public const uint SIZE_AUCTION_ITEM_INFO				= 139u;	// 검색리스트에 표시할 아이템 정보
		/// <summary>
		/// This is 4 bytes more than SIZE_AUCTION_ITEM_INFO (139).
		/// </summary>
		public const uint SIZE_AUCTION_MYITEM_INFO				= 143u;	// 내 아이템 리스트에 표시할 아이템 정보
		/// <summary>
		/// This is 27 bytes more than SIZE_AUCTION_ITEM_INFO (139).
		/// </summary>
		public const uint SIZE_AUCTION_SOLDITEM_INFO			= 166u;	// 판매된 아이템 리스트에 표시할 아이템 정보
		public const uint SIZE_AUCTION_BUY_RLT					= 112u; // 구입결과
				
		// FreeBattle
		public const uint SIZE_FREEBATTLE_REWARD        = 5;
		public const uint SIZE_FREEBATTLE_USER_INFO     = 42;
		public const uint SIZE_FREEBATTLE_USER_DETAIL_INFO = 48;

		// 이벤트 미션
		public const uint SIZE_EVENTMISSION_DAYS		= 7u;
		/// <summary>
		/// The listed widths sum to 4 + 18 + 8 + 8 + 1 + 1 + 1 + 1 = 42, not 36, so the breakdown
		/// and the value disagree.
		/// </summary>
		public const uint SIZE_EVENT_LIST				= 36; // ul 4 / di 18 / l 8 / l 8 / ul 1 / ul 1 /	reward type 1  + reward value 1 ( ul 2 + ul 2 ) 
		/// <summary>
		/// The listed widths sum to 1 + 2 + 2 + 2 + 2 + 2 + 4 = 15, not 13.
		/// </summary>
		public const uint SIZE_EVENT_MISSION			= 13; // mkType 1 / totalReward 2 + progReward 2 / totalCount 2 + progCount 2 / mkrlt 2 / starytime 4
		/// <summary>
		/// The listed widths sum to 1 + 1 + 7 + 3 + 8 + 8 = 28, not 18.
		/// </summary>
		public const uint SIZE_EVENT_ATTEND				= 18; // mktype 1 / count 1 / databit 7 / reward 3 / heroid 8 / starttime 8
		/// <summary>
		/// This is the 8-byte start time plus 1 byte, which gives 9.
		/// </summary>
		public const uint SIZE_EVENT_COMMON_REWARD		= 9; // starttime 8 / mkrlt 1
		/// <summary>
		/// The listed widths sum to 16 + 16 + 2 + 2 + 2 + 1 + 3 = 42.
		/// </summary>
		public const uint SIZE_EVENT_SERVERKILL_INFO    = 42; // starytime 16 + endtime 16 + preRlt 2 + serverRlt 2 + personalRlt 2 + reward 1 + reward 3

		// 핫타임 이벤트
		public const uint SIZE_HOTTIME_EVENT			= 18u;
		
		// 버튼 이벤트
		public const uint SIZE_BUTTON_EVENT				= 132;

        //////////////////////////////////////////////////////////////////////////
        //로그인
        public const uint SIZE_USER_LOGIN_INFO          = 49;
        public const uint SIZE_ACCOUNT_NAME_UNITY       = 45;
        public const uint SIZE_USER_LOGIN_UNITY_INFO	= 100;

        public const uint SIZE_WORLD_NAME               = 16;
        public const uint SIZE_WORLD_INFO               = 40;
        public const uint SIZE_CHARACTER_MAKE_INFO      = 38;           // Character Make Info 38

		//Rank 시스템
		public const uint SIZE_RANK_CHARACTER_INFO		= 110;			// Rank 캐릭터 정보
		/// <summary>
		/// This is one byte more than SIZE_RANK_CHARACTER_INFO (110).
		/// </summary>
		public const uint SIZE_RANK_COMBAT_CHARACTER_INFO = 111;        // 전투력 순위 캐릭터 정보
		public const uint SIZE_RANK_GUILD_INFO			= 118;			// Rank 길드 정보
		public const uint SIZE_RANK_GUILD_WAR_INFO		= 116;			// Rank 길드전 정보
		/// <summary>
		/// This is 4 bytes more than SIZE_RANK_CHARACTER_INFO (110), for the whole-server flag the
		/// comment mentions.
		/// </summary>
		public const uint SIZE_RANK_CHARACTER_ALL_INFO  = 114;			// Rank 캐릭터 정보에 전체 서버 여부 추가
		//싱글 던전
		public const uint SIZE_SINGLE_DUNGEON_RESURRRECTION_RESULT	= 16;	// 부활 결과
		public const uint SIZE_SINGLE_DUNGEON_FREEUSE_INFO    		= 3;	// 자유이용 추가 정보
		public const uint SIZE_SINGLE_DUNGEON_FREEUSE_INIT_RESULT   = 18;	// 자유이용 초기화 결과
		public const uint SIZE_SINGLE_DUNGEON_GROW_CHAR_SUMMARY_INFO= 26;	// 성장던전 캐릭터 요약 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_CHAR_INFO        = 71;	// 성장던전 캐릭터 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_INFO				= 120;	// 성장 던전 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_STAGE_INFO		= 5; 	// 성장 던전 스테이지 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_THEME_REWARD_INFO= 2;	// 테마 보상 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_THEME_REWARD_RESULT = 2;	// 테마 보상 결과
		public const uint SIZE_SINGLE_DUNGEON_GROW_START_INFO		= 8;	// 성장 던전 시작 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_START_RESULT		= 20;	// 성장 던전 시작 결과
		public const uint SIZE_SINGLE_DUNGEON_GROW_FINISH_INFO		= 17;	// 성장 던전 종료 정보
		public const uint SIZE_SINGLE_DUNGEON_GROW_FINISH_RESULT   	= 60;	// 성장 던전 종료 결과

		public const uint SIZE_SINGLE_DUNGEON_WEEK_INFO				= 24;	// 주간 던전 정보
		public const uint SIZE_SINGLE_DUNGEON_WEEK_START_INFO		= 4;	// 주간 던전 생성 정보
		public const uint SIZE_SINGLE_DUNGEON_WEEK_START_RESULT   	= 91;	// 주간 던전 생성 결과
		public const uint SIZE_SINGLE_DUNGEON_WEEK_FINISH_INFO		= 19;	// 주간 던전 완료 정보
		public const uint SIZE_SINGLE_DUNGEON_WEEK_FINISH_RESULT   	= 63;	// 주간 던전 완료 결과

		public const uint SIZE_SINGLE_DUNGEON_ENDLESS_INFO			= 87;	// 던전 정보
		public const uint SIZE_SINGLE_DUNGEON_ENDLESS_START_INFO	= 4;	// 던전 시작 정보
		public const uint SIZE_SINGLE_DUNGEON_ENDLESS_START_RESULT  = 20;	// 던전 시작 결과
		public const uint SIZE_SINGLE_DUNGEON_ENDLESS_FINISH_INFO	= 19;	// 던전 종료 정보
		public const uint SIZE_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT	= 57;	// 던전 종료 결과

		public const uint SIZE_SINGLE_DUNGEON_MEMORY_INFO					= 79; 	// 끝없는 탑 정보
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_STAGE_INFO				= 5; 	// 끝없는 탑 스테이지 정보
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO		= 2;	// 테마 보상 정보
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT	= 2;	// 테마 보상 결과
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_START_INFO				= 4; 	// 끝없는 탑 시작 정보
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_START_RESULT			= 20;	// 끝없는 탑 시작 결과
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_FINISH_INFO			= 19; 	// 끝없는 탑 종료 정보
		public const uint SIZE_SINGLE_DUNGEON_MEMORY_FINISH_RESULT			= 58;	// 끝없는 탑 종료 결과

		/// <summary>
		/// The stated sum does not add up: 81 + 110 * 2 = 301, not 347. Recompute from the actual
		/// fields before relying on either figure.
		/// </summary>
		public const uint SIZE_SINGLE_DUNGEON_COMBAT_INFO              = 347u; //기본정보(81) + 플레이 캐릭터 정보( SIZE_RANK_CHARACTER_INFO(110) * SIZE_SINGLE_DUNGEON_COMBAT_CHARACTOR_MAX_COUNT(2) )
		/// <summary>
		/// This is one byte more than SIZE_SINGLE_DUNGEON_COMBAT_INFO (347 + 1), so the two must
		/// change together.
		/// </summary>
		public const uint SIZE_SINGLE_DUNGEON_COMBAT_RIVAL_INFO        = 348u; // SIZE_SINGLE_DUNGEON_COMBAT_INFO(347) + RANK_STAT(1)
		/// <summary>
		/// The parts sum to 4 + 4 + 16 = 24.
		/// </summary>
		public const uint SIZE_SINGLE_DUNGEON_COMBAT_START_RESULT      = 24u; // request uid count(4) + assignment uid count(4) + start time (16)
		/// <summary>
		/// The breakdown gives 1 + 1 + 12 * 2 * 4 = 98, not 22. Check the real layout before
		/// changing this value.
		/// </summary>
		public const uint SIZE_SINGLE_DUNGEON_COMBAT_FINISH            = 22u; // rank stat(1) + exploit count(1) + 12 * 2 * 4
	}
}
