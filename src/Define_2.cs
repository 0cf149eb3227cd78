using UnityEngine;
using System;

/// <summary>
/// The parameter is a plain object, so value-type arguments are boxed. Handlers must cast it back
/// to the type the caller sent.
/// </summary>
public delegate void EventFunction(System.Object param);
public delegate void EndEpilogue();
public enum EpilogueType
{
    NONE,
    Type_1,
    Type_2,
}

public enum FUNC_TYPE
{
    /// <summary>
    /// NONE is 2, not 0, so an unset FUNC_TYPE reads as CLOSE rather than NONE.
    /// </summary>
    CLOSE,
    CONFIRM,
    NONE,
}

public enum INVEN_SCROLL_UPDATE_TYPE
{
    INIT,
    RESET,
    REFRESH,
}

public enum INVEN_TAB_MMO
{
    INVEN,
    MAP,
    QUEST,
}

public enum INVEN_BAG_MMO
{
    BAG1,
    BAG2,
}

public enum INVEN_ITEMTYPE
{
    EQUIP_ITEM,
    COST_ITEM,
}

public enum HOST_MENU
{
    NONE,
    DEPORTATION,
    MANDATE,
}

public enum HttpCmd
{
    /// <summary>
    /// UNKNOWN is 0 and is therefore the value of an unset command.
    /// </summary>
    UNKNOWN,
    LOGIN,
}

public enum HelperType
{
    NONE,
    INVEN_MANAGER,
    INVEN_ADVENCEMENT,
    INVEN_ITEMLEVELUP,
    INVEN_ENCHANT,
    JEWEL_MANAGER,
    INVEN_STATUS,
    SKILL_MANAGER,
    RANKING_MANAGER,
    GUILD_MANAGER,
    MYGUILD,
    GENERAL_ITEMMAKE,
    SPECIAL_ITEMMAKE,
    MARKET_MANAGER,
    SINGLE_DUNGEON,
    DAY_DUNGEON,
    TOWER_DUNGEON,
    SEALEDMEMORY_DUNGEON,
    PVE_DUNGEON,
    RAID_RAEDY,
    PVP_RAEDY,
    COLLECTIONBOOK,
    FRIEND,
    NICKNAMETITLE,
    NOTIFY,
    DAYILY_MISSION,
    QUESTLIST,
    EVENT_RAID_RAEDY,
    QUESTENCHANT,
    QUESTSPECIALSKILL,
    QUESTDEVIL,
    QUESTMINE,
    QUESTJOURNAL,
    QUESTSTAGE,
    QUESTMININGPOINT,
    QUESTSEAL,
    QUESTSTELE,
    QUESTRIAL,
    QUESTPIECE,
    QUESTDAYDUNGEON,
    QUESTPVP,
    QUESTRAID,
    QUESTBATTLE,
    STORE_PROBABILITY,
    PERSONAL_DATA,
    STORAGE,
    COSTUME,
    ITEMGUIDE,
    /// <summary>
    /// The members above are numbered implicitly from NONE = 0, which puts ITEMGUIDE at 47; no
    /// member takes 48. Adding members above this line pushes ITEMGUIDE upward. C# accepts
    /// duplicate enum values silently, so a member that lands on 49 or 50 would alias GUILDWAR or
    /// CASTLEWAR.
    /// </summary>
    GUILDWAR = 49,
    CASTLEWAR = 50,
}
///////////////////////////////////////////////////
//////From GuildWar event system


public enum GuildWarState
{
    /// <summary>
    /// NONE is 0, so a default or uninitialised GuildWarState reads as NONE rather than as any live
    /// phase. The stage values 1 to 8 are explicit, so reordering lines does not change them.
    /// </summary>
    NONE					    =  0,
    RECRUITMENT					=  1, // 모집중
    PARTICIPATION				=  2, // 참여자 선정
    WAITING						=  3, // 대기중
    MATCHING					=  4, // 매칭중
    MAINTENANCE					=  5, // 정비중
    BATTLE_START                =  6, // 전투 시작
    BATTLE						=  7, // 전투 중
    ENDED					    =  8, // 종료

    /// <summary>
    /// MAX follows ENDED = 8, so it is 9. It can serve as a count or upper bound for arrays and
    /// loops indexed by state. Any stage added before it moves MAX up with it.
    /// </summary>
    MAX						    
}

public enum GuildWarCmd
{
    /// <summary>
    /// NONE is 0, so an unset command means no action. The values of the others follow declaration
    /// order.
    /// </summary>
    NONE = 0,
    TOWERSETTING,
    BOSSMERCENARY,
    MECENARY,
    ALLSETTING,
}

public enum GuildStrengthCmd
{
    /// <summary>
    /// NONE is 0, and the remaining commands count up from 1 in declaration order: reinforcements
    /// 1–3, unlocks 4–5, CHANGE_TOWER 6.
    /// </summary>
    NONE = 0,
    REINFORCEMENT_TOWER,                // 요새 강화
    REINFORCEMENT_SOLDIER,              // 용병 강화
    REINFORCEMENT_GENERAL,              // 장수 강화

    UNLOCK_SOLDIER,                     // 용병 잠금 해제
    UNLOCK_GENERAL,                     // 장수 잠금 해제
    CHANGE_TOWER,		 			    // 요새 변경
}

