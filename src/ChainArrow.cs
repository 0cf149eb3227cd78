/*
 * A travelling chain arrow that hits the first unit it touches and then starts a chain. OnEnter
 * sends a skill hit to that unit, plays a sound for the grade, and spawns a ChainArrow_Chain
 * effect stretched from the arrow to the target. The chain is seeded with the struck unit as
 * already attacked and with a hop budget, and it hops to further targets. The arrow releases
 * itself after each contact, whether or not the chain could be made.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChainArrow : ArcherProjectile
{
	protected override void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	protected override void Update()
	{
		// The arrow moves along its own forward axis in world space, then the base class runs its
		// per-frame logic.
		base.transform.Translate(base.transform.forward * moveSpeed * Time.deltaTime, Space.World);
		base.Update();
	}

	public override void Fire(int _skill_grade = 0)
	{
		// Only the lifetime is set here, and the grade argument is ignored.
		aliveTime = 5f;
	}

	public override void OnEnter(GameObject object_)
	{
		// The enabled check makes the arrow do nothing on contact when Awake has turned it off on
		// the world map.
		if (!base.enabled)
		{
			return;
		}
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
		Hit_Data hit_Data = new Hit_Data(unitData, base.gameObject, table_data_skill_info.reference_id);
		// The last two digits of the skill id give a raw grade, which is folded into the range 1
		// to 3. For example, id 1205 gives 5, then bandStart = 4/3*3 = 3, so the grade is 2. Id
		// 1207 gives 7, then bandStart 6, so the grade is 1. Id 1200 gives 0 and matches no case.
		int grade = table_data_skill_info.reference_id % 100;
		int bandStart = (grade - 1) / 3 * 3;
		int remainedAttackCount = 0;
		grade -= bandStart;
		// Every matched grade gives the chain 5 hops. An unmatched grade leaves 0 hops.
		switch (grade)
		{
		case 1:
			remainedAttackCount = 5;
			break;
		case 2:
			remainedAttackCount = 5;
			break;
		case 3:
			remainedAttackCount = 5;
			break;
		}
		// The else branch handles every tag other than "Enemy", such as "Player", treating the
		// target as a player. In both branches the spawned chain still aims at "Enemy".
		if (object_.tag == "Enemy")
		{
			MonsterStateManager monsterState = object_.GetComponentInParent<MonsterStateManager>();
			if (monsterState != null)
			{
				if (monsterState.curState == E_MonsterState.DIE)
				{
					Release();
					return;
				}
			}
			else
			{
				PC_StateManager pcState = object_.GetComponentInParent<PC_StateManager>();
				if (pcState == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", object_.name);
				}
				else if (pcState.state == E_PC_State.DIE)
				{
					Release();
					return;
				}
			}
			if (object_.transform.name == "BodyCollider")
			{
				SkillHitSend(object_.transform.parent, hit_Data);
			}
			else
			{
				SkillHitSend(object_.transform, hit_Data);
			}
			EffectType chainType = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1;
			switch (grade)
			{
			case 1:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
				break;
			case 2:
				chainType = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_2;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
				break;
			case 3:
				chainType = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_3;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
				break;
			}
			float distance = Vector3.Distance(object_.transform.position, base.transform.position);
			Vector3 toTarget = object_.transform.position - base.transform.position;
			// The chain effect is centred halfway between the arrow and the target and faces the
			// target.
			GameObject chainEffect = EffectManager.instance.Fetch(chainType, toTarget * 0.5f + base.transform.position, Quaternion.LookRotation(toTarget));
			if (null != chainEffect)
			{
				// The z scale is set to the distance, which stretches the effect to span the gap.
				chainEffect.transform.localScale = new Vector3(1f, 1f, distance);
				ChainArrow_Chain chain = chainEffect.transform.GetComponent<ChainArrow_Chain>();
				if (chain != null)
				{
					chain.Activate(unitData);
					chain.SetData(base.transform.forward);
					chain.SetSkillInfo(table_data_skill_info.reference_id);
					chain.SetCommonSkillData(table_data_skill_level_up.range, "Enemy");
					chain.Fire(grade);
					List<GameObject> attacked = new List<GameObject>();
					// Seeding the list with the struck unit stops the chain from hitting that unit
					// again.
					attacked.Add(object_);
					chain.AddAttackedMonster(attacked, remainedAttackCount);
				}
			}
		}
		else
		{
			PC_StateManager playerState = object_.GetComponentInParent<PC_StateManager>();
			if (playerState == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", object_.name);
			}
			else if (playerState.state == E_PC_State.DIE)
			{
				Release();
				return;
			}
			if (object_.transform.name == "BodyCollider")
			{
				SkillHitSend(object_.transform.parent, hit_Data);
			}
			else
			{
				SkillHitSend(object_.transform, hit_Data);
			}
			EffectType chainType = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1;
			switch (grade)
			{
			case 1:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
				break;
			case 2:
				chainType = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_2;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
				break;
			case 3:
				chainType = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_3;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
				break;
			}
			float distance = Vector3.Distance(object_.transform.position, base.transform.position);
			Vector3 toTarget = object_.transform.position - base.transform.position;
			GameObject chainEffect = EffectManager.instance.Fetch(chainType, toTarget * 0.5f + base.transform.position, Quaternion.LookRotation(toTarget));
			if (null != chainEffect)
			{
				chainEffect.transform.localScale = new Vector3(1f, 1f, distance);
				ChainArrow_Chain chain = chainEffect.transform.GetComponent<ChainArrow_Chain>();
				if (chain != null)
				{
					chain.Activate(unitData);
					chain.SetData(base.transform.forward);
					chain.SetSkillInfo(table_data_skill_info.reference_id);
					chain.SetCommonSkillData(table_data_skill_level_up.range, "Enemy");
					chain.Fire(grade);
					List<GameObject> attacked = new List<GameObject>();
					attacked.Add(object_);
					chain.AddAttackedMonster(attacked, remainedAttackCount);
				}
			}
		}
		// The arrow is released after every contact, including when the chain effect or component
		// could not be fetched.
		Release();
	}
}
