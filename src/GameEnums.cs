/// <summary>
/// Declares named integer constants only, with no fields or methods on any type, and every enum
/// uses the default int underlying type. A member without an explicit value is one more than the
/// member before it, and the first member is 0. So inserting or reordering members renumbers
/// everything after them unless a later member has an explicit value. Several enums end in a MAX
/// member or carry a negative sentinel such as DEFAULT or STATE_BEGIN, and some skip numbers. The
/// default value of any enum field is 0, whichever member holds it.
/// </summary>
public enum E_EVENT_CUT_SCENE_TYPE
{
    BOSS,
    FLYCHARACTER,
    RAID_OPENING,
    SKIP
}

public enum E_EVENT_STAGE_BOSS_GUARDER_REPEAT
{
    NONE,
    ONCE,
    REPEAT
}

public enum E_EVENT_TYPE
{
    NONE,
    SPAWN,
    BOSS,
    DOOR_OPEN,
    DOOR_CLOSE,
    FINISH,
    FLYWALK,
    SEALSTONE_SPAWN,
    WAVE,
    CONVERSATION,
    TUTORIAL
}

public enum E_ElementType
{
    HUMAN,
    DRAGON,
    DEMON,
    TAOIST,
    /// <summary>
    /// MAX evaluates to 4, the number of members above it, so a new element placed above MAX keeps
    /// that equality.
    /// </summary>
    MAX
}

public enum E_FIELDSCENE_SUBTYPE
{
    NONE,
    MINE,
    PVP,
    CASTLE
}

public enum E_GADGET_INTERACT_TYPE
{
    NONE,
    IMMEDIATELY,
    WAIT,
    LOOP,
    PANNEL
}

public enum E_GadgetState
{
    NONE,
    IDLE,
    DIE,
    ON,
    OFF,
    HIT,
    /// <summary>
    /// MAX is 6, the count of NONE through HIT.
    /// </summary>
    MAX,
    /// <summary>
    /// DEFAULT is -1, outside 0 to MAX. Being declared last with an explicit value, it renumbers
    /// nothing above it.
    /// </summary>
    DEFAULT = -1
}

public enum E_GadgetType
{
    TREASUREBOX,
    GUARDIANWAKEUP,
    STAGEEVENT,
    HITOBJECT,
    CAGE
}

public enum E_GimmickType
{
    NONE,
    CATAPULT,
    SUPPORTARROW,
    SOULBOX,
    SEALSTONE,
    COLLECT_MINE,
    COLLECT_CORPSE,
    COLLECT_CAGE,
    COLLECT_MONSTER_EGG
}

public enum E_Gimmick_MapIcon
{
    NONE,
    MINE,
    GRASS,
    SKULL,
    TREASURE,
    QEUST,
    /// <summary>
    /// SEALSTONE jumps to 10, so 6 through 9 have no name; Enum.IsDefined returns false for those
    /// values.
    /// </summary>
    SEALSTONE = 10
}

public enum E_MonsterState
{
    NONE,
    IDLE,
    CHASE,
    HIT,
    /// <summary>
    /// Jumps to 5, leaving 4 unnamed; KNOCKOUT through BATTLE_ATTACK then run 6 to 10.
    /// </summary>
    KNOCKDOWN = 5,
    KNOCKOUT,
    BACKHOLD,
    DIE,
    DIE2,
    BATTLE_ATTACK,
    /// <summary>
    /// 12 leaves 11 unnamed; the members that follow run from 13 (BATTLE_LONG_SKILL) to 24 (ANGRY).
    /// </summary>
    BATTLE_SHORT_SKILL = 12,
    BATTLE_LONG_SKILL,
    STUN,
    KNOCKFLOATAIR,
    GROGGY,
    STANDBY,
    PULLED,
    APPEAR,
    HOLD_START,
    HOLD,
    HOLD_END,
    FREEZE,
    ANGRY,
    /// <summary>
    /// Restarts at 30, so HIT_NOMOTION is 33 and MAX is 34, which is not a count of the members.
    /// </summary>
    EXPANSION_SKILL_1 = 30,
    EXPANSION_SKILL_2,
    EXPANSION_SKILL_3,
    HIT_NOMOTION,
    MAX,
    /// <summary>
    /// STATE_BEGIN is -1, below every other member.
    /// </summary>
    STATE_BEGIN = -1
}

