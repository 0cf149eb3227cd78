/// <summary>
/// NONE is 0, so an unset field of this type reads as NONE.
/// </summary>
public enum WorldMapRegionType
{
	NONE,
	NORMAL, 		// 고정 마을
	CASTLE,			// 성 맵
}

/// <summary>
/// Values are pinned to 0–3 so they can index per-level data; MAX is 4, the number of levels, not a
/// state.
/// </summary>
public enum WorldMapState
{
    MAIN_WORLD = 0, //최상위 맵
    WORLD = 1, 		//월드 맵
    SUB_WORLD = 2, 	//SUB월드 맵
    REGION = 3, 	//지역 맵
    MAX
}

public enum WorldMap_UI_DIE_STATE
{
	DEFAULT = 0,
	REVIVAL,
	EXIT,
}

//[20170705] ALARM_TYPE
public enum eALARM_TYPE
{
    DEFAULT = 0,         // 겹침 가능한
    SIMPLE,              // 겹침 불가능한 1개만
    /// <summary>
    /// TYPE_MAX is 2, the count of alarm kinds before it.
    /// </summary>
    TYPE_MAX,
};

// 20161103 답변 유도 팝업의 버튼 상태
public enum eANSWERBOX_TYPE
{
	REPLY = 0,		// 답변 유도
	NOREPLY,        // 답변 불필요
}

/// <summary>
/// Values run 0 to 7 by position and MAX is 8, so a new kind goes before MAX.
/// </summary>
public enum eAdventureType : int
{
    Adeventure = 0,
    SealStone,
    PrivateLobby,
    MMOLobby,
    QUESTWARP,
    PERFORM,
    INFERNO,
    MUTU,
    MAX
}

public enum eAggroType
{
	None,
	Figure,
	Time,
	Num
}

// 20170621 EventAlarm Group Enum
public enum eAlarmGroup
{
    NONE = 0,
    ALARM_MISSION = 1,         // 알림센터 미션
    ALARM_UNLOCK = 2,        // 알림센터 해방
    ALARM_OVERHUNT = 3,        // 초과 사냥 보상
    ALARM_NPC_SMITH = 4,       // NPC 대장간 소문자 개수
    ALARM_NPC_BOSSINFO = 5,    // NPC보스정보 10레벨 단위
    ALARM_FRIEND_INVITE = 6,   // 친구 타 캐릭터 초대
    ALARM_RAID_INVITE = 7,     // 원정대 타 캐릭터 초대
    ALARM_GUEST_LEVELUP = 8,   // 게스트 타 캐릭터 +3, +5, 최대레벨
    ALARM_NPC_STORAGE = 9,     // NPC 창고 마을 유저 소문
    ALARM_ETC3 = 10,            // 예비용
    CENTER_QUESTCOMPLETE = 11,  // 중앙 퀘스트 완료
    CENTER_EPISODE = 12,        // 중앙 스토리 퀘스트 진행중
    CENTER_EPISODE_END = 13,    // 중앙 스토리 퀘스트 끝
    CENTER_LEVELUP = 14,        // 중앙 캐릭터 레벨업
    CENTER_ETC1 = 15,           // 예비용
    CENTER_ETC2 = 16,           // 예비용
    CENTER_ETC3 = 17,           // 예비용
    CENTER_ETC4 = 18,           // 예비용
    CENTER_ETC5 = 19,           // 예비용
    /// <summary>
    /// Groups use 0 to 19 with no gaps. A new group needs the next number and MAX raised to match,
    /// so a table sized by MAX keeps one slot per value, NONE included.
    /// </summary>
    MAX = 20,					// 전체 그룹 수
};

enum eCharacter
{
	Warrior,	// 전사
	Macho,		// 마초
	Bow,		// 궁수
	Sorcerer,	// 술사
	/// <summary>
	/// max is 4, one past Sorcerer, and can serve as the class count.
	/// </summary>
	max			// MAX 값	
};

public enum eDUNGEON_TYPE
{
	NONE = 0,
	SEALSTONE = 1,
	EVENT = 2,
}

public enum eDialogType
{
	ONLY_TIME,
	RESPONSE_WAIT,
	SPECIAL_EVENT,
	ONCE_PLAY,
};