public enum GuildTowerCmd
{
    /// <summary>
    /// Numbering starts at 1, so default(GuildTowerCmd), which is 0, matches no named member. A
    /// zero-initialised field therefore holds no valid command.
    /// </summary>
    INJECTION_MERCENARY = 1,         	// 용병주입
    INJECTION_MERCENARY_BOSS,		 	// 보스용병주입(보스요새전용)
    INJECTION_TOWER,		 			// 요새 주입
    CHANGET_TOWER,		 			    // 요새 변경
    UNLOCK_MERCENARY,		 			// 용병 잠금해제 (등록된 타입만 해제 풀림)
    UNLOCK_MERCENARY_BOSS,		 		// 보스용병 잠금해제 (등록된 타입만 해제 풀림)
    LEVEL_UP_MERCENARY, // 용병 강화
    LEVEL_UP_MERCENARY_BOSS,		 	// 보스 용병 강화
    LEVEL_UP_TOWER,		 			    // 요새 강화
    TARGET_MERCENARY_SETTING,		 	// 용병 대상 설정
    TARGET_MERCENARY_BOSS_SETTING,	 	// 보스용병 대상 설정
    TARGET_TOWER_SETTING,		 		// 요새 대상 설정
}

public enum GuildCmd
{
    /// <summary>
    /// NONE is 0. The commands that follow are implicit, from JOINAPPROVAL = 1 to LEAVE = 15, so
    /// inserting one shifts all later values.
    /// </summary>
    NONE = 0,
    JOINAPPROVAL,                       // 길드 가입 승인
    JOINREJECTION,                      // 길드 가입 거절
    EXILE,                              // 길드원 추방
    BROADCAST,                          // 길드 공지 등록
    NOTIFYEDIT,                         // 길드 공지 수정
    INFOEDIT,                           // 길드 소개글 수정
    AUTHORITY,                          // 길드원 권한 수정
    ENTITLE,                            // 길드원 호칭 수정
    DISMISS,                            // 길드 해체
    ENTRYWAR,                           // 길드전 참여
    ABSENCEWAR,                         // 길드전 불참여
    ADDBOOKMARK,                        // 즐겨 찾기 추가
    REMOVEBOOKMARK,                     // 즐겨 찾기 제거
    SHOWDETAIL,                         // 길드 정보 보기
    LEAVE,                              // 길드 탈퇴
}

public enum GuildSettingState
{
    /// <summary>
    /// Default is 0 and is the value of an unset state. The rest are numbered implicitly in
    /// declaration order.
    /// </summary>
    Default,                                // 기본

    WarField,                               // 길드전 판
    FriendlyWarField,                       // 우호적 길드전 판
    EnemyWarField,                          // 적대적 길드전 판

    Allocate,                               // 요새 배치 판
    FriendlyAllocate,                       // 우호적 요새 배치 판
    EnemyAllocate,                          // 적대적 요새 배치 판

    Dragging,                               // 깃발이 드레그중이다.
    NoDragging,                             // 드레그중인 깃발이 없다.

    MyTower,                                // select한 타워가 아군이다.
    SelectPreparedTower,                    // select한 타워가 선택된 상태이다.
    NoSelectPreparedTower,                  // select한 타워가 선택되지 않은 상태이다.

    MySoldier,                              // select한 용병이 아군이다.
    SelectPreparedSoldier,                  // select한 용병이 선택된 상태이다.
    NoSelectPreparedSoldier,                // select한 용병이 선택되지 않은 상태이다.

    MyGeneral,                              // 선택한 장수가 아군이다.

    Maintenance,                            // 정비중
    battle,                                 // 전투 중

    CombatSituation,                        // 전투 현황판 상태이다.

    HasAuthority,                           // 권한을 가지고 있다.
}

public enum GuildSettingStatus
{
    /// <summary>
    /// Numbering starts at 0 with GSS_FRIENDLY_FIELD, so an unset status equals GSS_FRIENDLY_FIELD
    /// rather than "no status".
    /// </summary>
    GSS_FRIENDLY_FIELD,                      // 우호적인 길드원이다.
    GSS_SETTING_TOWER,                       // 진지 배치중이다.

    GSS_OPEND_WARFIELD_PANEL,                // 전장판을 선택해서 창을 열었다.
    GSS_OPEND_ALLOCATE_PANEL,                // 진지 배치판을 선택해서 창을 열었다.
    GSS_CLICKED_FRIENDLY_ALLOCATE,           // 우호적인 진지 배치를 확인했다.

    GSS_OPEND_SELECT_GENERAL,                // 장수를 배치하기 위해 장수선택판을 열었다.

    GSS_OPEND_COMBAT_SITUATION,              // 전투 현황을 확인중이다.

    GSS_DRAGGING,                            // 깃발을 드레그중이다.
}

