/// <summary>
/// State attribute IDs, grouped by range. Members are not listed in numeric order, so do not assume
/// declaration order matches value order.
/// </summary>
public enum StateAttribute
{
	NONE = 0,
	/// <summary>
	/// Values 201–207 and 2001–2007 are stat attributes.
	/// </summary>
	ATTACK_DAMAGE_VALUE = 201,
	HP_UP_VALUE = 206,
	DEFENCE_VALUE = 207,
	ATTACKDAMAGE = 2001,
	CRITICALATTACK = 2004,
	HEALTH = 2006,
	DEFENCE = 2007,
	/// <summary>
	/// Values from 10000 up are status effects, with 30000 and up for skill-specific markers and
	/// forms.
	/// </summary>
	STUN = 10000,
	SLOW = 10001,
	HEAL = 10002,
	POISON_DOT = 10003,
	HEAL_DOT = 10004,
	STAMINA_BARRIER = 10005,
	BLEEDING = 10006,
	INCREASE_DEF = 10007,
	FREEZE = 10008,
	INCREASE_ATTACK_SPD = 10009,
	MACHO_GUARD_ACTION = 10010,
	ATK_DAM_BUFF = 10011,
	RETURNSOUL_BUFF = 10012,
	ELECTRIC = 10014,
	AGGRO = 10021,
	EXPLOSION_ARROW_MARKER = 30000,
	EXPLOSION_ARROW_MARKER2 = 30001,
	DEMONFORM = 30002,
	MACHO_GUARD_SKILL = 30003,
	/// <summary>
	/// GROGGY, ANGRY, INVINCIBLE and ALL_DAMAGE_REDUCE are out of numeric order.
	/// </summary>
	GROGGY = 10015,
	ANGRY = 10022,
	ALL_DAMAGE_REDUCE = 316,
	INVINCIBLE = 10013,
	TARISMAN_INCREASE_MOVESPEED = 10016,
	TARISMAN_INCREASE_DAMAGE = 10017,
	TARISMAN_INCREASE_HP = 10018,
	TARISMAN_INCREASE_ATK_SPD = 10019,
	TARISMAN_INCREASE_DEF = 10020,
	ADD_EXP = 3022,
	ADD_GOLD = 3023,
	/// <summary>
	/// Values from 60001 up cover drop, making, mining and PK modifiers; from 50101 up cover rune
	/// modifiers.
	/// </summary>
	ITEM_DROP = 60001,
	ITEM_MAKE = 60002,
	BEAD_DROP = 60003,
	MINE_SPD = 60004,
	GULD_EXP_GOLD = 60007,
	PK_BLOOD_RATE = 60008,
	PK_AVOID = 60009,
	PK_ITEM_GUARD = 60010,
	PK_BLOOD_GUARD = 60011,
	RUNE_COOL_TIME = 50101,
	RUNE_DURATION_TIME = 50123,
	RUNE_HEAL_VALUE = 50431,
	RUNE_DOT_HEAL_VALUE = 50435,
	RUNE_DEFCENC = 50231,
	RUNE_DAMAGE = 50421,
	RUNE_RETURN_SOUL = 50441,
	/// <summary>
	/// MAX is a large sentinel above every ID.
	/// </summary>
	MAX = 100000000
}