public enum E_Monster_Attack_Type
{
    None,
    Short,
    Long,
    COLLIDER
}

public enum E_Monster_Hit_Type
{
    None,
    HIT,
    HIT_PASS
}

public enum E_NICKNAME_TYPE
{
    PLAYER,
    MONSTER,
    NPC
}

public enum E_ObjectState
{
    NONE,
    DEAD,
    ACTIVE,
    INACTIVE,
    DISAPPEAR
}

public enum E_OptionKeyName
{
    /// <summary>
    /// All 30 members are numbered implicitly from 0 to 29 (LANGUAGE), so a key added anywhere but
    /// the end renumbers the keys after it.
    /// </summary>
    NONE,
    RESOLUTION,
    PLAYERCOUNT,
    BGM,
    EFFECTSOUND,
    AUTO_POTION,
    AUTO_TALISMAN,
    OPTION_GRPAHICS,
    RESOLUTION_NUM,
    SHADOW_OPTION,
    INVITATION,
    VIBRATION,
    HP_USE,
    AUTOBATTLE_RANGE,
    CAMERADIS,
    AUTOBATTLE_TYPE,
    EFFECT_OPTION,
    BATTLE_TYPE,
    VISIBLE_WING,
    QUEST_MONSTER_FIND,
    BATTLE_CATCH,
    HDR,
    AUTO_QUEST_SCROLL,
    AUTO_QUEST_PROCESS,
    AUTO_BUFF_ITEM,
    PUSH,
    AUTO_PARTY,
    FIND_TARGET_TYPE,
    SHOW_ULTIMATE_SKILL,
    LANGUAGE
}

