/*
 * Handles a support-arrow effect whose lifetime is its particle duration; Update counts that time
 * down and releases the effect. Fire caches the shooter's PC controller. LateHit pulls as many
 * strike packets as the skill state reports and passes each one to Hit. Hit resolves the attacker
 * and every struck entry. SkillStrike then applies the entry to a player through BaseHit, or to a
 * monster through a knockdown or a queued hit.
 */
using MMO;
using UnityEngine;

public class WorldMap_SupportArrow : ArcherProjectile
{
	public int attack_count;

	/// <summary>
	/// Holds the packet currently being processed, which LateHit sets and Hit reads.
	/// </summary>
	private Receive_SkillStrike strikePacket;

	private WorldMap_PC_Controller controller;

	protected override void Awake()
	{
		if (!GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	protected override void Update()
	{
		aliveTime -= Time.deltaTime;
		if (aliveTime <= 0f)
		{
			Release();
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		base.Fire(_skill_grade);
		aliveTime = GlobalUtil.GetParticleSystemDuration(base.gameObject);
		controller = unitData.GetComponent<WorldMap_PC_Controller>();
		if (controller == null)
		{
			return;
		}
	}

	private void LateHit()
	{
		// The count is read once before the loop starts, and null packets are skipped.
		int skillPacketCount = controller.pcState.allSkill.GetSkillPacketCount();
		for (int i = 0; i < skillPacketCount; i++)
		{
			strikePacket = controller.pcState.allSkill.GetSkillStrikePacket() as Receive_SkillStrike;
			if (strikePacket == null)
			{
				continue;
			}
			Hit();
		}
	}

	private void Hit()
	{
		Transform player = WorldMap_FieldManager.instance.GetPlayer(strikePacket.attackerID);

		// If the attacker is not found on the field, the packet's entries are all skipped.
		if(player == null)
		{
			return;
		}

		Transform target = null;
		int targetType = -1;
		for (int i = 0; i < strikePacket.lst_info.Count; i++)
		{
			targetType = WorldMap_FieldManager.instance.GetObjectIDType(strikePacket.lst_info[i].objectID);
			if(targetType == -1)
			{
				continue;
			}
			target = WorldMap_FieldManager.instance.GetTarget(strikePacket.lst_info[i].objectID, targetType);
			if (target == null)
			{
				continue;
			}
			// The entry's index is passed on so that SkillStrike can flag the first entry.
			SkillStrike(targetType, strikePacket.attackerID, target, strikePacket.lst_info[i], i);
		}
	}

	private void SkillStrike(int _targetObjectType, uint _attackerID, Transform _targetTransform, CSPACKET_SKILLSTRUCK _strike, int _index)
	{
		if (_targetObjectType == 0)
		{
			WorldMap_PC_Controller componentLocal = _targetTransform.GetComponent<WorldMap_PC_Controller>();
			if (null == componentLocal)
			{
				componentLocal = _targetTransform.GetComponentInChildren<WorldMap_PC_Controller>();
			}
			if (componentLocal != null)
			{
				UI_Combo.instance.AddCombo(_attackerID);

				Vector3 hitPoint = new Vector3(_strike.newPos.x, _targetTransform.position.y, _strike.newPos.z);
				// The attacker's transform is looked up again as the hit source for BaseHit.
				Transform player = WorldMap_FieldManager.instance.GetPlayer(_attackerID);
				componentLocal.BaseHit(player, (int)_strike.damageType, _strike.damage, (int)_strike.hp, (int)_strike.actionType, hitPoint, _strike.lstElementDamage);
			}
		}
		else if (_targetObjectType == 1)
		{
			WorldMap_Monster_Controller componentInChildren = _targetTransform.GetComponent<WorldMap_Monster_Controller>();
			if (componentInChildren == null)
			{
				componentInChildren = _targetTransform.GetComponentInChildren<WorldMap_Monster_Controller>();
			}
			if (componentInChildren != null)
			{
				WorldMap_PC_Controller componentLocal = unitData.GetComponent<WorldMap_PC_Controller>();
				if (_strike.actionType > 0)
				{
					UI_Combo.instance.AddCombo(_attackerID);
					// Knockdowns use this arrow's transform as their source, not the attacker's.
					componentInChildren.KnockDownHit(base.transform, _attackerID, _strike.newPos, _strike.damageType, _strike.damage, _strike.hp, 1, _strike.actionType, _strike.lstElementDamage);
				}
				else
				{
					UI_Combo.instance.AddCombo(_attackerID);
					// Only the entry at index 0 of the packet list is flagged as first, so if that
					// entry was skipped, no entry in the packet carries the flag.
					bool isFirst = (_index == 0) ? true : false;
					componentInChildren.AddHitInfo(new WorldMap_MonsterManager.WorldMap_HitInfo_Detail(_strike, componentLocal.objectID, isFirst, isFirst));
					componentInChildren.HitEvent();
				}
			}
		}
	}
}
