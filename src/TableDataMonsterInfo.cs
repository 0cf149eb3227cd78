/*
 * Holds one monster's stats as read from a row of column strings: attack, defence, critical,
 * health and resistance values, resource and skill drops, element and race modifiers, and two icon
 * texture names. Parse fills the properties from columns 0 to 64 by literal index through
 * TableParserUtility. From the drop columns it also appends DropOrbInfo entries to lst_orbInfo.
 * The XML overload returns the instance without reading anything.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class TableDataMonsterInfo : ITableData
{
	/// <summary>
	/// Filled only by Parse, which appends eight DropOrbInfo entries per call and never clears the
	/// list. Indexes 0 to 4 come from the column pairs 23/24 through 31/32, and indexes 5 to 7 from
	/// 35/36 through 39/40. A second Parse on the same instance leaves sixteen entries, with the
	/// first row's eight still in front.
	/// </summary>
	public List<DropOrbInfo> lst_orbInfo = new List<DropOrbInfo>();
	public override int reference_id {get;set;}

	// 인덱스 코드명
	public override string reference_code { get; set; }

	// 몬스터타입
	public string type { get; set; }

	// 몬스터속성
	public int attribute { get; set; }

	// 정령타입
	public int level { get; set; }

	// 최소일반공격력
	public float minAttackDamage { get; set; }

	// 최대일반공격력
	public float maxAttackDamage { get; set; }

	// 일반공격속도
	public float attackSpeed { get; set; }

	// 이동속도
	public float moveSpeed { get; set; }

	// 방어력
	public float defencePoint { get; set; }

	// 치명타확률
	public float criticalChance { get; set; }

	// 최소치명타확률
	public float minCriticalDamage { get; set; }

	// 최대치명타확률
	public float maxCriticalDamage { get; set; }

	// 체력
	public float healthPoint { get; set; }

	// 정신력
	public float healthPointMount { get; set; }

	// 체력재생률
	public float healthPointRate { get; set; }

	// 저항력_기절
	public float resistRate_stun { get; set; }

	// 저항력_둔화
	public float resistRate_slow { get; set; }

	// 저항력_중독
	public float resistRate_poison { get; set; }

	// 저항력_출血
	public float resistRate_bleed { get; set; }

	// 저항력_동결
	public float resistRate_freeze { get; set; }

	// 회피율
	public float avoidRate { get; set; }

	// 반사율
	public float reflectRate { get; set; }

	// 해제
	public float immuneRate { get; set; }

	// 황금 드랍 확률
	public float dropGoldChance { get; set; }
	public int dropGold { get; set; }
	// 경험치 드랍 확률
	public float dropEXPChance { get; set; }
	public int dropExp { get; set; }
	// 적색 오브 드랍 확률
	public float dropHPChance { get; set; }
	public int dropHP { get; set; }
	// 녹색 오브 드랍 확률
	public float dropMPChance { get; set; }
	public int dropMP { get; set; }
	// 신무 드랍 확률
	public float dropShinmuChance { get; set; }
	public int dropShinmu { get; set; }

	//몬스터 Collider 감지 체크 시간
	public float around_checktime { get; set; }
	public int battlePoint { get; set; }
	//몬스터 스킬 드랍
	public float dropSkill_1_Chance { get; set; }
	public int dropSkill_1{ get; set; }
	public float dropSkill_2_Chance { get; set; }
	public int dropSkill_2{ get; set; }
	public float dropSkill_3_Chance { get; set; }
	public int dropSkill_3{ get; set; }

	/// <summary>
	/// Columns 41 to 48 fill these eight values in declaration order: element type and value, race
	/// attack type and value, then the four race defence values.
	/// </summary>
	public int element_type{ get; set; }
	public int element_value{ get; set; }
	public int race_atk_type{ get; set; }
	public int race_atk_value{ get; set; }
	public int human_def_value{ get; set; }
	public int dragon_def_value{ get; set; }
	public int demon_def_value{ get; set; }
	public int taoist_def_value{ get; set; }
	public string element_ui{ get; set; }
	public string race_ui{ get; set; }
	/// <summary>
	/// Unlike the float resistRate_* values from columns 15 to 19, resistRate_electric and every
	/// resistTime_* and resistDmg_* value are integers, read from columns 51 to 62.
	/// </summary>
	public int resistRate_electric { get; set; }
	public int resistTime_poison { get; set; }
	public int resistTime_bleed { get; set; }
	public int resistTime_freeze{ get; set; }
	public int resistTime_stun{ get; set; }
	public int resistTime_slow{ get; set; }
	public int resistTime_electric{ get; set; }
	public int resistDmg_poison{ get; set; }
	public int resistDmg_bleed{ get; set; }
	public int resistDmg_freeze{ get; set; }
	public int resistDmg_slow{ get; set; }
	public int resistDmg_electric{ get; set; }

	//유형
	public int main_class{ get; set; }
	
	//종류
	public int sub_class{ get; set; }

	/// <summary>
	/// Reads nothing from the XML node and hands back the same instance.
	/// </summary>
	public override ITableData Parse(XmlNode node)
	{
		return this;
	}
	/// <summary>
	/// Every field comes from a fixed numeric column, so the row must keep the table's exact column
	/// order. The assignment order follows the columns, not the property declarations: moveSpeed,
	/// for example, is column 11 though it is declared before defencePoint at column 7. Inserting a
	/// column shifts every later literal index, including the repeated ones in the lst_orbInfo
	/// calls.
	/// </summary>
	public override ITableData Parse(string[] node)
	{
		// 인덱스
		reference_id = TableParserUtility.GetInt(node, 0);
		// 코드
		reference_code = TableParserUtility.GetString(node, 0);
		//몬스터타입
		type = TableParserUtility.GetString(node, 1);
		//몬스터속성
		attribute = TableParserUtility.GetInt(node, 2);
		//정령타입
		level = TableParserUtility.GetInt(node, 3);
		//최소일반공격력
		minAttackDamage = TableParserUtility.GetFloat(node, 4);
		//최대일반공격력
		maxAttackDamage = TableParserUtility.GetFloat(node, 5);
		//일반공격속도
		attackSpeed = TableParserUtility.GetFloat(node, 6);
		//공격 방어력
		defencePoint = TableParserUtility.GetFloat(node, 7);
		//최소치명타확률
		minCriticalDamage = TableParserUtility.GetFloat(node, 8);
		//최대치명타확률
		maxCriticalDamage = TableParserUtility.GetFloat(node, 9);
		//치명타확률
		criticalChance = TableParserUtility.GetFloat(node, 10);
		//이동속도
		moveSpeed = TableParserUtility.GetFloat(node, 11);
		//체력
		healthPoint = TableParserUtility.GetFloat(node, 12);
		//정신력
		healthPointMount = TableParserUtility.GetFloat(node, 13);
		//체력재생률
		healthPointRate = TableParserUtility.GetFloat(node, 14);
		//저항력_기절
		resistRate_stun = TableParserUtility.GetFloat(node, 15);
		// 저항력_둔화
		resistRate_slow = TableParserUtility.GetFloat(node, 16);
		// 저항력_중독
		resistRate_poison = TableParserUtility.GetFloat(node, 17);
		// 저항력_출血
		resistRate_bleed = TableParserUtility.GetFloat(node, 18);
		// 저항력_동결
		resistRate_freeze = TableParserUtility.GetFloat(node, 19);
		//회피율
		avoidRate = TableParserUtility.GetFloat(node, 20);
		//반사율
		reflectRate = TableParserUtility.GetFloat(node, 21);
		// 해제
		immuneRate = TableParserUtility.GetFloat(node, 22);

		// Each drop type takes two adjacent columns, value first and chance second: 23/24 gold,
		// 25/26 exp, 27/28 HP, 29/30 MP, 31/32 shinmu. The chance goes through GetInt and is then
		// widened into its float property.
		dropGold = TableParserUtility.GetInt(node, 23);
		dropGoldChance = TableParserUtility.GetInt(node, 24);

		dropExp = TableParserUtility.GetInt(node, 25);
		dropEXPChance = TableParserUtility.GetInt(node, 26);

		dropHP = TableParserUtility.GetInt(node, 27);
		dropHPChance = TableParserUtility.GetInt(node, 28);

		dropMP = TableParserUtility.GetInt(node, 29);
		dropMPChance = TableParserUtility.GetInt(node, 30);

		dropShinmu = TableParserUtility.GetInt(node, 31);
		dropShinmuChance = TableParserUtility.GetInt(node, 32);

		// The same ten columns are read again instead of reusing the properties above, and each
		// entry receives the value column as its first argument and the chance column as its
		// second, in the order gold, exp, HP, MP, shinmu.
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 23), TableParserUtility.GetInt(node, 24)));
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 25), TableParserUtility.GetInt(node, 26)));
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 27), TableParserUtility.GetInt(node, 28)));
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 29), TableParserUtility.GetInt(node, 30)));
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 31), TableParserUtility.GetInt(node, 32)));

		// Column 33, read as a float.
		around_checktime = TableParserUtility.GetFloat(node, 33);

		battlePoint = TableParserUtility.GetInt(node, 34);

		//드랍스킬

		dropSkill_1 = TableParserUtility.GetInt(node, 35);
		// The skill drop chances, like the resource ones, go through GetInt before landing in
		// float properties.
		dropSkill_1_Chance = TableParserUtility.GetInt(node, 36);

		dropSkill_2 = TableParserUtility.GetInt(node, 37);
		dropSkill_2_Chance = TableParserUtility.GetInt(node, 38);

		dropSkill_3 = TableParserUtility.GetInt(node, 39);
		dropSkill_3_Chance = TableParserUtility.GetInt(node, 40);



		// Appended after the five resource drops, so skill drops sit at lst_orbInfo indexes 5, 6
		// and 7 in skill 1 to 3 order.
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 35), TableParserUtility.GetInt(node, 36)));
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 37), TableParserUtility.GetInt(node, 38)));
		lst_orbInfo.Add(new DropOrbInfo(TableParserUtility.GetInt(node, 39), TableParserUtility.GetInt(node, 40)));



		//속성타입
		element_type = TableParserUtility.GetInt(node, 41);
		//속성수치
		element_value = TableParserUtility.GetInt(node, 42);
		//종족타입
		race_atk_type = TableParserUtility.GetInt(node, 43);
		//종족수치
		race_atk_value = TableParserUtility.GetInt(node, 44);


		//인간종족 저항수치
		human_def_value = TableParserUtility.GetInt(node, 45);
		//용족 저항수치
		dragon_def_value = TableParserUtility.GetInt(node, 46);
		//요괴종족 저항수치
		demon_def_value = TableParserUtility.GetInt(node, 47);
		//도사종족 저항수치
		taoist_def_value = TableParserUtility.GetInt(node, 48);


		//속성아이콘 텍스쳐
		element_ui = TableParserUtility.GetString(node, 49);

		//종족아이콘 텍스쳐
		race_ui = TableParserUtility.GetString(node, 50);




		resistRate_electric = TableParserUtility.GetInt(node, 51);
		resistTime_poison = TableParserUtility.GetInt(node, 52);
		resistTime_bleed = TableParserUtility.GetInt(node, 53);
		resistTime_freeze = TableParserUtility.GetInt(node, 54);
		resistTime_stun = TableParserUtility.GetInt(node, 55);
		resistTime_slow = TableParserUtility.GetInt(node, 56);
		resistTime_electric = TableParserUtility.GetInt(node, 57);
		resistDmg_poison = TableParserUtility.GetInt(node, 58);
		resistDmg_bleed = TableParserUtility.GetInt(node, 59);
		resistDmg_freeze = TableParserUtility.GetInt(node, 60);
		resistDmg_slow = TableParserUtility.GetInt(node, 61);
		resistDmg_electric = TableParserUtility.GetInt(node, 62);

		//유형
		main_class = TableParserUtility.GetInt(node, 63);
		
		//종류
		sub_class  = TableParserUtility.GetInt(node, 64);

		return this;
	}
}
