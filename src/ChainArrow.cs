using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flying arrow that starts the chain. When it hits a target it spawns the first
/// ChainArrow_Chain segment and then releases itself.
/// </summary>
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
		base.transform.Translate(base.transform.forward * moveSpeed * Time.deltaTime, Space.World);
		base.Update();
	}

	public override void Fire(int _skill_grade = 0)
	{
		// The arrow expires after 5 seconds if it hits nothing.
		aliveTime = 5f;
	}

	public override void OnEnter(GameObject object_)
	{
		if (!base.enabled)
		{
			return;
		}
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
		Hit_Data hit_Data = new Hit_Data(unitData, base.gameObject, table_data_skill_info.reference_id);
		// The last two digits of the skill id give the grade within a three-step band. For
		// example, id 1205 gives 5, and 5 - 3 = 2.
		int num = table_data_skill_info.reference_id % 100;
		int num2 = (num - 1) / 3 * 3;
		int value = 0;
		num -= num2;
		// Every grade currently allows the same 5 chain hops.
		switch (num)
		{
		case 1:
			value = 5;
			break;
		case 2:
			value = 5;
			break;
		case 3:
			value = 5;
			break;
		}
		// The branch for targets tagged "Player" mirrors this one. Both release the arrow without
		// a hit when the target is already dead.
		if (object_.tag == "Enemy")
		{
			MonsterStateManager componentInParent = object_.GetComponentInParent<MonsterStateManager>();
			if (componentInParent != null)
			{
				if (componentInParent.curState == E_MonsterState.DIE)
				{
					Release();
					return;
				}
			}
			else
			{
				PC_StateManager componentInParent2 = object_.GetComponentInParent<PC_StateManager>();
				if (componentInParent2 == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", object_.name);
				}
				else if (componentInParent2.state == E_PC_State.DIE)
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
			EffectType type = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1;
			switch (num)
			{
			case 1:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
				break;
			case 2:
				type = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_2;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
				break;
			case 3:
				type = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_3;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
				break;
			}
			float num3 = Vector3.Distance(object_.transform.position, base.transform.position);
			Vector3 vector = object_.transform.position - base.transform.position;
			// The chain effect sits halfway between the arrow and the target, faces the target,
			// and is stretched on z to the distance, so a distance of 4 gives a z scale of 4.
			GameObject gameObject = EffectManager.instance.Fetch(type, vector * 0.5f + base.transform.position, Quaternion.LookRotation(vector));
			if (null != gameObject)
			{
				gameObject.transform.localScale = new Vector3(1f, 1f, num3);
				ChainArrow_Chain componentInChildren = gameObject.transform.GetComponent<ChainArrow_Chain>();
				if (componentInChildren != null)
				{
					componentInChildren.Activate(unitData);
					componentInChildren.SetData(base.transform.forward);
					componentInChildren.SetSkillInfo(table_data_skill_info.reference_id);
					componentInChildren.SetCommonSkillData(table_data_skill_level_up.range, "Enemy");
					componentInChildren.Fire(num);
					List<GameObject> list = new List<GameObject>();
					// The first target is recorded so the next segment does not chain straight
					// back to it.
					list.Add(object_);
					componentInChildren.AddAttackedMonster(list, value);
				}
			}
		}
		else
		{
			PC_StateManager componentInParent3 = object_.GetComponentInParent<PC_StateManager>();
			if (componentInParent3 == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", object_.name);
			}
			else if (componentInParent3.state == E_PC_State.DIE)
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
			EffectType type2 = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1;
			switch (num)
			{
			case 1:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
				break;
			case 2:
				type2 = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_2;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
				break;
			case 3:
				type2 = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_3;
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
				break;
			}
			float num4 = Vector3.Distance(object_.transform.position, base.transform.position);
			Vector3 vector2 = object_.transform.position - base.transform.position;
			GameObject gameObject2 = EffectManager.instance.Fetch(type2, vector2 * 0.5f + base.transform.position, Quaternion.LookRotation(vector2));
			if (null != gameObject2)
			{
				gameObject2.transform.localScale = new Vector3(1f, 1f, num4);
				ChainArrow_Chain componentInChildren2 = gameObject2.transform.GetComponent<ChainArrow_Chain>();
				if (componentInChildren2 != null)
				{
					componentInChildren2.Activate(unitData);
					componentInChildren2.SetData(base.transform.forward);
					componentInChildren2.SetSkillInfo(table_data_skill_info.reference_id);
					componentInChildren2.SetCommonSkillData(table_data_skill_level_up.range, "Enemy");
					componentInChildren2.Fire(num);
					List<GameObject> list2 = new List<GameObject>();
					list2.Add(object_);
					componentInChildren2.AddAttackedMonster(list2, value);
				}
			}
		}
		Release();
	}
}
