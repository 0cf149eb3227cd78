/*
 * Fires a homing arrow for the chain-arrow skill on the world map. Fire reads the target object ID
 * stored in the shooter's skill state, resolves its type and transform through the field manager,
 * and takes the pending archer-target packet. Update steers the arrow toward that target, and
 * OnTriggerEnter reacts only to a collider that resolves to the same ID. On a hit or on Release,
 * ChainArrow applies the packet's damage to the target and spawns a chain segment that carries the
 * packet's remaining target list onward. The hit flag stops Release from spawning a second segment
 * once one has been spawned.
 */
using MMO;
using UnityEngine;

public class WorldMap_ChainArrow : ArcherProjectile
{
	private bool hit;

	private Receive_SkillArcher_Target skillPacket;

	/// <summary>
	/// -1 means no resolved target; AttackHit treats 0 as a player character and 1 as a monster.
	/// </summary>
	private int curTargetType = -1;

	protected override void Awake()
	{
		// Off the world map the component is disabled so that Update stops running.
		if (!GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
		curTargetType = -1;
	}

	protected override void Update()
	{
		base.Update();
		Vector3 dir;
		if (target_transform != null)
		{
			// The y component is zeroed after normalizing, so height differences slow horizontal
			// travel: a direction of (0.6, 0.8, 0) becomes (0.6, 0, 0) and moves at 0.6 times
			// moveSpeed.
			dir = (target_transform.position - base.transform.position).normalized;
			dir.y = 0f;
		}
		else
		{
			dir = base.transform.forward;
		}
		base.transform.Translate(dir * moveSpeed * Time.deltaTime, Space.World);
	}

	public override void OnTriggerEnter(Collider col)
	{
		// Unity still sends trigger messages to disabled components, so the enabled flag is
		// checked here as well.
		if (!base.enabled || target_transform == null || curTargetType == -1)
		{
			return;
		}

		// A collider passes if either its tag or its layer is Player or Enemy.
		if (col.tag != "Player" && col.tag != "Enemy" && col.gameObject.layer != LayerMask.NameToLayer("Player") && col.gameObject.layer != LayerMask.NameToLayer("Enemy"))
		{
			return;
		}

		uint targetObjectID = WorldMap_FieldManager.instance.GetTargetObjectID(curTargetType, col.transform);

		// Compares the collider's resolved ID with the ID chosen in Fire, so the arrow passes
		// through every other unit it touches.
		if (targetObjectID != this.targetObjectID)
		{
			return;
		}
		// The chain starts from the tracked target transform, not from the collider, which may be
		// a child object.
		ChainArrow(target_transform.gameObject);
		Release();
	}

	public override void OnTriggerExit(Collider col)
	{
		
	}

	public override void Release()
	{
		base.Release();
		if (target_transform == null)
		{
			return;
		}
		if (!hit)
		{
			ChainArrow(target_transform.gameObject);
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		aliveTime = 2f;
		hit = false;

		// Every value from a previous shot is cleared first, so an early return leaves the arrow
		// with no target, and OnTriggerEnter then ignores all contacts.
		curTargetType = -1;
		this.targetObjectID = 0;

		target_transform = null;

		WorldMap_PC_Controller controller = unitData.GetComponent<WorldMap_PC_Controller>();
		if (controller == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_ChainArrow : Fire] Not Found WorldMap_PC_Controller Script");
			return;
		}

		this.targetObjectID = controller.pcState.allSkill.chainArrowTargetObjectID;
		curTargetType = WorldMap_FieldManager.instance.GetObjectIDType(this.targetObjectID);

		if (curTargetType == -1)
		{
			// The archer-target packet is still requested when the target ID is unknown, but its
			// result is discarded.
			controller.pcState.allSkill.GetSkillPacketArcherTarget();
			return;
		}

		skillPacket = controller.pcState.allSkill.GetSkillPacketArcherTarget() as Receive_SkillArcher_Target;

		target_transform = WorldMap_FieldManager.instance.GetTarget(this.targetObjectID, curTargetType);

		if (target_transform == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_ChainArrow : Fire] Not Found Target Transform");
			return;
		}
	}