public enum GuildSettingEvent
{
    /// <summary>
    /// Only the first member is pinned to 0; the rest count up in declaration order. Inserting or
    /// moving a member renumbers everything after it.
    /// </summary>
    GSE_CLICKED_FINISH_GUILDWAR = 0,
    GES_BUTTON_CLICKEDK_USER,
    GES_BUTTON_CLICKED_CHANGE_FIELD,
    GSE_CHANGE_FIELD,
    GES_REGISTER_USER,
    SET_REST_TIME,
    GES_CLICKED_CHANGE_GUILDWAR_STATE,
    GES_SET_GUILD_WAR_STATE,
    GES_SET_PANEL_DEF_ALLOCATE,
    GES_BUTTON_CLICKED_BACKPANEL,
    GES_BUTTON_CLICKED_REGISTERED_TOWER,
    GES_FOCUS_PREPARE_TOWER,
    GES_SEND_TO_INDEX_AT_MANAGER,
    GES_BUTTON_CLICKED_SETTING_COMPLETE,
    GES_BUTTON_CLICKED_AUTO_ALLOCATE,
    GES_SET_PANEL_GENERAL,
    GES_BUTTON_CLICKED_CHANGE_ALLOCATE_TYPE,
    GES_CHANGE_ALLOCATE_TYPE,
    GES_BUTTON_CLICKED_ALLOCATED_SOLDIER,
    GES_BUTTON_CLICKED_ALLOCATED_GENERAL,
    GES_CLICKED_OPEN_SELECT_GENERAL_PNAEL,
    GES_CLICKED_CLOSE_SELECT_GENERAL_PANEL,
    GES_CLICKED_DECISION_GENERAL,

    GES_CLICKED_PREPARED_GENERAL,

    GES_CLICKED_ALLOCATE_PANEL_CLOSE_BUTTON, // X버튼 눌렀을때 창이 닫히는 함수

    GES_BUTTON_PRESS_PREPARED_TOWER,
    GES_BUTTON_RELEASE_PREPARED_TOWER,
    GES_BUTTON_DRAG_PREPARED_TOWER,
    GES_BUTTON_PRESS_PREPARED_SOLDIER,
    GES_BUTTON_RELEASE_PREPARED_SOLDIER,
    GES_BUTTON_DRAG_PREPARED_SOLDIER,

    GES_BUTTON_ACTIVE_DRRAGGING_OBJECT,

    GES_ENTER_ALLOCATED_TOWER,
    GES_EXIT_ALLOCATED_TOWER,

    GES_CLICKED_MYGUILD_ALLOCATE_PANEL_OPEN_BUTTON,
    GES_CLICKED_ENEMY_ALLOCATE_PANEL_OPEN_BUTTON,
    GES_CLICKED_COMBATSITUATION_PANEL_CLOSE,

    GES_BUTTON_CLICKED_INVANSION_BUTTON,            // 전투 버튼 누를 경우
    GES_STATUS_CHANGED,                             // 길드전 자체의 상태가 바뀔 경우
    GES_USER_COMBAT_START_END,                      // 유저 전투 가 시작 혹은 끝났을 경우.
}

public enum GuildNotifyTarget
{
    /// <summary>
    /// Me is 0, so an unset target means only the current player.
    /// </summary>
    Me,
    Leader,
    SubLeader,
    All
}

public enum GuildPosion
{
    /// <summary>
    /// Rank rises with the value: MEMBER 0, SUBLEADER 1, LEADER 2. Numeric comparisons between
    /// positions depend on this order.
    /// </summary>
    MEMBER		 			    ,
    SUBLEADER	 			    ,
    LEADER		 			    ,
    /// <summary>
    /// NUM is 3, the number of positions above it, and can size per-position arrays.
    /// </summary>
    NUM
}

//////From GuildWar event system

//////From MailPopup event system

public enum FriendStatus
{
    /// <summary>
    /// NONE is 0, so a zero-initialised entry reads as having no relation.
    /// </summary>
    NONE,
    APPLYED,
    FRIEND,
}

public enum GACHA_ITEM_GRADE
{
    /// <summary>
    /// GATHAGRADE_1 has the value 0, so each grade's numeric value is one less than the digit in
    /// its name; GATHAGRADE_6 is 5.
    /// </summary>
    GATHAGRADE_1,
    GATHAGRADE_2,
    GATHAGRADE_3,
    GATHAGRADE_4,
    GATHAGRADE_5,
    GATHAGRADE_6,
}

public enum FriendSubPopupType
{
    Reject,
    Delete,
}

public enum FriendPage
{
    MY_LIST,
    WAIT_LIST,
    SEARCH_LIST,
    RECOMMEND_LIST,
    /// <summary>
    /// MAX is 4, the number of friend pages. It can act as a count for page arrays or loops, so new
    /// pages go before it.
    /// </summary>
    MAX,
}
//////From MailPopup event system

//////From GoodsEvent event system

public enum ItemCategory
{
    /// <summary>
    /// Values are pinned explicitly, so reordering lines does not renumber categories. NONE = 0 is
    /// the default for an unset category.
    /// </summary>
    NONE	  			= 0,
    ARMS                = 1,
    PROTECTOR           = 2,		
    ACCESSORY           = 3,	
    GEM                 = 4,
    STONE		 		= 5,		
    CONSUM		 		= 6,		
    ETC		 			= 7,		
    COSTUME_ARMS		= 8,		
    COSTUME_HEAD		= 9,		
    COSTUME_ARMOR		= 10,		
    COSTUME_CLOAK		= 11,		
    /// <summary>
    /// MAX follows COSTUME_CLOAK = 11, so it is 12. It stays one past the highest category only
    /// while new members are added before it.
    /// </summary>
    MAX		 		
}

