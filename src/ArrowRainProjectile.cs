/*
 * Fires an arrow-rain skill in one step with no travelling projectile. Fire resolves an effect
 * name from the skill's second prefab entry, plays that effect at the owner's current target, and
 * gathers every active monster within 3 units of that point. It then sends one skill hit to each
 * gathered object that is not dead. All positions come from the owner's PlayerUnitController2, so
 * the skill does nothing when the owner has no such controller or no target.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowRainProjectile : ArcherProjectile
{
	/// <summary>
	/// On the world map only this component is destroyed, and the GameObject stays.
	/// </summary>
	protected override void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			Object.Destroy(this);
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		TableDataBaseInfoSkillEffect data = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[1]);
		// Only the last segment of the prefab path is used as the effect key. For example,
		// "FX/Skill/ArrowRain" gives "ArrowRain".
		string[] pathParts = data.prefab_path.Split('/');
		if (pathParts.Length <= 0)
		{
			return;
		}
		string effectName = pathParts[pathParts.Length - 1];
		if (unitData == null)
		{
			return;
		}
		PlayerUnitController2 playerController = unitData.transform.GetComponent<PlayerUnitController2>();
		if (playerController == null)
		{
			return;
		}
		if (playerController.target_transform == null)
		{
			return;
		}
		EffectManager.instance.Fetch(effectName, playerController.target_transform.position, base.transform.rotation, false);
		GameObject[] activateMonster = SpawnManager.instance.GetActivateMonster();
		if (activateMonster == null || activateMonster.Length <= 0)
		{
			return;
		}
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < activateMonster.Length; i++)
		{
			// The distance test is strict, so a monster exactly 3 units away is left out.
			if (Vector3.Distance(playerController.target_transform.position, activateMonster[i].transform.position) < 3f)
			{
				list.Add(activateMonster[i]);
			}
		}
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
		// A single hit record is built once and shared by every target in this volley.
		Hit_Data hitData_ = new Hit_Data(unitData, base.gameObject, table_data_skill_info.reference_id);
		for (int j = 0; j < list.Count; j++)
		{
			if (list[j].tag == "Enemy")
			{
				MonsterStateManager monsterState = list[j].GetComponentInParent<MonsterStateManager>();
				if (monsterState != null)
				{
					if (monsterState.curState == E_MonsterState.DIE)
					{
						continue;
					}
				}
				else
				{
					PC_StateManager pcState = list[j].GetComponentInParent<PC_StateManager>();
					if (pcState == null)
					{
						// A target with no state manager is logged but still hit below.
						LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", list[j].name);
					}
					else if (pcState.state == E_PC_State.DIE)
					{
						continue;
					}
				}
			}
			else if (list[j].tag == "Player")
			{
				PC_StateManager playerState = list[j].GetComponentInParent<PC_StateManager>();
				if (playerState == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", list[j].name);
				}
				else if (playerState.state == E_PC_State.DIE)
				{
					continue;
				}
			}
			// A hit on a child "BodyCollider" is sent to its parent, which is the unit itself.
			if (list[j].transform.name == "BodyCollider")
			{
				SkillHitSend(list[j].transform.parent, hitData_);
			}
			else
			{
				SkillHitSend(list[j].transform, hitData_);
			}
		}
	}
}
