/*
 * Combat idle state that, while the animator shows 'Base Layer.Idle', picks the next combat state
 * from the distance to the target. Generic monsters chase when they are outside attack range but
 * inside chase range. Otherwise they choose between the skill in slot 0 of m_MySkillList and a
 * normal attack, gated by the controller's skill and attack cooldowns. Bosses make the same choice
 * but always chase when out of attack range. A summon skill is chosen only when the HP percent is
 * at or below the table's status_value and the summon cap is not reached.
 */
using System;
using UnityEngine;

public class MonsterState_BattleIdle : MonsterState_Abstract
{
	public static float m_Around_CheckTime;

	public float temp_Around_CheckTime;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		base.ActivateState();
		this.UpdateDirection();
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
	}

	public override void StateUpdate()
	{
		if (this.controller.IsDie)
		{
			this.ChangeState(E_MonsterState.DIE);
			return;
		}
		base.StateUpdate();
		// When the target has an active 'test_horse' child, the measured point is lowered by the
		// target's vehicle_height before computing distance.
		Transform horse = this.target.transform.Find("test_horse");
		Vector3 position = this.target.transform.position;
		if (horse != null && horse.gameObject.activeInHierarchy)
		{
			position.y -= this.target.GetComponent<UnitData>().vehicle_height;
		}
		float distance = Vector3.Distance(base.transform.position, position);
		// No decision is made until layer 0 reports the Idle state.
		if (!this.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))
		{
			return;
		}
		if (this.battleAttribute.monsterType == MonsterType.GENERIC)
		{
			this.GenericAttackState(distance);
		}
		else
		{
			this.BossAttackState(distance);
		}
	}

	private void GenericAttackState(float distance)
	{
		bool isSkillToDie = false;
		MonsterController monster = base.gameObject.GetComponent<MonsterController>();
		// At or beyond chaseDistance the monster simply stays idle.
		if (this.battleAttribute.chaseDistance <= distance)
		{
			return;
		}
		if (distance > this.battleAttribute.attackDistance)
		{
			// A unit flagged SkillToDie with no HP left uses its short skill instead of chasing.
			if (monster.SkillToDie() && this.unitData.hp <= 0)
			{
				this.ChangeState(E_MonsterState.BATTLE_SHORT_SKILL);
				return;
			}
			// A monster whose navigation speed is 0 holds position instead of chasing.
			if (this.stateMgr.unit.nav.speed > 0f)
			{
				this.ChangeState(E_MonsterState.CHASE);
			}
			return;
		}
		else
		{
			if (monster.SkillToDie() && this.unitData.hp <= 0)
			{
				this.ChangeState(E_MonsterState.BATTLE_SHORT_SKILL);
				return;
			}
			if (monster.SkillToDie())
			{
				isSkillToDie = true;
			}
			E_MonsterState nextState = E_MonsterState.BATTLE_ATTACK;
			if (this.battleAttribute.attackDistance < distance)
			{
				return;
			}
			int roll = UnityEngine.Random.Range(0, 100);
			// Slot 0 holds the short-range skill, and a skill_id of 0 means the slot is empty.
			if (roll >= 0 && this.controller.m_MySkillList[0].skill_id != 0)
			{
				// A SkillToDie unit never starts the skill here. Any other unit needs
				// m_MonSkillCool to have reached the skill's skill_cool.
				if (!isSkillToDie && this.controller.m_MonSkillCool >= this.controller.m_MySkillList[0].skill_cool)
				{
					TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(this.controller.m_MySkillList[0].skill_id);
					// Summon types are matched case-insensitively by lowering the table string.
					if (data.type.ToLower().CompareTo("monster_summononce") == 0 || data.type.ToLower().CompareTo("monster_summonrepeat") == 0)
					{
						// The level 1 row is tried first, then level 0. If both are missing, a
						// warning is logged and the normal attack is used.
						TableDataSkillLevelUp<int> skillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(this.controller.m_MySkillList[0].skill_id, 1);
						if (skillLevelUp == null)
						{
							skillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(this.controller.m_MySkillList[0].skill_id, 0);
							if (skillLevelUp == null)
							{
								LogMgr.LogWarning(LogEnum.Default, string.Format("[MonsterState_BattleIdle : GenericAttackState] Not Found Skill Data. ID {0}", this.controller.m_MySkillList[0].skill_id), new object[0]);
							}
						}
						// status_value acts as an HP-percent threshold. With status_value 50 and
						// 400 of 1000 HP (40%), the summon may fire, but at 600 HP (60%) the
						// monster attacks instead.
						if (skillLevelUp != null && (float)skillLevelUp.status_value >= (float)this.unitData.hp / (float)this.unitData.maxHp * 100f)
						{
							// Summoning is allowed only while SummonMaxCount is below
							// summoncountMax; at the cap the monster falls back to a normal
							// attack.
							if (this.controller.SummonMaxCount < this.controller.m_MySkillList[0].summoncountMax)
							{
								// Starting a skill resets only the skill cooldown and leaves the
								// attack cooldown untouched.
								this.controller.m_MonSkillCool = 0f;
								nextState = E_MonsterState.BATTLE_SHORT_SKILL;
							}
							else
							{
								nextState = E_MonsterState.BATTLE_ATTACK;
							}
						}
						else
						{
							nextState = E_MonsterState.BATTLE_ATTACK;
						}
					}
					else
					{
						nextState = E_MonsterState.BATTLE_SHORT_SKILL;
						this.controller.m_MonSkillCool = 0f;
					}
				}
				else
				{
					nextState = E_MonsterState.BATTLE_ATTACK;
				}
			}
			else
			{
				nextState = E_MonsterState.BATTLE_ATTACK;
			}
			// A normal attack happens only once m_AttackCoolTime has reached m_AttackMaxCoolTime,
			// which then resets it to 0. Otherwise the monster stays idle this frame and tries
			// again.
			if (nextState == E_MonsterState.BATTLE_ATTACK)
			{
				if (this.controller.m_AttackCoolTime >= this.controller.m_AttackMaxCoolTime)
				{
					this.controller.m_AttackCoolTime = 0f;
				}
				else
				{
					return;
				}
			}
			this.ChangeState(nextState);
			return;
		}
	}

	/// <summary>
	/// Boss version with no chase-range check, no navigation speed check and no SkillToDie
	/// handling. Here only summon-type skills can replace the normal attack.
	/// </summary>
	public void BossAttackState(float distance)
	{
		if (distance > this.battleAttribute.attackDistance)
		{
			this.ChangeState(E_MonsterState.CHASE);
			return;
		}
		E_MonsterState nextState = E_MonsterState.BATTLE_ATTACK;
		if (this.controller.m_MySkillList[0].skill_id != 0 && this.controller.m_MonSkillCool >= this.controller.m_MySkillList[0].skill_cool)
		{
			TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(this.controller.m_MySkillList[0].skill_id);
			if (data.type.ToLower().CompareTo("monster_summononce") == 0 || data.type.ToLower().CompareTo("monster_summonrepeat") == 0)
			{
				TableDataSkillLevelUp<int> skillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(this.controller.m_MySkillList[0].skill_id, 1);
				if (skillLevelUp == null)
				{
					skillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(this.controller.m_MySkillList[0].skill_id, 0);
					if (skillLevelUp == null)
					{
						LogMgr.LogWarning(LogEnum.Default, string.Format("[MonsterState_BattleIdle : BossAttackState] Not Found Skill Data. ID {0}", this.controller.m_MySkillList[0].skill_id), new object[0]);
					}
				}
				if (skillLevelUp != null && (float)skillLevelUp.status_value >= (float)this.unitData.hp / (float)this.unitData.maxHp * 100f && this.controller.SummonMaxCount < this.controller.m_MySkillList[0].summoncountMax)
				{
					this.controller.m_MonSkillCool = 0f;
					nextState = E_MonsterState.BATTLE_SHORT_SKILL;
				}
			}
		}
		if (nextState == E_MonsterState.BATTLE_ATTACK)
		{
			if (this.controller.m_AttackCoolTime >= this.controller.m_AttackMaxCoolTime)
			{
				this.controller.m_AttackCoolTime = 0f;
			}
			else
			{
				return;
			}
		}
		this.ChangeState(nextState);
	}
}