//////From GoodsEvent event system

//////From GuildConfirm event system

public enum GOODS_TYPE
{
    CASH,
    GOLD,
    ENERGE,
    ENERGE_TIME,
    /// <summary>
    /// MAX is 4, the count of the goods kinds above it.
    /// </summary>
    MAX
}

public enum GachaOpenType
{
    /// <summary>
    /// NONE is 0, so an unset open type reads as neither free nor paid.
    /// </summary>
    NONE,
    FREE,
    CASH,
}

public enum ITEM_ENCHANT_RESULT
{
    /// <summary>
    /// Results are spaced 10 apart: SUCCESS 10, PERFECT_SUCCESS 20, FAIL 30, PERFECT_FAIL 40.
    /// Values in between match no name. Casting one of them gives an unnamed enum value rather than
    /// an error.
    /// </summary>
    NONE = 0,
    SUCCESS = 10,
    PERFECT_SUCCESS = 20,
    FAIL = 30,
    PERFECT_FAIL = 40,	
}

public enum ItemCmd
{
    /// <summary>
    /// SETJEWEL is pinned to 0 and the rest follow in order, up to REMOVENEWCHECK = 9. Reordering
    /// changes every later value.
    /// </summary>
    SETJEWEL = 0,
    UNSETJEWEL,
    SYNTHESISJEWEL,
    STRENGTHEN,
    ELEVATION,
    SYNTHESIS,
    CHANGERANDOPT,
    EQUIPITEMSALE,
    COSTITEMSALE,
    REMOVENEWCHECK,
}

//////From GuildConfirm event system
//////From GuildConfirm event system

public enum GuildStrengthType
{
    /// <summary>
    /// None is 0, so an unset strength type reads as None.
    /// </summary>
    None,
    General,
    Tower,
    Soldier,
    Error,
}
//////From GuildConfirm event system


//////From Game States
public enum HpType
{
    /// <summary>
    /// The kinds 0 to 2 sit in the low bits, and the flags sit at bit 4 (16) and bit 5 (32). A
    /// single value can carry a kind plus flags, e.g. SHIELD | CRITICAL = 1 | 16 = 17, and masking
    /// with 15 recovers the kind 1. Kinds must stay below 16 to avoid overlapping the flags.
    /// </summary>
    HEALTH = 0,         
    SHIELD = 1,         
    IMMUNE = 2,         

    ///////////////////////////////////////////////////////////
    //Flag            
    CRITICAL = 16,     	// 크리티컬 발생
    IMMUNE_DAMAGE = 32, // 받을 데미지 무효
}
//////From Game States

public enum EffectType
{
    /// <summary>
    /// NONE is -1, not 0, so default(EffectType) is PLAYER_ATTACK rather than NONE. Code meaning
    /// "no effect" must set NONE explicitly.
    /// </summary>
    NONE = -1,

    PLAYER_ATTACK = 0,
    PLAYER_ATTACK_04 = 1,
    MONSTER_HIT = 2,
    PLAYER_GET_SOUL = 3,
    PROJECTILE = 4,
    PROJECTILE_CHARGE_ATTACK = 5,
    CHARGE = 6,
    SWAP_START = 7,
    SWAP_HIDE = 8,
    SWAP_SHOW = 9,
    CHARGE_NOTIFY = 10,
    CHARGE_LOOP = 11,
    PLAYER_ARROW_ATTACK_04 = 12,
    MASK_ATTACK = 13,
    BOW_SKILL_RAIN_FIRE = 14,
    BOW_SKILL_RAIN = 15,
    JUMP_PLATE_JUMP = 16,
    MONSTER_SPAWN = 17,
    MONSTER_DIE = 18,
    BLOOD_TROLL_ATTACK = 19,
    BLOOD_TROLL_GROUND_HIT = 20,
    BOW_SKILL_TURRET_LAND = 21,
    YACHA_SKILL_01 = 22,
    YACHA_SKILL_WAVE = 23,
    YACHA_SKILL_GROUND = 24,
    SHINMU_START = 25,
    SHINMU_ATTACK1 = 26,
    SHINMU_ATTACK2 = 27,
    MONSTER_BARRIER = 28,
    MONSTER_BARRIER_CRUSH = 29,
    BLEEDING_APPLY = 30,
    SLOW_APPLY = 31,
    STUN_APPLY = 32,
    WARRIOR_DASH = 33,
    WARRIOR_FLYWORK = 34,
    ADD_HP_UP = 35, // 맥시멈 HP up 이펙트 (포션, 힐러 충전에 사용)
    RAID_BOSS_SKILL_TEMP_01 = 36,
    RAID_BOSS_SKILL_TEMP_02 = 37,
    RAID_BOSS_SKILL_TEMP_03 = 38,
    RAID_BOSS_SKILL_TEMP_04_01 = 39,
    RAID_BOSS_SKILL_TEMP_04_02 = 40,
    FLY_WALK_TRIGGER = 41,
    RAID_BOSS_GROGGY_01 = 42,
    RAID_BOSS_GROGGY_02 = 43,
    WARRIOR_CHARGE_ATTACK = 44,
    WARRIOR_BTYPEATTACK_1 = 45,
    WARRIOR_BTYPEATTACK_2 = 46,
    WARRIOR_BTYPEATTACK_3 = 47,
    SORCERER_ATTACK_1 = 48,
    SORCERER_ATTACK_2 = 49,
    SORCERER_ATTACK_3 = 50,
    SORCERER_CHARGE_ATTACK = 51,
    SORCERER_BTYPEATTACK_1 = 52,
    SORCERER_ROLL = 53,
    SORCERER_ROLL_DECOY = 54,
    ADD_HP_UP_SKILL = 55, // 맥시멈 HP up 이펙트 (스킬 레벨 업 활성화에 사용)
    HP_APPLY = 56, // HP 증가 몬스터, 시간증가 몬스터 스킬 캐스팅 효과 (GoldSendMonlster)
    ADD_RETURNUP = 57,
    ADD_ATACKUP = 58,