public enum E_PC_SKILL
{
    /// <summary>
    /// Every member has an explicit value, so declaration order does not affect numbering. Values
    /// fall in blocks: 3101 to 3135, 3201 to 3203, 3301 to 3330, 3401 to 3430 and 3501 to 3530.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// Declarations are out of numeric order (3203 before 3201), so Enum.GetValues returns these
    /// members sorted by value, not in this order.
    /// </summary>
    SKILL_TURRET = 3203,
    SKILL_RAIN = 3201,
    SKILL_SWING = 3104,
    SKILL_TYPHOONSHOT = 3101,
    SKILL_HUNDREDLONGCUT_1 = 3106,
    SKILL_HUNDREDLONGCUT_2 = 3107,
    SKILL_HUNDREDLONGCUT_3 = 3108,
    SKILL_ONESWORDCUT_1 = 3109,
    SKILL_ONESWORDCUT_2 = 3110,
    SKILL_ONESWORDCUT_3 = 3111,
    SKILL_SWAYINGATTACK_1 = 3112,
    SKILL_SWAYINGATTACK_2 = 3113,
    SKILL_SWAYINGATTACK_3 = 3114,
    SKILL_SPIRITTORNADO_1 = 3115,
    SKILL_SPIRITTORNADO_2 = 3116,
    SKILL_SPIRITTORNADO_3 = 3117,
    SKILL_BLOODLUST_1 = 3118,
    SKILL_BLOODLUST_2 = 3119,
    SKILL_BLOODLUST_3 = 3120,
    /// <summary>
    /// SPECIAL1 members take five consecutive values (3121 to 3125 here), and the SPECIAL2 and
    /// SPECIAL3 pairs follow from 3126. A skill's three specials are therefore not adjacent
    /// numbers. The MACHO, ARCHER and SORCERER blocks repeat this layout from x16.
    /// </summary>
    SKILL_HUNDREDLONGCUT_SPECIAL1 = 3121,
    SKILL_HUNDREDLONGCUT_SPECIAL2 = 3126,
    SKILL_HUNDREDLONGCUT_SPECIAL3 = 3127,
    SKILL_ONESWORDCUT_SPECIAL1 = 3122,
    SKILL_ONESWORDCUT_SPECIAL2 = 3128,
    SKILL_ONESWORDCUT_SPECIAL3 = 3129,
    SKILL_SWAYINGATTACK_SPECIAL1 = 3123,
    SKILL_SWAYINGATTACK_SPECIAL2 = 3130,
    SKILL_SWAYINGATTACK_SPECIAL3 = 3131,
    SKILL_SPIRITTORNADO_SPECIAL1 = 3124,
    SKILL_SPIRITTORNADO_SPECIAL2 = 3132,
    SKILL_SPIRITTORNADO_SPECIAL3 = 3133,
    SKILL_BLOODLUST_SPECIAL1 = 3125,
    SKILL_BLOODLUST_SPECIAL2 = 3134,
    SKILL_BLOODLUST_SPECIAL3 = 3135,
    SKILL_MACHO_SHIELDCHARGE1 = 3301,
    SKILL_MACHO_SHIELDCHARGE2 = 3302,
    SKILL_MACHO_SHIELDCHARGE3 = 3303,
    SKILL_MACHO_BATTLESHOUT1 = 3304,
    SKILL_MACHO_BATTLESHOUT2 = 3305,
    SKILL_MACHO_BATTLESHOUT3 = 3306,
    SKILL_MACHO_SHIELDSTAMP1 = 3307,
    SKILL_MACHO_SHIELDSTAMP2 = 3308,
    SKILL_MACHO_SHIELDSTAMP3 = 3309,
    SKILL_MACHO_COUNTERATTACK1 = 3310,
    SKILL_MACHO_COUNTERATTACK2 = 3311,
    SKILL_MACHO_COUNTERATTACK3 = 3312,
    SKILL_MACHO_PULLING1 = 3313,
    SKILL_MACHO_PULLING2 = 3314,
    SKILL_MACHO_PULLING3 = 3315,
    SKILL_MACHO_SHIELDCHARGE_SPECIAL1 = 3316,
    SKILL_MACHO_SHIELDCHARGE_SPECIAL2 = 3321,
    SKILL_MACHO_SHIELDCHARGE_SPECIAL3 = 3322,
    SKILL_MACHO_BATTLESHOUT_SPECIAL1 = 3317,
    SKILL_MACHO_BATTLESHOUT_SPECIAL2 = 3323,
    SKILL_MACHO_BATTLESHOUT_SPECIAL3 = 3324,
    SKILL_MACHO_SHIELDSTAMP_SPECIAL1 = 3318,
    SKILL_MACHO_SHIELDSTAMP_SPECIAL2 = 3325,
    SKILL_MACHO_SHIELDSTAMP_SPECIAL3 = 3326,
    SKILL_MACHO_COUNTERATTACK_SPECIAL1 = 3319,
    SKILL_MACHO_COUNTERATTACK_SPECIAL2 = 3327,
    SKILL_MACHO_COUNTERATTACK_SPECIAL3 = 3328,
    SKILL_MACHO_PULLING_SPECIAL1 = 3320,
    SKILL_MACHO_PULLING_SPECIAL2 = 3329,
    SKILL_MACHO_PULLING_SPECIAL3 = 3330,
    SKILL_ARCHER_ARROWRAIN1 = 3401,
    SKILL_ARCHER_ARROWRAIN2 = 3402,
    SKILL_ARCHER_ARROWRAIN3 = 3403,
    SKILL_ARCHER_EXPLOSIONARROW1 = 3404,
    SKILL_ARCHER_EXPLOSIONARROW2 = 3405,
    SKILL_ARCHER_EXPLOSIONARROW3 = 3406,
    SKILL_ARCHER_SUPPORTINGFIRE1 = 3407,
    SKILL_ARCHER_SUPPORTINGFIRE2 = 3408,
    SKILL_ARCHER_SUPPORTINGFIRE3 = 3409,
    SKILL_ARCHER_CHAINARROW1 = 3410,
    SKILL_ARCHER_CHAINARROW2 = 3411,
    SKILL_ARCHER_CHAINARROW3 = 3412,
    SKILL_ARCHER_CATAPULT1 = 3413,
    SKILL_ARCHER_CATAPULT2 = 3414,
    SKILL_ARCHER_CATAPULT3 = 3415,
    SKILL_ARCHER_ARROWRAIN_SPECIAL1 = 3416,
    SKILL_ARCHER_ARROWRAIN_SPECIAL2 = 3421,
    SKILL_ARCHER_ARROWRAIN_SPECIAL3 = 3422,
    SKILL_ARCHER_EXPLOSIONARROW_SPECIAL1 = 3417,
    SKILL_ARCHER_EXPLOSIONARROW_SPECIAL2 = 3423,
    SKILL_ARCHER_EXPLOSIONARROW_SPECIAL3 = 3424,
    SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL1 = 3418,
    SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL2 = 3425,
    SKILL_ARCHER_SUPPORTINGFIRE_SPECIAL3 = 3426,
    SKILL_ARCHER_CHAINARROW_SPECIAL1 = 3419,
    SKILL_ARCHER_CHAINARROW_SPECIAL2 = 3427,
    SKILL_ARCHER_CHAINARROW_SPECIAL3 = 3428,
    SKILL_ARCHER_CATAPULT_SPECIAL1 = 3420,
    SKILL_ARCHER_CATAPULT_SPECIAL2 = 3429,
    SKILL_ARCHER_CATAPULT_SPECIAL3 = 3430,
    SKILL_SORCERER_HEALBUF1 = 3501,
    SKILL_SORCERER_HEALBUF2 = 3502,
    SKILL_SORCERER_HEALBUF3 = 3503,
    SKILL_SORCERER_INCREASEPOWER1 = 3504,
    SKILL_SORCERER_INCREASEPOWER2 = 3505,
    SKILL_SORCERER_INCREASEPOWER3 = 3506,
    SKILL_SORCERER_ICEFOG1 = 3507,
    SKILL_SORCERER_ICEFOG2 = 3508,
    SKILL_SORCERER_ICEFOG3 = 3509,
    SKILL_SORCERER_RETURNEDSOUL1 = 3510,
    SKILL_SORCERER_RETURNEDSOUL2 = 3511,
    SKILL_SORCERER_RETURNEDSOUL3 = 3512,
    SKILL_SORCERER_JUDGMENT1 = 3513,
    SKILL_SORCERER_JUDGMENT2 = 3514,
    SKILL_SORCERER_JUDGMENT3 = 3515,
    SKILL_SORCERER_HEALBUF_SPECIAL1 = 3516,
    SKILL_SORCERER_HEALBUF_SPECIAL2 = 3521,
    SKILL_SORCERER_HEALBUF_SPECIAL3 = 3522,
    SKILL_SORCERER_INCREASEPOWER_SPECIAL1 = 3517,
    SKILL_SORCERER_INCREASEPOWER_SPECIAL2 = 3523,
    SKILL_SORCERER_INCREASEPOWER_SPECIAL3 = 3524,
    SKILL_SORCERER_ICEFOG_SPECIAL1 = 3518,
    SKILL_SORCERER_ICEFOG_SPECIAL2 = 3525,
    SKILL_SORCERER_ICEFOG_SPECIAL3 = 3526,
    SKILL_SORCERER_RETURNEDSOUL_SPECIAL1 = 3519,
    SKILL_SORCERER_RETURNEDSOUL_SPECIAL2 = 3527,
    SKILL_SORCERER_RETURNEDSOUL_SPECIAL3 = 3528,
    SKILL_SORCERER_JUDGMENT_SPECIAL1 = 3520,
    SKILL_SORCERER_JUDGMENT_SPECIAL2 = 3529,
    SKILL_SORCERER_JUDGMENT_SPECIAL3 = 3530
}