public enum eEnterStep
{
	FREE,
	TICKET,
	CHARGE,
}

public enum eEpisode_Section
{
	/// <summary>
	/// No member is 0, so an unset field or a cast of 0 gives an unnamed value.
	/// </summary>
	SECTION_3 = 3, // 굴레
	SECTION_4 = 4, // 얼개
	SECTION_5 = 5, // 비늘
	SECTION_6 = 6, // 날개
}

public enum eEpisode_Step
{
	STEP_0 = 0,
	STEP_1 = 1,
	STEP_2 = 2,
	STEP_3 = 3,
	STEP_4 = 4,
	STEP_5 = 5,
	STEP_6 = 6,
}
public enum eEventBoardType
{
	NONE = 0,

	/// <summary>
	/// Values are board ids in steps of ten, not positions. Order in the source does not matter;
	/// only the number does.
	/// </summary>
	DAY_7 = 910,		//7일완성
	DAY_7_CHRISTMAS = 911,		//7일완성 크리스마스스페셜

	DAY_MISSION = 920,		//일일 미션

	URL_EXTERNAL_1 = 930,
	URL_EXTERNAL_2 = 940,
	URL_EXTERNAL_3 = 950,
	URL_EXTERNAL_4 = 960,

	IMAGEONLY = 970,

	URL_EXTERNAL_8 = 1000, //사용안하는 보드 딥링크에서 사용(삭제 X)
	URL_EXTERNAL_9 = 1010,
	URL_EXTERNAL_10 = 1020,

	MONSTERKILL_PRIVATE = 1030,
	MONSTERKILL_SERVER = 1040,
	MONSTERKILL_SERVER_2 = 1041,
    GUILD_MISSION = 1050,       // 길드 미션

    // week_mission
    LOGIN_MISSION = 1060,       // 로그인
    PAYBACK_MISSION = 1070,     // 페이백

    /// <summary>
    /// This is declared before 1090 but numbered 1095, just above the 1090–1094 group below.
    /// </summary>
    IMAGESTOREBUTTON = 1095,	//이미지/상점 버튼
    // 소진형 start
    ACCUMULATE_CHARGE = 1090,   // 충전 이벤트
    DAILY_ACCUMULATE_CHARGE = 1091, // 일일충전금액
    CHARGE_DATE = 1092,			//오늘 충전한 날짜명기
    ACCUMULATE_SPEND = 1093,    // 소비 이벤트
    SPECIAL_ITEM_CHARGE_COUNT_ = 1094,   // 아이템 충전 수량에 따른 충전 이벤트
    // 소진형 end
    ROULETTE = 1100,
    /// <summary>
    /// This takes ROULETTE + 1, which is 1101. It is an upper bound on ids, not a count of boards.
    /// </summary>
    MAX_EVENT_BOARD_IDS,
}

public enum eEventDelegate
{
    NONE = 0,		                    // default
    // 삭제 예정
    VEHICLE = 4,                        // (18.08.09 rev96834에서 제거)
    UPGRADE_CLASS = 5,                  // (18.08.09 rev96834에서 제거)

    // 리뉴얼 된 조건에 따라 정상 복귀
    CHARACTER_CHANGE = 1,	            // 캐릭터 변경
    EQUIPMENT = 2,			            // 장비 강화
    SKILL = 3,			                // 스킬 확률
    COSTUME = 25,			            // 코스튬 changed
    SOULSTONE = 26,			            // 소울 스톤 changed

