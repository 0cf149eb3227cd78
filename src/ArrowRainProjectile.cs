using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drops every monster within 3 units of the caster's current target, skipping dead ones, and sends
/// each a skill hit. Removed entirely on the world map.
/// </summary>
public class ArrowRainProjectile : ArcherProjectile
{
	protected override void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			Object.Destroy(this);
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		// The second prefab entry names the effect, and only its last path segment is used as the
		// pool key.
		TableDataBaseInfoSkillEffect data = TableManager.instance.tableDataInfoSkillEffect.GetData(table_data_skill_info.prefabs[1]);
		string[] array = data.prefab_path.Split('/');
		if (array.Length <= 0)
		{
			return;
		}
		string text = array[array.Length - 1];
		if (unitData == null)
		{
			return;
		}
		PlayerUnitController2 component = ((Component)unitData.transform).GetComponent<PlayerUnitController2>();
		if (component == null)
		{
			return;
		}
		if (component.target_transform == null)
		{
			return;
		}
		// The effect is placed at the target's position, but the rotation comes from this
		// projectile.
		EffectManager.instance.Fetch(text, component.target_transform.position, base.transform.rotation, false);
		GameObject[] activateMonster = SpawnManager.instance.GetActivateMonster();
		if (activateMonster == null || activateMonster.Length <= 0)
		{
			return;
		}
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < activateMonster.Length; i++)
		{
			// Strict radius check: a monster exactly 3 units away is not hit.
			if (Vector3.Distance(component.target_transform.position, activateMonster[i].transform.position) < 3f)
			{
				list.Add(activateMonster[i]);
			}
		}
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
		// A single Hit_Data instance is shared by every hit sent by this cast.
		Hit_Data hitData_ = new Hit_Data(unitData, base.gameObject, table_data_skill_info.reference_id);
		for (int j = 0; j < list.Count; j++)
		{
			if (list[j].tag == "Enemy")
			{
				MonsterStateManager component2 = list[j].GetComponentInParent<MonsterStateManager>();
				if (component2 != null)
				{
					if (component2.curState == E_MonsterState.DIE)
					{
						continue;
					}
				}
				else
				{
					PC_StateManager component3 = list[j].GetComponentInParent<PC_StateManager>();
					if (component3 == null)
					{
						LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", list[j].name);
					}
					else if (component3.state == E_PC_State.DIE)
					{
						continue;
					}
				}
			}
			else if (list[j].tag == "Player")
			{
				PC_StateManager component4 = list[j].GetComponentInParent<PC_StateManager>();
				if (component4 == null)
				{
					LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", list[j].name);
				}
				else if (component4.state == E_PC_State.DIE)
				{
					continue;
				}
			}
			// Hit colliders named "BodyCollider" are children of the unit, so the hit is sent to
			// the parent instead.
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
