/*
 * Reads one row of an ordeal-stage monster table into a monster entry: group, monster id and name,
 * status row, type, size, appearance probability, three skills with two cooldowns, a knockback
 * flag, a normal attack range and summon settings. Parse reads columns 0 to 19 through the COLUMN
 * enum, each field typed as int, float or string to match its column. The XML overload returns the
 * instance unchanged.
 */
using System;
using System.Xml;

public class TableDataOrdealStageMonsters : ITableData
{

	//Index	Index_Code	Group_ID	Monster_ID	Monster_NAME	Status_Index	Monster_Type	Size	Probability
	//	Monster_skill1	Monster_skill2	Monster_skill3	Monster_IsKnockback	NormalAttack_Min	NormalAttack_Max	Monster_skill1Cool	Monster_skill2Cool	Summon_Index1	Summon_index2	Summon_Count


	private enum COLUMN
	{
		/// <summary>
		/// Every member has an explicit value, so reordering members keeps their columns; a new
		/// column needs its own number and a matching assignment in Parse.
		/// </summary>
		INDEX = 0, 
		INDEX_CODE = 1,
		GROUP_ID = 2,
		MONSTER_ID = 3,
		MONSTER_NAME = 4,
		STATUS_INDEX = 5, 
		MONSTER_TYPE = 6, 
		SIZE = 7, 
		PROBABILITY = 8,

		SKILL_1 = 9,
		SKILL_2 = 10,
		SKILL_3 = 11,
		ISKNOCKBACK = 12,
		NORMALATTACK_MIN = 13,
		NORMALATTACK_MAX = 14,
		SKILLCOOL_1 = 15,
		SKILLCOOL_2 = 16,

		SUMMON_INDEX_1 = 17,
		SUMMON_INDEX_2 = 18,
		SUMMON_COUNT = 19,

	};

	public override int reference_id { get; set; }
	/// <summary>
	/// Unlike the other tables here, reference_code comes from its own column (INDEX_CODE, 1)
	/// rather than from re-reading the index column as text.
	/// </summary>
	public override string reference_code { get; set; }

	//id
	public int group_id { get; set;}

	//코드
	public int monster_id { get; set;}
	public string monster_name { get; set;}
	public int status_index { get; set;}
	public int monster_type { get; set; } // 몬스터 타입
	public float size { get; set; } // 크기
	public float probability { get; set; } // 등장 확률
	public int monster_skill1 { get; set; } // 몬스터 스킬_1
	public int monster_skill2 { get; set; } // 몬스터 스킬_2
	public int monster_skill3 { get; set; } // 몬스터 스킬_3
	public int monster_IsKnockback { get; set; } // 끌려가는지 아닌지 여 : 1/아니오 : 0
	public float normalattack_min { get; set; } // 몬스터 일반공격 최소
	public float normalattack_max { get; set; } // -몬스터 일반공격 최대
	/// <summary>
	/// Only skills 1 and 2 have a cooldown column; monster_skill3 has none.
	/// </summary>
	public float monster_skill1cool { get; set; } // 몬스터 스킬_1
	public float monster_skill2cool { get; set; } // 몬스터 스킬_2
	public int summon_index_1 { get; set; } //소환 몬스터 id
	public int summon_index_2 { get; set; } //소환 몬스터 id
	public int summon_count { get; set; } // 소환 몬스터 소환 숫자





	/// <summary>
	/// Reads columns 0 to 19 by position using the COLUMN values.
	/// </summary>
	public override ITableData Parse(string[] node)
	{
		reference_id = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.INDEX );
		reference_code = TableParserUtility.GetString(node, (int)TableDataOrdealStageMonsters.COLUMN.INDEX_CODE );

		group_id = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.GROUP_ID );

		monster_id = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.MONSTER_ID );
		monster_name = TableParserUtility.GetString(node, (int)TableDataOrdealStageMonsters.COLUMN.MONSTER_NAME );

		status_index = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.STATUS_INDEX);
		monster_type  = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.MONSTER_TYPE);
		// Size, probability, the normal attack bounds and the two cooldowns are read with
		// GetFloat; every other numeric column uses GetInt.
		size  = TableParserUtility.GetFloat(node, (int)TableDataOrdealStageMonsters.COLUMN.SIZE);
		probability  = TableParserUtility.GetFloat(node, (int)TableDataOrdealStageMonsters.COLUMN.PROBABILITY);

		monster_skill1 = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.SKILL_1);
		monster_skill2 = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.SKILL_2);
		monster_skill3 = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.SKILL_3);
		monster_IsKnockback = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.ISKNOCKBACK);
		normalattack_min = TableParserUtility.GetFloat(node, (int)TableDataOrdealStageMonsters.COLUMN.NORMALATTACK_MIN);
		normalattack_max = TableParserUtility.GetFloat(node, (int)TableDataOrdealStageMonsters.COLUMN.NORMALATTACK_MAX);
		monster_skill1cool = TableParserUtility.GetFloat(node, (int)TableDataOrdealStageMonsters.COLUMN.SKILLCOOL_1);
		monster_skill2cool = TableParserUtility.GetFloat(node, (int)TableDataOrdealStageMonsters.COLUMN.SKILLCOOL_2);
		summon_index_1 = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.SUMMON_INDEX_1);
		summon_index_2 = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.SUMMON_INDEX_2);
		summon_count = TableParserUtility.GetInt(node, (int)TableDataOrdealStageMonsters.COLUMN.SUMMON_COUNT);
		return this;

	}
	/// <summary>
	/// Reads nothing from the XML node and returns the instance as it was.
	/// </summary>
	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
}