	private void ChainArrow(GameObject _object)
	{
		if (unitData == null || table_data_skill_info == null || _object == null)
		{
			return;
		}

		unitData.currentUseSkillID = table_data_skill_info.reference_id;

		// Reduces the skill id to its position (1 to 3) inside a group of three: reference_id 1205
		// gives 5, skill_index (5-1)/3*3 = 3, and co_status 2. An id ending in 00 gives 0, so
		// neither switch matches and the default effect plays with no sound.
		int co_status = table_data_skill_info.reference_id % 100;
		int skill_index = (co_status - 1) / 3 * 3;
		int _skill_grade = 0;
		co_status -= skill_index;
		// _skill_grade stays 0 unless co_status is 1 to 3; it later becomes the segment's
		// remaining hit count.
		switch (co_status)
		{
			case 1:
				_skill_grade = 5;
				break;
			case 2:
				_skill_grade = 5;
				break;
			case 3:
				_skill_grade = 5;
				break;
		}
		if (skillPacket == null)
		{
			Debug.LogWarning("AAAA");
		}

		// The primary target takes its damage before any chain effect is spawned.
		AttackHit();

		// 1 2 3投射外观表现
		EffectType _use_effect_type = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1;
		switch (co_status)
		{
			case 1:
			if (null != SoundManager.instance)
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
			}
				break;
			case 2:
				_use_effect_type = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_2;
			if (null != SoundManager.instance)
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
			}
				break;
			case 3:
				_use_effect_type = EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_3;
			if (null != SoundManager.instance)
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
			}
				break;
		}

		// The segment is centred halfway to the target, faces it, and is scaled along z by the
		// distance. A target 6 units away gives a centre 3 units out and a z scale of 6.
		float chainDistance = Vector3.Distance(_object.transform.position, base.transform.position);

		Vector3 toDirection = _object.transform.position - base.transform.position;

		WorldMap_PC_Controller controller = unitData.GetComponent<WorldMap_PC_Controller>();

		GameObject chainArrow = null;


		// When the shooter has no PC controller, the effect comes from the shared EffectManager.
		if (null == controller && null != EffectManager.instance)
		{
			chainArrow = EffectManager.instance.Fetch(_use_effect_type, toDirection * 0.5f + base.transform.position, Quaternion.LookRotation(toDirection), false);
		}
		else
		{
			chainArrow = controller.FetchEffect(_use_effect_type, toDirection * 0.5f + base.transform.position, Quaternion.LookRotation(toDirection), false);
		}

		if (chainArrow != null)
		{
			chainArrow.transform.localScale = new Vector3(1f, 1f, chainDistance);
			WorldMap_ChainArrow_Chain chainSegment = chainArrow.transform.GetComponent<WorldMap_ChainArrow_Chain>();
			if (chainSegment != null)
			{
				chainSegment.Activate(unitData);
				chainSegment.SetData(base.transform.forward);
				chainSegment.SetSkillInfo(table_data_skill_info.reference_id);
				if (null != table_data_skill_level_up)
				{
					chainSegment.SetCommonSkillData(table_data_skill_level_up.range);
				}
				// co_status becomes the segment's skill_grade, which chooses the sound it plays on
				// each hit.
				chainSegment.Fire(co_status);
				if (null != skillPacket)
				{
					// The segment keeps a reference to this same list, not a copy, and removes
					// entries from it as the hits land.
					chainSegment.HitTargets(skillPacket.lst_targets, _skill_grade);
				}
				// The flag is set only when a segment was actually spawned.
				hit = true;
			}
		}
	}
	private void AttackHit()
	{
		// The packet is fetched lazily in case Fire returned before taking it.
		if (skillPacket == null)
		{
			WorldMap_PC_Controller controller = unitData.GetComponent<WorldMap_PC_Controller>();

			if (controller == null)
			{
				return;
			}

			skillPacket = controller.pcState.allSkill.GetSkillPacketArcherTarget() as Receive_SkillArcher_Target;

			if (skillPacket == null)
			{
				return;
			}
		}

		if (curTargetType == 0)
		{
			WorldMap_PC_Controller targetPc = target_transform.GetComponent<WorldMap_PC_Controller>();
			if(null == targetPc)
			{
				targetPc = target_transform.GetComponentInChildren<WorldMap_PC_Controller>();
			}

			if (targetPc != null)
			{
				WorldMap_PC_Controller shooter = unitData.GetComponent<WorldMap_PC_Controller>();
				if (shooter != null)
				{
					UI_Combo.instance.AddCombo(shooter.objectID);
				}
				// The hit point takes its x and z from the packet and its y from the target,
				// keeping the hit at the target's height.
				Vector3 hitPoint = new Vector3(skillPacket.info.pos.x, target_transform.position.y, skillPacket.info.pos.z);
				targetPc.BaseHit(unitData.transform, (int)skillPacket.info.damageType, skillPacket.info.damage, (int)skillPacket.info.hp, 0, hitPoint, skillPacket.info.lstElementDamage);
			}
		}
		else if (curTargetType == 1)
		{
			WorldMap_Monster_Controller targetMonster = target_transform.GetComponent<WorldMap_Monster_Controller>();
			if (targetMonster == null)
			{
				targetMonster = target_transform.GetComponentInChildren<WorldMap_Monster_Controller>();
			}
			if (targetMonster != null)
			{
				WorldMap_PC_Controller shooter = unitData.GetComponent<WorldMap_PC_Controller>();
				if (shooter != null)
				{
					UI_Combo.instance.AddCombo(shooter.objectID);

					// A monster hit is credited to the shooter's object ID, or to 0 when the
					// shooter has no PC controller.
					targetMonster.Hit(unitData.transform, shooter.objectID, skillPacket.info.damageType, skillPacket.info.damage, skillPacket.info.hp, 1, skillPacket.info.lstElementDamage);
				}
				else
				{
					targetMonster.Hit(unitData.transform, 0u, skillPacket.info.damageType, skillPacket.info.damage, skillPacket.info.hp, 1, skillPacket.info.lstElementDamage);
				}
			}
		}
	}
}
