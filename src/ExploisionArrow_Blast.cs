/*
 * A blast effect that lives as long as its particle systems and follows its target each frame. Its
 * Update replaces the base per-frame logic instead of calling it.
 */
using UnityEngine;

public class ExploisionArrow_Blast : ArcherProjectile
{
	protected override void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		aliveTime = GlobalUtil.GetParticleSystemDuration(base.gameObject);
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
	}

	protected override void Update()
	{
		if ((bool)target_transform)
		{
			base.transform.position = target_transform.position;
		}
	}
}
