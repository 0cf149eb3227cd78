/*
 * Turns Animator state paths and parameter names into integer hashes when the component wakes,
 * then maps numeric monster state codes to those hashes or to the matching path strings. Awake
 * extends the base class's own setup. CheckNameHash and CheckNameHashToString read the fields
 * Awake fills, so they only give real hashes after Awake has run. The two lookups share one code
 * table and must be edited together, so that hashing a returned string gives the value the hash
 * lookup returns.
 */
using UnityEngine;

public class MonsterHashData : BaseHashData
{
	/// <summary>
	/// Each state field holds Animator.StringToHash of a "Layer.State" full path, so it can be
	/// compared with the fullPathHash the Animator reports. A typo in the path or a renamed layer
	/// in the controller gives a hash that never matches, and no error is raised.
	/// </summary>
	public int stateChase;
	public int statePatroll;
	public int stateBattleIdle;
	public int stateBattleLeft;
	public int stateBattleRight;
	public int stateBattleForward;
	public int stateBattleBack;
	public int stateBattleAttack;
	public int stateBattleLongAttack;
	public int stateBattleShortAttack;
	public int stateBattleLongSkill;
	public int stateBattleShortSkill;
	public int stateBackHold;
	public int stateKnockDownStart;
	public int stateKnockDown;
	public int stateKnockDownEnd;
	public int stateKnockDownHit;
	public int stateKnockOutStart;
	public int stateKnockOut;
	public int stateKnockOutEnd;
	public int stateKnockOutHit;
	public int stateKnockFloatairStart;
	public int stateKnockFloatair;
	public int stateKnockFloatairEnd;
	public int stateKnockFloatairHit;
	public int stateSkillA;
	public int stateSkillB;
	public int stateDie2;
	public int stateStun;
	public int stateAppear;
	/// <summary>
	/// The fields from here to paramSkillState hash Animator parameter names rather than state
	/// paths, so their strings carry no layer prefix.
	/// </summary>
	public int paramPatrollState;
	public int paramBattleState;
	public int paramChaseState;
	public int paramKnockDownState;
	public int paramSkillState;
	public int stateHold;
	public int stateHoldStart;
	public int stateHoldEnd;
	public int stateGroggy;
	public int stateAngry;

	public override void Awake()
	{
		// CheckNameHash also reads the inherited stateIdle, stateHit and stateDie fields, which
		// this method does not assign.
		base.Awake();

		stateChase = Animator.StringToHash("Base Layer.Chase");
		statePatroll = Animator.StringToHash("Base Layer.Patroll");
		stateBattleIdle = Animator.StringToHash("Battle.Idle");
		stateBattleLeft = Animator.StringToHash("Battle.Left");
		stateBattleRight = Animator.StringToHash("Battle.Right");
		stateBattleForward = Animator.StringToHash("Battle.Forward");
		stateBattleBack = Animator.StringToHash("Battle.Back");
		stateBattleAttack = Animator.StringToHash("Battle.Attack");
		stateBattleShortAttack = Animator.StringToHash("Base Layer.Short_Attack");
		stateBattleLongAttack = Animator.StringToHash("Base Layer.Long_Attack");
		stateBattleShortSkill = Animator.StringToHash("Base Layer.Short_Skill");
		stateBattleLongSkill = Animator.StringToHash("Base Layer.Long_Skill");
		stateBackHold = Animator.StringToHash("Base Layer.Catch");
		stateDie2 = Animator.StringToHash("Base Layer.Die2");
		stateStun = Animator.StringToHash("Base Layer.Stun");
		// Knock reactions have their own prefixes with Start, Loop and End steps. The Loop hash is
		// the one stored under the bare name, for example stateKnockDown, and it is the one the
		// code lookups below return.
		stateKnockDownStart = Animator.StringToHash("Knock Down.KnockDown_Start");
		stateKnockDown = Animator.StringToHash("Knock Down.KnockDown_Loop");
		stateKnockDownEnd = Animator.StringToHash("Knock Down.KnockDown_End");
		stateKnockDownHit = Animator.StringToHash("Knock Down.KnockDown_Hit");
		stateKnockOutStart = Animator.StringToHash("Knock Out.KnockOut_Start");
		stateKnockOut = Animator.StringToHash("Knock Out.KnockOut_Loop");
		stateKnockOutEnd = Animator.StringToHash("Knock Out.KnockOut_End");
		stateKnockFloatairStart = Animator.StringToHash("Knock Floatair.KnockFloatair_Start");
		stateKnockFloatair = Animator.StringToHash("Knock Floatair.KnockFloatair_Loop");
		stateKnockFloatairEnd = Animator.StringToHash("Knock Floatair.KnockFloatair_End");
		stateSkillA = Animator.StringToHash("Skill.Skill_A");
		stateSkillB = Animator.StringToHash("Skill.Skill_B");
		stateAppear = Animator.StringToHash("Base Layer.Appear");
		stateHold = Animator.StringToHash("Base Layer.Hold");
		stateHoldStart = Animator.StringToHash("Base Layer.Hold_Start");
		stateHoldEnd = Animator.StringToHash("Base Layer.Hold_End");
		stateGroggy = Animator.StringToHash("Base Layer.Groggy");
		stateAngry = Animator.StringToHash("Base Layer.Angry");

		paramBattleState = Animator.StringToHash("BattleState");
		paramChaseState = Animator.StringToHash("ChaseState");
		paramKnockDownState = Animator.StringToHash("KnockDownState");
		paramSkillState = Animator.StringToHash("SkillState");
	}