    ACHIEVEMENT = 6,		            // 업적
    STORE = 7,			                // 상점
    GUILD_LOBBY = 8,		            // 길드 로비 
    GUILDMANAGER_MYGUILD = 9,		    // 길드 메인 화면 
    GUILDWAR = 10,			            // 길드 전쟁
    GUILDWAR_STRENGTH = 11,	            // 길드 전쟁 가문역량
    GAMEOPTION = 12,		            // 게임 옵션 
    DUNGEON_SINGLE = 13,	            // 원정 타임어택 / 봉인석
    FRIEND = 14,		                // 친구창
    COLLECTION_BOOK = 15,	            // 도감(몬스터)
    RANK = 16,				            // 공명의 랭킹
    DAILYBOOK = 17,			            // 일일 이벤트 (백색의 소서)
    QUESTBOOK = 18,			            // 게임 안내 (황금빛 서책)
    EVENT = 19,				            // 이벤트 버튼을 눌러서 들어오는 보드
    BOARD = 20,				            // 이벤트 보드
    EXCHANGE_MARKET = 21,	            // 교환 시장
    NORMAL_MAKE_ITEM = 22,	            // 일반 제작
    SKILL_PASSIVE = 23,	                // 패시브 스킬
    CALL_TITLE = 24,                    // 호칭
    COMMUNITY = 27,                     // 인게임 커뮤니티
    ITEM_COLLECTION_BOOK = 28,          // 템감
    OPENPOPUP = 5,    // the guild screen's (UI_GuildManager.GuildEvent's main key)

    EXIT = 999
}

// A package of event keys attached to Event Notifications
enum eEventMainKey                              
{
    /// <summary>
    /// Keys take their values by position from 0. Inserting or removing a member renumbers every
    /// key after it, so new keys go at the end.
    /// </summary>
    EMK_LOGIN,                              // 로그인
    EMK_SELECT_CHARACTER,                   // 캐릭터 선택
    EMK_SELECT_MAIN_CHARACTER,              // 대표 캐릭터 교체
    EMK_COMMON_UI,                          // 공통 UI
    EMK_HERO_SETTING,                       // 영웅 설정

    EMK_GUILD,                              // 길드
    EMK_GUILD_LOBBY,                        // 길드 로비
    EMK_GUILD_STRENGTH,                     // 길드 역량
    EMK_GUILDWAR,                           // 길드전
    EMK_GUILDWAR_INGAME,                    // 길드전 인 / 아웃 게임
    EMK_GUILD_DONATION,                     // 기부

    EMK_INGAME,                             // 인 게임

    EMK_STORE,                              // 상점
    EMK_TOWER_OF_ORDEAL,                    // 원정
    EMK_WAY_OF_ASCETICISM,                  // 수련
    EMK_SEAL,                               // 봉인석
    EMK_SMITHY,                             // 대장간

    EMK_PVE,                                // PVE
    EMK_GLOBAL,                             // 글로벌 (리소스 등)
    EMK_NOTICE_DIRTYMARK,                   // 공지사항 / 우편 / 지니 / 에피퀘 등 Notice 관련 dirty mark
    EMK_DEVICE_INFO,                        // 딥링크에서 instance 로직 처리를 위한 device info
    EMK_COLLECTION_BOOK,                    // 도감

    EMK_PVP_ARENA,                          // PVP 아레나
    /// <summary>
    /// This member still holds its slot; deleting it would shift every later key down by one.
    /// </summary>
    EMK_BEGINING_NOTICE,					// 초보자팝업 (18.08.16 rev97021에서 제거)

    EMK_MARKET,                             // 거래소
    EMK_STORAGE,                            // 창고

    EMK_NORMAL_MAKE_ITEM,                   // 일반제작 
    EMK_EVENTBOARD,                         // 이벤트보드
    EMK_QUEST_TUTORIAL,                     // 퀘스트 튜토리얼
    EMK_COSTUME_SHOP,                       // 코스튬샵

    EMK_GRADE_GUIDE,                        // 등급 가이드

    EMK_ITEM_COLLECTION_BOOK                // 주머니 도감
}

//// Event Notifications sub key
enum eEventSubKey
{
    // GuildConfig
    ESK_GUILD_STATE_CHANGED,    // 길드 상태 변경
};

public enum eEventRewardStatus
{
	READY_INACTIVE,				// 이벤트 기간 중 아직 조건 미달성 활성화를 기다리는 상태
	READY_ACTIVE,				// 이벤트 기간 중 조건 달성 활성화를 기다리는 상태
	PROGRESS,					// 해당 항목 진행되고 있
	RECEIVED,					// 해당 항목 보상 지급 완료
	COMPLETE,
}

