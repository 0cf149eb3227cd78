/// <summary>
/// Main state parameter of the field monster animator. An attack or skill state is its base plus
/// the range type (e_MonsterAttackRange), so the short and long states sit side by side:
/// LONG_SKILL is the skill base too, and LONG_SKILL + LONG_RANGE is the long-range skill state.
/// EXPANSION_SKILL_1 is followed by the further expansion skills.
/// </summary>
public enum e_MonsterMainMotion
{
	IDLE = 0,
	WALK = 1,
	ATTACK = 2,
	SHORT_SKILL = 4,
	LONG_SKILL = 4,
	HIT = 6,
	DIE = 7,
	DOWN_DIE = 8,
	STUN = 9,
	BACKHOLD = 10,
	PULLED = 11,
	ENFORCEMENT_START = 12,
	ENFORCEMENT_LOOP = 13,
	ENFORCEMENT_END = 14,
	ANGRY = 15,
	APPEAR = 16,
	GROGGY = 17,
	EXPANSION_SKILL_1 = 20,
}
