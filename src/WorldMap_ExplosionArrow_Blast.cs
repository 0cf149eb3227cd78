/*
 * Spawns an explosion effect that runs only in field or dungeon scenes, follows its target each
 * frame, and lives as long as its particle system plays.
 */
using UnityEngine;

public class WorldMap_ExplosionArrow_Blast : ArcherProjectile
{
	protected override void Awake()
	{
		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
		if (sceneType != E_SceneType.FIELD && sceneType != E_SceneType.DUNGEON)
		{
			base.enabled = false;
		}
	}

	protected override void Update()
	{
		base.Update();
		if (target_transform != null)
		{
			base.transform.position = target_transform.position;
		}
	}
	public override void Fire(int _skill_grade = 0)
	{
		aliveTime = GlobalUtil.GetParticleSystemDuration(base.gameObject);
		// Records the skill id on the shooter, so table_data_skill_info must be set before Fire.
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
	}
}