public enum eEventRewardType
{
	NONE,                       // 단순 알림            아이콘 미리보기
	NORMAL,						// 일반보상				"보상받기"   단일 버튼   미리보기 없음
	BIG,						// 큰 보상				"보상받기"   단일 버튼   미리보기 없음
	BIG_SMALL,					// 큰/작은 보상			"보상받기"   단일 버튼   미리보기 없음
	TINY,                       // 작은 보상            "보상받기"   단일 버튼   미리보기 없음
	/// <summary>
	/// LARGE jumps to 10, leaving 5–9 unused; the members after it continue at 11 and 12.
	/// </summary>
	LARGE = 10,					// 큰 보상 (쇼핑형태)	"이동  보상"  2픽셀 구분선
	LARGE_PLUS = 11,			// 큰 보상 (쇼핑형태)	"상점  보상"  2픽셀 구분선
    LARGE_PLUS_ARROW = 12,		// 큰 보상 (쇼핑형태)	"이동  보상"  1픽셀 구분선
};

public enum eICON_TYPE
{
	NONE,
	PARTY,
	MONSTER,
	BOSS_MONSTER,
	RAIDBOSS_MONSTER,
	GUARDIAN,
	BONGINSECK,
	BONGINSECK_KILL,
	WARPGATE,
	PORTAL,
	MYPOSITION,
	RAID_GADGET,
	NPC_PLAYER,
	PORTAL_FIELD_RAID,
	PORTAL_FIELD_DUNGEON,
	SINGLE_DUNGEON,
	WAYPOINT,
	MINE,
    GRASS,
    SKULL,
    QUEST_GIMMICK,
    ISLAND,

	/// <summary>
	/// The player icons are pinned at 98 and 99, apart from the object icons. New object icons can
	/// follow ISLAND (21) without moving them.
	/// </summary>
	PLAYER_OTHER = 98,
	PLAYER = 99,
}

public enum eINVEN_PACKET_SEND_TYPE
{
	NONE,
	EQUIP,
	TAKEOFF,
	CHANGE_RANDOMOPTION,
	STATUS
}

public enum eITEM_POPUP_TYPE
{
	NONE,
	SELECT,
	EQUIP,
	COMPARE,
	MARKET, //거래소 장비 비교용
}

public enum eLockState
{
	UNLOCK,
	LOCK,
};

public enum eMODE_PATHWAY  // camera view mode
{
	SINGLE,
	MULTIPLE,
};

public enum eOpenCondition_Type
{
	/// <summary>
	/// Starts at 1, so 0 is no named condition.
	/// </summary>
	LEVEL = 1,
	QUEST = 2,
}

public enum ePARTS_EQUIP_TYPE
{
	/// <summary>
	/// NONE is last (2), so the default value is CHANGE, not NONE.
	/// </summary>
	CHANGE,
	ATTACH,
	NONE,
}

public enum ePARTYLEAVE_TYPE
{
	LEAVE,
	PARTY_MOVE,
	HOST_LEAVE,
	REJECT,
	BROKEN_PARTY,
	CHECKOUT,
	MAX,
}

enum ePanelHeroEvent
{
	PHE_INIT,

	PHE_OPEN_HERO_PANEL_TO_MANAGE,
	PHE_CLOSE_HERO_PANEL_TO_MANAGE,

	PHE_OPEN_RUNE_PANEL_TO_MANAGE,
	PHE_CLOSE_RUNE_PANEL_TO_MANAGE,

	PHE_OPEN_SKILL_PANEL_TO_MANAGE,
	PHE_CLOSE_SKILL_PANEL_TO_MANAGE,

	PHE_OPEN_STATUS_PANEL_TO_MANAGE,
	PHE_CLOSE_STATUS_PANEL_TO_MANAGE,

	PHE_OPEN_HERO_PANEL,
	PHE_CLOSE_HERO_PANEL,

	PHE_OPEN_RUNE_PANEL,
	PHE_CLOSE_RUNE_PANEL,

	PHE_OPEN_SKILL_PANEL,
	PHE_CLOSE_SKILL_PANEL,

	PHE_OPEN_STATUS_PANEL,
	PHE_CLOSE_STATUS_PANEL,

	PHE_SET_RUNE_PANEL,
	PHE_SET_SKILL_PANEL,

	PHE_SET_RUNE_INFO,
	PHE_SET_SKILL_POINT,
	PHE_SET_SKILL_INFO,
	PHE_SET_RUNE_PANEL_SKILL_NAME,