    /// <summary>
    /// Effect ids are pinned in numbered blocks (0–58, 100–113, 150–165, 200–…), and the values
    /// between blocks are not assigned. Keeping ids explicit stops an insertion from shifting the
    /// ids of every later effect.
    /// </summary>
    GAME_START = 100,
    TOWER_HIT = 101,
    TOWER_ACTIVE = 102,
    TOWER_ALRET = 103,
    TOWER_IDEL = 104,
    GOLDCOIN = 105,
    GOLDCOIN1 = 106,
    GOLDCOIN2 = 107,
    SKILL_WIND = 108,
    SKILL_THUNDER = 109,
    POISON_APPLY = 110,
    FREEZE_APPLY = 111,
    ELECTRIC_APPLY = 112,
    AGGRO_APPLY = 113,

    PROJECTILE_WIND_SMALL = 150,
    PROJECTILE_WIND_BIG = 151,
    PROJECTILE_WIND_SMALL_FINAL = 152,
    LOWMAGICIAN_GUIDEDMISSILEOFF = 153,
    /// <summary>
    /// This jumps from 153 to 164; 154 to 163 are not assigned to any effect.
    /// </summary>
    RAID_BOSS_SKILL_ROCKCASTING = 164, // 캐스팅
    RAID_BOSS_SKILL_BLAST = 165,     // 블래스트 4초뒤 표시

    MACHO_ATTACK_01 = 200,
    MACHO_ATTACK_02 = 201,
    CH_SMOKEATK001 = 202,
    SKILL_MACHO_DEF_BUFF_1 = 203,
    SKILL_MACHO_DEF_BUFF_2 = 204,
    SKILL_MACHO_DEF_BUFF_3_BODY = 205,
    SKILL_MACHO_DEF_BUFF_3_FIELD = 206,
    MACHO_BTYPEATTACK_1 = 207,
    MACHO_SHIELD_BROKEN = 208,
    MACHO_SHIELD_DEFENCE = 209,

    SKILL_ATTACK_SPEED_BUFF_BODY = 220,
    SKILL_ATTACK_SPEED_FIELD = 221,
    SKILL_WARRIOR_BLOOD_LUST_BODY_1ST = 222,
    SKILL_WARRIOR_BLOOD_LUST_FIELD_1ST = 223,
    SKILL_WARRIOR_BLOOD_LUST_BODY_2TH = 224,
    SKILL_WARRIOR_BLOOD_LUST_FIELD_2TH = 225,
    SKILL_WARRIOR_BLOOD_LUST_BODY_3RD = 226,
    SKILL_WARRIOR_BLOOD_LUST_FIELD_3RD = 227,

    SKILL_ARCHER_ARROW_RAIN_Launcher = 300,
    SKILL_ARCHER_ARROW_RAIN_1ST = 301,
    SKILL_ARCHER_ARROW_RAIN_2ND = 302,
    SKILL_ARCHER_ARROW_RAIN_3TH = 303,
    SKILL_ARCHER_EXPLOSION_LAUNCHER = 304,
    SKILL_ARCHER_EXPLOSION_ARROW = 305,
    SKILL_ARCHER_EXPLOSION_BLAST_1ST = 306,
    SKILL_ARCHER_EXPLOSION_BLAST_2ND = 307,
    SKILL_ARCHER_EXPLOSION_BLAST_3TH = 308,
    SKILL_ARCHER_CATAPULT_LAUNCHER = 309,
    SKILL_ARCHER_SUPPORTARROW_LAUNCHER = 310,
    SKILL_ARCHER_SUPPORTARROW_1ST = 311,
    SKILL_ARCHER_SUPPORTARROW_2ND = 312,
    SKILL_ARCHER_SUPPORTARROW_3TH = 313,
    SKILL_ARCHER_CHAINARROW_LAUNCHER = 314,
    SKILL_ARCHER_CHAINARROW = 315,
    SKILL_ARCHER_CHAINARROW_CHAIN_1 = 316,
    SKILL_ARCHER_EXPLOSION_MARKER = 317,
    SKILL_ARCHER_ARROW_RAIN_BODY = 318,