	public int CheckNameHash(int _state)
	{
		// Codes not listed, such as 4, 10 or 20, fall through and return -1. For knock codes the
		// loop state is returned: 5 gives stateKnockDown, the hash of "Knock Down.KnockDown_Loop".
		int hash = -1;

		switch (_state)
		{
		case 1:  hash = stateIdle;          break;
		case 2:  hash = stateChase;         break;
		case 3:  hash = stateHit;           break;
		case 5:  hash = stateKnockDown;     break;
		case 6:  hash = stateKnockOut;      break;
		case 7:  hash = stateBackHold;      break;
		case 8:  hash = stateDie;           break;
		case 9:  hash = stateDie2;          break;
		case 12: hash = stateSkillA;        break;
		case 13: hash = stateSkillB;        break;
		case 14: hash = stateStun;          break;
		case 15: hash = stateKnockFloatair; break;
		case 19: hash = stateAppear;        break;
		case 16: hash = stateGroggy;        break;
		case 24: hash = stateAngry;         break;
		}

		return hash;
	}

	public string CheckNameHashToString(int _state)
	{
		// For the codes whose hashes this class sets, this returns the path behind the hash
		// CheckNameHash gives; for example, 15 gives "Knock Floatair.KnockFloatair_Loop", matching
		// stateKnockFloatair. Unknown codes return an empty string instead of -1.
		string stateName = string.Empty;

		switch (_state)
		{
		case 1:  stateName = "Base Layer.Idle";                   break;
		case 2:  stateName = "Base Layer.Chase";                  break;
		case 3:  stateName = "Base Layer.Hit";                    break;
		case 5:  stateName = "Knock Down.KnockDown_Loop";         break;
		case 6:  stateName = "Knock Out.KnockOut_Loop";           break;
		case 7:  stateName = "Base Layer.Catch";                  break;
		case 8:  stateName = "Base Layer.Die";                    break;
		case 9:  stateName = "Base Layer.Die2";                   break;
		case 12: stateName = "Skill.Skill_A";                     break;
		case 13: stateName = "Skill.Skill_B";                     break;
		case 14: stateName = "Base Layer.Stun";                   break;
		case 15: stateName = "Knock Floatair.KnockFloatair_Loop"; break;
		case 19: stateName = "Base Layer.Appear";                 break;
		case 16: stateName = "Base Layer.Groggy";                 break;
		case 24: stateName = "Base Layer.Angry";                  break;
		}

		return stateName;
	}
}
