/*
 * Draws one link of a chain-arrow effect and applies queued hits one at a time. HitTargets hands
 * the segment a list of struck entries and a remaining hit count, and Fire starts its hit timer.
 * When the timer expires, Update applies the head entry through AttackHit, which removes that
 * entry and pushes the timer to float.MaxValue. If hits remain, Update spawns the next segment
 * toward the target just struck and passes it the same list with a decremented count. Each segment
 * therefore lands at most one hit, and the shared list is consumed from front to back along the
 * chain.
 */
using System.Collections.Generic;
using UnityEngine;
using MMO;

public class WorldMap_ChainArrow_Chain : ArcherProjectile
{
	private float attack_remained_time;

	private float attack_time = 0.5f;

	/// <summary>
	/// Counts the hits left in the chain, including this segment's own hit.
	/// </summary>
	private int remained_attack_count;

	private int curTargetType = -1;

	private int skill_grade;

	/// <summary>
	/// HitTargets replaces this by reference, so every segment in one chain works on the same list.
	/// </summary>
	private List<CSPACKET_SKILLSTRUCK> lst_hitTargets = new List<CSPACKET_SKILLSTRUCK>();

	protected override void Awake()
	{
		if (!GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	protected override void Update()
	{
		base.Update();
		// One hit after attack_time (0.5 s). Once a hit lands, AttackHit sets the timer so that
		// this segment does not fire again.
		attack_remained_time -= Time.deltaTime;
		if (attack_remained_time <= 0f)
		{
			// With no queued entries, the segment applies no hit and spawns nothing.
			if (lst_hitTargets.Count == 0)
			{
				return;
			}
			// If the target is not found, AttackHit leaves the entry and the expired timer in
			// place, so this block runs again on the next frame.
			AttackHit(lst_hitTargets[0]);
			switch (skill_grade)
			{
				case 1:
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
					break;
				case 2:
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
					break;
				case 3:
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
					break;
			}
			// With a count of 3, this segment hits and passes 2 on, the next hits and passes 1,
			// and the third hits, reaches 0 and stops: three hits in all.
			remained_attack_count--;
			if (remained_attack_count <= 0)
			{
				return;
			}

			if (target_transform == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "Not Found Target Object");
				return;
			}
			// target_transform now holds the object that was just struck, so the next link runs
			// from here to it, lifted 0.5 units.
			float chainDistance = Vector3.Distance(target_transform.position, base.transform.position);
			Vector3 toDirection = target_transform.position - base.transform.position;
			GameObject chainArrow = null;
			WorldMap_PC_Controller controller = unitData.GetComponent<WorldMap_PC_Controller>();
			if (controller == null)
			{
				chainArrow = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1, toDirection * 0.5f + base.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.LookRotation(toDirection), false);
			}
			else
			{
				chainArrow = controller.FetchEffect(EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1, toDirection * 0.5f + base.transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.LookRotation(toDirection), false);
			}
			if (chainArrow != null)
			{
				chainArrow.transform.localScale = new Vector3(1f, 1f, chainDistance);
				WorldMap_ChainArrow_Chain componentInChildren = chainArrow.transform.GetComponent<WorldMap_ChainArrow_Chain>();
				if (componentInChildren != null)
				{
					componentInChildren.Activate(unitData);
					componentInChildren.SetData(base.transform.forward);
					componentInChildren.SetSkillInfo(table_data_skill_info.reference_id);
					componentInChildren.SetCommonSkillData(table_data_skill_level_up.range);
					componentInChildren.Fire(skill_grade);
					componentInChildren.HitTargets(lst_hitTargets, remained_attack_count);
				}
			}
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		// The timer restarts at attack_time, and the segment lives for one second.
		attack_remained_time = attack_time;
		aliveTime = 1f;
		skill_grade = _skill_grade;
	}

	public void HitTargets(List<CSPACKET_SKILLSTRUCK> targets, int _remained)
	{
		lst_hitTargets = targets;
		// An empty list returns early, leaving the remaining count and target type unchanged.
		if (lst_hitTargets.Count == 0)
		{
			return;
		}
		remained_attack_count = _remained;

		curTargetType = -1;
		// The type comes from the head entry, and each new segment recomputes it for its own head.
		curTargetType = WorldMap_FieldManager.instance.GetObjectIDType(lst_hitTargets[0].objectID);
	}

	private void AttackHit(CSPACKET_SKILLSTRUCK struck)
	{
		// The head entry is the struck argument that Update passed in.
		target_transform = WorldMap_FieldManager.instance.GetTarget(lst_hitTargets[0].objectID, curTargetType);

		if (target_transform == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "Target Hit Fail. Not Found Target Object");
			return;
		}

		lst_hitTargets.RemoveAt(0);
		// float.MaxValue stops the timer from expiring again, so this segment never hits twice.
		attack_remained_time = float.MaxValue;
		if (curTargetType == 0)
		{
			WorldMap_PC_Controller componentLocal = target_transform.GetComponent<WorldMap_PC_Controller>();
			if (null == componentLocal)
			{
				componentLocal = target_transform.GetComponentInChildren<WorldMap_PC_Controller>();
			}
			if (componentLocal != null)
			{
				Vector3 hitPoint = new Vector3(struck.newPos.x, target_transform.position.y, struck.newPos.z);
				componentLocal.BaseHit(unitData.transform, (int)struck.damageType, struck.damage, (int)struck.hp, (int)struck.actionType, hitPoint, struck.lstElementDamage);
			}
		}
		else if (curTargetType == 1)
		{
			WorldMap_Monster_Controller componentInChildren = target_transform.GetComponent<WorldMap_Monster_Controller>();
			if (componentInChildren == null)
			{
				componentInChildren = target_transform.GetComponentInChildren<WorldMap_Monster_Controller>();
			}
			if (componentInChildren != null)
			{
				WorldMap_PC_Controller componentLocal = unitData.GetComponent<WorldMap_PC_Controller>();
				// A positive actionType triggers a knockdown toward the struck entry's newPos;
				// otherwise the monster takes a plain hit.
				if (struck.actionType > 0)
				{
					componentInChildren.KnockDownHit(unitData.transform, (componentLocal != null) ? componentLocal.objectID : 0u, struck.newPos, struck.damageType, struck.damage, struck.hp, 1, struck.actionType, struck.lstElementDamage);
				}
				else
				{
					componentInChildren.Hit(unitData.transform, (componentLocal != null) ? componentLocal.objectID : 0u, struck.damageType, struck.damage, struck.hp, 1, struck.lstElementDamage);
				}
			}
		}
	}
}
