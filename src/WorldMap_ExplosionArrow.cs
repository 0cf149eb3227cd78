/*
 * Fires a homing arrow for the explosion skill on the world map. Fire takes the target ID from the
 * shooter's explosion target packet and resolves its type and transform. Update steers the arrow
 * toward that transform, and OnTriggerEnter reacts only to a collider that resolves to the same
 * ID, calling ArrowHit and then Release. Release calls ArrowHit itself if no hit has happened yet.
 * ArrowHit sets the hit flag and spawns an explosion marker on the struck object.
 */
using UnityEngine;

public class WorldMap_ExplosionArrow : ArcherProjectile
{
	private bool hit;

	private int skill_grade;

	private int curTargetType = -1;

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
		Vector3 dir;
		if (target_transform != null)
		{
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
		// Unity still delivers trigger messages to disabled components, so the enabled flag is
		// checked here too.
		if (!base.enabled || target_transform == null || curTargetType == -1)
		{
			return;
		}

		if (col.tag != "Player" && col.tag != "Enemy" && col.gameObject.layer != LayerMask.NameToLayer("Player") && col.gameObject.layer != LayerMask.NameToLayer("Enemy"))
		{
			return;
		}

		uint targetObjectID = WorldMap_FieldManager.instance.GetTargetObjectID(curTargetType, col.transform);

		if (targetObjectID != this.targetObjectID)
		{
			return;
		}
		// The marker is placed on the collider's own object, not on the tracked target transform.
		ArrowHit(col.gameObject);
		Release();
	}

	public override void OnTriggerExit(Collider col)
	{
		
	}

	public override void Fire(int _skill_grade = 0)
	{
		aliveTime = 2f;
		moveSpeed = 10f;

		skill_grade = _skill_grade;
		hit = false;
		targetObjectID = 0u;
		target_transform = null;

		WorldMap_PC_Controller controller = unitData.GetComponent<WorldMap_PC_Controller>();
		
		if (controller == null)
		{
			LogMgr.LogWarning(LogEnum.Default, "[WorldMap_ExplosionArrow : Fire] Not Found WorldMap_PC_Controller");
			return;
		}

		// If any link in the packet chain is missing, targetObjectID stays 0.
		if(null != controller.pcState && null != controller.pcState.allSkill && null != controller.pcState.allSkill.explosionTargetPacket)
		{
			targetObjectID = controller.pcState.allSkill.explosionTargetPacket.info.targetID;
		}
		if (WorldMap_FieldManager.instance != null)
		{
			curTargetType = WorldMap_FieldManager.instance.GetObjectIDType(targetObjectID);

			// If the ID's type is unknown, the arrow keeps no target, so it flies straight and
			// ignores contacts.
			if(curTargetType == -1)
			{
				return;
			}

			target_transform = WorldMap_FieldManager.instance.GetTarget(targetObjectID, curTargetType);

			if (target_transform == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "[WorldMap_ExplosionArrow : Fire]  Not Found Target Transform");
				return;
			}
		}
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
			ArrowHit(target_transform.gameObject);
		}
	}

	private void ArrowHit(GameObject object_)
	{
		// A negative grade is clamped to 0, the lowest grade the marker's sound switch handles.
		if (skill_grade < 0)
		{
			skill_grade = 0;
		}

		// The flag is set before the marker is spawned, so a failed spawn still counts as a hit
		// for Release.
		hit = true;
		WorldMap_PC_Controller controller = unitData.GetComponent<WorldMap_PC_Controller>();
		GameObject effect = null;
		if (controller == null)
		{
			effect = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_EXPLOSION_MARKER, object_.transform.position, Quaternion.identity, false);
		}
		else
		{
			effect = controller.FetchEffectOptionIgnore(EffectType.SKILL_ARCHER_EXPLOSION_MARKER, object_.transform.position, Quaternion.identity, false);
		}
		if (effect != null)
		{
			WorldMap_ExplosionArrow_Marker marker = effect.GetComponent<WorldMap_ExplosionArrow_Marker>();
			if (marker != null)
			{
				marker.Activate(unitData);
				marker.SetData(base.transform.forward);
				marker.SetSkillInfo(table_data_skill_info.reference_id);
				marker.SetMarker(object_.transform, targetObjectID);
				marker.Fire(skill_grade);
			}
		}
	}
}