	PHE_CHANGE_SKILL_PANEL,

	PHE_CLICKED_SKILL,
	PCH_CLICKED_SKILL_INDEX_TO_PANEL,

	PHE_CLICKED_RUNE,
	PCH_CLICKED_RUNE_INDEX_TO_PANEL,

	PCH_CLICKED_HERO_PANEL_SKILL_BUTTON,
	PCH_CLICKED_HERO_PANEL_RUNE_BUTTON,

	PCH_CLICKED_RUNE_INIT_BUTTON,
	PCH_CLICKED_SKILL_INIT_BUTTON,
};
enum ePanelHeroState
{
	Default,
}
enum ePanelHeroStatus
{
	PHS_RUNE_PANEL_OPENED,
	PHS_SKILL_PANEL_OPENED,
	PHS_STATUS_PANEL_OPENED,

	PHS_SKILL_SCROLL_VIEW_EFFECT,
}

public enum ePanelStep
{
	PANEL_STEP_1,
	PANEL_STEP_2,
};

public enum ePopupSelectItemType
{
	USE ,
	SELL ,
};

public enum ePopupType
{
	SLIDE ,
	SCALE ,
};

public enum ePrefab_LR
{
	LEFT,
	RIGHT,
};

public enum eQUEST_MODE
{
	DEFAULT,					// 일반 버튼이동 모드
	IMMEDIATELY_COMPLETE,		// 즉시 완료 대화받는 퀘스트 모드
	DIRECT_MOVE,				// 이동버튼 모드
};

public enum eQuestCategory_Depth
{
	/// <summary>
	/// Depths start at 1, and MAX after Depth_2 is 4.
	/// </summary>
	Depth_0 = 1, // 으뜸길, 버금길, 반복, 속성던전
	Depth_1 = 2, // 으뜸길내에 Mission / Story 선택
	Depth_2 = 3,
	MAX
};

public enum eQuestCompleteSTEP
{
    NONE = 0,    // 초기 상태
	SETP_1,		 // 이곳으로 이동하세요. 버튼 - NPC 인접 목표
	SETP_2,		 // 완료하기 버튼 - NPC 대화
	SETP_3,		 // 보상받기 버튼 - 보상 수령
};

public enum eQuestHudType
{
	NONE = 0,
	HUD_EVENT,          // (18.08.09 rev96844 제거)이벤트를 퀘스트창처럼 표시
	HUD_MISSION_MAIN,   // 현재 미션창에 표시되는 일반 퀘스트
	HUD_MISSION_SUB,    // (18.08.09 rev96844 제거)미션창 밑에 표시되는 서브퀘스트 (22레벨텀)
	HUD_SCROLL_SINGLE,	// 개인 퀘스트
	HUD_SCROLL_PARTY,	// 파티 퀘스트
	HUD_EPIC,		    // 레볼루션 퀘스트(에픽퀘스트)
	HUD_CLASS_CHANGE,	// 전직퀘스트(직업퀘스트)
	HUD_CASTLE,		    // 점령전 퀘스트
	/// <summary>
	/// HUD_MAX aliases HUD_CASTLE (8). It is the last valid type, not one past it, so a loop over
	/// types must include it.
	/// </summary>
	HUD_MAX = HUD_CASTLE
};

public enum eQuestIdWithTutorial
{
    QUEST_GRADE_UP = 11009,
    WEAPON_LEVEL_UP = 11020,
    BUY_POTION = 11010,     //물약 구매
    EQUIP_POTION = 11017,   //물약 등록
    USE_SKILL_THRICE = 30204,   //하나님의 말씀
    USE_SKILL_SPECIAL = 30208,  //어둠의 수호자
    USE_SKILL_DEMON = 30208,    //강림
};

public enum eQuestRank
{
	GRADE_S = 0,
	GRADE_A = 1,
	GRADE_B = 2,
	GRADE_C = 3,
	MAX,
};
public enum eQuestRenewalSTEP
{
	/// <summary>
	/// Steps are 0 to 4 and MAX is 5.
	/// </summary>
	SETP_1 = 0,		// 이곳으로 이동하세요 버튼 - 타입에 따라 월드맵이동, 인던예약, 월드 귀환 또는 출시 대기 아이콘
	SETP_2 = 1,		 // 완료하기 버튼 - NPC 대화
	SETP_3 = 2,		 // 보상받기 버튼 - 보상 수령
	SETP_4 = 3,		 // 보스 소환 버튼 - 보스 소환하기
	SETP_5 = 4,
	MAX
};