public enum E_PC_State
{
    NONE,
    IDLE,
    MOVE,
    ATTACK,
    HIT,
    DIE,
    ROLL,
    GUARD,
    SWAP,
    CHARGE_ATTACK,
    SKILL_A,
    SKILL_B,
    JUMP,
    BACKHOLD,
    TAG_ATTACK,
    TAG_SWAP,
    BTYPEATTACK,
    /// <summary>
    /// GUARD_READY = 17 and START = 20 equal what implicit numbering already gives. If a member is
    /// inserted above one of them, an earlier member takes that same value, and C# accepts
    /// duplicate values without error.
    /// </summary>
    GUARD_READY = 17,
    BLOCK_START,
    BLOCK_END,
    START = 20,
    BOX_OPEN,
    SEAL,
    UNSEAL,
    ACTIVATE_GADGET,
    DASH,
    DEMONFORM_START,
    DEMONFORM_END,
    VICTORY,
    /// <summary>
    /// VICTORY is 28 and SKILL_C jumps to 30, leaving 29 unnamed.
    /// </summary>
    SKILL_C = 30,
    /// <summary>
    /// Skill states occupy separate blocks: 50 to 55 here, then 70 to 74, 90 to 94 and 110 to 114.
    /// The numbers between the blocks are unnamed.
    /// </summary>
    SKILL_ATTACK = 50,
    SKILL_HUNDREDLONGCUT,
    SKILL_ONESWORDCUT,
    SKILL_SWAYINGATTACK,
    SKILL_SPIRITTORNADO,
    SKILL_BLOODLUST,
    SKILL_MACHO_SHIELDCHARGE = 70,
    SKILL_MACHO_BATTLESHOUT,
    SKILL_MACHO_SHIELDSTAMP,
    SKILL_MACHO_COUNTERATTACK,
    SKILL_MACHO_PULLING,
    SKILL_ARCHER_ARROWRAIN = 90,
    SKILL_ARCHER_EXPLOSIONARROW,
    SKILL_ARCHER_SUPPORTINGFIRE,
    SKILL_ARCHER_CHAINARROW,
    SKILL_ARCHER_CATAPULT,
    SKILL_SORCERER_HEAL = 110,
    SKILL_SORCERER_INCREASEPOWER,
    SKILL_SORCERER_ICEFOG,
    SKILL_SORCERER_RETURNEDSOUL,
    SKILL_SORCERER_JUDGMENT,
    FLYWALK = 130,
    /// <summary>
    /// KNOCKDOWN through FREEZE run 150 to 155. The same names in E_MonsterState carry other
    /// numbers (KNOCKDOWN 5, STUN 14, FREEZE 23), so casting a value of one enum to the other does
    /// not match states by name.
    /// </summary>
    KNOCKDOWN = 150,
    KNOCKOUT,
    KNOCKFLOATAIR,
    PULLED,
    STUN,
    FREEZE,
    /// <summary>
    /// CATCHED is 160, followed by VEHICLE_IDLE at 161 and VEHICLE_MOVE at 162.
    /// </summary>
    CATCHED = 160,
    VEHICLE_IDLE,
    VEHICLE_MOVE,
    /// <summary>
    /// MAX is int.MaxValue, so the compiler rejects any member declared after it without an
    /// explicit value, because that value would overflow int.
    /// </summary>
    MAX = int.MaxValue
}