    SKILL_ARCHER_CHAINARROW_CHAIN_2 = 319,
    SKILL_ARCHER_CHAINARROW_CHAIN_3 = 320,
    SKILL_ARCHER_EXPLOSION_MARKER_1 = 321,  // grades 2 and 3 follow

    ARCHER_NORMAL_ARROW_LAUNCHER = 350,
    ARCHER_NORMAL_ARROW = 351,
    ARCHER_JUMP_ATTACK_ARROW = 352,
    ARCHER_JUMP_ATTACK_BLAST = 353,
    ARCHER_CHARGE_ATTACK_LAUNCHER = 354,
    ARCHER_CHARGE_ATTACK = 355,
    WARP_IN = 356,
    WARP_OUT = 357,
    GATEOUT = 358,
    BOW_SKILL_TURRET_LAND_1 = 359,
    BOW_SKILL_TURRET_LAND_2 = 360,
    BOW_SKILL_TURRET_LAND_3 = 361,
    BOW_SKILL_TURRET_ARROW_1 = 362,
    BOW_SKILL_TURRET_ARROW_2 = 363,
    BOW_SKILL_TURRET_ARROW_3 = 364,
    BOW_SKILL_TURRET_ACTIVE = 365,

    SKILL_ARCHER_EXPLOSION_BODY = 366,
    SKILL_ARCHER_CHAINARROW_BODY = 367,
    SKILL_ARCHER_SUPPORTFIRE_BODY = 368,
    SKILL_ARCHER_ARROWRAIN_BODY = 369,
    MONSTER_ARROW = 370,

    SEALSTONE_CREATE = 371,
    SEALSTONE_IDLE = 372,
    SEALSTONE_BROKEN = 373,
    SEALSTONE_DIE = 374,

    // Judgment
    SKILL_SORCERER_JUDGMENT_BODY = 375,   // 심판의 타임 심볼(점 항등)이펙트, 몬스터에 적용. 
    SKILL_SORCERER_JUDGMENT_MISSILE_1 = 376,   // 미사일
    SKILL_SORCERER_JUDGMENT_BLAST_1 = 377,    // 미사일 충돌 폭팔
    SKILL_SORCERER_JUDGMENT_MISSILE_2 = 378,   // 미사일
    SKILL_SORCERER_JUDGMENT_BLAST_2 = 379,   // 미사일 충돌 폭팔
    SKILL_SORCERER_JUDGMENT_MISSILE_3 = 380,   // 미사일
    SKILL_SORCERER_JUDGMENT_BLAST_3 = 381,   // 미사일 충돌 폭팔
    UI_EFFECT_WAY_OF_ASCETICISM_FIRE_1 = 382,   // 불기둥 이펙트
    UI_EFFECT_WAY_OF_ASCETICISM_FIRE_2 = 383,   // 불기둥 

    MONSTER_PROJECTILE_ARROW = 384, // 몬스터 원거리 공격(총)
    MONSTER_PROJECTILE_FIRE_GREEN = 385, // 몬스터 원거리 공격(화염구)
    MONSTER_PROJECTILE_FIRE_RED = 386, // 몬스터 원거리 공격(화염구)
    MONSTER_PROJECTILE_FIRE_BLUE = 387, // 몬스터 원거리 공격(화염구)

    MONSTER_QUESTSTONEYELLOW = 388,  // 몬스터가 던지는 노란색 돌
    MONSTER_QUESTSTONEPURPLE = 389,

    // 소서러//
    SKILL_SORCERER_HEAL_CASTION = 390, // 캐스팅 바닥
    SKILL_SORCERER_HEAL_BODY_1 = 391, // 스킬 레벨1 이펙트
    SKILL_SORCERER_HEAL_BODY_2 = 392, // 스킬 레벨2 이펙트
    SKILL_SORCERER_HEAL_BODY_3 = 393, // 스킬 레벨3 이펙트
    SKILL_SORCERER_INCREASEPOWER_CASTION = 394, // 캐스팅 바닥
    SKILL_SORCERER_INCREASEPOWER_BODY_1 = 395, // 스킬 레벨1 이펙트
    SKILL_SORCERER_INCREASEPOWER_BODY_2 = 396, // 스킬 레벨2 이펙트
    SKILL_SORCERER_INCREASEPOWER_BODY_3 = 397, // 스킬 레벨3 이펙트
    SKILL_SORCERER_RETURNEDSOUL_CASTION = 398, // 캐스팅 바닥
    SKILL_SORCERER_RETURNEDSOUL_BODY_1 = 399, // 스킬 레벨1 이펙트
    SKILL_SORCERER_RETURNEDSOUL_BODY_2 = 400, // 스킬 레벨2 이펙트
    SKILL_SORCERER_RETURNEDSOUL_BODY_3 = 401, // 스킬 레벨3 이펙트
    SKILL_SORCERER_ICEFOG_CASTION = 402,  // th캐스팅 효과, 몬스터가 던지는. 돌일경우. 사라지면서 빙하기 적용된 필드 형성. 
    SKILL_SORCERER_ICEFOG_BODY_1 = 403,  // 스킬을 적용하면 몬스터에 보여지는 효과. 슬로우. 
    SKILL_SORCERER_ICEFOG_BODY_2 = 404,   // 스킬을 적용하면 몬스터에 보여지는 효과. 빙결.
    SKILL_SORCERER_ICEFOG_BODY_3 = 405, // 스킬을 적용하면 몬스터에 보여지는 효과. 지속해서 데미지. 