public enum eQuestScroll_Message
{
	REGIST,		// 선발대 제안
	DELETE,		// 모집취소
}

public enum eQuestSlot_Scroll
{
	NORMAL,		// 기본 상태
	REGISTER	// 제안 등록 상태
}

public enum eQuestSlot_Scroll_Register
{
	ANYTHING,	// 등록자 (제한 없음)
	SINGLE,		// 개인 퀘스트 등록자
	PARTY,		// 파티 퀘스트 등록자	
}

public enum eRankBoard_Type
{
	NONE,		// 랭킹 타입 없음
	CHARACTER,	// 캐릭터
	GUILD,		// 길드
	PVP,		// 대인전(PVP)
	RAID,		// 원정대
	MAX,		// 최대 값
};

public enum eRankDepth1_Char
{
	NONE,
	TOTALPOWER,			// 총 전력
	EXPERIENCE,			// 모험 경험도
	RETENSION_MEASURE,	// 전직 보유도
	HEALTH_MEASURE,		// 생성 질킬도
	MAX,
}

public enum eRankDepth1_CharName
{
	CHAR_10101001,	// 모범 전사 평원의 수호자
	CHAR_10102001,	// 모범 마초	가파른 파괴자
	CHAR_10103001,	// 모범 궁수	재빠른 추격자
	CHAR_10104001,	// 모범 술사	고귀한 사신
	CHAR_TOTAL,		// 공동 랭킹
	MAX,			// 최대 값
	/// <summary>
	/// NONE is 99 and comes after MAX (5), so the default is CHAR_10101001, not NONE; CHAR_TOTAL is
	/// 4.
	/// </summary>
	NONE = 99
}

public enum eRankDepth1_Guild
{
	NONE,
	LEVEL,	// 길드 레벨
	HONOR,	// 영예 점수
	GUILDWAR,	// 공훈 점수
	MAX,
}

public enum eRankDepth1_PVP
{
	NONE,
	MUTU,			// 대전
	FREEBATTLE,		// 자유투기장
	MAX
}

public enum eRankDepth1_Raid
{
	NONE,
	Raid_1,	// 하피레이드
	Raid_2,	// 라타토스크레이드
	Raid_3,	// 아쉬라폭포 준비중 2018.01.31
	Raid_4,	// 경험의 탑
	Raid_5,	// 태고의 성지
	Raid_6,	// 친척 수련장 (완료)
	Raid_7, // 마력의 전장
	Raid_8, // 강철의 수도
	MAX
}

public enum eSHOW_LOG_LEVEL
{
	NONE,
	ERROR,
	WARRING,
	ALL,
	WARNING = WARRING
}

public enum eSLOT_INDEX
{
	SLOT_1,
	SLOT_2,
	SLOT_3,
	SLOT_4,
	MAX,
}

public enum eSLOT_RESULT
{
	NONE,
	AGREE,
	KICK,
};

public enum eSLOT_STATUS
{
	WAIT,
	FINISH,
	MAX
}

