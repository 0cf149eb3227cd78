/*
 * Runs a monster's behaviour as a state machine. On Awake it adds one state component per
 * E_MonsterState key to the same GameObject and stores them in dic_State, choosing the set by
 * monster type and, for ordinary monsters, by attack type. Start gives each state a back-reference
 * to this manager and activates the first state. Update then forwards each frame to the current
 * state, and ChangeState swaps components. The remaining public methods are called by states or
 * animation events to deal melee hits, fire projectiles, start skills, summon monsters and play
 * effects and sounds.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterStateManager : MonsterStateManager_Abstract
{
	/// <summary>
	/// Filled once by RegisterState. ChangeState ignores keys that are not registered, but direct
	/// lookups such as dic_State[curState] need curState to be a registered key.
	/// </summary>
	public Dictionary<E_MonsterState, MonsterState_Abstract> dic_State = new Dictionary<E_MonsterState, MonsterState_Abstract>();


	public override void Awake()
	{
		// base.Awake must run first, because RegisterState reads battleAttribute and the base
		// class fetches it.
		base.Awake();
		RegisterState();
	}

	private void Start()
	{
		// Every state gets its stateMgr before any state is activated, so the state activated
		// below already has it set.
		var iter = dic_State.GetEnumerator();
		while (iter.MoveNext())
		{
			iter.Current.Value.stateMgr = this;
		}

		// Non-boss monsters start in IDLE whatever curState held, activated directly with no
		// DeactivateState call.
		if (battleAttribute.monsterType != MonsterType.BOSS)
		{
			curState = E_MonsterState.IDLE;
			dic_State[curState].ActivateState();
		}
		else
		{
			// From NONE there is no current component to deactivate, so APPEAR is activated
			// directly; any other preset state goes through ChangeState.
			if (curState == E_MonsterState.NONE)
			{
				curState = E_MonsterState.APPEAR;
				dic_State[curState].ActivateState();
			}
			else
			{
				ChangeState(E_MonsterState.APPEAR);
			}
		}
	}

	private void Update()
	{
		// While paused, a monster in any state other than IDLE or DIE is sent to IDLE through
		// ChangeState, so the tutorial and freeze rules still apply. Only DIE keeps updating, and
		// an idle paused monster does nothing.
		if (CommonMethod.GetMonsterPause())
		{
			if (curState != E_MonsterState.IDLE && curState != E_MonsterState.DIE)
			{
				ChangeState(E_MonsterState.IDLE);
			}
			else if (curState == E_MonsterState.DIE)
			{
				dic_State[curState].StateUpdate();
			}
		}
		else
		{
			// APPEAR updates regardless of IsActivate; every other state updates only while
			// IsActivate is true.
			if (curState != E_MonsterState.APPEAR)
			{
				if (IsActivate)
				{
					dic_State[curState].StateUpdate();
				}
			}
			else
				dic_State[curState].StateUpdate();
		}
	}

	// 보스 추적후 출현상태로 변경
	public void ActiveBossState()
	{
		// Non-boss monsters are unaffected. This repeats the boss branch of Start: from NONE it
		// activates APPEAR directly, and otherwise it hands the switch to ChangeState.
		if (battleAttribute.monsterType == MonsterType.BOSS)
		{
			if (curState == E_MonsterState.NONE)
			{
				curState = E_MonsterState.APPEAR;
				dic_State[curState].ActivateState();
			}
			else
			{
				ChangeState(E_MonsterState.APPEAR);
			}
		}
	}

	public override void ChangeState(E_MonsterState nextState)
	{
		// Tutorial rules may rewrite nextState before the normal guards run. A held monster
		// accepts a hit, knock or pull reaction, or DIE, only once GetSuccessCheck is true; any
		// other request becomes IDLE. For example, DIE before success turns into IDLE.
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() && unit != null)
		{
			if (unit.IsTutorialHold)
			{
				if ((TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.HIT))
					|| (TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.KNOCKDOWN))
					|| (TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.KNOCKOUT))
					|| (TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.KNOCKFLOATAIR))
					|| (TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.PULLED))
					)
				{

				}
				else if (TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.DIE))
				{
					// On an accepted death, a chaseDistance of 0 is restored from
					// TutorialManager.ChaseDis and the hold is released.
					if (battleAttribute.chaseDistance.Equals(0))
					{
						battleAttribute.chaseDistance = TutorialManager.instance.ChaseDis;
					}
					unit.IsTutorialHold = false;
				}
				else
				{
					nextState = E_MonsterState.IDLE;
				}
			}
			else if (unit.IsTutorialStun)
			{
				// For a stunned tutorial monster, HIT becomes STUN and DIE clears the stun flag;
				// every other request, BACKHOLD included, passes through unchanged.
				if (TutorialManager.instance.GetSuccessCheck() && nextState.Equals(E_MonsterState.BACKHOLD))
				{

				}
				else if (nextState.Equals(E_MonsterState.DIE))
				{
					if (battleAttribute.chaseDistance.Equals(0))
					{
						battleAttribute.chaseDistance = TutorialManager.instance.ChaseDis;
					}
					unit.IsTutorialStun = false;
				}
				else if (nextState.Equals(E_MonsterState.HIT))
				{
					nextState = E_MonsterState.STUN;
				}

				// For any request other than DIE, the attribute keyed 10000 is added and
				// TutorialStun(true) is called. The ContainsKey check stops repeated state changes
				// from adding it again.
				if (!nextState.Equals(E_MonsterState.DIE))
				{
					if (!unit.unitData.m_SkillAttribute.ContainsKey(10000))
					{
						unit.unitData.AddStateAttribute(unit.unitData, 3109, 10000, 9999, 0.0f);
						unit.TutorialStun(true);
					}
				}
			}
			else if (nextState.Equals(E_MonsterState.DIE))
			{
				// A tutorial monster that is neither held nor stunned gets only the death
				// handling: the zero chaseDistance restore and clearing the stun flag.
				if (battleAttribute.chaseDistance.Equals(0))
				{
					battleAttribute.chaseDistance = TutorialManager.instance.ChaseDis;
				}
				unit.IsTutorialStun = false;
			}
		}

		// The base ChangeState body is empty, so the guards below decide everything.
		base.ChangeState(nextState);

		// Asking for the current state does nothing, so ActivateState does not re-run.
		if (nextState == curState)
			return;
		if (nextState == E_MonsterState.NONE)
			return;
		// FREEZE and the stun or knock states exclude each other. A frozen monster ignores STUN
		// and knock requests, and a stunned or knocked monster cannot be frozen until it leaves
		// that state.
		if (curState == E_MonsterState.FREEZE)
		{
			if (nextState == E_MonsterState.STUN || nextState == E_MonsterState.KNOCKOUT || nextState == E_MonsterState.KNOCKFLOATAIR || nextState == E_MonsterState.KNOCKDOWN)
			{
				return;
			}
		}

		if (nextState == E_MonsterState.FREEZE)
		{
			if (curState == E_MonsterState.STUN || curState == E_MonsterState.KNOCKOUT || curState == E_MonsterState.KNOCKFLOATAIR || curState == E_MonsterState.KNOCKDOWN)
			{
				return;
			}
		}

		// States that are not registered are dropped here. This is how bosses, escape monsters and
		// towers refuse reactions their set lacks, such as KNOCKDOWN.
		if (!dic_State.ContainsKey(nextState))
			return;

		// The old component is deactivated before the new one is activated, and preState records
		// the state being left.
		dic_State[curState].DeactivateState();
		preState = curState;
		curState = nextState;
		dic_State[curState].ActivateState();
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);
		// The current state handles the hit, so each state decides its own reaction.
		dic_State[curState].StateHit(hitData);
	}

	/// <summary>
	/// 카메라셰이크.
	/// </summary>
	/// <param name="power">Power.</param>
	public void ShakeCamera(float power)
	{
		// A power of 0 means the default, which becomes 0.25. Both camera managers receive the
		// same arguments; GetUseFreeCamera picks which one shakes.
		if (power == 0)
			power = 0.25f;

		if (GlobalUtil.GetUseFreeCamera())
		{
			MainCameraManager.instance.OnShake(0xA, power, false);            
		}
		else
		{ 
			CameraManager.instance.OnShake(0xA, power, false);            
		}
	}

	public void Destroy()
	{
		// Destroys every state component that RegisterState added. The call inside takes an
		// argument, so it resolves to Unity's Object.Destroy and not to this method.
		var iter = dic_State.GetEnumerator();
		while (iter.MoveNext())
		{
			Destroy(iter.Current.Value);
		}
	}

	private void RegisterState()
	{
		// The monster type is checked first. Only types other than BOSS, ESCAPE and TOWER look at
		// attackType, and an attackType that is neither Long nor Short registers no states.
		if (battleAttribute.monsterType == MonsterType.BOSS)
		{
			RegisterBossMonsterState();
		}
		else if (battleAttribute.monsterType == MonsterType.ESCAPE)
		{
			RegisterEscapeMonsterState();
		}
        else if (battleAttribute.monsterType == MonsterType.TOWER)
        {
            RegisterTowerMonster();
        }
        else
		{
			switch (battleAttribute.attackType)
			{
				case E_Monster_Attack_Type.Long:
					{
						RegisterLongStateMonster();
					}
					break;

				case E_Monster_Attack_Type.Short:
					{
						RegisterShortStateMonster();
					}
					break;
			}
		}
	}

	/// <summary>
	/// 원거리 몬스터 State 등록.
	/// </summary>
	void RegisterLongStateMonster()
	{
		// Long and short monsters register the same sixteen states. Both skill keys use
		// MonsterState_GSkill but get separate component instances.
		dic_State.Add(E_MonsterState.IDLE, gameObject.AddComponent<MonsterState_BattleIdle>());
		dic_State.Add(E_MonsterState.HIT, gameObject.AddComponent<MonsterState_Hit>());
		dic_State.Add(E_MonsterState.HIT_NOMOTION, gameObject.AddComponent<MonsterState_Hit_Nomotion>());
		dic_State.Add(E_MonsterState.CHASE, gameObject.AddComponent<MonsterState_Chase>());
		dic_State.Add(E_MonsterState.DIE, gameObject.AddComponent<MonsterState_Die>());
		dic_State.Add(E_MonsterState.BATTLE_ATTACK, gameObject.AddComponent<MonsterState_Attack>());
		dic_State.Add(E_MonsterState.KNOCKDOWN, gameObject.AddComponent<MonsterState_KnockDown>());
		dic_State.Add(E_MonsterState.KNOCKOUT, gameObject.AddComponent<MonsterState_KnockOut>());
		dic_State.Add(E_MonsterState.BACKHOLD, gameObject.AddComponent<MonsterState_BackHold>());
		dic_State.Add(E_MonsterState.BATTLE_SHORT_SKILL, gameObject.AddComponent<MonsterState_GSkill>());
		dic_State.Add(E_MonsterState.BATTLE_LONG_SKILL, gameObject.AddComponent<MonsterState_GSkill>());
		dic_State.Add(E_MonsterState.STUN, gameObject.AddComponent<MonsterState_Stun>());
		dic_State.Add(E_MonsterState.KNOCKFLOATAIR, gameObject.AddComponent<MonsterState_KnockFloatair>());
		dic_State.Add(E_MonsterState.PULLED, gameObject.AddComponent<MonsterState_Pulled>());
		dic_State.Add(E_MonsterState.APPEAR, gameObject.AddComponent<MonsterState_Appear>());
		dic_State.Add(E_MonsterState.FREEZE, gameObject.AddComponent<MonsterState_Freeze>());

	}

	/// <summary>
	/// 근거리 몬스터 State 등록.
	/// </summary>
	void RegisterShortStateMonster()
	{
		dic_State.Add(E_MonsterState.IDLE, gameObject.AddComponent<MonsterState_BattleIdle>());
		dic_State.Add(E_MonsterState.HIT, gameObject.AddComponent<MonsterState_Hit>());
		dic_State.Add(E_MonsterState.HIT_NOMOTION, gameObject.AddComponent<MonsterState_Hit_Nomotion>());
		dic_State.Add(E_MonsterState.CHASE, gameObject.AddComponent<MonsterState_Chase>());
		dic_State.Add(E_MonsterState.DIE, gameObject.AddComponent<MonsterState_Die>());
		dic_State.Add(E_MonsterState.BATTLE_ATTACK, gameObject.AddComponent<MonsterState_Attack>());
		dic_State.Add(E_MonsterState.KNOCKDOWN, gameObject.AddComponent<MonsterState_KnockDown>());
		dic_State.Add(E_MonsterState.KNOCKOUT, gameObject.AddComponent<MonsterState_KnockOut>());
		dic_State.Add(E_MonsterState.BACKHOLD, gameObject.AddComponent<MonsterState_BackHold>());
		dic_State.Add(E_MonsterState.BATTLE_SHORT_SKILL, gameObject.AddComponent<MonsterState_GSkill>());
		dic_State.Add(E_MonsterState.BATTLE_LONG_SKILL, gameObject.AddComponent<MonsterState_GSkill>());
		dic_State.Add(E_MonsterState.STUN, gameObject.AddComponent<MonsterState_Stun>());
		dic_State.Add(E_MonsterState.KNOCKFLOATAIR, gameObject.AddComponent<MonsterState_KnockFloatair>());
		dic_State.Add(E_MonsterState.PULLED, gameObject.AddComponent<MonsterState_Pulled>());
		dic_State.Add(E_MonsterState.APPEAR, gameObject.AddComponent<MonsterState_Appear>());
		dic_State.Add(E_MonsterState.FREEZE, gameObject.AddComponent<MonsterState_Freeze>());
	}

	/// <summary>
	/// 보스 몬스터 stat 등록.
	/// </summary>
	void RegisterBossMonsterState()
	{
		// Bosses register nine states, with dedicated short and long skill components and no
		// knock, pull, freeze or no-motion hit states, so ChangeState drops those requests.
		dic_State.Add(E_MonsterState.IDLE, gameObject.AddComponent<MonsterState_BattleIdle>());
		dic_State.Add(E_MonsterState.HIT, gameObject.AddComponent<MonsterState_Hit>());
		dic_State.Add(E_MonsterState.CHASE, gameObject.AddComponent<MonsterState_Chase>());
		dic_State.Add(E_MonsterState.DIE, gameObject.AddComponent<MonsterState_Die>());
		dic_State.Add(E_MonsterState.BATTLE_ATTACK, gameObject.AddComponent<MonsterState_Attack>());
		dic_State.Add(E_MonsterState.BATTLE_SHORT_SKILL, gameObject.AddComponent<MonsterState_ShortSkill>());
		dic_State.Add(E_MonsterState.BATTLE_LONG_SKILL, gameObject.AddComponent<MonsterState_LongSkill>());
		dic_State.Add(E_MonsterState.STUN, gameObject.AddComponent<MonsterState_Stun>());
		dic_State.Add(E_MonsterState.APPEAR, gameObject.AddComponent<MonsterState_Appear>());
	}

	/// <summary>
	/// 도망형 몬스터 stat 등록.
	/// </summary>
	void RegisterEscapeMonsterState()
	{
		// Escape monsters use their own idle and chase components and register five states, so no
		// attack, skill or APPEAR state can be entered.
		dic_State.Add(E_MonsterState.IDLE, gameObject.AddComponent<MonsterState_EscapeIdle>());
		dic_State.Add(E_MonsterState.HIT, gameObject.AddComponent<MonsterState_Hit>());
		dic_State.Add(E_MonsterState.CHASE, gameObject.AddComponent<MonsterState_EscapeChase>());
		dic_State.Add(E_MonsterState.DIE, gameObject.AddComponent<MonsterState_Die>());
		dic_State.Add(E_MonsterState.STUN, gameObject.AddComponent<MonsterState_Stun>());
	}

    void RegisterTowerMonster()
    {
        // Towers register only IDLE, BATTLE_ATTACK and DIE, so requests for HIT or STUN are
        // dropped.
        dic_State.Add(E_MonsterState.IDLE, gameObject.AddComponent<MonsterState_TowerIdle>());
        dic_State.Add(E_MonsterState.BATTLE_ATTACK, gameObject.AddComponent<MonsterState_TowerAttack>());
        dic_State.Add(E_MonsterState.DIE, gameObject.AddComponent<MonsterState_Die>());

    }

    public void NormalAttack(float angle)
	{
		// An angle of 0 means the default, which becomes 180. Long attackers go through
		// LongAttack, and every other attack type uses the melee path.
		if (angle == 0)
			angle = 180.0f;

		if (battleAttribute.attackType == E_Monster_Attack_Type.Long)
		{
			LongAttack(angle);
		}
		else
		{
			ShortAttack(angle);
		}
	}

	/// <summary>
	/// 근거리 공격.
	/// </summary>
	public void ShortAttack(float angle)
	{
		// A dying monster deals no melee damage.
		if (curState == E_MonsterState.DIE || curState == E_MonsterState.DIE2)
			return;

		// One Hit_Data is reused for every target. SendMessage delivers synchronously, so
		// overwriting obj for the next target is harmless.
		GameObject[] obj = unit.weaponArea.GetTargets(angle);
		Hit_Data hitData = new Hit_Data(unit.unitData, null, 0, false);

        // A tower tags its hits with its first skill ID, but only when the skill table has that
        // ID; otherwise the constructor's value is kept.
        if (battleAttribute.monsterType == MonsterType.TOWER)
        {
            var data_skill = TableManager.instance.tableDataSkillInfo.GetData(unit.unitData.skill_ID[0]);

            if (data_skill != null)
            {
                hitData.skill_id = unit.unitData.skill_ID[0];
            }
        }

		for (int i = 0; i < obj.Length; ++i)
		{
			hitData.obj = obj[i];
			hitData.isKnock = 0;
			if (hitData.isKnock == 0)
				obj[i].SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
			else
				obj[i].SendMessage("KnockDownHit", hitData, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SummonMonsterSpawn(int _index, int _count)
	{
		// Passes this monster's controller to StageManager as the summoner.
		StageManager.instance.SummonMonster(_index, _count, unit);
	}

	public void AniMonsetSkill_ShortAttack(float angle)
	{
		// Uses skill slot 0. An empty list or a cleared ID (0) stops here.
		if (unit.m_MySkillList.Count == 0)
			return;

		if (unit.m_MySkillList[0].skill_id == 0)
			return;

		int id = 0;

		id = unit.m_MySkillList[0].skill_id;

		TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(id);

		// SummonMaxCount is a running total clamped to summoncountMax, which trims this use's
		// count. Example: summoncount 3, max 5 and total 4 give a total of 7, so summonCount = 3 -
		// (7 - 5) = 1 and the total is set to 5; the next use summons 0.
		int summonCount = unit.m_MySkillList[0].summoncount;
		unit.SummonMaxCount += unit.m_MySkillList[0].summoncount;
		if (unit.SummonMaxCount > unit.m_MySkillList[0].summoncountMax)
		{
			summonCount = unit.m_MySkillList[0].summoncount - (unit.SummonMaxCount - unit.m_MySkillList[0].summoncountMax);
			unit.SummonMaxCount = unit.m_MySkillList[0].summoncountMax;
		}
		// Type names are lowercased before comparison. A summon-once skill clears the slot's
		// skill_id, so the guard above blocks later uses; a repeating summon keeps it.
		if (skill.type.ToLower().CompareTo("monster_summononce") == 0)
		{
			SummonMonsterSpawn(unit.m_MySkillList[0].summonindex, summonCount);
			unit.m_MySkillList[0].skill_id = 0;
		}
		else if (skill.type.ToLower().CompareTo("monster_summonrepeat") == 0)
		{
			SummonMonsterSpawn(unit.m_MySkillList[0].summonindex, summonCount);
		}
		else
		{
			// Other skill types run the SkillObject under a SkillEffectParent child named by the
			// skill ID.
			var skillParent = transform.Find("SkillEffectParent");

			var skillObject = skillParent.Find(id.ToString());

			var skillComponent = skillObject.GetComponentInChildren<SkillObject>();

			if (skillComponent != null)
			{
				skillComponent.MonOneAttack(angle);
			}
		}

	}
	public void AniMonsetSkill_LongAttack(float angle)
	{
		// Same flow on skill slot 1. The skill's first effect entry then decides where the
		// SkillObject is looked up.
		if (unit.m_MySkillList.Count == 0)
			return;

		if (unit.m_MySkillList[1].skill_id == 0)
			return;

		int id = 0;

		id = unit.m_MySkillList[1].skill_id;

		TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(id);
        TableDataBaseInfoSkillEffect skillEffectInfo = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[0]);

        // unit.SummonMaxCount is the same running total that slot 0 uses, so both slots draw on
        // it, each clamped to its own summoncountMax.
        int summonCount = unit.m_MySkillList[1].summoncount;
		unit.SummonMaxCount += unit.m_MySkillList[1].summoncount;
		if (unit.SummonMaxCount > unit.m_MySkillList[1].summoncountMax)
		{
			summonCount = unit.m_MySkillList[1].summoncount - (unit.SummonMaxCount - unit.m_MySkillList[1].summoncountMax);
			unit.SummonMaxCount = unit.m_MySkillList[1].summoncountMax;
		}
		if (skill.type.ToLower().CompareTo("monster_summononce") == 0)
		{
			SummonMonsterSpawn(unit.m_MySkillList[1].summonindex, summonCount);
			unit.m_MySkillList[1].skill_id = 0;
		}
		else if (skill.type.ToLower().CompareTo("monster_summonrepeat") == 0)
		{
			SummonMonsterSpawn(unit.m_MySkillList[1].summonindex, summonCount);
		}

        // Unlike slot 0, summon types still continue to the effect below. Body-following effects
        // sit under this monster's SkillEffectParent, and a targetaction skill sets
        // ChangeIsMove(false), pairing with StartSkill, which sets it to true for that type.
        if(skillEffectInfo.body_follow)
        {
            var skillParent = transform.Find("SkillEffectParent");
            var skillObject = skillParent.Find(id.ToString());
            
            if (skillObject != null)
            {
                var skillComponent = skillObject.GetComponentInChildren<SkillObject>();

                if (skillComponent != null)
                {
                    skillComponent.MonOneAttack(angle);

                    if (skill.type.ToLower().CompareTo("monster_targetaction") == 0)
                    {
                        dic_State[curState].ChangeIsMove(false);
                    }
                }
            }
        }
        else
        {
            // Other effects sit under the skill manager's object. The montser_targetaoe type moves
            // to the target and plays as a continuous attack; all other types do a single
            // MonOneAttack.
            var skillObject = unit.unitData.m_skillmanager.m_SkillObject.transform.Find(id.ToString());
            if (skillObject != null)
            {
                var skillComponent = skillObject.GetComponentInChildren<SkillObject>();

                if (skillComponent != null)
                {
                    if (skill.type.ToLower().CompareTo("montser_targetaoe") == 0)
                    {
                        skillObject.position = unit.target.transform.position;                        
                        skillComponent.PlayContinuousAttack();
                        skillObject.gameObject.SetActive(true);
                    }
                    else
                    {
                        skillComponent.MonOneAttack(angle);
                    }
                }
            }
        }
    }

	/// <summary>
	/// 원거리 공격.
	/// </summary>
	public void LongAttack(float angle)
	{
		if (battleAttribute.attackType != E_Monster_Attack_Type.Long)
			return;


        // A tower uses its skill's second effect entry. The effect is fetched by the last segment
        // of prefab_path and spawned at the target. Example: "Effects/Tower/Shot" gives "Shot".
        if (battleAttribute.monsterType == MonsterType.TOWER)
        {
            TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(unit.unitData.skill_ID[0]);
            if (skill != null)
            {
                int index = 1;
                TableDataBaseInfoSkillEffect SkillEffectInfo = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[index]);
                string[] pathParts = SkillEffectInfo.prefab_path.Split(new char[] { '/' });
                GameObject _effect = EffectManager.instance.Fetch(pathParts[pathParts.Length - 1], unit.target.transform.position, transform.rotation, true);
                if (null != _effect)
                {
                    TowerProjectile towerProjectile = _effect.GetComponent<TowerProjectile>();
                    if (towerProjectile == null)
                    {
                        towerProjectile = _effect.AddComponent<TowerProjectile>();
                    }
                    Vector3 projectileDirection = unit.target.transform.position - transform.position;

                    // A target at or beyond half of targetAngle from forward gets a projectile
                    // fired straight ahead. Otherwise the projectile aims at the target and the
                    // tower turns to face it. Example: targetAngle 60 with the target 40 degrees
                    // off gives 40 >= 30, so it fires forward.
                    float tempAngle = Vector3.Angle(projectileDirection, transform.forward);
                    if (tempAngle >= towerProjectile.targetAngle * 0.5f)
                    {
                        projectileDirection = transform.forward;
                    }
                    else
                    {
                        projectileDirection = projectileDirection.normalized;
                        transform.LookAt(unit.target.transform.position, Vector3.up);
                    }

                    Hit_Data _hitData = new Hit_Data(unit.unitData, unit.target, unit.unitData.skill_ID[0], false);
                    towerProjectile.Activate(_hitData, projectileDirection);
                }
            }
                
        }
        else
        {
            // Other monsters turn toward the target first and spawn projectilePrefab at
            // weaponTransform. The angle test below is therefore measured after that turn.
            transform.LookAt(unit.target.transform, transform.up);

            GameObject obj = GameObject.Instantiate(battleAttribute.projectilePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.position = battleAttribute.weaponTransform.position;
            obj.transform.rotation = transform.rotation;

            Projectile projectile = obj.GetComponent<Projectile>();
            // If the prefab has no Projectile, the spawned object is left as it is and nothing is
            // fired.
            if (projectile == null)
                return;

            

            Vector3 projectileDirection = unit.target.transform.position - transform.position;

            float tempAngle = Vector3.Angle(projectileDirection, transform.forward);
            if (tempAngle >= projectile.targetAngle * 0.5f)
            {
                projectileDirection = transform.forward;
            }
            else
            {
                projectileDirection = projectileDirection.normalized;
                transform.LookAt(unit.target.transform.position, Vector3.up);
            }

            Hit_Data hitData = new Hit_Data(unit.unitData, unit.target, 0, false);

            projectile.Activate(hitData, projectileDirection);
            
        }
    }

    public void StartSkill(int num)
	{
		int id = 0;
		// Only a skill state starts a skill: BATTLE_SHORT_SKILL reads slot 0 and BATTLE_LONG_SKILL
		// slot 1. In any other state, or with a cleared ID, nothing happens.
		if (curState == E_MonsterState.BATTLE_SHORT_SKILL)
		{
			id = unit.m_MySkillList[0].skill_id;
		}
		else if (curState == E_MonsterState.BATTLE_LONG_SKILL)
		{
			id = unit.m_MySkillList[1].skill_id;
		}
		else
			return;

		if (id == 0)
			return;

		unit.unitData.currentUseSkillID = id;

        
        GameObject skillObj = unit.unitData.FetchPrefab(id, 2);
        // A fetched skill object that is still active in the hierarchy is left alone, so a running
        // skill is not started twice.
        if (skillObj == null || skillObj.activeInHierarchy)
			return;

		SkillObject skillComponent = skillObj.GetComponent<SkillObject>();
		if (skillComponent != null)
		{
			skillComponent.SetData(id);
			skillComponent.Activate(unit.unitData);
			skillComponent.SetData(transform.forward);
		}



		TableDataSkillInfo skillInfo = TableManager.instance.tableDataSkillInfo.GetData(id);

        // level
        TableDataSkillLevelUp<int> data_skillLevel = TableManager.instance.tableSkillLevelUp.GetData(id, 1);
        // Level 1 data is tried first, then level 0. If both are missing, only a warning is
        // logged.
        if (data_skillLevel == null)
        {
            data_skillLevel = TableManager.instance.tableSkillLevelUp.GetData(id, 0);
            if (data_skillLevel == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("[MonsterStateManager : LongAttack] Not Found Skill Data. ID {0}", id));
            }
        }

        //중복 사용 방지.
        bool _useMyEffect = true;
        bool _useDupeCheck = true;        

        // The skill type, compared ignoring case, adds extra behaviour. A projectile fires only
        // when its level range is above 0; targetaoe turns off both SetActiveSkill flags; a guided
        // missile locks onto the target; passaction fires the slot's attack at 360 degrees and
        // lets the state move; targetaction only lets it move.
        if (skillInfo != null)
		{
			if (skillInfo.type.Equals("monster_projectile", System.StringComparison.OrdinalIgnoreCase))
			{
                float range = data_skillLevel.range;
                if (range > 0f)
                {
                    skillComponent.MonSkillProjectile(skillObj);
                }
            }
			else if (skillInfo.type.Equals("montser_targetaoe", System.StringComparison.OrdinalIgnoreCase))
			{
                _useMyEffect = false;
                _useDupeCheck = false;
            }
			else if (skillInfo.type.Equals("monster_guidedmissile", System.StringComparison.OrdinalIgnoreCase))
			{
				skillComponent.MonSkill_Target(unit.target.transform, transform);
			}
			else if (skillInfo.type.Equals("monster_passaction", System.StringComparison.OrdinalIgnoreCase))
			{
				if (curState == E_MonsterState.BATTLE_SHORT_SKILL)
				{
					AniMonsetSkill_ShortAttack(360);
				}
				else if (curState == E_MonsterState.BATTLE_LONG_SKILL)
				{
					AniMonsetSkill_LongAttack(360);
				}


				dic_State[curState].ChangeIsMove(true);
			}
			else if (skillInfo.type.Equals("monster_targetaction", System.StringComparison.OrdinalIgnoreCase))
			{
				dic_State[curState].ChangeIsMove(true);
			}
		}
        // Runs for every skill type, unknown ones included, at the SkillEffectParent transform.
        unit.unitData.SetActiveSkill(id, SkillEffectT.position, SkillEffectT.rotation, _useMyEffect, _useDupeCheck);

        // In a tutorial, an escaping monster stops tutorial monster attacks, and every started
        // skill shows an alarm effect at the target.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() && unit != null)
		{
			if (unit.IsTutorialEscape)
			{
				TutorialManager.instance.MonsterAttackStop(true);
			}

            EffectManager.instance.Fetch(EffectType.TUTORIAL_BOSS_ALARM, unit.target.transform.position, Quaternion.identity, true);
        }
	}

	public void AniEventAttackEffect()
	{
		// Fetch can return null, so the rotation is copied only when an effect was spawned.
		GameObject _effect = EffectManager.instance.Fetch(EffectType.YACHA_SKILL_01, effectT.position, Quaternion.identity, true);

		if (null != _effect)
		{
			_effect.transform.rotation = transform.rotation;
		}
	}

	public void AniEventMon_ShortSkillEffect(int num)
	{
		int id = 0;
		// The wave effect spawns only while skill slot 0 still holds a skill.
		id = unit.m_MySkillList[0].skill_id;

		if (id == 0)
			return;

		GameObject _effect = EffectManager.instance.Fetch(EffectType.YACHA_SKILL_WAVE, effectT.position, Quaternion.identity, true);	  

	}

	public void AniEventLongSkillEffect()
	{
		Vector3 originAngle = transform.rotation.eulerAngles;

		float cache = originAngle.y;
		// Three ground effects fan around the heading. rotateCount starts at -90 and gains 45
		// before each, giving yaw offsets of -45, 0 and +45. A failed fetch skips its step, which
		// shifts later effects, and each spawned effect needs a YachaSkillA.
		float rotateCount = -90;

		for (int i = 0; i < 3; ++i)
		{
			GameObject _effect = EffectManager.instance.Fetch(EffectType.YACHA_SKILL_GROUND, effectT.position, Quaternion.identity, true);

			if (null != _effect)
			{
				rotateCount += 45.0f;
				originAngle.y = cache + rotateCount;

				_effect.transform.rotation = Quaternion.Euler(originAngle);

				YachaSkillA projectile = _effect.GetComponentInChildren<YachaSkillA>();

				projectile.Activate(unit.unitData);
			}
		}
	}

	public void AniEventSound(EffectType type)
	{
		// Three effect types map to boss sounds; any other type plays nothing.
		switch (type)
		{
			case EffectType.YACHA_SKILL_01:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.BOSS_ATTACK));
				break;
			case EffectType.YACHA_SKILL_GROUND:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.BOSS_SKILL1));
				break;
			case EffectType.YACHA_SKILL_WAVE:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.BOSS_SKILL2));
				break;
		}
	}
    public void AniEventMonSound(string _name)
    {
        SoundManager.instance.PlaySFX(SoundManager.instance.Load(_name), 0);
    }

    public void AniEventMonSoundGroup(string groupdName)
    {
        // The clip is chosen from a named sound group, not by clip name.
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup(groupdName), 0);
    }

    public void AniEventTowerShortAttackEffect()
    {
        // Only towers whose first skill type is exactly "tower_attack_short" (case-sensitive)
        // spawn the effect. It is named by the last path segment of the first effect entry and
        // placed at the unit's position.
        if (battleAttribute.monsterType == MonsterType.TOWER)
        {
            TableDataSkillInfo skill = TableManager.instance.tableDataSkillInfo.GetData(unit.unitData.skill_ID[0]);

            if (skill != null && skill.type == "tower_attack_short")
            {
                int index = 0;
                TableDataBaseInfoSkillEffect SkillEffectInfo = TableManager.instance.tableDataInfoSkillEffect.GetData(skill.prefabs[index]);
                string[] pathParts = SkillEffectInfo.prefab_path.Split(new char[] { '/' });
                EffectManager.instance.Fetch(pathParts[pathParts.Length - 1], unit.transform.position, transform.rotation, true);
            }
        }
    }
}