    PLAYER_FRAGMENT = 406,
    PLAYER_REVIVAL = 407,

    MONSTER_NORMAL_ATTACK_1 = 408,

    RAID_PIG_GROGGY = 409,
    RAID_PIG_APPEAR_POINT = 410,
    RAID_PIG_APPEAR = 411,
    RAID_PIG_ANGRY = 412,
    RAID_PIG_DIE = 413,

    RAID_BOSS_SHIELD = 414,
    RAID_BOSS_SHIELD_END = 415,
    RAID_BOSS_SHIELD_CRASH = 416,
    RAID_BOSS_SHIELD_HIT = 417,
    RAID_KINGHOLDING_NORMAL_ATTACK_1 = 418,
    RAID_KINGHOLDING_SKILL_1 = 419,
    RAID_KINGHOLDING_SKILL_2 = 420,
    RAID_KINGHOLDING_SKILL_3_CASTING = 421,
    RAID_KINGHOLDING_SKILL_3_BLAST = 422,

    RAID_GREEDYGOBBLE_NORMAL_ATTACK_1 = 423,
    RAID_GREEDYGOBBLE_SKILL_1 = 424,
    RAID_GREEDYGOBBLE_SKILL_2 = 425,
    RAID_GREEDYGOBBLE_SKILL_3_CASTING = 426,
    RAID_GREEDYGOBBLE_SKILL_3_BLAST = 427,
    COLLECT_MINE = 428,

    RAID_ASURA_NORMAL_ATTACK_1 = 429,
    RAID_ASURA_SKILL_1_CASTING = 430,
    RAID_ASURA_SKILL_1_BLAST = 431,
    RAID_ASURA_SKILL_2 = 432,
    RAID_ASURA_SKILL_3 = 433,
    TARLISMAN = 434,
    MONSTER_TARGET = 435,
    TRAP_ELECTRICPILLAR = 436,
    TRAP_ELECTRICPILLAR_IDLE = 437,
    TRAP_GOLD_BUBBLE_BOMB = 438,
    TRAP_SILVER_BUBBLE_BOMB = 439,
    TRAP_GOLD_BUBBLE_IDLE = 440,
    TRAP_SILVER_BUBBLE_IDLE = 441,
    TRAP_SNAKETOWER = 442,
    TRAP_SPINTRAP = 443,
    TRAP_POSONINGPILLAR = 444,

    RAID_GOLD_TOAD_NORMAL_ATTACK_1 = 445,
    RAID_GOLD_TOAD_NORMAL_ATTACK_2 = 446,
    RAID_GOLD_TOAD_SKILL_1 = 447,
    RAID_GOLD_TOAD_SKILL_2 = 448,
    RAID_GOLD_TOAD_SKILL_3_BLAST = 449,
    RAID_GOLD_TOAD_SKILL_3_CASTING = 450,

    RAID_SILVER_TOAD_NORMAL_ATTACK_1 = 451,
    RAID_SILVER_TOAD_NORMAL_ATTACK_2 = 452,
    RAID_SILVER_TOAD_SKILL_1 = 453,
    RAID_SILVER_TOAD_SKILL_2 = 454,
    RAID_SILVER_TOAD_SKILL_3_BLAST = 455,
    RAID_SILVER_TOAD_SKILL_3_CASTING = 456,

    MON_SKILL_POISONWORM_ATK001 = 457,
    MON_SKILL_MADSANDWORM_ATK001 = 458,

    //(캐릭터 별 강화 이펙트)
    WARRIA_ENCHANT = 459,
    MACHO_ENCHANT = 460,
    ARCHER_ENCHANT = 461,
    SORCERER_ENCHANT = 462,

    //VEHICLE
    VEHICLE_ON = 463,			// 탈것 탑승
    VEHICLE_OFF = 464,			// 탈것 하차
    WING = 465,					// 날개

    //Quest_Rank_Over //
    QUEST_RANK = 466,
    QUEST_OVER = 467,

    DEMONFORM_GAUGE = 468,
    DEMONFORM_READY = 469,
    DEMONFORM_DEACTIVE = 470,

    WARRIOR_ATTACK_5 = 471,
    MACHO_ATK_3 = 472,
    MACHO_ATK_3_SMOKE = 473,
    ARCHER_ATK001 = 474,
    ARCHER_ATK002 = 475,
    SORCERER_ATK004 = 476,
    SORCERER_WEAPONE_001 = 477,
    SORCERER_ATK005 = 478,
    ARCHER_ATK003 = 479,
    ARCHER_ATK004 = 480,
    SORCERER_ATK006 = 481,
    SORCERER_ATK007 = 482,