public enum eSTATUSPLAYER_AUTOPILOT
{
	/// <summary>
	/// Values are explicit, 0 to 21 with no gaps; a new reason takes 22.
	/// </summary>
	NONE = 0,				// 수동 플레이 상태
	PLAYER_HIT = 1,			// 일반 몬스터에게 피격
	PALYERMANUAL_MOVE = 2,  // 플레이어 수동 움직임
	FIELD_WARP = 3,			// 필드 량면 이동
	ENTER_PORTAL = 4,		// 필드 포탈 이동
	PALYERMANUAL_ATTACK = 5,// 플레이어 수동 공격
	EVENT_CLICK = 6,		// 이벤트 이동 관련
	QUEST_ACCEPT = 7,		// 퀘스트 수신
	QUEST_NPC_DIALOG = 8,	// 퀘스트 NPC 대화
	PLAYER_DIE= 9,			// 플레이어 죽음
	ENTER_DUNGEON = 10,		// 던전 진입
	AUTO_HUNTING = 11,      // 자동 사냥
	QUEST_NPC_POINT = 12,   // 퀘스트 해당 NPC 포인트 이동
	DEST_STOP = 13,			// DST_TYPE이 NONE으로 설정될때 중단 되는 경우 있어서 추가
	CHEAT_EXECUTE = 14,		// 치트 커멘드로 이동하는 경우
	NAVCONTROLLER_START = 15,	// 이동 관련 조건 만족 못함
	NAVCONTROLLER_EXCEPTION = 16, // 이동시 예외 상황 발생
	SCENE_CHANGE = 17,			// 씬 체인지
	UIWORLDMAP_GOTO = 18,		// UIWorldMap에서 GOTO받음
	PALYERMANUAL_GADGET = 19,	// 플레이어 가젯
	PLAYER_ABNORMAL_BEHAVIOR = 20, // 플레이어 비정상 동작
	DEST_STOP_EXCEPTIN = 21		// 자동전투 조건 만족 못함
}

public enum eScrollGrade
{
	/// <summary>
	/// Grades start at 1 with SS first, so a lower number is a higher grade and 0 is no grade.
	/// </summary>
	GRADE_SS = 1,
	GRADE_S = 2,
	GRADE_A = 3,
	GRADE_B = 4,
	GRADE_C = 5,
	GRADE_D = 6,
}

public enum eSealStoneState
{
	Normal,
	Broken
}

public enum eSelectSlot
{
	NONE,
	SELECT,
};

enum eServerType
{
	None,
	Center,
	Chat,
	Game,
};

public enum eStageModeType
{
	Normal,
	SealStone,
	TimeAttack,
}

public enum eStatusData_Type
{
	NONE,
	TCP,
	WEB,
}

public enum eStatusSlot
{
	UNLOCK,
	LOCK,
}

public enum eStatus_EpisodeBridge
{
	NONE,
	COMPLETE,
	NEXT,
}

public enum eTabCategory
{
	MAINMISSION,		// 일반 퀘스트
	SUBMISSION,	// 공지 이벤트
	EVENT,			// 서브 퀘스트 (월드 반복)
	MAX
}

public enum eTitlePopupTwoBtnWithItem_Type
{
	DEFAULT,
	INPUTPARTY,	// 파티 비밀번호
	INPUTCOUPON,	// 쿠폰 코드
	MAKE_ITEM, // 일반 제작
}

public enum eTitlePopupTwoBtn_Type
{
	DEFAULT,
	INPUTPARTY,	// 파티 비밀번호
	INPUTCOUPON,	// 쿠폰 코드
	MAKE_ITEM, // 일반 제작
}

/// <summary>
/// 챗팅
/// </summary>
public enum e_Chat_Size
{
	DETAIL,
	SIMPLE,
};

public enum e_GagetWorldType
{
	NONE,
	ONANDOFF,
};

// 언어 타입
public enum e_Game_language
{
	KOREA,
	TAIWAN,
	CHINA,
	VIETNAM,
	ENGLISH,
};

public enum e_MonsterClassType
{
	TABLE_CLASS_NORMAL					= 0,			// 일반 몬스터 클래스 일때ㅣ
	TABLE_CLASS_FIELD_BOSS_LOW			= 1,			// 필드 보스 낮음 일때ㅣ
	TABLE_CLASS_FIELD_BOSS_MID			= 2,			// 필드 보스 중간 일때ㅣ
	TABLE_CLASS_FIELD_BOSS_HIGH			= 3,			// 필드 보스 높음 일때ㅣ
	TABLE_CLASS_RAID_BOSS               = 4,			// 레이드 또는 던전 보스 클래스
}

public enum e_MonsterType
{
	NORMAL,			// 일반 몬스터
	GUARDIAN,		// 수호 몬스터
	BONGINSEOK,		// 봉인석 몬스터
	TRAP,			// 함정 몬스터
}

public enum e_Option_QuestProgressType
{
	HUNTING_PRIORITY,		// 사냥 진행
	MISSION_PRIORITY,		// 임무 진행
	BATTLE = HUNTING_PRIORITY,	// QuestGuideManager's name for hunting first (배틀우선)
}