public enum E_Player_Group
{
    NONE,
    PRIVATE,
    PARTY,
    GUILD
}

public enum E_PoolObjectType
{
    /// <summary>
    /// SKILL_TURRET is 0, so an unset E_PoolObjectType field holds SKILL_TURRET.
    /// </summary>
    SKILL_TURRET = 0,
    /// <summary>
    /// Starts at 20, leaving 1 through 19 unnamed. The members count up to UI_NPC_MARK at 36, and
    /// the _MONSTER variants take 37 to 46.
    /// </summary>
    UI_DAMAGE = 20,
    UI_HPBAR,
    UI_MONSTERDAMAGE,
    UI_CRITICALDAMAGE,
    UI_BLEEDINGDAMAGE,
    UI_POSIONDAMAGE,
    UI_NICKNAME,
    UI_SKILLHPUP,
    UI_ELECTRICDAMAGE,
    UI_FREEZDAMAGE,
    UI_RACE,
    UI_GUARD,
    UI_WEAKNESS_HUMAN,
    UI_WEAKNESS_DRAGON,
    UI_WEAKNESS_DEMON,
    UI_WEAKNESS_TAOIST,
    UI_NPC_MARK,
    UI_CRITICALDAMAGE_MONSTER,
    UI_BLEEDINGDAMAGE_MONSTER,
    UI_POSIONDAMAGE_MONSTER,
    UI_ELECTRICDAMAGE_MONSTER,
    UI_FREEZDAMAGE_MONSTER,
    UI_RACE_MONSTER,
    UI_WEAKNESS_HUMAN_MONSTER,
    UI_WEAKNESS_DRAGON_MONSTER,
    UI_WEAKNESS_DEMON_MONSTER,
    UI_WEAKNESS_TAOIST_MONSTER
}

public enum E_PoolType
{
    TYPE_SKILL,
    TYPE_MONSTER,
    TYPE_OBJECT,
    TYPE_STATEEFFECT,
    TYPE_GADGET,
    TYPE_CHARACTER,
    TYPE_VEHICLE
}

