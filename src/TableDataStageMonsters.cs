/*
 * Holds one stage monster definition, filled either from a table row by Parse or directly by
 * SetData. Parse reads columns 0 through 21 without gaps, converting each to an int, a string or a
 * float. SetData assigns only the identity, type, size, knockback and first skill fields, and
 * every other property keeps its earlier value. Calling SetData on a parsed instance therefore
 * keeps the parsed summon values and the second and third skills. The XML overload returns the
 * instance unchanged.
 */
using System.Xml;
using UnityEngine;

public class TableDataStageMonsters : ITableData
{
	public TableDataStageMonsters()
	{
	}

	public override int reference_id {
		get;
		set;
	}

	public override string reference_code {
		get;
		set;
	}

	public int monster_id {
		get;
		set;
	}

	public string monster_name {
		get;
		set;
	}

	public int status_index {
		get;
		set;
	}

	public int monster_type {
		get;
		set;
	}

	public float size {
		get;
		set;
	}

	public float probability {
		get;
		set;
	}

	public int monster_skill1 {
		get;
		set;
	}

	public int monster_skill2 {
		get;
		set;
	}

	public int monster_skill3 {
		get;
		set;
	}

	public int monster_IsKnockback {
		get;
		set;
	}

	public float normalattack_min {
		get;
		set;
	}

	public float normalattack_max {
		get;
		set;
	}

	public float monster_skill1cool {
		get;
		set;
	}

	public float monster_skill2cool {
		get;
		set;
	}

	public int summon_index_1 {
		get;
		set;
	}

	public int summon_index_2 {
		get;
		set;
	}

	public int summon_count {
		get;
		set;
	}

	public int summon_count_2 {
		get;
		set;
	}

	public int summon_countmax {
		get;
		set;
	}

	public int summon_countmax_2 {
		get;
		set;
	}


	/// <summary>
	/// The columns are contiguous from 0 to 21 and follow the same order as the properties above.
	/// </summary>
	private enum COLUMN{
		INDEX = 0,
		INDEX_CODE = 1,
		MONSTER_ID = 2,
		MONSTER_NAME = 3,
		STATUS_INDEX = 4,
		MONSTER_TYPE = 5,
		SIZE = 6,
		PROBABILITY = 7,
		SKILL_1 = 8,
		SKILL_2 = 9,
		SKILL_3 = 10,
		ISKNOCKBACK = 11,
		NORMALATTACK_MIN = 12,
		NORMALATTACK_MAX = 13,
		SKILLCOOL_1 = 14,
		SKILLCOOL_2 = 15,
		SUMMON_INDEX_1 = 16,
		SUMMON_INDEX_2 = 17,
		SUMMON_COUNT = 18,
		SUMMON_COUNT2 = 19,
		SUMMON_COUNTMAX = 20,
        SUMMON_COUNTMAX2 = 21,
	}

	/// <summary>
	/// Returns the instance unchanged; no field is read from the XML node.
	/// </summary>
	public override ITableData Parse (XmlNode node)
	{
		return this;
	}

	public override ITableData Parse (string[] node)
	{
		reference_id = TableParserUtility.GetInt (node, (int)COLUMN.INDEX);
		reference_code = TableParserUtility.GetString (node, (int)COLUMN.INDEX_CODE);
		monster_id = TableParserUtility.GetInt (node, (int)COLUMN.MONSTER_ID);
		monster_name = TableParserUtility.GetString (node, (int)COLUMN.MONSTER_NAME);
		status_index = TableParserUtility.GetInt (node, (int)COLUMN.STATUS_INDEX);
		monster_type = TableParserUtility.GetInt (node, (int)COLUMN.MONSTER_TYPE);
		// Size, probability, the attack min and max, and both skill cooldowns are read as floats;
		// every other column is read as an int or a string.
		size = TableParserUtility.GetFloat (node, (int)COLUMN.SIZE);
		probability = TableParserUtility.GetFloat (node, (int)COLUMN.PROBABILITY);
		monster_skill1 = TableParserUtility.GetInt (node, (int)COLUMN.SKILL_1);
		monster_skill2 = TableParserUtility.GetInt (node, (int)COLUMN.SKILL_2);
		monster_skill3 = TableParserUtility.GetInt (node, (int)COLUMN.SKILL_3);
		monster_IsKnockback = TableParserUtility.GetInt (node, (int)COLUMN.ISKNOCKBACK);
		normalattack_min = TableParserUtility.GetFloat (node, (int)COLUMN.NORMALATTACK_MIN);
		normalattack_max = TableParserUtility.GetFloat (node, (int)COLUMN.NORMALATTACK_MAX);
		monster_skill1cool = TableParserUtility.GetFloat (node, (int)COLUMN.SKILLCOOL_1);
		monster_skill2cool = TableParserUtility.GetFloat (node, (int)COLUMN.SKILLCOOL_2);
		summon_index_1 = TableParserUtility.GetInt (node, (int)COLUMN.SUMMON_INDEX_1);
		summon_index_2 = TableParserUtility.GetInt (node, (int)COLUMN.SUMMON_INDEX_2);
		summon_count = TableParserUtility.GetInt (node, (int)COLUMN.SUMMON_COUNT);
		summon_count_2 = TableParserUtility.GetInt (node, (int)COLUMN.SUMMON_COUNT2);
		summon_countmax = TableParserUtility.GetInt (node, (int)COLUMN.SUMMON_COUNTMAX);
		summon_countmax_2 = TableParserUtility.GetInt (node, (int)COLUMN.SUMMON_COUNTMAX2);

		return this;
	}

    /// <summary>
    /// Both size_ and _skill_cool arrive as ints and are implicitly converted to float on
    /// assignment, so fractional values cannot be passed here. knockback_ defaults to 0 when
    /// omitted. Skill 2 and 3, their cooldowns, the attack range, probability and the summon fields
    /// are left unchanged.
    /// </summary>
    public void SetData(int reference_id_, string reference_code_, int monster_id_, string monster_name_, int status_index_, int monster_type_, int size_, int _skill_id, int _skill_cool, int knockback_ = 0)
    {
        reference_id = reference_id_;
        reference_code = reference_code_;
        monster_id = monster_id_;
        monster_name = monster_name_;
        status_index = status_index_;
        monster_type = monster_type_;
        size = size_;
        monster_IsKnockback = knockback_;
        monster_skill1 = _skill_id;
        monster_skill1cool = _skill_cool;
    }
}
