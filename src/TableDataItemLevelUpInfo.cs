/// <summary>
/// EquipmentGOT.xlsx
/// </summary>
public class TableDataItemLevelUpInfo : ITableData
{
	/// <summary>
	/// reference_code and reference_id are both read from column 0, because ID and ID_CODE share
	/// the value 0 in COLUMN. One cell therefore supplies both the text key and the integer key.
	/// </summary>
	public override string reference_code { get; set; }


	//KEY
	public override int reference_id { get; set; }

	// reference_value
	public string		name_eng { get; set; }
	public string		name_kor { get; set; }
	public int			grade { get; set; }
	public int			atkDmg_min { get; set; }
	public int			atkDmg_max { get; set; }
	public int			option_main_value { get; set; }
	/// <summary>
	/// The list is created once with the object, and Parse appends to it. After one Parse call it
	/// holds three values, with index 0 to 2 matching the OPTION_1 to OPTION_3 columns.
	/// </summary>
	public System.Collections.Generic.List<float>		option_sub_value = new System.Collections.Generic.List<float>();

	public int			levelup_goldCost { get; set; }
	public int			upgrade_id { get; set; }
	public int			upgrade_goldCost { get; set; }
	public int			upgrade_stone_id { get; set; }
	public int			upgrade_stone_value { get; set; }
	public int			base_success_rate { get; set; }
	public int			revision_rate { get; set; }
	public int			upgrade_stone_type { get; set; }


	/// <summary>
	/// Each field reads the column that COLUMN assigns to it, and the method returns the same
	/// instance.
	/// </summary>
	public override ITableData Parse(string[] node)
	{
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		name_eng = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
		name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
		grade = TableParserUtility.GetInt(node, (int)COLUMN.GRADE);
		atkDmg_min = TableParserUtility.GetInt(node, (int)COLUMN.ATKDMG_MIN);
		atkDmg_max = TableParserUtility.GetInt(node, (int)COLUMN.ATKDMG_MAX);
		option_main_value = TableParserUtility.GetInt(node, (int)COLUMN.OPTION_MAIN_VALUE);
		// The order of these Add calls sets each value's position in option_sub_value.
		option_sub_value.Add(TableParserUtility.GetFloat(node, (int)COLUMN.OPTION_1_VALUE));
		option_sub_value.Add(TableParserUtility.GetFloat(node, (int)COLUMN.OPTION_2_VALUE));
		option_sub_value.Add(TableParserUtility.GetFloat(node, (int)COLUMN.OPTION_3_VALUE));
		levelup_goldCost = TableParserUtility.GetInt(node, (int)COLUMN.LEVELUP_GOLDCOST);
		upgrade_id = TableParserUtility.GetInt(node, (int)COLUMN.UPGRADE_ID);
		upgrade_goldCost = TableParserUtility.GetInt(node, (int)COLUMN.UPGRADE_GOLDCOST);
		upgrade_stone_id = TableParserUtility.GetInt(node, (int)COLUMN.UPGRADE_STONE_ID);
		upgrade_stone_value = TableParserUtility.GetInt(node, (int)COLUMN.UPGRADE_STONE_VALUE);
		base_success_rate = TableParserUtility.GetInt(node, (int)COLUMN.BASE_SUCCESS_RATE);
		revision_rate = TableParserUtility.GetInt(node, (int)COLUMN.REVISION_RATE);
		upgrade_stone_type = TableParserUtility.GetInt(node, (int)COLUMN.UPGRADE_STONE_TYPE);
		return this;
	}
	/// <summary>
	/// The XML overload assigns nothing and returns the instance as it is.
	/// </summary>
	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}

	/// <summary>
	/// Excel Column Depth
	/// </summary>
	private enum COLUMN
	{
		/// <summary>
		/// After ID_CODE = 0, the later members count up from 1. NAME_ENG is 1, OPTION_1_VALUE is
		/// 7, UPGRADE_STONE_TYPE is 17 and MAX is 18.
		/// </summary>
		ID =				0,
		ID_CODE =			0,							//KEY
		NAME_ENG,
		NAME_KOR,
		GRADE,
		ATKDMG_MIN,
		ATKDMG_MAX,
		OPTION_MAIN_VALUE,
		OPTION_1_VALUE,
		OPTION_2_VALUE,
		OPTION_3_VALUE,
		LEVELUP_GOLDCOST,
		UPGRADE_ID,
		UPGRADE_GOLDCOST,
		UPGRADE_STONE_ID,
		UPGRADE_STONE_VALUE,
		BASE_SUCCESS_RATE,
		REVISION_RATE,
		UPGRADE_STONE_TYPE,
		MAX,
	}
}