public enum E_Result_Sequence
{
    WINDOWTEXT,
    CLEARTIME,
    EXP,
    GOLD,
    CLEARGRADE,
    CHARACTER,
    ITEM,
    LEVELUP,
    CHANGE_HIGH_RANK,
    ADDPOINT,
    PVE_RESULT_INFO,
    PVE_CHAR_INFO,
    WINNIG_STREAK,
    FINAL_POINT,
    MY_NICKNAME,
    OPPENENT_NICKNAME,
    DESTROYED_RATE
}

public enum E_ScenarioType
{
    MAIN_SCENARIO,
    SUB_SCENARIO
}

public enum E_SceneType
{
    NONE,
    PRIVATELOBBY,
    LOBBY,
    GUILDLOBBY,
    BASE,
    FIELD,
    ADEVENTURE,
    SEALSTONE,
    DUNGEON,
    PERFORM,
    INFERNO,
    MUTU,
    GUILD,
    GUILD_RAID,
    RAIDDUNGEON,
    MAIN,
    /// <summary>
    /// QUESTWARP is 100, so MAX evaluates to 101 rather than the member count; MAIN is 15 and 16
    /// through 99 are unnamed.
    /// </summary>
    QUESTWARP = 100,
    MAX
}

public enum E_Scene_Level
{
    LOBBY,
    STAGE_SELECT,
    ACTION_TEST,
    SOUND
}

public enum E_SealStoneState
{
    None,
    Idle,
    Hit,
    BrokenIdle,
    BrokenHit,
    Create,
    Breaking,
    Die
}

public enum E_SkillTurretState
{
    START,
    IDLE,
    ATTACK,
    END
}

public enum E_StageEventType
{
    THEME,
    WARRIOR_THEME,
    MACHO_THEME,
    ARCHER_THEME,
    SORCERER_THEME,
    STORY,
    BONUS,
    WARRIOR,
    MACHO,
    ARCHER,
    SORCERER,
    RAID,
    GUILD,
    ORDEAL,
    PVE,
    WAYOFASCETICISM,
    SEAL,
    TUTORIAL,
    /// <summary>
    /// NONE is 17 here, not 0, so an unset E_StageEventType field holds THEME rather than NONE; MAX
    /// is 18.
    /// </summary>
    NONE,
    MAX
}

public enum E_StoreItemType
{
    Equipment,
    AdventurePoint,
    Gold,
    Cash,
    StoreAvatar,
    Supplies,
    Costume
}

public enum E_TagDefine
{
    /// <summary>
    /// PLAYER starts at 1 and ENEMY is 2, so the default value 0 of an E_TagDefine field matches no
    /// member.
    /// </summary>
    PLAYER = 1,
    ENEMY
}

public enum E_UIResultDungeon
{
    NONE,
    FAIL,
    SUCCESS,
    RESURRECTION
}

public enum E_UIResultMessage
{
    STAGE_CLEAR,
    STAGE_TOWER_OF_ORDEAL,
    STAGE_WAY_OF_ASCETICISM,
    STAGE_SEALED_MEMORY,
    DEFEATED,
    PVE_WIN,
    PVE_DRAW,
    PVE_LOSE
}

public enum E_UIStageSelectEffect
{
    STAGEOPEN,
    STAGECLEAR,
    BONUSOPEN,
    THEMEOPEN,
    THEMECLEAR,
    STAGEGRADESTAR_001,
    STAGEGRADESTAR_002,
    STAGEGRADESTAR_003,
    STAGEGRADESTARTCOMPLETE,
    STAGEOPENIDLE
}

public enum E_WayOfAsceticismType
{
    /// <summary>
    /// Defence is 1 and Annihilation is 2, so 0, the value of an unset field, has no name.
    /// </summary>
    Defence = 1,
    Annihilation
}

public enum E_WorldMapGamePacket
{
    NONE,
    WORLDMAP_PLAYER_JOIN,
    WORLDMAP_IDLE,
    WORLDMAP_PLAYER_MOVE,
    WORLDMAP_PLAYER_GENERATE,
    WORLDMAP_MONSTER_GENERATE,
    /// <summary>
    /// Max is 6, one past WORLDMAP_MONSTER_GENERATE.
    /// </summary>
    Max
}

public enum EffectDrawType
{
    /// <summary>
    /// LOCAL is 0, so an unset EffectDrawType field holds LOCAL; ALL is 3.
    /// </summary>
    LOCAL,
    PARTY,
    GUILD,
    ALL
}
