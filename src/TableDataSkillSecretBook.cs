/*
 * Maps one row of the skill secret book table, given as an array of column strings, onto typed
 * properties. Parse reads each value at a fixed index from the private COLUMN enum through
 * TableParserUtility, as an int or a string, and returns the same instance so a loader can fill
 * and keep it in one step. The XML overload leaves every property as it is, so only the
 * string-array path carries data. The indices must match the source table's column layout; if a
 * column shifts, its value lands in the wrong property.
 */
using System.Xml;

public class TableDataSkillSecretBook : ITableData
{
	public TableDataSkillSecretBook()
	{
	}

	/// <summary>
	/// Holds column 0 as text; reference_id below is read from the same column as a number.
	/// </summary>
	public override string reference_code {get;set;}

	public override int reference_id {get;set;}

	public string local_name {get;set;}

	public int grade {get;set;}

	public int status_id {get;set;}

	public int status_per_id {get;set;}

	public int status_per_min {get;set;}

	public int status_per_max {get;set;}

	public int status_lifeTime_id {get;set;}

	public int status_lifeTime_min {get;set;}

	public int status_lifeTime_max {get;set;}

	public int status_value_id {get;set;}

	public int status_value_min {get;set;}

	public int status_value_max {get;set;}

	public string local_status_per_title {get;set;}

	public string local_status_lifeTime_title {get;set;}

	public string local_status_value_title {get;set;}

	public string local_status_per_notation {get;set;}

	public string local_status_lifeTime_notation {get;set;}

	public string local_status_value_notation {get;set;}

	public string local_status_per_makeItem {get;set;}

	public string local_status_lifeTime_makeItem {get;set;}

	public string local_status_value_makeItem {get;set;}

	public int sell_type {get;set;}

	public int sell_value {get;set;}

	public string icon_name {get;set;}

	public string bg_small {get;set;}

	public string bg_big {get;set;}

	public int add_rate_make {get;set;}

    public int item_category { get; set; } //아이템 카테고리

    public string item_desc { get; set; } //아이템 설명

	public int type { get; set; }

	public string sub_name { get; set; }

	public int warehouse_use { get; set; }

	public int max_mount { get; set; }

	/// <summary>
	/// Zero-based column positions within each row. The numbering is not continuous: after TYPE at
	/// 31 it jumps to 36, 38 and 39, so Parse skips 32 to 35 and 37. Adding a field means adding
	/// its index here and a matching read in Parse.
	/// </summary>
	private enum COLUMN
	{
        INDEX = 0,
        NAME = 1,
        GRADE = 2,
        STATUS_ID = 3,                 
        STATUS_PER_ID = 4,
        STATUS_PER_MIN = 5,
        STATUS_PER_MAX = 6,
        STATUS_LIFETIME_ID = 7,
        STATUS_LIFETIME_MIN = 8,        
        STATUS_LIFETIME_MAX = 9,
        STATUS_VALUE_ID = 10,
        STATUS_VALUE_MIN = 11,
        STATUS_VALUE_MAX = 12,
        STATUS_PER_ID_TITLE_LOCAL = 13,
        STATUS_LIFETIME_ID_TITLE_LOCAL = 14,
        STATUS_VALUE_ID_TITLE_LOCAL = 15,
        STATUS_PER_ID_NOTATION_LOCAL = 16,
        STATUS_LIFETIME_ID_NOTATION_LOCAL = 17,
        STATUS_VALUE_ID_NOTATION_LOCAL = 18,
        STATUS_PER_ID_MAKEITEM_LOCAL = 19,
        STATUS_LIFETIME_ID_MAKEITEM_LOCAL = 20,
        STATUS_VALUE_ID_MAKEITEM_LOCAL = 21,
        SELL_TYPE = 22,
        SELL_VALUE = 23,
        SPRITE_NAME = 24,
        BG_SMALL = 25,
        BG_BIG = 26,
        ADD_RATE_MAKE = 27,
        MMO_BUFF = 28,
        ITEM_CATEGORY = 29,
        ITEM_DESC = 30,
		TYPE = 31,
		SUB_NAME = 36,
		WAREHOUSE_USE = 38,
		MAX_MOUNT = 39,
	}

