/*
 * Reads one stage result row: the id from column 0, three clear-grade values, ten reward ids and
 * the next stage. The reward ids go into the rewardItem array, whose length of 10 matches the ten
 * reads in Parse. The XML overload returns the instance unchanged.
 */
using System.Xml;

/*
 * @file : TableDataStageResult.cs
 * @brief : stageResult.xml 파일의 데이터 테이블
 */

public class TableDataStageResult : ITableData
{
	public TableDataStageResult()
	{
	}

	public override string reference_code
	{
		get;
		set;
	}

	public override int reference_id
	{
		get;
		set;
	}

    public int rewardItem_01 { get; set; }

    public int rewardItem_02 { get; set; }

    public int rewardItem_03 { get; set; }

    public int rewardItem_04 { get; set; }

    public int rewardItem_05 { get; set; }

    public int rewardItem_06 { get; set; }

    public int rewardItem_07 { get; set; }

    public int rewardItem_08 { get; set; }

    public int rewardItem_09 { get; set; }

    public int rewardItem_10 { get; set; }

    public int[] rewardItem = new int[10];

	public int clear_grade_3 { get; set; }

	public int clear_grade_2 { get; set; }

	public int clear_grade_1 { get; set; }

    public int next_stage { get; set; }

	/// <summary>
	/// The clear grades sit in columns 4–6 with grade 1 first, while the properties are declared
	/// with grade 3 first. The rewards use every second column from 14 to 32, so the columns
	/// between them are skipped; the next stage follows at 34.
	/// </summary>
	private enum COLUMN
	{
		INDEX = 0,
		CLEAR_GRADE_1 = 4,
		CLEAR_GRADE_2 = 5,
		CLEAR_GRADE_3 = 6,
		REWARDTYPE_01 = 14,
		REWARDTYPE_02 = 16,
		REWARDTYPE_03 = 18,
		REWARDTYPE_04 = 20,
		REWARDTYPE_05 = 22,
		REWARDTYPE_06 = 24,
		REWARDTYPE_07 = 26,
		REWARDTYPE_08 = 28,
		REWARDTYPE_09 = 30,
		REWARDTYPE_10 = 32,
		NEXTSTAGE = 34,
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
        // Column 0 is read twice, as text for reference_code and as an int for reference_id.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		clear_grade_1 = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_GRADE_1);
		clear_grade_2 = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_GRADE_2);
		clear_grade_3 = TableParserUtility.GetInt(node, (int)COLUMN.CLEAR_GRADE_3);

        // rewardItem[k] reads column 14 + 2k, so rewardItem[0] comes from column 14 and
        // rewardItem[9] from column 32.
        rewardItem[0] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_01);
        rewardItem[1] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_02);
        rewardItem[2] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_03);
        rewardItem[3] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_04);
        rewardItem[4] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_05);
        rewardItem[5] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_06);
        rewardItem[6] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_07);
        rewardItem[7] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_08);
        rewardItem[8] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_09);
        rewardItem[9] = TableParserUtility.GetInt(node, (int)COLUMN.REWARDTYPE_10);

        next_stage = TableParserUtility.GetInt(node, (int)COLUMN.NEXTSTAGE);

		return this;
	}
	
}
