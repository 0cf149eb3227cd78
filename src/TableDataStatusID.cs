/*
 * Reads one status definition row of 13 columns, 0 through 12, into string and int properties.
 * Column 0 is read three times, as reference_code, reference_id and id, so id always equals
 * reference_id after Parse. The XML overload returns the instance unchanged.
 */
using System.Xml;

/*
 * @file : TableDataStatusID.cs
 * @brief : staus_id.xml 파일의 데이터 테이블
 */

public class TableDataStatusID : ITableData
{
	public TableDataStatusID()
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

	public int id
	{
		get;
		set;
	}

	public string name_eng
	{
		get;
		set;
	}

	public string name_kor
	{
		get;
		set;
	}

    public string type
    {
        get;
        set;
    }

    // 캐릭터에 있는 필드명을 직접 입력해줄 필요가있습니다.
    // HP-> hp
    // SP -> sp
    public string info_col_name
    {
        get;
        set;
    }

	public int max_limit
	{
		get;
		set;
	}

	public int min_limit
	{
		get;
		set;
	}

    public string ui_notation
    {
        get;
        set;
    }

    public string sprite_name
    {
        get;
        set;
    }

	public int convert_mmo_status
	{
		get;
		set;
	}

	public string name_alt
	{
		get;
		set;
	}

	public string desc
	{
		get;
		set;
	}

    public int sec_type
    {
        get;
        set;
    }

	/// <summary>
	/// ID_CODE aliases ID at 0, so the code and the id share a column. MAX equals 13, the column
	/// count, one past SEC_TYPE.
	/// </summary>
	private enum COLUMN
	{
        ID = 0,
        ID_CODE = COLUMN.ID,
        NAME_ENG = 1,
        NAME_KOR = 2,
        TYPE = 3,
        INFO_COL_NAME = 4,
        MAX_LIMIT = 5,
        MIN_LIMIT = 6,
        UI_NOTATION = 7,
        SPRITE_NAME = 8,
        CONVERT_MMO_STATUS = 9,
		NAME_ALT = 10,
		DESC_LOCALIZE = 11,
        SEC_TYPE = 12,
		MAX = 13
	}

	public override ITableData Parse (string[] node)
	{
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
		name_eng = TableParserUtility.GetString(node, (int)COLUMN.NAME_ENG);
		name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
		type = TableParserUtility.GetString(node, (int)COLUMN.TYPE);
		info_col_name = TableParserUtility.GetString(node, (int)COLUMN.INFO_COL_NAME);
		// In the row, max_limit is column 5 and min_limit is column 6, so the max comes before the
		// min.
		max_limit = TableParserUtility.GetInt(node, (int)COLUMN.MAX_LIMIT);
		min_limit = TableParserUtility.GetInt(node, (int)COLUMN.MIN_LIMIT);
		ui_notation = TableParserUtility.GetString(node, (int)COLUMN.UI_NOTATION);
		sprite_name = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME);
		convert_mmo_status = TableParserUtility.GetInt(node, (int)COLUMN.CONVERT_MMO_STATUS);
		name_alt = TableParserUtility.GetString(node, (int)COLUMN.NAME_ALT);
		// desc is filled from the DESC_LOCALIZE column, 11.
		desc = TableParserUtility.GetString(node, (int)COLUMN.DESC_LOCALIZE);
		sec_type = TableParserUtility.GetInt(node, (int)COLUMN.SEC_TYPE);

		return this;
	}

	/// <summary>
	/// Returns the instance unchanged; no field is read from the XML node.
	/// </summary>
	override public ITableData Parse (XmlNode node)
	{
		return this;
	}
}