    TOWER_CROSSBOW_CASTING = 483,		// 아군 일반 원거리 (캐스팅)
    TOWER_CROSSBOW_BLAST = 484,		// 아군 일반 원거리 (공격)
    TOWER_ELECTRIC_CASTING = 485,		// 아군 슬로우 (캐스팅)
    TOWER_ELECTRIC_BLAST = 486,		// 아군 슬로우 (공격)
    TOWER_FREEZING_CASTING = 487,		// 아군 강원거리(아웃레인지 , 빙결) (캐스팅)
    TOWER_FREEZING_BLAST = 488,		// 아군 강원거리(아웃레인지 , 빙결) (공격)
    TOWER_POISON_BLAST = 489		// 아군 도트 (공격)

    // 날개 전용.
    , WING_01
    , WING_02

    // 오행석 채집
    , COLLECT_EGG // 모닥불에 불태우기

    // Tutorial 이펙트 추가
    , TUTORIAL_THUNDER = 493
    , TUTORIAL_BOSS_ALARM = 494
    , TUTORIAL_FINGER = 495

    , RAID_GUARDIAN02_NORMAL_ATTACK_1 = 496
    , RAID_GUARDIAN02_SKILL_3_BLAST = 497

    // 신규 몬스터 이펙트 - 폭발 화염구 //
    , MOB_CLOUD_DEMIGOD_ATK001_BLAST = 498
    , MOB_CLOUD_DEMIGOD_ATK001_PROJECTILE = 499
    , MOB_CLOUD_DEMIGOD_SKILL001 = 500
    , MOB_CLOUD_DEMIGOD_SKILL002 = 501
    , MOB_BIGMOUTH_ATK001 = 502
    , MOB_BIGMOUTH_SKILL001 = 503
    , MOB_SCARAB_ATK001 = 504
    , MOB_SCARAB_SKILL001 = 505
    , MOB_TWINOGRE_ATK001 = 506
    , MOB_TWINOGRE_SKILL001 = 507
    , MOB_MIRROR_ATK001 = 508
    , MOB_MIRROR_SKILL001 = 509
    , MOB_FLYING_HEAD_ATK001 = 510
    , MOB_FLYING_HEAD_SKILL001 = 511
    , MOB_FLYING_HEAD_SKILL002 = 512
    , MOB_BIGGOATBLUNT_ATK001 = 513
    , MOB_BIGGOATBLUNT_SKILL001 = 514
    , MOB_SKCASTER_ATK001 = 515
    , MOB_SKCASTER_ATK001_PROJECTILE = 516
    , MOB_SKCASTER_SKILL001 = 517
    , MOB_BRIGAND_ATK001 = 518
    , MOB_BRIGAND_SKILL001 = 519
    , MOB_BANDIT_ATK001 = 520
    , MOB_BANDIT_SKILL001 = 521
    , MOB_SKAXER_ATK001 = 522
    , MOB_SKAXER_SKILL001 = 523
    , MOB_TREE_DEMIGOD_ATK001 = 524
    , MOB_TREE_DEMIGOD_SKILL001 = 525
    , MOB_TREE_DEMIGOD_SKILL002_CASTING = 526 // 뿌리 - 캐스팅
    , MOB_TREE_DEMIGOD_SKILL002_BLAST = 527 // 뿌리 - 공격
    , MOB_BIGGOATSPEAR_ATK001 = 528
    , MOB_BIGGOATSPEAR_SKILL001 = 529
    , MOB_BIGGOATAXER_ATK001 = 530
    , MOB_BIGGOATAXER_SKILL001 = 531
    , MOB_GOLDGHOST_SKILL01_BODY = 532
    , MOB_GOLDGHOST_SKILL02_BODY = 533
    , MOB_RAIDER_ATK001 = 534
    , MOB_RAIDER_SKILL001 = 535
    , MOB_GUARDIAN03_ATK001 = 536
    , MOB_GUARDIAN03_ATK002 = 537
    , MOB_GUARDIAN03_SKILL001_BLAST = 538
    , MOB_GUARDIAN03_SKILL001_CASTING = 539
    , MOB_GUARDIAN03_SKILL002 = 540
    , MOB_GUARDIAN03_SKILL003 = 541
    , MOB_MASK_SKILL02_BODY = 542
    , MOB_ICE_SION_ATK001 = 543
    , MOB_SNOWDOG_ATK001 = 544
    , MOB_SNOWDOG_SKILL001 = 545
    , MOB_SNOWDOG_SKILL002 = 546
    , MOB_BLACKWING_ATK001 = 547
    , MOB_BLACKWING_SKILL001 = 548
    , MOB_BLACKWING_SKILL002 = 549
    , MOB_COLOSSUS_ATK001 = 550
    , MOB_COLOSSUS_SKILL001 = 551
    , MOB_COLOSSUS_SKILL002 = 552
    , MOB_ICE_MAMMOTH_ATK01 = 553
    , MOB_ICE_MAMMOTH_SKILL001 = 554
    , MOB_ICE_MAMMOTH_SKILL002 = 555
    , MOB_CHIMERA_ATK001_CASTING = 556
    , MOB_CHIMERA_ATK001_PROJECTILE = 557
    , MOB_CHIMERA_SKILL001 = 558
    , MOB_CHIMERA_SKILL002 = 559
    , MOB_ATK003 = 560
    , MOB_ATK001 = 561
    , BEAD_10001 = 562 // the next beads follow
}