	/// <summary>
	/// Every read is independent and goes by index, so the order of the assignments does not
	/// matter. Column 0 is read twice, once as text for reference_code and once through GetInt for
	/// reference_id.
	/// </summary>
	public override ITableData Parse(string[] node)
	{
		reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);
		reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
		local_name = TableParserUtility.GetString(node,(int)COLUMN.NAME);
		grade = TableParserUtility.GetInt(node,(int)COLUMN.GRADE);
		// The three stat groups (per, lifeTime, value) each take an id followed by a min and a
		// max, in columns 4–6, 7–9 and 10–12.
		status_id = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_ID);
		status_per_id = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_PER_ID);
		status_per_min = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_PER_MIN);
		status_per_max = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_PER_MAX);
		status_lifeTime_id = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_LIFETIME_ID);
		status_lifeTime_min = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_LIFETIME_MIN);
		status_lifeTime_max = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_LIFETIME_MAX);
		status_value_id = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_VALUE_ID);
		status_value_min = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_VALUE_MIN);
		status_value_max = TableParserUtility.GetInt(node,(int)COLUMN.STATUS_VALUE_MAX);
		// Localized text follows in blocks of three, each in per, lifeTime, value order: titles in
		// 13–15, notations in 16–18 and make-item texts in 19–21.
		local_status_per_title = TableParserUtility.GetString(node,(int)COLUMN.STATUS_PER_ID_TITLE_LOCAL);
		local_status_lifeTime_title = TableParserUtility.GetString(node,(int)COLUMN.STATUS_LIFETIME_ID_TITLE_LOCAL);
		local_status_value_title = TableParserUtility.GetString(node,(int)COLUMN.STATUS_VALUE_ID_TITLE_LOCAL);
		local_status_per_notation = TableParserUtility.GetString(node,(int)COLUMN.STATUS_PER_ID_NOTATION_LOCAL);
		local_status_lifeTime_notation = TableParserUtility.GetString(node, (int)COLUMN.STATUS_LIFETIME_ID_NOTATION_LOCAL);
		local_status_value_notation = TableParserUtility.GetString(node, (int)COLUMN.STATUS_VALUE_ID_NOTATION_LOCAL);
		local_status_per_makeItem = TableParserUtility.GetString(node, (int)COLUMN.STATUS_PER_ID_MAKEITEM_LOCAL);
		local_status_lifeTime_makeItem = TableParserUtility.GetString(node, (int)COLUMN.STATUS_LIFETIME_ID_MAKEITEM_LOCAL);
		local_status_value_makeItem = TableParserUtility.GetString(node, (int)COLUMN.STATUS_VALUE_ID_MAKEITEM_LOCAL);
		sell_type = TableParserUtility.GetInt(node, (int)COLUMN.SELL_TYPE);
		sell_value = TableParserUtility.GetInt(node, (int)COLUMN.SELL_VALUE);
		// icon_name is filled from the SPRITE_NAME column, 24.
		icon_name = TableParserUtility.GetString(node, (int)COLUMN.SPRITE_NAME);
		bg_small = TableParserUtility.GetString(node, (int)COLUMN.BG_SMALL);
		bg_big = TableParserUtility.GetString(node, (int)COLUMN.BG_BIG);
        add_rate_make = TableParserUtility.GetInt(node, (int)COLUMN.ADD_RATE_MAKE);
        item_category = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_CATEGORY);
        item_desc = TableParserUtility.GetString(node, (int)COLUMN.ITEM_DESC);
		// Reads columns 31, 36, 38 and 39; the columns between them are skipped.
		type = TableParserUtility.GetInt(node, (int)COLUMN.TYPE);
		sub_name = TableParserUtility.GetString(node, (int)COLUMN.SUB_NAME);
		warehouse_use = TableParserUtility.GetInt(node, (int)COLUMN.WAREHOUSE_USE);
		max_mount = TableParserUtility.GetInt(node, (int)COLUMN.MAX_MOUNT);

		return this;
	}

	/// <summary>
	/// Returns the instance unchanged; no field is read from the XML node.
	/// </summary>
	override public ITableData Parse(XmlNode node)
	{
		return this;
	}
}
