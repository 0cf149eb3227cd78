/*
 * Builds a skill description record from one row of cells and returns itself. Columns 0 to 10 fill
 * names, job, type, grade and display paths. Columns 11 to 18 become eight prefab IDs, and the
 * rest are read at fixed positions from 19 to 31. The prefab list is the only member that Parse
 * appends to rather than assigns.
 */
using System.Collections.Generic;
using System.Xml;

public class TableDataSkillInfo : ITableData
{
	// apply_rune kinds of the skill level table: 3 keeps the rune while the skill's object lives.
	public enum E_Skill_Property { LIFE = 3 }

	public override string reference_code { get; set; }
	public override int reference_id { get; set; }
	public string name_eng { get; set; }
	public string name_kor { get; set; }
	public int skill_job { get; set; }
	public string type { get; set; }
	public int skill_group { get; set; }
	public int skill_grade { get; set; }
	public int TypeProjectile { get; set; }
	public string icon_path { get; set; }
	public string preview_path { get; set; }
	public string desc { get; set; }
	/// <summary>
	/// Created once per instance. Parse adds eight entries on each call, so a record parsed twice
	/// would hold 16.
	/// </summary>
	public List<int> prefabs = new List<int>();
	public int max_skill_id { get; set; }
	public int rangeType { get; set; }
	public int equip_skillBook { get; set; }
	public int local_type { get; set; }
	public int passive_group_id { get; set; }
	public int passive_group_index { get; set; }
	public int passive_statusViewCount { get; set; }
	public int animationParamater { get; set; }
	public string dungeon_reinforce_desc { get; set; }
	public string skill_upgrade_desc { get; set; }
	
	public override ITableData Parse(string[] node)
	{
		int index = 0;

		reference_id = TableParserUtility.GetInt(node, 0);
		reference_code = TableParserUtility.GetString(node, 0);
		name_eng = TableParserUtility.GetString(node, 1);
		name_kor = TableParserUtility.GetString(node, 2);
		skill_job = TableParserUtility.GetInt(node, 3);
		type = TableParserUtility.GetString(node, 4);
		skill_group = TableParserUtility.GetInt(node, 5);
		skill_grade = TableParserUtility.GetInt(node, 6);
		TypeProjectile = TableParserUtility.GetInt(node, 7);
		icon_path = TableParserUtility.GetString(node, 8);
		preview_path = TableParserUtility.GetString(node, 9);
		desc = TableParserUtility.GetString(node, 10);
		// i runs from 0 to 7 and reads columns 11 to 18: i=0 reads column 11, i=7 reads column 18,
		// and max_skill_id follows at 19.
		for (int i = 0; i < 8; i++)
		{
			index = TableParserUtility.GetInt(node, 11 + i);
			prefabs.Add(index);
		}

		max_skill_id = TableParserUtility.GetInt(node, 19);
		// Columns 20, 22 and 24 are skipped. rangeType is column 21 and equip_skillBook is 23,
		// then local_type resumes the contiguous run at 25.
		rangeType = TableParserUtility.GetInt(node, 21);
		equip_skillBook = TableParserUtility.GetInt(node, 23);
		local_type = TableParserUtility.GetInt(node, 25);
		passive_group_id = TableParserUtility.GetInt(node, 26);
		passive_group_index = TableParserUtility.GetInt(node, 27);
		passive_statusViewCount = TableParserUtility.GetInt(node, 28);
		animationParamater = TableParserUtility.GetInt(node, 29);
		dungeon_reinforce_desc = TableParserUtility.GetString(node, 30);
		skill_upgrade_desc = TableParserUtility.GetString(node, 31);

		return this;
	}
	
	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
