/*
 * Places a catapult turret in front of the caster for a duration taken from the skill's level.
 * Fire looks up the caster's equipped copy of the skill, first as a team member and then as a PvE
 * enemy. It then reads the level-up row for that skill level, picks one of three turret prefabs by
 * skill grade, and adds any rune lifetime bonus. The turret is fetched from the owner's skill
 * manager and given the owner's unit data, tag and target tag, so it fights on the owner's side.
 */
using System.Collections.Generic;
using UnityEngine;

public class Catapult_Launcher : ArcherProjectile
{
	public GameObject prefab_catapult_1;

	public GameObject prefab_catapult_2;

	public GameObject prefab_catapult_3;

	/// <summary>
	/// This holds the prefab chosen at the last Fire. It persists between calls, so a grade outside
	/// 1 to 3 reuses the previous choice.
	/// </summary>
	private GameObject prefab_catapult;

	private List<Vector3> lst_start_pos = new List<Vector3>();

	protected override void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		float lifetime_ = 0f;
		int skillGradeFromSkillID = CommonMethod.GetSkillGradeFromSkillID(table_data_skill_info.reference_id);
		string characterKey;
		if (unitData != null)
		{
			// The lookup key joins the unit name and id with no separator.
			characterKey = unitData.unitName + unitData.unitId;
		}
		else
		{
			characterKey = CharacterManager.instance.current_character;
		}
		CSkillV cSkillV = SingleDungeonData.instance.FindTeamEquipSkill(characterKey, table_data_skill_info.reference_id);
		if (cSkillV == null)
		{
			cSkillV = SingleDungeonData.instance.FindTeamEquipSkill_PveEnemy(unitData.unitId, table_data_skill_info.reference_id);
		}
		if (cSkillV == null)
		{
			return;
		}
		TableDataSkillLevelUp<int> tableDataSkillLevelUp = TableManager.instance.tableSkillLevelUp.GetData(table_data_skill_info.reference_id, (int)cSkillV.Lv);
		lst_start_pos.Clear();
		// The switch has no default case. A grade other than 1, 2 or 3 leaves prefab_catapult
		// unchanged, and it stays null if no earlier Fire set it.
		switch (skillGradeFromSkillID)
		{
		case 1:
			prefab_catapult = prefab_catapult_1;
			break;
		case 2:
			prefab_catapult = prefab_catapult_2;
			break;
		case 3:
			prefab_catapult = prefab_catapult_3;
			break;
		}
		float runeLifetime = 0f;
		if (unitData.dic_skillInfo.ContainsKey(table_data_skill_info.reference_id))
		{
			runeLifetime = unitData.dic_skillInfo[table_data_skill_info.reference_id].rune_archer_catapalt_lifetime;
		}
		// The base lifetime is cast to float before the rune bonus is added. For example, 10 from
		// the table plus a rune bonus of 2.5 gives 12.5 seconds.
		lifetime_ = (float)tableDataSkillLevelUp.status_lifeTime + runeLifetime;
		if ((bool)prefab_catapult)
		{
			GameObject turret = unitData.m_skillmanager.FetchTurretObject(prefab_catapult);
			if ((bool)turret)
			{
				// The turret is placed half a unit below and half a unit ahead of this projectile
				// along its forward axis.
				turret.transform.position = new Vector3(base.transform.position.x, base.transform.position.y - 0.5f, base.transform.position.z) + base.transform.forward * 0.5f;
				turret.GetComponent<UnitController>().unitData = unitData;
				turret.tag = unitData.gameObject.tag;
				turret.GetComponent<UnitController>().SetTargetTag(unitData.targetTag);
				table_data_skill_level_up.adddmg_per = 0;
				turret.GetComponent<Bow_SkillTurretObj>().mySkill_ID = table_data_skill_info.reference_id;
				turret.GetComponent<Bow_SkillTurretObj>().lifeTime = lifetime_;
			}
		}
	}
}
