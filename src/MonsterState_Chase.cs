/*
 * Chase state that walks the monster to its target with the NavMeshAgent and hands off by
 * distance. On entry it saves the agent and animator speeds and scales both by the unit's slow
 * factor. Whenever that factor changes it rescales from the saved values, and it restores them on
 * exit. Inside attack range it attacks if the attack cooldown is ready and otherwise idles. From
 * attack range plus one up to longskillDistance it may start the long skill in slot 1, and at
 * chaseDistance or farther it idles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterState_Chase : MonsterState_Abstract
{
	private const float chaseState = 1f;

	private const float forwardState = 0f;

	private float IsSlowvalue;

	/// <summary>
	/// Agent speed captured on entry. Slow factors scale this value, and exit restores it.
	/// </summary>
	private float _speed = 1.5f;

	/// <summary>
	/// Animator speed captured on entry, scaled and restored the same way as the agent speed.
	/// </summary>
	private float animSpeed = 1f;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void ActivateState()
	{
		base.ActivateState();
		this._speed = this.navMeshAgent.speed;
		this.animSpeed = this.stateMgr.unit.animator.speed;
		this.navMeshAgent.enabled = true;
		// For example, speed 3.5 with a slow factor of 0.5 gives an agent speed of 1.75. Scaling
		// always starts from the saved base speed.
		if (this.unitData.m_unitstate_skill.IsSlowAttackValue != 0.0)
		{
			this.navMeshAgent.speed = this._speed * this.unitData.m_unitstate_skill.IsSlowAttackValue;
			this.IsSlowvalue = this.unitData.m_unitstate_skill.IsSlowAttackValue;
			this.stateMgr.unit.animator.speed = this.animSpeed * this.unitData.m_unitstate_skill.IsSlowAttackValue;
		}
		else
		{
			this.navMeshAgent.speed = this._speed;
		}
		this.navMeshAgent.acceleration = 5f;
		// OldPosion starts at the chase origin and moves forward whenever the monster has
		// travelled more than 0.5 units from it.
		this.controller.OldPosion = base.transform.position;
		this.UpdateDirection();
	}

	public override void DeactivateState()
	{
		base.DeactivateState();
		this.IsSlowvalue = 0f;
		// Speed is restored only while the agent is still enabled, and the agent is then switched
		// off.
		if (this.navMeshAgent.enabled)
		{
			this.navMeshAgent.speed = this._speed;
			this.navMeshAgent.enabled = false;
		}
		this.stateMgr.unit.animator.speed = this.animSpeed;
	}

	public override void StateUpdate()
	{
		base.StateUpdate();
		if (this.IsSlowvalue != this.unitData.m_unitstate_skill.IsSlowAttackValue)
		{
			if (this.unitData.m_unitstate_skill.IsSlowAttackValue != 0f)
			{
				this.navMeshAgent.speed = this._speed * this.unitData.m_unitstate_skill.IsSlowAttackValue;
				this.stateMgr.unit.animator.speed = this.animSpeed * this.unitData.m_unitstate_skill.IsSlowAttackValue;
			}
			else
			{
				this.navMeshAgent.speed = this._speed;
				this.stateMgr.unit.animator.speed = this.animSpeed;
			}
			this.IsSlowvalue = this.unitData.m_unitstate_skill.IsSlowAttackValue;
		}
		bool isSkillToDie = false;
		MonsterController monster = base.gameObject.GetComponent<MonsterController>();
		// A SkillToDie unit without HP does nothing further in this state.
		if (monster.SkillToDie() && this.unitData.hp <= 0)
		{
			return;
		}
		if (monster.SkillToDie())
		{
			isSkillToDie = true;
		}
		Transform horse = this.target.transform.Find("test_horse");
		Vector3 position = this.target.transform.position;
		if (horse != null && horse.gameObject.activeInHierarchy)
		{
			position.y -= this.target.GetComponent<UnitData>().vehicle_height;
		}
		float distance = Vector3.Distance(base.transform.position, position);
		if (distance <= this.battleAttribute.attackDistance)
		{
			// Attack decisions wait until layer 0 reports the Chase state.
			if (this.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Chase"))
			{
				E_MonsterState nextState = E_MonsterState.BATTLE_ATTACK;
				// If the attack cooldown is not ready, the monster goes idle, and BattleIdle makes
				// the next attack attempt.
				if (this.controller.m_AttackCoolTime < this.controller.m_AttackMaxCoolTime)
				{
					nextState = E_MonsterState.IDLE;
				}
				else
				{
					this.controller.m_AttackCoolTime = 0f;
				}
				this.ChangeState(nextState);
			}
		}
		else if (this.battleAttribute.attackDistance + 1f < distance && distance <= this.battleAttribute.longskillDistance)
		{
			// With attackDistance 2 and longskillDistance 8, the band is (3, 8]. Distances in (2,
			// 3] fall to the idle or plain navigation branches below.
			if (this.controller.m_MySkillList[1].skill_id != 0 && !isSkillToDie && this.controller.m_MonSkillCool >= this.controller.m_MySkillList[1].skill_cool)
			{
				TableDataSkillInfo data = TableManager.instance.tableDataSkillInfo.GetData(this.controller.m_MySkillList[1].skill_id);
				if (data.type.ToLower().CompareTo("monster_summononce") == 0 || data.type.ToLower().CompareTo("monster_summonrepeat") == 0)
				{
					TableDataSkillLevelUp<int> skillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(this.controller.m_MySkillList[1].skill_id, 1);
					if (skillLevelUp == null)
					{
						skillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(this.controller.m_MySkillList[1].skill_id, 0);
						if (skillLevelUp == null)
						{
							LogMgr.LogWarning(LogEnum.Default, string.Format("[MonsterState_BattleIdle : StateUpdate] Not Found Skill Data. ID {0}", this.controller.m_MySkillList[1].skill_id), new object[0]);
						}
					}
					// Uses the same HP-percent threshold as BattleIdle, but the cap is checked
					// against SummonMaxCountLong.
					if (skillLevelUp != null && (float)skillLevelUp.status_value >= (float)this.unitData.hp / (float)this.unitData.maxHp * 100f && this.controller.SummonMaxCountLong < this.controller.m_MySkillList[1].summoncountMax)
					{
						this.controller.m_MonSkillCool = 0f;
						this.ChangeState(E_MonsterState.BATTLE_LONG_SKILL);
						return;
					}
				}
				else
				{
					this.controller.m_MonSkillCool = 0f;
					this.ChangeState(E_MonsterState.BATTLE_LONG_SKILL);
					return;
				}
			}
			float movedDistance = Vector3.Distance(this.controller.OldPosion, base.transform.position);
			if (movedDistance > 0.5f)
			{
				this.controller.OldPosion = base.transform.position;
			}
			// Inside this band the agent heads to the raw target position, not the horse-adjusted
			// point.
			this.navMeshAgent.destination = this.target.transform.position;
		}
		else if (this.battleAttribute.chaseDistance <= distance)
		{
			this.ChangeState(E_MonsterState.IDLE);
		}
		else
		{
			float movedDistance = Vector3.Distance(this.controller.OldPosion, base.transform.position);
			if (movedDistance > 0.5f)
			{
				this.controller.OldPosion = base.transform.position;
			}
			// The destination is set only while the agent is on a NavMesh.
			if (this.navMeshAgent.isOnNavMesh)
			{
				this.navMeshAgent.destination = position;
			}
		}
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);
		int num = this.unitData.hp;
		float criticalDamage = hitData.unitData.GetCriticalDamage();
		if (this.unitData.m_unitstate_skill.IsStaminabarrier)
		{
			criticalDamage = 0f;
		}
		// The assignment both stores CheckImmune's result in IsImmune and tests it. Immune units
		// take no critical damage.
		if (this.unitData.IsImmune = this.unitData.CheckImmune())
		{
			criticalDamage = 0f;
		}
		// The damage code comes from hitData.combo, whereas BackHold uses fixed codes 11 and 12.
		float damage = hitData.unitData.GetDamage(hitData.combo, this.unitData, criticalDamage, hitData.skill_id);
		List<AttibuteDamage> raceDamage = hitData.unitData.GetRaceDamage(damage, this.unitData);
		this.stateMgr.unit.UIRaceDamage(raceDamage);
		this.unitData.HitDamage((int)damage);
		this.stateMgr.unit.UpdateUIDamage((int)damage, criticalDamage);
		if (this.stateMgr.unit.hpBar != null)
		{
			this.stateMgr.unit.hpBar.SetHp(this.unitData.hp, this.unitData.maxHp);
		}
		if (UI_MonsterInfo.instance != null)
		{
			UI_MonsterInfo.instance.SetHp(num, this.unitData.hp, this.unitData.maxHp, this.unitData.monster_type, 0u, true);
		}
		((UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo)EventManager.instance.CreateEventRegister<UI_InGameSwtichMonsterInfo.EventParamSwitchMonsterInfo>(EventManager.Event.InGame, (int)InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR, EventManager.eEventDisseminate.None).event_param).SetInfo(num, this.unitData.hp, this.unitData);
	}
}