public enum e_Skill_Rune_Type
{
	NONE		= 0,
	ACTIVE		= 1,
	BUFF		= 2,
	GIMMICK		= 3,
}

public enum e_StateWorldGadget
{
	NONE,
	IDLE,
	DIE,
	ON,
	OFF,
	HIT,
	ATTACK,
	MAX
};

public enum e_StateWorldGadget_Object	// 자동으로 가젯이벤트 체크로 진행되기 위해 분리함
{
	NONE = 0,
	/// <summary>
	/// Value 1 is skipped; ACTIVE starts at 2.
	/// </summary>
	ACTIVE = 2,			// 활성화 상태 (0003) 
	INACTIVE = 3,		// 비활성화 상태 (0004)
	DISAPPEAR = 4,		// 사라짐 상태 (0002)
}

public enum e_chat_channel_chagne_result
{
	SUCCESS,
	WRONG_CHANNEL,
	FULL_CHANNEL,
	FAIL_EXIT,
	FAIL_ENTER
}

public enum e_chat_notice_alarm_type
{
	NONE,
	SYSTEM_NOTICE,			//출력 비활성화 상태인 공지
	NOTICE,					//출력 활성화 상태인 공지
	CENTER_NOTICE			//중앙 시스템 메세지
}

public enum e_chat_systemMsg_type
{
	NONE,
	CHAT_SYSTEM_MSG_NOTICE,
	CHAT_SYSTEM_MSG_GETITEM,
	CHAT_SYSTEM_MSG_RANDOMBOSS,
	CHAT_SYSTEM_MSG_RANDOMBOSS_SHOW,
	CHAT_SYSTEM_MSG_GUILD_WAR_BATTLE_START ,
	CHAT_SYSTEM_MSG_GUILD_WAR_INFO,
	CHAT_SYSTEM_MSG_GUILD_WAR_USER_WIN_LOSE,
	CHAT_SYSTEM_MSG_GUILD_WAR_REGULAR_REPORT,
	CHAT_SYSTEM_MSG_GUILD_WAR_NOMACTHING,
	CHAT_SYSTEM_MSG_GUILD_OCCUPY_RANK_CHANGE,
	CHAT_SYSTEM_MSG_CONNECT_GUILD_MEMBER,
	CHAT_SYSTEM_MSG_CONNECT_FRIEND,
	CHAT_SYSTEM_MSG_GUILD_HISTORY,
	CHAT_SYSTEM_MSG_GM_NOTICE,
	CHAT_SYSTEM_MSG_SHARE_ITEM_INFO,
	CHAT_SYSTEM_MSG_CHAR_POS_SHARING,
	CHAT_SYSTEM_MSG_ENCHANT_ITEM,
	CHAT_SYSTEM_MSG_TRANSCEND_ITEM,
	CHAT_SYSTEM_MSG_ITEM_ENCHANT,
	CHAT_SYSTEM_MSG_CONNECT,
	CHAT_SYSTEM_MSG_FIND_CHARACTER_FAIL,
	CHAT_SYSTEM_MSG_GUILD_INVITE,
	CHAT_SYSTEM_MSG_GUILD_APPLY,
	CHAT_SYSTEM_MSG_GUILD_JOIN,
	CHAT_SYSTEM_MSG_GUILD_LEAVE,
	CHAT_SYSTEM_MSG_GUILD_EXPEL,

	CHAT_SYSTEM_MSG_RANDOM_BOSS = CHAT_SYSTEM_MSG_RANDOMBOSS_SHOW,	// 4: the random boss line that carries its boss (ChattingManager), whose touch opens its panel
	CHAT_SYSTEM_MSG_ITEM = CHAT_SYSTEM_MSG_GETITEM,
	CHAT_SYSTEM_MSG_GUILD_NOTICE = CHAT_SYSTEM_MSG_GUILD_HISTORY,	// 13: the guild notice (ChattingManager)
	CHAT_SYSTEM_MSG_ITEM_LINK = CHAT_SYSTEM_MSG_SHARE_ITEM_INFO,
	CHAT_SYSTEM_MSG_TRANSCEND_POS_SHARING = CHAT_SYSTEM_MSG_CHAR_POS_SHARING,
}
