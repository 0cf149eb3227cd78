/*
 * Starts the chain-arrow skill by fetching the travelling chain-arrow effect at this position,
 * facing the owner's direction. The launcher then passes its owner, direction and skill id to each
 * enabled SkillObject on that effect and fires it. The launcher itself only lives 1 second.
 */
using UnityEngine;

public class ChainArrow_Launcher : ArcherProjectile
{
	protected override void Update()
	{
		base.Update();
	}

	public override void Fire(int _skill_grade = 0)
	{
		aliveTime = 1f;
		if (!(unitData == null))
		{
			GameObject gameObject = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_CHAINARROW, base.transform.position, unitData.transform.rotation);
			if (gameObject != null)
			{
				SkillObject[] components = gameObject.GetComponents<SkillObject>();
				foreach (SkillObject skillObject in components)
				{
					if (skillObject != null && skillObject.enabled)
					{
						skillObject.Activate(unitData);
						skillObject.SetData(base.transform.forward);
						skillObject.SetSkillInfo(table_data_skill_info.reference_id);
						skillObject.Fire(0);
					}
				}
			}
		}
	}
}
