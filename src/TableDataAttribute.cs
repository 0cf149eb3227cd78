/// <summary>
/// Holds one table row with four graded tiers, each with a minimum, a float damage rate and a UI
/// string, plus advantage, weakness and an icon. Parse(string[]) reads cells at the positions the
/// private COLUMN enum gives, using GetFloat for the four rate cells and GetInt or GetString for
/// the rest, and returns this instance. The XML overload returns the instance without reading the
/// node.
/// </summary>
public class TableDataAttribute : ITableData
{
	public int input_id;
	public string name;
	public int type;
	public int grade1_min;
	public int grade2_min;
	public int grade3_min;
	public int grade4_min;
	public float grade1_dmgrate;
	public float grade2_dmgrate;
	public float grade3_dmgrate;
	public float grade4_dmgrate;
	public int advantage;
	public int weakness;
	public string grade1_ui;
	public string grade2_ui;
	public string grade3_ui;
	public string grade4_ui;
	public string icon;

	public TableDataAttribute()
	{

	}

	#region ITableData implements
	override public string reference_code
	{
		get;
		set;
	}

	override public int reference_id
	{
		get;
		set;
	}

	override public ITableData Parse(string[] node)
	{
		// The key comes from cell 0, while input_id is a separate value in cell 1, so the two need
		// not match.
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

		input_id = TableParserUtility.GetInt(node, (int)COLUMN.INPUT_ID);
		name = TableParserUtility.GetString(node, (int)COLUMN.NAME);
		type = TableParserUtility.GetInt(node, (int)COLUMN.TYPE);
		grade1_min = TableParserUtility.GetInt(node, (int)COLUMN.GRADE1_MIN);
		grade2_min = TableParserUtility.GetInt(node, (int)COLUMN.GRADE2_MIN);
		grade3_min = TableParserUtility.GetInt(node, (int)COLUMN.GRADE3_MIN);
		grade4_min = TableParserUtility.GetInt(node, (int)COLUMN.GRADE4_MIN);
		grade1_dmgrate = TableParserUtility.GetFloat(node, (int)COLUMN.GRADE1_DMGRATE);
		grade2_dmgrate = TableParserUtility.GetFloat(node, (int)COLUMN.GRADE2_DMGRATE);
		grade3_dmgrate = TableParserUtility.GetFloat(node, (int)COLUMN.GRADE3_DMGRATE);
		grade4_dmgrate = TableParserUtility.GetFloat(node, (int)COLUMN.GRADE4_DMGRATE);
		advantage = TableParserUtility.GetInt(node, (int)COLUMN.ADVANTAGE);
		weakness = TableParserUtility.GetInt(node, (int)COLUMN.WEAKNESS);
		grade1_ui = TableParserUtility.GetString(node, (int)COLUMN.GRADE1_UI);
		grade2_ui = TableParserUtility.GetString(node, (int)COLUMN.GRADE2_UI);
		grade3_ui = TableParserUtility.GetString(node, (int)COLUMN.GRADE3_UI);
		grade4_ui = TableParserUtility.GetString(node, (int)COLUMN.GRADE4_UI);
		icon = TableParserUtility.GetString(node, (int)COLUMN.ICON);
		

		return this;
	}

	override public ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
	#endregion ITableData implements

	/// <summary>
	/// Members run from 0 to 18 in column order: ID 0, INPUT_ID 1, NAME 2, TYPE 3, the four
	/// minimums 4 to 7, the four rates 8 to 11, ADVANTAGE 12, WEAKNESS 13, the four UI cells 14 to
	/// 17 and ICON 18.
	/// </summary>
	private enum COLUMN
	{
		ID = 0,
		INPUT_ID,
		NAME,
		TYPE,
		GRADE1_MIN,
		GRADE2_MIN,
		GRADE3_MIN,
		GRADE4_MIN,
		GRADE1_DMGRATE,
		GRADE2_DMGRATE,
		GRADE3_DMGRATE,
		GRADE4_DMGRATE,
		ADVANTAGE,
		WEAKNESS,
		GRADE1_UI,
		GRADE2_UI,
		GRADE3_UI,
		GRADE4_UI,
		ICON
	}
}
